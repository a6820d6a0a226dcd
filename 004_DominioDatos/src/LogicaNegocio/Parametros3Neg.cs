/*
 * Reads the first row of the parametros3 table, or null if the table is empty. Saving writes
 * CompanyId and AccountId as text with plain SQL inside one transaction, and rethrows any failure
 * as ArgumentException.
 */
using System.Linq;
using CadConexion;
using Entidades;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;

namespace DominioDatos.LogicaNegocio
{
    public class Parametros3Neg
    {
        public static Parametros3 Obtener()
        {
            using (ISession s = NHBD.OpenSession())
            {
                return s.QueryOver<Parametros3>().List().FirstOrDefault();
            }
        }

        public static bool Guardar(Parametros3 parametros)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // The UPDATE has no WHERE clause, so every row of parametros3 receives the
                        // same companyid and accountid. If the table is empty nothing is written,
                        // and the method still returns true.
                        s.CreateSQLQuery("update parametros3 set companyid=:companyid, accountid=:accountid")
                            .SetString("companyid", Convert.ToString(parametros.CompanyId) ?? "")
                            .SetString("accountid", Convert.ToString(parametros.AccountId) ?? "")
                            .ExecuteUpdate();
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar parametros3 : " + ex.Message);
            }
        }
    }
}
