/*
 * Links an app payment method id to a local idformadepago; id is a long here, while the Entity
 * class of this name uses an int identity key.
 */
namespace ServiceSRAPP.Entidades
{
    public class PaymentMethodSRAPP
    {
        public long id { get; set; }
        public int PaymentMethodId { get; set; }
        public string Name { get; set; }
        public bool StatusPayment { get; set; }
        public string idformadepago { get; set; }
    }

}
