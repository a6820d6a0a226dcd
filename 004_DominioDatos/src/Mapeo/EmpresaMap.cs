/*
 * Maps companies to Empresas with an assigned idempresa, a name, menu name, slogan, KPI report
 * field, and menu logo and cover images.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class EmpresaMap : ClassMap<Empresa>
    {
        public EmpresaMap()
        {
            Table("Empresas");

            Id(x => x.idempresa).GeneratedBy.Assigned();
            // Both images are stored as nvarchar(max) text through StringClob, so large values are
            // not cut to the default length.
            Map(x => x.imagen_logo_menu).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            Map(x => x.imagen_portada_menu).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            Map(x => x.nombre);
            Map(x => x.reportes_grafica_kpi);
            Map(x => x.nombre_menu);
            Map(x => x.eslogan);
            Map(x => x.a86ed5f9d02ec5b3).Not.Insert().Not.Update();
        }
    }
}
