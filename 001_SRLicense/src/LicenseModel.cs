/*
 * Carries the still-encrypted license fields from the database query to decryption.
 */
namespace SRLicense
{
    internal class LicenseModel
    {
        public string ControlNumber { get; set; }
        public string License { get; set; }
        public string EndDate { get; set; }
        public string Key { get; set; }
    }
}
