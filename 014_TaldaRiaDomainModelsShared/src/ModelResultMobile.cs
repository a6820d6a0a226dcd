namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="ModelResultMobile" />
    /// </summary>
    public class ModelResultMobile
    {
        /// <summary>
        /// Gets or sets the Object
        /// </summary>
        public object Object { get; set; }

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public CodeResponse Status { get; set; }
    }
}
