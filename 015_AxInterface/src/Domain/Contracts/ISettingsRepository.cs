/*
 * Returns all stored AxConfigModel entries and takes no filter.
 */
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ISettingsRepository
    {
        IEnumerable<AxConfigModel> Get();
    }
}
