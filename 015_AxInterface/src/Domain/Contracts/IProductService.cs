/*
 * Fetches products for a string date range for the given application and returns an int.
 */
using AxInterface.Core;

namespace AxInterface.Domain.Contracts
{
    public interface IProductService
    {
        int GetProducts(string startDate, string endDate, EApplication application);
    }
}
