/*
 * Licence data with nullable GUID keys, dates kept as strings rather than DateTime, a day count
 * and a nested ControlSR object.
 */
using System;

namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class LicenciaDispositivoStore
    {
        public Guid? LicenseId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public Guid? LicenseCode { get; set; }
        public Guid? Application { get; set; }
        public Guid? CompanyId { get; set; }
        public long Days { get; set; }
        public string ExpirationLicenseDate { get; set; }
        public ControlSR ControlSR { get; set; }
    }
}
