/*
 * Describes the cancelled lines of one sale: nullable Guid ids for account, company and sale, plus
 * a list of per-line details giving date, reason, user reference and quantity.
 */
using Newtonsoft.Json;
using ServiceSRAPP.Entity;
using System;
using System.Collections.Generic;

namespace ServiceSRAPP.Entity
{
    public class SaleCancelledParentModel
    {
        public Nullable<Guid> AccountId { get; set; }
        public Nullable<Guid> CompanyId { get; set; }
        public Nullable<Guid> SaleId { get; set; }

        /// <summary>
        /// [JsonIgnore] keeps the local cheque folio out of the JSON, so it stays on this side and
        /// never reaches the receiver.
        /// </summary>
        [JsonIgnore]
        public long FolioCheque { get; set; }
        public IList<SaleCancelledDetailModel> CancelledDetails { get; set; }
    }

    public class SaleCancelledDetailModel
    {
        public Nullable<Guid> SaleDetailId { get; set; }
        public Nullable<DateTime> Date { get; set; }
        public string Reason { get; set; }
        public string ReferenceUser { get; set; }
        public Nullable<decimal> Quantity { get; set; }
    }
}
