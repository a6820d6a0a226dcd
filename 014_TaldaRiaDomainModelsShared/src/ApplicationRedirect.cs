/*
 * Carries an app key, its encrypted form, and the user and company ids for a redirect.
 */
namespace TaldaRia.Domain.Models.Shared
{
    public class ApplicationRedirect
    {
        public string AppKey { get; set; }

        public string UserId { get; set; }

        public string CompanyId { get; set; }

        public string EncryptedAppKey { get; set; }
    }
}
