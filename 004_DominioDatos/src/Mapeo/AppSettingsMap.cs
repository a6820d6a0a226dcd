/*
 * Maps AppSettings to app_settings, one field and value per row for an app, with snake_case column
 * names and an id the caller assigns.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class AppSettingsMap : ClassMap<AppSettings>
    {
        public AppSettingsMap()
        {
            Table("app_settings");

            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.AppId).Column("app_id");
            Map(x => x.Field).Column("field");
            Map(x => x.Value).Column("field_value");
        }
    }
}
