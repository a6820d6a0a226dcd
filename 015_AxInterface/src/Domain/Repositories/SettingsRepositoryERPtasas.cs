/*
 * Reads the three tax names and rates from the parametros table into ERPCONFIGPARAME objects via
 * GetWithQuery. That method matches columns to properties by name regardless of case and leaves a
 * property unset when its column is NULL.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Utilities;

using System.Collections.Generic;

namespace AxInterface.Domain.Repositories
{
    public class SettingsRepositoryERPtasas : ISettingsRepositoryERPtasas
    {
        private readonly SqlDbContext _dbContext;

        public SettingsRepositoryERPtasas(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public IEnumerable<ERPCONFIGPARAME> Get()
        {
            return _dbContext.GetWithQuery<ERPCONFIGPARAME>("select  Nombreimpuesto1 ,Impuesto1,Nombreimpuesto2,Impuesto2,Nombreimpuesto3,Impuesto3 from parametros");
        }
    }
}
