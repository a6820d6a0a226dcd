/*
 * Result of GetAccountSetting; Email is null when no sync row matched.
 */
using System;

namespace SRLicense.Models
{
    public class AccountSettingModel
    {
        public Guid? AccountId { get; set; }
        public Guid? CompanyId { get; set; }
        public string Email { get; set; }
    }
}
