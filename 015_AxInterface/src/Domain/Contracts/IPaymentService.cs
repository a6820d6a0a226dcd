/*
 * Sends one payment of the given EServiceType for a parent id, or marks that payment pending.
 */
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface IPaymentService
    {
        ServiceResponse CreatePayment(EServiceType serviceType, int parentId);

        void SetPaymentPending(EServiceType serviceType, int parentId);
    }
}
