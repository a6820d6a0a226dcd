/*
 * Reads and writes device registration records through an NHibernate session opened per call.
 * Obtener filters by whichever fields of the sample record are set; Guardar persists one record in
 * its own transaction. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace DominioDatos.LogicaNegocio
{
    /// <summary>
    /// Clase que ayuda a administrar los registros de dispositivos
    /// </summary>
    public class RegistroDispositivoNeg
    {
        /// <summary>
        /// Obtiene una lista de registros de dispositivos
        /// </summary>
        /// <param name="registro">Entidades.RegistroDispositivo a buscar</param>
        /// <returns>Una lista de registros de dispositivos</returns>
        public static IList<Entidades.RegistroDispositivo> Obtener(Entidades.RegistroDispositivo registro)
        {
            using (ISession session = DominioDatos.NHBD.OpenSession())
            {
                var query = session.QueryOver<Entidades.RegistroDispositivo>();

                // A null sample applies no filter, so every registration is returned.
                if (registro != null)
                {
                    //Procesa parámetros
                    if (registro?.Folio != null) query = query.Where(x => x.Folio == registro.Folio);
                    // Set filters are combined with AND.
                    if (registro?.IdDispositivo != null) query = query.Where(x => x.IdDispositivo == registro.IdDispositivo);
                    // Whitespace-only application names are ignored instead of matching empty
                    // values.
                    if (!string.IsNullOrWhiteSpace(registro?.Aplicacion)) query = query.Where(x => x.Aplicacion == registro.Aplicacion);
                }

                // Ordering by folio happens in memory after List() runs the query, and the session
                // is still open here.
                return query.List().OrderBy(x => x.Folio).ToList();
            }
        }

        /// <summary>
        /// Crea un nuevo registro de dispositivo
        /// </summary>
        /// <param name="registro">El registro de dispositivo a crear</param>
        /// <returns>True o false si la operación fue correcta</returns>
        public static bool Guardar(Entidades.RegistroDispositivo registro)
        {
            try
            {
                using (ISession session = DominioDatos.NHBD.OpenSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    // NHibernate decides whether this inserts or updates.
                    session.SaveOrUpdate(registro);
                    // If anything throws before Commit, the transaction is disposed uncommitted.
                    transaction.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including opening the session, becomes an ArgumentException
                // carrying only the message, so Guardar never returns false.
                throw new ArgumentException("Error al guardar registro_dispositivos : " + ex.Message);
            }
        }
    }
}
