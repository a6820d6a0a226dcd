/*
 * Records an extra notice about a sale: which sale, a numeric notification type, free text and the
 * time it was made.
 */
using System;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// En caso de capturar una información especial, usar esta clase
    /// </summary>
    public class SaleNotification
    {
        public Nullable<Guid> SaleId { get; set; }
        public int NotificationType { get; set; }
        public string Information { get; set; }
        public DateTime Date { get; set; }
    }
}
