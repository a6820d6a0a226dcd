/*
 * Queries and saves device licenses. The lookup treats the passed license as an example: each
 * non-null field among LicenseId, Application, the device record's Folio and the parent license's
 * LicenseId adds one equality filter. All of those filters must hold together.
 */
using CadConexion;
using Entidades;
using NHibernate;
using System;
using System.Linq;
using System.Collections.Generic;

namespace DominioDatos.LogicaNegocio
{
    public class DeviceLicenseStoreNeg
    {
        public static IList<DeviceLicenseStore> Obtener(DeviceLicenseStore licencia)
        {
            using (ISession s = NHBD.OpenSession())
            {
                var query = s.QueryOver<DeviceLicenseStore>();
				// A null licencia, or one whose four fields are all null, returns every license.
				if(licencia != null) {
					if(licencia?.LicenseId != null) {
						query = query.Where(x=>x.LicenseId == licencia.LicenseId);
					}
					if(licencia?.Application != null) {
						query = query.Where(x=>x.Application == licencia.Application);
					}
					if(licencia?.RegistroDispositivo?.Folio != null) {
						query = query.Where(x=>x.RegistroDispositivo.Folio == licencia.RegistroDispositivo.Folio);
					}
					if(licencia?.ParentLicense?.LicenseId != null) {
						query = query.Where(x=>x.ParentLicense.LicenseId == licencia.ParentLicense.LicenseId);
					}
					
				}
                return query.List();
            }
        }

        public static bool Guardar(DeviceLicenseStore licencia)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // SaveOrUpdate inserts or updates depending on the identifier. Failures
                        // are rethrown as ArgumentException, so the method never returns false.
                        s.SaveOrUpdate(licencia);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar devicelicensestore : " + ex.Message);
            }
        }
    }
} 
