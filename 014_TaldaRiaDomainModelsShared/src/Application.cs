/*
 * Data shape pairing an application value with a parameter and a company id.
 */
namespace TaldaRia.Domain.Models.Shared
{
    public class Application
    {
        public EApplication EApplication { get; set; }

        public string Param { get; set; }

        public string CompanyId {  get; set; }
    }
}
