/*
 * Mapped record for an open check with well over a hundred columns. It covers identity and
 * numbering, table and waiter, state flags, cancellation and discount data, delivery and
 * call-center details, every stored total and payment split, tax totals, and fields for outside
 * loyalty, coupon, payment and ordering services. The constructor gives the outside-service fields
 * empty or zero starting values and a delivery status of -1, and every other field starts at its
 * type default. Totals are plain stored columns, and one flag lives only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    public class Tempcheques
    {
        /// <summary>
        /// Entity Framework runs this constructor when it loads a row and then sets each mapped
        /// property from the row, so these defaults matter only for records created in code.
        /// Strings start as empty text rather than null and amounts as 0, so a new check saved
        /// without these services stores empty values there instead of null. desc_imp_original and
        /// every field not listed here keep their type default.
        /// </summary>
        public Tempcheques()
        {
            TKC_Token = "";
            TKC_Cupon = "";
            TKC_Recompensa=0;
            TKC_Transaction = "";
            TKC_Authorization = "";
            TKC_ExpirationDate = "";
            campoadicional2 = "";
            campoadicional3 = "";
            estrateca_CardNumber = "";
            estrateca_VoucherText = "";
            campoadicional4 = "";
            campoadicional5 = "";
            sacoa_CardNumber = "";
            sacoa_credits = 0;
            estrateca_TypeDisccount = "";
            estrateca_DiscountCode = "";
            estrateca_DiscountID = "";
            estrateca_DiscountAmount = 0;
            donativo = 0;
            totalcondonativo = 0;
            totalconpropinacargodonativo = 0;
            orderreference = "";
            appname = "";
            paymentproviderid = "";
            paymentprovider = "";
            status_domicilio = -1;
            diet_restrictions = "";
            empaquetado = null;
        }

        /// <summary>
        /// folio is the primary key through [Key], so each check needs a distinct value; numcheque
        /// and seriefolio are separate fields with no key role.
        /// </summary>
        [Key]
        public Int64 folio { get; set; } 
        public string seriefolio { get; set; } 
        public Nullable<Int64> numcheque { get; set; } 
        public Nullable<DateTime> fecha { get; set; }
        public Nullable<DateTime> salidarepartidor { get; set; } 
        public Nullable<DateTime> arriborepartidor { get; set; } 
        public Nullable<DateTime> cierre { get; set; } 
        public string mesa { get; set; } 
        public Nullable<Int32> nopersonas { get; set; } 
        public string idmesero { get; set; } 
        /// <summary>
        /// These state flags are nullable and so have three values; a test such as pagado == false
        /// does not match null, so code reading them must decide how to treat a missing value.
        /// </summary>
        public Nullable<bool> pagado { get; set; } 
        public Nullable<bool> cancelado { get; set; } 
        public Nullable<bool> impreso { get; set; } 
        public Nullable<Int32> impresiones { get; set; } 
        public Nullable<decimal> cambio { get; set; } 
        public Nullable<decimal> descuento { get; set; } 
        public Nullable<Int32> reabiertas { get; set; } 
        public string razoncancelado { get; set; } 
        public Nullable<decimal> orden { get; set; } 
        public Nullable<bool> facturado { get; set; } 
        public string idcliente { get; set; } 
        public string idarearestaurant { get; set; } 
        public string idempresa { get; set; } 
        public Nullable<Int32> tipodeservicio { get; set; } 
        public Nullable<Int64> idturno { get; set; } 
        public string usuariocancelo { get; set; } 
        public string comentariodescuento { get; set; } 
        public string estacion { get; set; } 
        public Nullable<decimal> cambiorepartidor { get; set; } 
        public string usuariodescuento { get; set; } 
        public Nullable<DateTime> fechacancelado { get; set; } 
        public string idtipodescuento { get; set; } 
        public string numerotarjeta { get; set; } 
        public Nullable<Int64> folionotadeconsumo { get; set; } 
        public Nullable<bool> notadeconsumo { get; set; } 
        public Nullable<bool> propinapagada { get; set; } 
        public Nullable<Int64> propinafoliomovtocaja { get; set; } 
        public Nullable<decimal> puntosmonederogenerados { get; set; } 
        public Nullable<decimal> propinaincluida { get; set; } 
        public string tarjetadescuento { get; set; } 
        public Nullable<decimal> porcentajefac { get; set; } 
        public Nullable<bool> propinamanual { get; set; } 
        public string usuariopago { get; set; } 
        public string idclientefacturacion { get; set; } 
        public Nullable<bool> cuentaenuso { get; set; } 
        public string observaciones { get; set; } 
        public string idclientedomicilio { get; set; } 
        public string iddireccion { get; set; } 
        public string telefonousadodomicilio { get; set; } 
        public Nullable<decimal> totalarticulos { get; set; } 
        /// <summary>
        /// subtotal, total and the totalcon combinations are stored independently, and nothing in
        /// this class recalculates them. A change to lines, discount, tip, charge or donation must
        /// update each affected total explicitly, or the stored totals will disagree.
        /// </summary>
        public Nullable<decimal> subtotal { get; set; } 
        public Nullable<decimal> subtotalsinimpuestos { get; set; } 
        public Nullable<decimal> total { get; set; } 
        public Nullable<decimal> totalconpropina { get; set; } 
        public Nullable<decimal> totalimpuesto1 { get; set; } 
        public Nullable<decimal> cargo { get; set; } 
        public Nullable<decimal> totalconcargo { get; set; } 
        public Nullable<decimal> totalconpropinacargo { get; set; } 
        public Nullable<decimal> descuentoimporte { get; set; } 
        /// <summary>
        /// Per-tender amounts are nullable, start null on a new check and are stored apart from the
        /// totals above, with no check here that they add up to them.
        /// </summary>
        public Nullable<decimal> efectivo { get; set; } 
        public Nullable<decimal> tarjeta { get; set; } 
        public Nullable<decimal> vales { get; set; } 
        public Nullable<decimal> otros { get; set; } 
        public Nullable<decimal> propina { get; set; } 
        public Nullable<decimal> propinatarjeta { get; set; } 
        public string campoadicional1 { get; set; } 
        public string idreservacion { get; set; } 
        public string idcomisionista { get; set; } 
        public Nullable<decimal> importecomision { get; set; } 
        public Nullable<bool> comisionpagada { get; set; } 
        public Nullable<DateTime> fechapagocomision { get; set; } 
        public Nullable<decimal> foliopagocomision { get; set; } 
        public Nullable<decimal> tipoventarapida { get; set; } 
        public Nullable<bool> callcenter { get; set; } 
        public Nullable<Int64> idordencompra { get; set; } 
        /// <summary>
        /// This food, drinks and others split mirrors TotalesClasificacion, whose counterparts are
        /// non-nullable decimals, so a null here has no direct equivalent there.
        /// </summary>
        public Nullable<decimal> totalsindescuento { get; set; } 
        public Nullable<decimal> totalalimentos { get; set; } 
        public Nullable<decimal> totalbebidas { get; set; } 
        public Nullable<decimal> totalotros { get; set; } 
        public Nullable<decimal> totaldescuentos { get; set; } 
        public Nullable<decimal> totaldescuentoalimentos { get; set; } 
        public Nullable<decimal> totaldescuentobebidas { get; set; } 
        public Nullable<decimal> totaldescuentootros { get; set; } 
        public Nullable<decimal> totalcortesias { get; set; } 
        public Nullable<decimal> totalcortesiaalimentos { get; set; } 
        public Nullable<decimal> totalcortesiabebidas { get; set; } 
        public Nullable<decimal> totalcortesiaotros { get; set; } 
        public Nullable<decimal> totaldescuentoycortesia { get; set; } 
        public Nullable<decimal> totalalimentossindescuentos { get; set; } 
        public Nullable<decimal> totalbebidassindescuentos { get; set; } 
        public Nullable<decimal> totalotrossindescuentos { get; set; } 
        public Nullable<decimal> descuentocriterio { get; set; } 
        public Nullable<decimal> descuentomonedero { get; set; } 
        public string idmenucomedor { get; set; } 
        public Nullable<decimal> subtotalcondescuento { get; set; } 
        public Nullable<decimal> comisionpax { get; set; } 
        public Nullable<bool> procesadointerfaz { get; set; } 
        public Nullable<bool> domicilioprogramado { get; set; } 
        public Nullable<DateTime> fechadomicilioprogramado { get; set; } 
        public Nullable<bool> enviado { get; set; } 
        public string ncf { get; set; } 
        public string numerocuenta { get; set; } 
        public string codigo_unico_af { get; set; } 
        public Nullable<Int32> estatushub { get; set; } 
        public Nullable<decimal> idfoliohub { get; set; } 
        public Nullable<bool> EnviadoRW{ get; set; } 
        public string usuarioapertura { get; set; } 
        public string titulartarjetamonedero { get; set; } 
        public Nullable<decimal> saldoanteriormonedero { get; set; } 
        public string autorizacionfolio { get; set; } 
        public Nullable<DateTime> fechalimiteemision { get; set; } 
        /// <summary>
        /// Unlike the other totals these three are non-nullable, so a new check holds 0 in each
        /// until set.
        /// </summary>
        public decimal totalimpuestod1{ get; set; } 
        public decimal totalimpuestod2{ get; set; } 
        public decimal totalimpuestod3{ get; set; } 
        public string idmotivocancela{ get; set; } 
        public Nullable<int> sistema_envio{ get; set; } 
        public string idformadepagoDescuento{ get; set; } 
        public string titulartarjetamonederodescuento{ get; set; } 
        public Nullable<int> c_iddispositivo{ get; set; } 
        /// <summary>
        /// salerestaurantid is the external sale id; TempCancela, TempChequesModel and
        /// VistaNuevosDetalles carry a field of the same name, and Tempcheqdet lines carry
        /// saledetailid for their own external id.
        /// </summary>
        public string salerestaurantid{ get; set; } 
        /// <summary>
        /// Nullable timestamps that stay null on a new check until set.
        /// </summary>
        public Nullable<DateTime> timemarktoconfirmed{ get; set; } 
        public Nullable<DateTime> timemarktodelivery{ get; set; } 
        public Nullable<DateTime> timemarktodeliveryarrive{ get; set; } 
        /// <summary>
        /// esalestatus and statusSR match ESaleStatus and StatusSR in TempChequesModel; both are
        /// nullable and start null.
        /// </summary>
        public Nullable<int> esalestatus{ get; set; } 
        public Nullable<int> statusSR { get; set; } 
        public string paymentreference{ get; set; } 
        public Nullable<decimal> deliverycharge{ get; set; } 
        public Nullable<bool> comandaimpresa{ get; set; } 
        public string surveycode{ get; set; } 
        /// <summary>
        /// intentoEnvioAF is a plain int, so it starts at 0 and can never be null.
        /// </summary>
        public int intentoEnvioAF{ get; set; } 
        public Nullable<int> foodorder{ get; set; } 
        public Nullable<decimal> cashpaymentwith{ get; set; } 
        public Nullable<int> paymentmethod_id{ get; set; } 
        public Nullable<bool> pedidovistosrx{ get; set; } 
        public Nullable<bool> impresoenbitacorasrm { get; set; } 
        public Nullable<bool> cuentapagadaprocesada { get; set; } 

        /// <summary>
        /// The TKC fields, like the estrateca, sacoa, campoadicional2 to 5, donation and order
        /// fields below, start as empty strings or 0 from the constructor instead of null.
        /// </summary>
        public  string TKC_Token{ get; set; } 
        public  string TKC_Transaction{ get; set; } 
        public  string TKC_Authorization{ get; set; } 
        public  string TKC_Cupon{ get; set; } 
        public  string TKC_ExpirationDate{ get; set; } 
        public  Nullable<decimal> TKC_Recompensa{ get; set; } 
        public  string campoadicional2{ get; set; } 
        public  string campoadicional3{ get; set; } 
        public  string estrateca_CardNumber{ get; set; } 
        public  string estrateca_VoucherText{ get; set; } 
        public  string campoadicional4{ get; set; } 
        public  string campoadicional5{ get; set; } 
        public  string sacoa_CardNumber{ get; set; } 
        public  Nullable<decimal> sacoa_credits{ get; set; } 
        public  string estrateca_TypeDisccount{ get; set; } 
        public  string estrateca_DiscountCode{ get; set; } 
        public  string estrateca_DiscountID{ get; set; } 
        public  Nullable<decimal> estrateca_DiscountAmount{ get; set; } 
        public  Nullable<decimal> desc_imp_original{ get; set; } 
        /// <summary>
        /// donativo and its two totals start at 0 and are stored alongside total and
        /// totalconpropinacargo rather than derived from them.
        /// </summary>
        public  Nullable<decimal> donativo{ get; set; } 
        public  Nullable<decimal> totalcondonativo{ get; set; } 
        public  Nullable<decimal> totalconpropinacargodonativo{ get; set; } 
        public  string orderreference{ get; set; } 
        public  string appname{ get; set; } 
        public  string paymentproviderid{ get; set; } 
        public  string paymentprovider{ get; set; } 
        /// <summary>
        /// ChangeStatusSRX and DateDownload are not set by the constructor, so they start null.
        /// </summary>
        public Nullable<bool> ChangeStatusSRX { get; set; } 
        public Nullable<System.DateTime> DateDownload { get; set; } 
        public Nullable<bool> comandaimpresacancelada { get; set; } 
        public Nullable<System.DateTime> empaquetado { get; set; } 
        /// <summary>
        /// status_domicilio starts at -1 rather than the int default of 0, so a check created in
        /// code can be told apart from one whose status was set to 0; loaded rows take the stored
        /// value.
        /// </summary>
        public int status_domicilio { get; set; } 
        public Nullable<System.DateTime> asignacion { get; set; } 
        public bool enviopagado { get; set; } 
        public string diet_restrictions { get; set; } 
        /// <summary>
        /// [NotMapped] keeps IsNew out of the table, so it is never saved or loaded; records loaded
        /// by Entity Framework always start with false, and it becomes true only where code sets
        /// it.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
    }
}
