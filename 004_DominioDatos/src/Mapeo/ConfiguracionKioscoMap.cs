/*
 * Maps per-company kiosk settings to ConfiguracionKiosco, one row per company. It holds switches
 * for dine-in, take-away, table and order numbers, payment choices, ticket printing, transition
 * timings, screen colours and a separate food court appearance.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class ConfiguracionKioscoMap : ClassMap<ConfiguracionKiosco>
    {
        public ConfiguracionKioscoMap()
        {
            this.Table("ConfiguracionKiosco");

            // The company id is the key and the caller assigns it, so each company has at most one
            // settings row.
            this.Id(x => x.IdEmpresa).GeneratedBy.Assigned();
            this.Map(x => x.UsarComerAqui);
            this.Map(x => x.UsarParaLlevar);
            this.Map(x => x.UsarNumeroMesa);
            // Not null with default 1, so when SchemaUpdate adds this column to a table that
            // already has rows, those rows get 1.
            this.Map(x => x.TipoTecladoNumeroMesa).Not.Nullable().Default("1");
            this.Map(x => x.UsarNumeroOrden);
            this.Map(x => x.TipoTecladoNumeroOrden).Not.Nullable().Default("1");
            this.Map(x => x.UsarPagarEnCaja);
            this.Map(x => x.UsarPagarAqui);
            this.Map(x => x.DesglosarProductosTicketPagarCaja);
            this.Map(x => x.UsarDescripcionDelivery);
            this.Map(x => x.ImprimirComandaPagarCaja);
            // Both transition timings are required and default to 5.
            this.Map(x => x.SegundosTransicionInicio).Not.Nullable().Default("5");
            this.Map(x => x.SegundosTransicionPromocional).Not.Nullable().Default("5");
            this.Map(x => x.TipoFondoPantalla).Not.Nullable().Default("1");
            this.Map(x => x.ColorFondo);
            this.Map(x => x.ColorTexto);
            this.Map(x => x.UsarFoodCourt);
            this.Map(x => x.FoodCourtTipoFondoPantalla).Not.Nullable().Default("1");
            this.Map(x => x.FoodCourtColorFondo);
            this.Map(x => x.FoodCourtColorTexto);
        }
    }
}
