/*
 * Carries one status change for a sale, identified by sale, company and account ids, with an
 * optional reason; Status and Date are nullable, so a change can omit either.
 */
using System;

namespace ServiceSRAPP.Entidades
{
    internal class ActualizaStatus
    {
        
        public string SaleId { get; set; }
        public string CompanyId { get; set; }
        public string AccountId { get; set; }

        /// <summary>
        /// Para sincronizar un estatus en la tabla de cuentasporcobrar o VTAREST_001
        /// </summary>
        public Nullable<int> Status { get; set; }
        public string Reason { get; set; }
        public Nullable<DateTime> Date { get; set; }

    }
}
