/*
 * Maps menu groups to grupos and keeps two images: imagen_menu as nvarchar(max) text and
 * imagenmenuelectronico as a binary blob.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class GrupoMap : ClassMap<Grupo>
    {
        public GrupoMap()
        {
            Table("grupos");

            Id(x => x.idgrupo).GeneratedBy.Assigned();
            Map(x => x.descripcion);
            Map(x => x.imagen_menu).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            Map(x => x.imagenmenuelectronico).CustomType("BinaryBlob");
        }
    }
}
