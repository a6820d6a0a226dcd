/*
 * Reads NSHoteles advance, POS and tip payments as PaymentModel. It lists pending payments for a
 * service type as IntegerKeyRow keys and updates a payment by service type and parent id.
 */
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface IPaymentRepository
    {
        PaymentModel GetAdvancePaymentNSHoteles(int paymentId);

        PaymentModel GetPOSPaymentNSHoteles(int paymentId);

        /// <summary>
        /// Tip payments are looked up by order id, not by payment id.
        /// </summary>
        PaymentModel GetTipPaymentNSHoteles(int orderId);

        IEnumerable<IntegerKeyRow> GetPendingPayments(EServiceType serviceType);

        void UpdatePayment(EServiceType serviceType, int parentId);
    }
}
