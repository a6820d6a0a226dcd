namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="LinkInfo" />
    /// </summary>
    public class LinkInfo
    {
        /// <summary>
        /// Gets or sets the Href
        /// </summary>
        public string Href { get; set; }

        /// <summary>
        /// Gets or sets the Rel
        /// </summary>
        public string Rel { get; set; }

        /// <summary>
        /// Gets or sets the Method
        /// </summary>
        public string Method { get; set; }
    }
}
