/*
 * Factory contract whose only method returns an AxInterface.Data SqlDbContext.
 */
using AxInterface.Data;

namespace AxInterface.Domain.Contracts
{
    public interface IDbContextFactory
    {
        SqlDbContext CreateDbContext();
    }
}
