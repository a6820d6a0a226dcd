/*
 * Has the same shape as ISettingsRepository but returns ERPConfigModel entries.
 */
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ISettingsRepositoryERP
    {
        IEnumerable<ERPConfigModel> Get();
    }
}
