/*
 * Reads and saves AppSettings rows, opening a new NHibernate session for each call, so the
 * entities returned are detached once the method returns. Settings are grouped by an application
 * id, and a single setting is picked by field name ignoring case. ProductoNeg reads the BO_DESKTOP
 * field of application 1 through the list overload.
 */
using System.Linq;
using Entidades;
using NHibernate;
using System;
using System.Collections.Generic;
using NHibernate.Linq;

namespace DominioDatos.LogicaNegocio
{
    public class AppSettingsNeg
    {
        public static List<Entidades.AppSettings> Obtener(Int16 appId) {
            List<Entidades.AppSettings> _settings;

            using (ISession s = NHBD.OpenSession())
            {
                _settings = s.QueryOver<Entidades.AppSettings>().Where(x => x.AppId == appId).List().ToList();
            }
            return _settings;
        }

        public static Entidades.AppSettings Obtener(Int16 appId, string field) {
            AppSettings _setting;

            using (ISession s = NHBD.OpenSession()) {
                // SingleOrDefault returns null when no row matches. It throws when more than one
                // row of the app has the same field name after upper-casing.
                _setting = s.QueryOver<Entidades.AppSettings>().Where(x => x.AppId == appId && x.Field !=null && x.Field.ToUpper()==field.ToUpper()).SingleOrDefault();
            }
            return _setting;
        }

        public static bool Guardar(Entidades.AppSettings setting)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // A failure here or at Commit lands in the catch, so the method either
                        // returns true or throws.
                        s.SaveOrUpdate(setting);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar la configuración : " + ex.Message);
            }
        }
    }
}
