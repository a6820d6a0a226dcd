namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="IPaginatedModel" />
    /// </summary>
    public interface IPaginatedModel
    {
        /// <summary>
        /// Gets or sets the TotalItems
        /// </summary>
        int TotalItems { get; set; }
    }
}
