/*
 * Describes one licence record with its module, application, company and validity dates. Each of
 * the three dates exists twice. The Encrypted* strings are written to and read from JSON under the
 * plain names StartDate, EndDate and ExpirationLicenceDate, while the DateTime values use the
 * Decrypted* names. Newtonsoft.Json therefore maps an incoming StartDate to the encrypted string,
 * not to the DateTime.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;

namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class StoreLicense
    {
        /// <summary>
        /// Licence Id
        /// </summary>
        /// 

        public Guid LicenseId { get; set; }

        /// <summary>
        /// Date of Beginning
        /// </summary>
        /// 
        [JsonProperty("StartDate")]
        public string EncryptedStartDate { get; set; }

        /// <summary>
        /// Serialized by Newtonsoft.Json as DecryptedStartDate. Nothing in this class derives it
        /// from EncryptedStartDate, so the code that fills the model has to set both.
        /// </summary>
        [JsonProperty("DecryptedStartDate")]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Expiration Date
        /// </summary>
        /// 
        [JsonProperty("EndDate")]
        public string EncryptedEndDate { get; set; }

        /// <summary>
        /// Paired with EncryptedEndDate in the same way; the two are not kept in step by this
        /// class.
        /// </summary>
        [JsonProperty("DecryptedEndDate")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// License Code
        /// </summary>
        /// 
        public Guid LicenseCode { get; set; }

        /// <summary>
        /// Module name
        /// </summary>
        /// 
        public string Name { get; set; }

        /// <summary>
        /// Number of Days
        /// </summary>
        /// 
        public long Days { get; set; }

        /// <summary>
        /// Number of Module
        /// </summary>
        /// 
        public long Module { get; set; }
        
        /// <summary>
        /// Module name
        /// </summary>
        /// 
        public string ModuleName { get; set; }

        /// <summary>
        /// Application
        /// </summary>
        /// 
        public Guid Application { get; set; }

        /// <summary>
        /// Id Company
        /// </summary>
        /// 
        public Guid CompanyId { get; set; }

        /// <summary>
        /// To be include
        /// </summary>
        /// 
        public bool IsInclude { get; set; }

        /// <summary>
        /// Expiration Licence Date
        /// </summary>
        /// 
        [JsonProperty("ExpirationLicenceDate")]
        public string EncryptedExpirationLicenceDate { get; set; }

        /// <summary>
        /// Like the other two dates, this DateTime is independent of its encrypted string, which
        /// appears in JSON as ExpirationLicenceDate.
        /// </summary>
        [JsonProperty("DecryptedExpirationLicenceDate")]
        public DateTime ExpirationLicenceDate { get; set; }

        /// <summary>
        /// FKLicense, asigned by le Server Cloud
        /// </summary>
        /// 
        public Guid? FKLicense { get; set; }
        
    }
}
