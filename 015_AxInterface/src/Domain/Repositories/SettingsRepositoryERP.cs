/*
 * Reads every row of ERPConfig through GetWithQuery, which copies each selected column onto the
 * ERPConfigModel property of the same name, ignoring case; columns with no matching property or a
 * NULL value are skipped.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Utilities;

using System.Collections.Generic;

namespace AxInterface.Domain.Repositories
{
    public class SettingsRepositoryERP : ISettingsRepositoryERP
    {
        private readonly SqlDbContext _dbContext;

        public SettingsRepositoryERP(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public IEnumerable<ERPConfigModel> Get()
        {
            return _dbContext.GetWithQuery<ERPConfigModel>("select id,Baseuri,Compania,Tiposervicio,_resource,Content_Type from ERPConfig");
        }
    }

}
