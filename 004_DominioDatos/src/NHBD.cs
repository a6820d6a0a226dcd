/*
 * Builds one NHibernate session factory for a SQL Server database and hands out sessions from it.
 * The connection string comes from a Cadena built from a fixed name and the "ruta" app setting,
 * and cfg registers every Fluent mapping in this assembly. The first call to CreateSessionFactory
 * also updates the schema, and later calls reuse the cached factory. BorrarYCrearBD instead drops
 * and recreates all mapped tables. Each method rethrows any failure wrapped in an exception named
 * after itself.
 */
using CadConexion;
using System;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using NHibernate;
using System.Reflection;
using System.Configuration;


namespace DominioDatos
{
    public class NHBD
    {
        /// <summary>
        /// Set only after a build succeeds, so after a failure it stays null and the next call
        /// tries again.
        /// </summary>
        private static ISessionFactory SFactory;
        public static CadConexion.Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static field initializers run in text order, so cc already exists when this line calls
        /// it.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();

        private static FluentConfiguration cfg()
        {
            try
            {
                return Fluently.Configure().Database(MsSqlConfiguration.MsSql2008.ConnectionString(cadenaConexion)).Mappings(
                    m =>
                    {
                        // Picks up every ClassMap in this assembly, so a new map class is included
                        // without any change here.
                        m.FluentMappings.AddFromAssembly(Assembly.GetExecutingAssembly());
                    }
                    );
            }

            catch (Exception e) { throw new Exception("NHBD.cfg", e); }
        }

        private static void BuildSchema(NHibernate.Cfg.Configuration config)
        {
            // Execute(false, true) does not echo the DDL to the console but does run it against
            // the database; SchemaUpdate adds missing tables and columns and never drops existing
            // ones.
            new SchemaUpdate(config).Execute(false, true);
        }
        
        public static ISessionFactory CreateSessionFactory()
        {
            try
            {
                if (SFactory == null)
                {
                    SFactory = cfg().ExposeConfiguration(BuildSchema).BuildSessionFactory();
                }
                return SFactory;
            }
            catch (Exception e) { throw new Exception("NHBD.CreateSessionFactory", e); }
        }

        public static ISession OpenSession()
        {
            try
            {
                return CreateSessionFactory().OpenSession();
            }
            catch (Exception e) { throw new Exception("NHBD.OpenSession", e); }
        }

        public static IStatelessSession OpenSessionStateLess()
        {
            try
            {
                return CreateSessionFactory().OpenStatelessSession();
            }
            catch (Exception e) { throw new Exception("NHBD.OpenSessionStateLess", e); } 
        }

        public static void BorrarYCrearBD()
        {
            try
            {
                // Builds a separate factory only so that DroopCreateSchema runs; that factory is
                // not stored in SFactory.
                cfg().ExposeConfiguration(DroopCreateSchema).BuildSessionFactory().Dispose();
            }

            catch (Exception e) { throw new Exception("NHBD.BorrarYCrearBD", e); }
        }

        private static void DroopCreateSchema(NHibernate.Cfg.Configuration cfg)
        {
            try
            {
                var schema = new SchemaExport(cfg);

                // Drop runs before Create, so every mapped table comes back empty and all existing
                // rows are lost.
                schema.Drop(false, true);
                schema.Create(false, true);
            }

            catch (Exception e) { throw new Exception("NHBD.DroopCreateSchema", e); }
        }
    }
}
