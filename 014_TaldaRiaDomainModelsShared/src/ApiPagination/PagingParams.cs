namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="PagingParams" />
    /// </summary>
    public class PagingParams
    {
        /// <summary>
        /// Gets or sets the PageNumber
        /// </summary>
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Gets or sets the PageSize
        /// </summary>
        public int PageSize { get; set; } = 10;
    }
}
