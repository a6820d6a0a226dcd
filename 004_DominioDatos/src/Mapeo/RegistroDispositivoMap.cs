/*
 * Maps device registrations to registro_dispositivos, with explicit snake_case columns and fixed
 * SQL lengths for the text fields. Licences in DeviceLicenseStore refer to a row here through its
 * folio.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class RegistroDispositivoMap : ClassMap<RegistroDispositivo>
    {
        public RegistroDispositivoMap()
        {
            this.Table("registro_dispositivos");

            // Increment reads the highest folio once and then counts up in memory; for example, a
            // highest value of 41 gives 42, then 43.
            this.Id(x => x.Folio).Column("folio").GeneratedBy.Increment();
            // The varchar sizes shape only the created columns; this mapping does not shorten
            // values.
            this.Map(x => x.IdDispositivo).Column("id_dispositivo").CustomSqlType("varchar(60)").Not.Nullable();
            this.Map(x => x.NumeroControl).Column("numerocontrol").CustomSqlType("varchar(60)").Not.Nullable();
            this.Map(x => x.ContraseniaControl).Column("contraseniacontrol").CustomSqlType("varchar(30)").Not.Nullable();
            this.Map(x => x.Fecha).Column("fecha").Not.Nullable();
            this.Map(x => x.NombreDispositivo).Column("nombre_dispositivo").CustomSqlType("varchar(100)").Not.Nullable();
            this.Map(x => x.Contraclave).Column("contraclave").CustomSqlType("varchar(100)").Nullable();
            // Nullable with default 0 in the schema; an unset property is still written as NULL.
            this.Map(x => x.Habilitado).Column("habilitado").Nullable().Default("0");
            this.Map(x => x.Vigencia).Column("vigencia").CustomSqlType("varchar(500)").Not.Nullable();
            this.Map(x => x.SistemaRegistro).Column("sistema_registro").Not.Nullable();
            this.Map(x => x.UltimaActualizacion).Column("ultima_actualizacion").Not.Nullable();
            this.Map(x => x.IdCajaMercadoPago).Column("id_caja_mercadopago").Nullable().CustomSqlType("varchar(255)"); // MERCADO PAGO
            // Required with default 0, so registrations that exist when the column is added get 0.
            this.Map(x => x.UsarMercadoPago).Column("usar_mercadopago").Not.Nullable().Default("0"); // MERCADO PAGO
            this.Map(x => x.Aplicacion).Column("aplicacion").Nullable(); 
        }
    }
}
