/*
 * Maps kiosk connections to ConexionKiosko: a name, server, port, image and a weekly schedule.
 * Each day has an Aplica flag plus start and end columns, and the flags are nullable with a schema
 * default of 0.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class ConexionKioskoMap : ClassMap<ConexionKiosko>
    {
        public ConexionKioskoMap()
        {
            this.Table("ConexionKiosko");

            // NHibernate creates the Guid key on save, so new objects need no id set.
            Id(x => x.IdConexion).GeneratedBy.Guid();
            // Orden is stored in a column named PriorityOrder.
            Map(x => x.Orden).Column("PriorityOrder");
            Map(x => x.Nombre);
            Map(x => x.Servidor);
            Map(x => x.Puerto);
            // StringClob with nvarchar(max) keeps long image text from being cut to the default
            // string length.
            Map(x => x.Imagen).CustomType("StringClob").CustomSqlType("nvarchar(max)");
            // The default goes into the generated column definition; rows that NHibernate inserts
            // carry whatever the property holds.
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
