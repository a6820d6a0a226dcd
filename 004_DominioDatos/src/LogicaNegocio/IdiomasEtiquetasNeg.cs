/*
 * Reads and saves language labels. Asking for one label id returns only its rows for language 1.
 * Asking with no id returns every label in every language, sorted by id_idioma in memory.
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
    public class IdiomasEtiquetasNeg
    {
        public static System.Collections.Generic.IList<Entidades.IdiomasEtiquetas> Obtener(Entidades.IdiomasEtiquetas etiqueta)
        {
            using (ISession s = NHBD.OpenSession())
            {
                IQueryOver<IdiomasEtiquetas, IdiomasEtiquetas> etiquetas = s.QueryOver<IdiomasEtiquetas>();
                if (!string.IsNullOrEmpty(etiqueta?.id_etiqueta))
                {
                	etiquetas = etiquetas.Where(x => x.id_etiqueta == etiqueta.id_etiqueta && x.id_idioma == 1);
                }
                // OrderBy is stable, so rows of the same language keep the order in which the
                // database returned them.
                return etiquetas.List().OrderBy(x => x.id_idioma).ToList();
            }
        }

        public static bool Guardar(Entidades.IdiomasEtiquetas etiqueta)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // Failures are rethrown as ArgumentException with the inner message, so
                        // true is the only value ever returned.
                        s.SaveOrUpdate(etiqueta);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar etiqueta : " + ex.Message);
            }
        }
    }
}
