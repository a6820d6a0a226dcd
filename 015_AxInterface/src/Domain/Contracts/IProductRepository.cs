/*
 * Saves batches of ProductModel, with one method for each EApplication member, and each returns an
 * int.
 */
using System.Collections.Generic;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface IProductRepository
    {
        int SaveNSHoteles(IEnumerable<ProductModel> products);

        int SaveSoftRestaurant(IEnumerable<ProductModel> products);
    }
}
