namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="QueueMessage" />
    /// </summary>
    public class QueueMessage
    {
        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public ECatalog Type { get; set; }
    }
}
