/*
 * Reads and saves company records and updates a company's two menu images. Obtener returns every
 * company, and ConfiguracionKioscoNeg takes the first one as the default company. Actualizar
 * differs from Guardar: it is an instance method, and it writes only the two image columns with an
 * HQL bulk update, leaving every other field untouched.
 */
using System;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Entidades;
using System.Collections.Generic;

namespace DominioDatos.LogicaNegocio
{
    public class EmpresaNeg
    {
        public static List<Entidades.Empresa> Obtener()
        {
            using (ISession s = NHBD.OpenSession())
            {
                return s.QueryOver<Entidades.Empresa>().List().ToList();
            }
        }

        public static bool Guardar(Entidades.Empresa empresa)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {                       
                        s.SaveOrUpdate(empresa);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar empresa : " + ex.Message);
            }
        }

        public void Actualizar(Empresa empresa)
        {
            // The HQL names the entity properties imagenLogo and imagenPortada, while the values
            // come from imagen_logo_menu and imagen_portada_menu. Only the row with the given
            // idempresa changes, and nothing changes if no row matches; errors are not wrapped
            // here.
            string query = "update Empresa E set E.imagenLogo=:imagen_logo_menu,E.imagenPortada=:imagen_portada_menu where E.idempresa = :IDEmpresa";
            using (ISession s = NHBD.OpenSession())
            {
                using (ITransaction tx = s.BeginTransaction())
                {
                    s.CreateQuery(query)
                        .SetString("imagen_logo_menu",empresa.imagen_logo_menu)
                        .SetString("imagen_portada_menu",empresa.imagen_portada_menu)
                        .SetString("IDEmpresa",empresa.idempresa)
                        .ExecuteUpdate();
                    
                    tx.Commit();
                }
            }
        }
    }
}
