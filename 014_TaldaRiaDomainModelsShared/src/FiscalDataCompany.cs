/*
 * Plain data shape for a company's fiscal record: its names, Rfc, fiscal address and contact
 * details, plus a separate set of branch office address fields.
 */
namespace TaldaRia.Domain.Models.Shared
{
    public class FiscalDataCompany
    {
        /// <summary>
        /// Both ids are nullable ints and may be absent.
        /// </summary>
        public int? IdFiscalData { get; set; }
        public int? IdInternalControl { get; set; }
        public string TradeName { get; set; }

        public string ShortName { get; set; }

        public string Rfc { get; set; }

        public string FiscalAddress { get; set; }

        public string PostalCode { get; set; }

        public string Email { get; set; }

        public string WebPage { get; set; }

        public string City { get; set; }

        public string BusinessName { get; set; }

        /// <summary>
        /// Branch office fields are kept apart from FiscalAddress, City and PostalCode, which hold
        /// the fiscal address.
        /// </summary>
        public string AddressBranchOffice { get; set; }
        public string CityBranchOffice { get; set; }
        public string PostalCodeBranchOffice { get; set; }

        public string Phone { get; set; }

        public string Country { get; set; }

        public string State { get; set; }

    }
}
