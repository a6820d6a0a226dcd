/*
 * ERP variant of the log repository, keyed by EServiceTypeerp so cancellations can be logged. Each
 * event and error also carries an idturno, a foliointerno and a status.
 */
using AxInterface.Core;
using System;

namespace AxInterface.Domain.Contracts
{
    public interface ILogRepositoryERP
    {
        void SaveEvent(EServiceTypeerp service, string message, int affectedRows ,int Idturno  ,bool enviado , int status, int foliointerno , string body, string docNumber = null);

        /// <summary>
        /// Here folio is a string, while foliointerno is an int.
        /// </summary>
        void SaveError(EServiceTypeerp service, string message, Exception error , int Idturno , string folio, int foliointerno, int status, object id = null, EApplication? application = null);

        void Update(EApplication application);
    }
}
