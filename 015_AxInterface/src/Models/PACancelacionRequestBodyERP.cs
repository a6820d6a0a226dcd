/*
 * Request body that lists the orders to cancel, each one a salecancelacionventasPaymentModel.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PACancelacionRequestBodyERP
    {
        public IEnumerable<salecancelacionventasPaymentModel> cancelacion { get; set; }
    }
}
