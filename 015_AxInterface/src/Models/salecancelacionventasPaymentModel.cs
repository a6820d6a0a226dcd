/*
 * One order to cancel, identified by its order number and customer id.
 */
namespace AxInterface.Models
{
    public class salecancelacionventasPaymentModel
    {
        public string NumeroOrden { get; set; }
        public string IdCliente { get; set; }
    }
}
