/*
 * Status update for an external sale: sale, company and account ids, status code, reason,
 * cancellation confirmation flag and date.
 */
using System;

namespace ServiceSRAPP.Entity
{
    class ActualizaStatus
    {
        public string SaleId { get; set; }
        public string CompanyId { get; set; }
        public string AccountId { get; set; }
        public Nullable<int> Status { get; set; }
        public string Reason { get; set; }
        public bool ConfirmCancelation { get; set; }
        public Nullable<DateTime> Date { get; set; }
    }
}
