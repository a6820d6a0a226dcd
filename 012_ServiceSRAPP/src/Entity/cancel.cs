/*
 * Carries cancellation data: Cancelacion identifies a cancelled sale with its reason, account and
 * time, and TempCancela holds one cancelled product line with its price and quantity.
 */
using ServiceSRAPP.Helper;
using System;
using System.Net.Http;

namespace ServiceSRAPP.Entity
{
    internal class Cancelacion
    {
        public string SaleRestaurantId { get; set; }
        public string CompanyId { get; set; }

        public string Reason { get; set; }
        public string AccountId { get; set; }

        public Nullable<DateTime> TimeMarkCancelled { get; set; }
    }
}

namespace ServiceSRAPP.Entidades
{
    /// <summary>
    /// This has the same properties as ServiceSRAPP.Entity.Cancelacion but is a separate type, so
    /// the using directive decides which one a file gets and values must be copied field by field
    /// between them.
    /// </summary>
    internal class Cancelacion
    {
        public string SaleRestaurantId { get; set; }
        public string CompanyId { get; set; }

        public string Reason { get; set; }
        public string AccountId { get; set; }

        public Nullable<DateTime> TimeMarkCancelled { get; set; }
    }

    internal class TempCancela
    {
        public long foliocheque { get; set; }
        public decimal cantidad { get; set; }
        public string comanda { get; set; }
        public string idproducto { get; set; }
        public string razon { get; set; }
        /// <summary>
        /// fecha is nullable, so a line can be recorded without a cancellation time.
        /// </summary>
        public Nullable<DateTime> fecha { get; set; }

        public decimal precio { get; set; }

    }
}
