/*
 * Hands out one SqlDbContext, built from the configuration path and header given at construction,
 * and keeps reusing it until it is disposed.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;

namespace AxInterface.Domain
{
    public class DbContextFactory : IDbContextFactory
    {
        private readonly string _iniPath;
        private readonly string _iniHeader;

        public DbContextFactory(string iniPath, string iniHeader)
        {
            _iniPath = iniPath;
            _iniHeader = iniHeader;
        }
        
        protected SqlDbContext Context { get; set; }

        public SqlDbContext CreateDbContext()
        {
            // If there is no context yet or the current one is disposed, a new one is built;
            // otherwise every caller gets the same shared instance.
            if (Context?.IsDisposed ?? true)
            {
                Context = new SqlDbContext
                {
                    ConfigurationFilePath = _iniPath,
                    ConfigurationHeader = _iniHeader
                };
            }

            return Context;
        }
    }
}
