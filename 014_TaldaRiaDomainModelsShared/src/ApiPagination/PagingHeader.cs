/*
 * Immutable snapshot of paging counts, assigned once in the constructor and exposed through
 * getter-only properties. PagedList.GetHeader fills it, and PagingResponseModel carries it next to
 * the items.
 */
namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="PagingHeader" />
    /// </summary>
    public class PagingHeader
    {
        /// <summary>
        /// Defines the TotalItems
        /// Defines the PageNumber
        /// Defines the PageSize
        /// Defines the TotalPages
        /// </summary>
        /// <param name="totalItems">The totalItems<see cref="int"/></param>
        /// <param name="pageNumber">The pageNumber<see cref="int"/></param>
        /// <param name="pageSize">The pageSize<see cref="int"/></param>
        /// <param name="totalPages">The totalPages<see cref="int"/></param>
        public PagingHeader(int totalItems, int pageNumber, int pageSize, int totalPages)
        {
            // Values are stored as given, with no check that totalPages matches totalItems and
            // pageSize, so callers outside PagedList must compute it themselves.
            TotalItems = totalItems;
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalPages = totalPages;
        }

        /// <summary>
        /// Gets the TotalItems
        /// </summary>
        public int TotalItems { get; }

        /// <summary>
        /// Gets the PageNumber
        /// </summary>
        public int PageNumber { get; }

        /// <summary>
        /// Gets the PageSize
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// Gets the TotalPages
        /// </summary>
        public int TotalPages { get; }
    }
}
