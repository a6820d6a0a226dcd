namespace TaldaRia.Domain.Models.Shared.Messages
{
    /// <summary>
    /// Message with info about licenses
    /// </summary>
    public class MessageLicenseCI
    {
        /// <summary>
        /// Gets or sets the ControlNumber
        /// </summary>
        public string ControlNumber { get; set; }

        /// <summary>
        /// Gets or sets the Estatus
        /// </summary>
        public string Estatus { get; set; }

        /// <summary>
        /// Gets or sets the LicenseType
        /// </summary>
        public string LicenseType { get; set; }

        /// <summary>
        /// Gets or sets the LastRent
        /// </summary>
        public string LastRent { get; set; }
    }
}
