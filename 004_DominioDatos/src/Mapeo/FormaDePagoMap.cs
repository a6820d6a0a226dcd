/*
 * Maps payment methods to formasdepago with an assigned id, a description, a type and a kiosk
 * visibility flag.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class FormaDePagoMap : ClassMap<FormaDePago>
    {
        public FormaDePagoMap()
        {
            Table("formasdepago");
            Id(x => x.idformadepago).GeneratedBy.Assigned();
            Map(x => x.descripcion);
            Map(x => x.tipo);
            // Required with default 0, so rows that exist when the column is added start at 0.
            Map(x => x.visible_kiosco).Not.Nullable().Default("0");
        }
    }
}
