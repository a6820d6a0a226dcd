/*
 * Records that the menu or kiosk data changed, so the devices that hold a copy of it (menu,
 * kiosk) know they must download it again. The mark is the app_settings row of application 19
 * (the menu and kiosk settings, where activate_food_court also lives) with field "require_sync",
 * set to TRUE by the saves that call it (groups, products, kiosk options and images, food-court
 * connections); the row is created the first time.
 */
using DominioDatos;
using DominioDatos.LogicaNegocio;
using Entidades;
using NHibernate;
using NHibernate.Criterion;
using System.Linq;

namespace MenuElectronico.Utils
{
    public static class SyncUtil
    {
        public const short AppId = 19;
        public const string Field = "require_sync";

        public static void RequireSync()
        {
            AppSettings setting = AppSettingsNeg.Obtener(AppId)
                .FirstOrDefault(x => x.Field != null && x.Field.ToLower().Equals(Field));
            if (setting == null)
            {
                long maxId;
                using (ISession s = NHBD.OpenSession())
                {
                    maxId = s.QueryOver<AppSettings>().Select(Projections.Max<AppSettings>(x => x.Id)).SingleOrDefault<long?>() ?? 0;
                }
                setting = new AppSettings() { Id = maxId + 1, AppId = AppId, Field = Field };
            }
            setting.Value = "TRUE";
            AppSettingsNeg.Guardar(setting);
        }
    }
}
