/*
 * Looks up, lists, saves and deletes kiosk connections, each call in its own session. Lookups
 * filter by IdConexion only when a real Guid is given. Saving turns Guid.Empty into null first, so
 * an empty Guid never reaches the database as an identifier. Saving and deleting each commit one
 * transaction. Any failure is rethrown as an ArgumentException that carries only the inner
 * message.
 */
using CadConexion;
using Entidades;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using System;
using System.Configuration;
using System.Linq;

namespace DominioDatos.LogicaNegocio
{
    public class ConexionKioskoNeg
    {
        /// <summary>
        /// Built once, when the class is first used, from the ruta entry of the application config.
        /// An exception here surfaces as a TypeInitializationException on first access to any
        /// member.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);

        public static ConexionKiosko Obtener(ConexionKiosko conexion)
        {
            using (ISession s = NHBD.OpenSession())
            {
                IQueryOver<ConexionKiosko, ConexionKiosko> query = s.QueryOver<ConexionKiosko>();
                // conexion itself must not be null. With no usable id the query has no filter, so
                // the method returns the first row the database yields, or null for an empty
                // table.
                if (conexion.IdConexion != null && conexion.IdConexion != Guid.Empty)
                {
                    query = query.Where(x => x.IdConexion == conexion.IdConexion);
                }
                return query.List().FirstOrDefault();
            }
        }
        public static System.Collections.Generic.IList<ConexionKiosko> Obtener()
        {
            using (NHibernate.ISession sesion = NHBD.OpenSession())
            {
                return sesion.QueryOver<ConexionKiosko>()
                    .OrderBy(x => x.Nombre).Asc
                    .List();
            }
        }
        public static bool Guardar(ConexionKiosko conexion)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    // With a null id SaveOrUpdate normally inserts a new row; with any other id it
                    // updates the existing one.
                    if (conexion.IdConexion == Guid.Empty)
                    {
                        conexion.IdConexion = null;
                    }
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(conexion);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar la conexión : " + ex.Message);
            }
        }
        public static bool Eliminar(ConexionKiosko conexion)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.Delete(conexion);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al eliminar la conexión : " + ex.Message);
            }
        }
      
    }
}
