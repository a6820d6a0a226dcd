/*
 * Maps kiosk images to ImagenesKiosco: the image text, its type, the action tied to it and a
 * related id, its order and when it is visible. Scheduling follows the same pattern as the
 * connection map, with a per-day flag plus start and end columns.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class ImagenKioscoMap : ClassMap<ImagenKiosco>
    {
        public ImagenKioscoMap()
        {
            Table("ImagenesKiosco");

            // NHibernate generates the Guid key on save.
            Id(x => x.IdImagen).GeneratedBy.Guid();
            Map(x => x.IdEmpresa);
            Map(x => x.Imagen).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            // Giving the enum itself as the custom type stores its integer value, so renumbering
            // enum members would change how existing rows read back.
            Map(x => x.TipoImagen).CustomType<ETipoImagen>();
            Map(x => x.AccionImagen).CustomType<EAccionImagen>();
            Map(x => x.AccionIdRelacionado);
            // Stored as PriorityOrder; ORDER is a reserved word in SQL Server.
            Map(x => x.Order).Column("PriorityOrder");
            Map(x => x.TipoVisibilidad).CustomType<ETipoVisibilidad>();
            Map(x => x.AplicaLunes).Nullable().Default("0");
            Map(x => x.AplicaMartes).Nullable().Default("0");
            Map(x => x.AplicaMiercoles).Nullable().Default("0");
            Map(x => x.AplicaJueves).Nullable().Default("0");
            Map(x => x.AplicaViernes).Nullable().Default("0");
            Map(x => x.AplicaSabado).Nullable().Default("0");
            Map(x => x.AplicaDomingo).Nullable().Default("0");
            Map(x => x.LunesInicio);
            Map(x => x.LunesFin);
            Map(x => x.MartesInicio);
            Map(x => x.MartesFin);
            Map(x => x.MiercolesInicio);
            Map(x => x.MiercolesFin);
            Map(x => x.JuevesInicio);
            Map(x => x.JuevesFin);
            Map(x => x.ViernesInicio);
            Map(x => x.ViernesFin);
            Map(x => x.SabadoInicio);
            Map(x => x.SabadoFin);
            Map(x => x.DomingoInicio);
            Map(x => x.DomingoFin);
        }
    }
}
