/*
 * Reads and saves payment methods. Reading returns either the one method with the given
 * idformadepago or all of them, sorted by descripcion in memory after the query. Saving wraps
 * SaveOrUpdate in a transaction and rethrows any failure as ArgumentException.
 */
using CadConexion;
using System.Linq;
using Entidades;
using NHibernate;
using System;
using NHibernate.Linq;
using System.Collections.Generic;

namespace DominioDatos.LogicaNegocio
{
    public class FormaDePagoNeg
    {
        public static System.Collections.Generic.IList<Entidades.FormaDePago> Obtener(Entidades.FormaDePago formaDePago)
        {
            using (ISession s = NHBD.OpenSession())
            {
                IQueryOver<FormaDePago, FormaDePago> formaspago = s.QueryOver<FormaDePago>();
                // A null argument and an empty id both mean no filter. The result is always a new
                // list: empty when nothing matches, never null.
                if (!string.IsNullOrEmpty(formaDePago?.idformadepago))
                {
                	formaspago = formaspago.Where(x => x.idformadepago == formaDePago.idformadepago);
                }
                return formaspago.List().OrderBy(x => x.descripcion).ToList();
            }
        }

        public static bool Guardar(Entidades.FormaDePago formaDePago)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(formaDePago);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar forma de pago : " + ex.Message);
            }
        }
    }
}
