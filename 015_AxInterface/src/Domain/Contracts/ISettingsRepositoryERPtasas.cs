/*
 * Has the same shape as ISettingsRepositoryERP but returns the tax names and rates as
 * ERPCONFIGPARAME entries.
 */
using System.Collections.Generic;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ISettingsRepositoryERPtasas
    {
        IEnumerable<ERPCONFIGPARAME> Get();
    }
}
