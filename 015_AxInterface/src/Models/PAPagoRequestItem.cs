/*
 * One payment with its form, amount and bank account, all carried as strings.
 */
namespace AxInterface.Models
{
    public class PAPagoRequestItem
    {
        public string formaPago { get; set; }
        public string monto { get; set; }
        public string cuentaBancaria { get; set; }
    }
}
