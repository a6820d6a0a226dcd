/*
 * Gathers one company's kiosk options in a single record keyed by IdEmpresa. They cover which
 * dine-in, take-away, table number, order number and payment choices are offered, ticket and order
 * printing when paying at the till, and screen transition timings. They also set the background
 * type and colours, with a second background set for the food court mode.
 */
namespace Entidades
{
    public class ConfiguracionKiosco
    {
        public virtual string IdEmpresa { get; set; }
        public virtual bool UsarComerAqui { get; set; }
        public virtual bool UsarParaLlevar { get; set; }
        public virtual bool UsarNumeroMesa { get; set; }
        /// <summary>
        /// This integer picks a keyboard kind for table number entry, and its meaning is not fixed
        /// by this record; TipoTecladoNumeroOrden works the same way for order numbers.
        /// </summary>
        public virtual int TipoTecladoNumeroMesa { get; set; }
        public virtual bool UsarNumeroOrden { get; set; }
        public virtual int TipoTecladoNumeroOrden { get; set; }
        public virtual bool UsarPagarEnCaja { get; set; }
        public virtual bool UsarPagarAqui { get; set; }
        public virtual bool DesglosarProductosTicketPagarCaja { get; set; }
        public virtual bool ImprimirComandaPagarCaja { get; set; }
        public virtual bool UsarDescripcionDelivery { get; set; }
        /// <summary>
        /// Both transition times are whole seconds.
        /// </summary>
        public virtual int SegundosTransicionInicio { get; set; }
        public virtual int SegundosTransicionPromocional { get; set; }
        public virtual int TipoFondoPantalla { get; set; }
        public virtual string ColorFondo { get; set; }
        public virtual string ColorTexto { get; set; }

        /// <summary>
        /// When set, the FoodCourt fields below provide their own background type and colours, kept
        /// alongside TipoFondoPantalla, ColorFondo and ColorTexto.
        /// </summary>
        public virtual bool UsarFoodCourt { get; set; }

        public virtual int FoodCourtTipoFondoPantalla { get; set; }
        public virtual string FoodCourtColorFondo { get; set; }
        public virtual string FoodCourtColorTexto { get; set; }
    }
}
