/*
 * Records service events and errors keyed by EServiceType. docNumber, id and application default
 * to null, so callers may leave them out.
 */
using AxInterface.Core;
using System;

namespace AxInterface.Domain.Contracts
{
    public interface ILogRepository
    {
        void SaveEvent(EServiceType service, string message, int affectedRows, string docNumber = null);

        void SaveError(EServiceType service, string message, Exception error, object id = null, EApplication? application = null);

        void Update(EApplication application);
    }
}
