/*
 * Exposes payment operations over HTTP; each action hands its request values to PagosManager and
 * returns what the manager produces. Three reads are serialized to JSON and passed through
 * Encripta before they return: the payment types, the abono details of a mesa and the app-area
 * payment types. The registration and lookup actions return the manager's result unchanged. The
 * actions return plain strings or an int rather than an ActionResult, so MVC writes that value as
 * the response text.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiV.Models;
using baseConv;
using System.Web.Script.Serialization;
using MonitorAndroid;
using System.Data.SqlClient;


namespace WebServiceSRCM.Areas.ApiV.Controllers
{
    public class PagosController : Controller
    {
        /// <summary>
        /// Created with each controller instance, and MVC makes one controller per request, so each
        /// request gets its own manager.
        /// </summary>
        private PagosManager manager = new PagosManager();

        [HttpGet]
        public String Pagos(string id)
        {
            baseConv.Accion a = new baseConv.Accion();

            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(this.Json(manager.obtenerTiposPagos(), JsonRequestBehavior.AllowGet).Data);

            json = a.Encripta(json);

            return json;

        }

        /// <summary>
        /// Every argument binds from the request by name. A missing or unparsable long or decimal
        /// stops binding before the action runs, while a missing string argument arrives as null.
        /// </summary>
        [HttpGet]
        public String RegistroPagoBitacoraEGB(long folio,string idformadepago,string servicecode,decimal amount,string type,string accountid,string transactionid,string guestid,decimal tipocambio,string exchange_currency_id,string transactionid_cancelled)
        {

            baseConv.Accion a = new baseConv.Accion();
            string pagos = manager.RegistrarPagosEGB(folio,idformadepago, servicecode, amount, type, accountid, transactionid, guestid, tipocambio, exchange_currency_id, transactionid_cancelled);
            return pagos;

        }

        /// <summary>
        /// The manager's int is sent to the client as its decimal text.
        /// </summary>
        [HttpGet]
        public int RegistrarPayment(string transactionid,string reference,string estacion,string usuario)
        {

            baseConv.Accion a = new baseConv.Accion();
            int exito = manager.RegistrarPagoPayments(transactionid,reference,estacion,usuario);
            return exito;

        }

        /// <summary>
        /// The value-typed arguments importe, statustransaccion, cardholderverificationmethod and
        /// propina must all be present and parsable, or binding fails before the manager is called.
        /// </summary>
        [HttpGet]
        public String RegistrarPagoTarjetaBitacora(string folio,string autorizacion,string cuenta,string vencimiento,decimal importe,string afiliacion,int statustransaccion,string idtransaccion, string informaciontarjeta, string arqc, string approvalcode, int cardholderverificationmethod, string fecha, string cardlabel, string brand,string type,double propina, string terminal)
        {

            string exito = manager.RegistrarPagoPorTarjeta(folio, autorizacion, cuenta, vencimiento, importe, afiliacion, statustransaccion, idtransaccion, arqc, approvalcode, cardholderverificationmethod, fecha, cardlabel, brand, type,propina,terminal);
            return exito;
        }


        /// <summary>
        ///     Metodo para registrar pagos con tarjeta en la bitacora PinPad
        /// </summary>
        /// <param name="bitacoraTarjeta">Modelo de pagos PinPad.</param>
        /// <returns>Retorna un mensaje exitoso o fracazo de que fue guardado correctamente o no el pago en la bitacora PinPad.</returns>
        [HttpPost]
        public string RegistrarPagoTarjetaBitacoraV2(BitacoraTarjeta bitacoraTarjeta)
        {
            // Unlike the GET version, the whole record arrives as one BitacoraTarjeta, bound from
            // the POST body by property name.
            string exito = manager.RegistrarPagoPorTarjetaV2(bitacoraTarjeta);

            return exito;
        }

        [HttpGet]
        public String ObtenerImpresionPagare(string folio, string afiliacion, string terminal, string autorizacion, string referencia)
        {
            string pagare = manager.ObtenerImpresionPagare(folio, afiliacion, terminal, autorizacion, referencia);
            return pagare;
        }

        [HttpGet]
        public String ConsultarPagares(string numcheque)
        {
            string pagares = manager.ObtenerPagares(numcheque);
            return pagares;
        }

        /// <summary>
        /// importe, propina and tipodecambio are non-nullable decimals, so all three must be
        /// supplied for the call to reach the manager.
        /// </summary>
        [HttpGet]
        public String RegistrarAbono(string mesa, string idformadepago, decimal importe, decimal propina, decimal tipodecambio, string referencia, string brand)
        {
            string respuesta = manager.RegistrarAbono(mesa, idformadepago, importe, propina, tipodecambio, referencia, brand);
            return respuesta;

        }

        [HttpGet]
        public String ConsultarAbono(string mesa)
        {
            string respuesta = manager.ConsultarAbonoCuenta(mesa);
            return respuesta;
        }

        [HttpGet]
        public String ObtenerDetalleAbonos(string mesa)
        {
            baseConv.Accion a = new baseConv.Accion();

            var serializer = new JavaScriptSerializer();
            // The list is wrapped in Json only to take back its Data. It is then serialized with
            // JavaScriptSerializer so the text can go through Encripta.
            string json = serializer.Serialize(this.Json(manager.ObtenerDetalleAbonos(mesa), JsonRequestBehavior.AllowGet).Data);

            json = a.Encripta(json);
            return json;
        }

        [HttpGet]
        public String Consultarformasdepago_app_area()
        {
            baseConv.Accion a = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(this.Json(manager.obtenerTiposPagos_app_area(), JsonRequestBehavior.AllowGet).Data);
            json = a.Encripta(json);
            return json;
        }

    }
}
