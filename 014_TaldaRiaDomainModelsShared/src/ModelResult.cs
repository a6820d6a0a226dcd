namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="ModelResult" />
    /// </summary>
    public class ModelResult
    {
        /// <summary>
        /// Gets or sets the Object
        /// </summary>
        public object Object { get; set; }

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public Message Message { get; set; }

        /// <summary>
        /// Gets or sets the PartialView
        /// </summary>
        public string PartialView { get; set; }
    }
}
