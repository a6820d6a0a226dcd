/*
 * Reads the ERP connection settings from AxConfig through the shared SqlDbContext. Get returns
 * every row with its base URI, token, API version, company, last download, download interval and
 * active flag.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace AxInterface.Domain.Repositories
{
    public class SettingsRepository : ISettingsRepository
    {
        private readonly SqlDbContext _dbContext;

        public SettingsRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public IEnumerable<AxConfigModel> Get()
        {
            const string query = @"SELECT Id, BaseUri, Token, ApiVersion, Compannia, UltimaDescarga, IntervaloDescarga, Activo FROM AxConfig;";
            return _dbContext.GetWithQuery<AxConfigModel>(query);
        }
    }
}
