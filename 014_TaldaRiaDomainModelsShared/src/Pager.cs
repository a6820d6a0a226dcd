using System.Collections.Generic;

namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="Pager" />
    /// </summary>
    public class Pager<T>
    {
        /// <summary>
        /// Gets or sets the EntityList
        /// </summary>
        public IList<T> EntityList { get; set; }

        /// <summary>
        /// Gets or sets the CurrentPage
        /// </summary>
        public int? CurrentPage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasNext
        /// </summary>
        public bool? HasNext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasPrevious
        /// </summary>
        public bool? HasPrevious { get; set; }

        /// <summary>
        /// Gets or sets the TotalPages
        /// </summary>
        public int? TotalPages { get; set; }

        /// <summary>
        /// Gets or sets the PageSize
        /// </summary>
        public int? PageSize { get; set; }

        /// <summary>
        /// Gets or sets the TotalItems
        /// </summary>
        public int? TotalItems { get; set; }
    }
}
