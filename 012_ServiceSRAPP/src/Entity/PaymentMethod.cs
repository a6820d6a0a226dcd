/*
 * Models payment data three ways: one payment on a sale as the app sends it, a stored mapping from
 * an app payment method to a local idformadepago with a StatusPayment flag, and a request row
 * carrying the same id and name with an IsSelected flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Métodos de pago la tabla puede ser por medio de la App.config
    /// </summary>
    public class PaymentMethod
    {
        public int PaymentMethodID { get; set; }
        public string Name { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<decimal> ExchangeRate { get; set; }
        public Nullable<decimal> Change { get; set; }
        public string Reference { get; set; }
        public string PaymentReferenceID { get; set; }
        public string PaymentReference { get; set; }
        public string CardNumber { get; set; }
        public Nullable<decimal> PreviusBalance { get; set; }
    }

    public class PaymentMethodSRAPP
    {
        /// <summary>
        /// Identity means the database assigns id on insert and EF writes it back, so a value set
        /// before saving is not used.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id { get; set; }
        public int PaymentMethodId { get; set; }
        public string Name { get; set; }
        public bool StatusPayment { get; set; }
        public string idformadepago { get; set; }

        /// <summary>The platform's id of the method, the PaymentReferenceID its sales carry.</summary>
        [NotMapped]
        public int APIid { get { return PaymentMethodId; } }
    }

    /// <summary>
    /// PaymentMethodRequest has no key attributes, so it works only as a data carrier here.
    /// </summary>
    public class PaymentMethodRequest
    {
        public int id { get; set; }
        public int PaymentMethodId { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
