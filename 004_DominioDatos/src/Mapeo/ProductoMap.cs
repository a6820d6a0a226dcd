/*
 * Maps products to productos. idgrupo is a plain column holding a group id, not an NHibernate
 * reference, so loading a product never loads its Grupo.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class ProductoMap : ClassMap<Producto>
    {
        public ProductoMap()
        {
            Table("productos");

            Id(x => x.idproducto).GeneratedBy.Assigned();
            Map(x => x.descripcion);
            Map(x => x.descripcion_detalle);
            Map(x => x.idgrupo);
            // As in groups, each product keeps a text image in nvarchar(max) and a binary one as a
            // blob.
            Map(x => x.imagen_menu).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            Map(x => x.calorias);
            Map(x => x.visible_menu);
            Map(x => x.capturar_pendientes);
            Map(x => x.imagenmenuelectronico).CustomType("BinaryBlob");
        }
    }
}
