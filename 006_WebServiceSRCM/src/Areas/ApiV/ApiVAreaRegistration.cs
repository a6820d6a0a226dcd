/*
 * Registers the URL patterns of the "ApiPagos" area; each sends a fixed path to an action on the
 * Pagos controller. Most routes pack their arguments into one path segment separated by commas,
 * and routing splits that segment back into named values by matching the literal commas. Routes
 * are tried in the order added, but the ApiV default only matches paths that begin with ApiV, so
 * it never shadows the Servicio routes.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiV
{
    public class ApiVAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                // Differs from the ApiV folder and namespace; MVC uses this value as the area
                // route token and for the area's view lookup.
                return "ApiPagos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Exact path with no parameters; no HTTP method constraint is set.
            context.MapRoute(
                "pagoObt",
                "Servicio/Tipospago",
                new { controller = "Pagos", action = "Pagos" }
            );
            #region

            // The controller has no default, so ApiV alone does not match, while id may be left
            // off.
            context.MapRoute(
                "ApiV_default",
                "ApiV/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );

            // Eleven comma-separated values share one segment. For example,
            // Servicio/RegistraPagoBitacora/10,2,S1,100,1,A,T,G,1,1,0 binds folio=10,
            // idformadepago=2 and amount=100. A slash inside a value splits the segment, and a
            // comma inside a value misaligns the binding.
            context.MapRoute(
                "pagoEOGBitacora",
                "Servicio/RegistraPagoBitacora/{folio},{idformadepago},{servicecode},{amount},{type},{accountid},{transactionid},{guestid},{tipocambio},{exchange_currency_id},{transactionid_cancelled}",
                new
                {
                    controller = "Pagos",
                    action = "RegistroPagoBitacoraEGB",
                    folio = UrlParameter.Optional,
                    idformadepago = UrlParameter.Optional,
                    servicecode = UrlParameter.Optional,
                    amount = UrlParameter.Optional,
                    type = UrlParameter.Optional,
                    accountid = UrlParameter.Optional,
                    transactionid = UrlParameter.Optional,
                    guestid = UrlParameter.Optional,
                    tipocambio = UrlParameter.Optional,
                    exchange_currency_id = UrlParameter.Optional,
                    transactionid_cancelled = UrlParameter.Optional
                }
            );

            // Binds to the RegistrarPayment action even though the URL says RegistrarPaymentNs.
            context.MapRoute(
                "pagoPaymentsNs",
                "Servicio/RegistrarPaymentNs/{transactionid},{reference},{estacion},{usuario}",
                new
                {
                    controller = "Pagos",
                    action = "RegistrarPayment",
                    transactionid = UrlParameter.Optional,
                    reference = UrlParameter.Optional,
                    estacion = UrlParameter.Optional,
                    usuario = UrlParameter.Optional
                }
            );

            
            // Seventeen values are bound to action parameters by name. idturno has a default but
            // no place in the pattern, so it never comes from the URL. A value in fecha must
            // contain no slashes.
            context.MapRoute(
                "pagoTarjetaBitacora",
                "Servicio/RegistrarPagoTarjetaBitacora/{folio},{autorizacion},{cuenta},{vencimiento},{importe},{afiliacion},{statustransaccion},{idtransaccion},{arqc},{approvalcode},{cardholderverificationmethod},{fecha},{cardlabel},{brand},{type},{propina},{terminal}",
                new
                {
                    controller = "Pagos",
                    action = "RegistrarPagoTarjetaBitacora",
                    folio = UrlParameter.Optional,
                    autorizacion = UrlParameter.Optional,
                    cuenta = UrlParameter.Optional,
                    vencimiento = UrlParameter.Optional,
                    importe = UrlParameter.Optional,
                    afiliacion = UrlParameter.Optional,
                    statustransaccion = UrlParameter.Optional,
                    idtransaccion = UrlParameter.Optional,
                    arqc = UrlParameter.Optional,
                    approvalcode = UrlParameter.Optional,
                    cardholderverificationmethod = UrlParameter.Optional,
                    idturno = UrlParameter.Optional,
                    fecha = UrlParameter.Optional,
                    cardlabel = UrlParameter.Optional,
                    brand = UrlParameter.Optional,
                    type = UrlParameter.Optional,
                    propina = UrlParameter.Optional,
                    terminal = UrlParameter.Optional
                }
            );
            // Registers a split payment for a table through RegistrarAbono. For example,
            // Servicio/Split/12,1,250,25,1,R,X binds mesa=12, importe=250 and propina=25.
            context.MapRoute(
                "pagoSplit",
                "Servicio/Split/{mesa},{idformadepago},{importe},{propina},{tipodecambio},{referencia},{brand}",
                new
                {
                    controller = "Pagos",
                    action = "RegistrarAbono",
                    mesa = UrlParameter.Optional,
                    idformadepago = UrlParameter.Optional,
                    importe = UrlParameter.Optional,
                    propina = UrlParameter.Optional,
                    tipodecambio = UrlParameter.Optional,
                    referencia = UrlParameter.Optional,
                    brand = UrlParameter.Optional
                }
            );

            // ConsultarSplit and ObtenerDetallesAbonos both take only the table in mesa, and each
            // goes to its own action.
            context.MapRoute(
                "consultarSplit",
                "Servicio/ConsultarSplit/{mesa}",
                new
                {
                    controller = "Pagos",
                    action = "ConsultarAbono",
                    mesa = UrlParameter.Optional
                }
            );  
            context.MapRoute(
                "detallesSplit",
                "Servicio/ObtenerDetallesAbonos/{mesa}",
                new
                {
                    controller = "Pagos",
                    action = "ObtenerDetalleAbonos",
                    mesa = UrlParameter.Optional
                }
            );

            // Carries no path values, so this action's inputs can only come from the query string
            // or the request body.
            context.MapRoute(
                "registrarBitacoraTarjeta",
                "Servicio/RegistrarBitacoraTarjeta/",
                new
                {
                    controller = "Pagos",
                    action = "RegistrarPagoTarjetaBitacoraV2"
                }
            );

            // Five values for one promissory-note print: folio, affiliation, terminal,
            // authorization and reference.
            context.MapRoute(
                "obtenerImpresionPagare",
                "Servicio/ObtenerImpresionPagare/{folio},{afiliacion},{terminal},{autorizacion},{referencia}",
                new
                {
                    controller = "Pagos",
                    action = "ObtenerImpresionPagare",
                    folio = UrlParameter.Optional,
                    afiliacion = UrlParameter.Optional,
                    terminal = UrlParameter.Optional,
                    autorizacion = UrlParameter.Optional,
                    referencia = UrlParameter.Optional
                }
            );

            context.MapRoute(
                "consultaPagare",
                "Servicio/ConsultarPagares/{numcheque}",
                new
                {
                    controller = "Pagos",
                    action = "ConsultarPagares",
                    numcheque = UrlParameter.Optional
                }
            );

            // The underscores in the URL match the action name Consultarformasdepago_app_area
            // literally.
            context.MapRoute(
                "consultaformasdepagosapp",
                "Servicio/Consultarformasdepago_app_area",
                new
                {
                    controller = "Pagos",
                    action = "Consultarformasdepago_app_area"
                }
            );
            #endregion   
        }
    }
}
