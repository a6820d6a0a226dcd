/*
 * Describes a payment method with a description, a numeric tipo and a visible_kiosco flag.
 */
namespace Entidades
{
    public class FormaDePago
    {
        public virtual string idformadepago { get; set; }
        public virtual string descripcion { get; set; }
        public virtual int tipo { get; set; }
        public virtual bool visible_kiosco { get; set; }
    }
}
