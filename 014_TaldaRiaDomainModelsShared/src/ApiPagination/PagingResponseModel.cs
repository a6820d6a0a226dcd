namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="PagingResponseModel" />
    /// </summary>
    public class PagingResponseModel
    {
        /// <summary>
        /// Gets or sets the Paging
        /// </summary>
        public PagingHeader Paging { get; set; }

        /// <summary>
        /// Gets or sets the Items
        /// </summary>
        public object Items { get; set; }
    }
}
