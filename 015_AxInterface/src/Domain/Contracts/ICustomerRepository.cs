/*
 * Saves batches of ClientModel, with one method for each EApplication member, and each returns an
 * int.
 */
using System.Collections.Generic;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ICustomerRepository
    {
        int SaveNSHoteles(IEnumerable<ClientModel> clients);

        int SaveSoftRestaurant(IEnumerable<ClientModel> clients);
    }
}
