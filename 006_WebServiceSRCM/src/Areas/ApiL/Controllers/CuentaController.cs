using CadConexion;
using MonitorAndroid;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using WebServiceSRCM.Areas.ApiL.Models;
using WebServiceSRCM.Areas.ApiCuentas.Models;
using WebServiceSRCM.Models;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace WebServiceSRCM.Areas.ApiL.Controllers
{
    public class CuentaController : Controller
    {
        private CuentaManager cuentaManager;
        public static Cadena cc;
        private static string cadenaConexion;

        public CuentaController()
        {
            cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            cadenaConexion = cc.getConnectionString();

            cuentaManager = new CuentaManager();
        }

        #region Post
        [HttpPost]
        public JsonResult ImprimeCuenta(Cuenta item)
        {
            var respuesta = cuentaManager.ImprimirCuenta(item);

            return Json(respuesta);
        }

        [HttpPost]
        public JsonResult Cuenta4(Cuenta item)
        {
            return Json(cuentaManager.ReabrirCuenta(item));
        }

        [HttpPost]
        public JsonResult Cuenta5(Cuenta item)
        {
            return Json(cuentaManager.AplicarDescuentoGral(item));
        }

        [HttpPost]
        public JsonResult Cuenta6(Cuenta item)
        {
            return Json(cuentaManager.AplicarPago(item));
        }

        #endregion

        #region Get

        [HttpGet]
        public string VerificaMonitor()
        {
            ValidaProceso vProceso = new ValidaProceso();
            double version = 8; 

            if (ConfigurationManager.AppSettings["softrestaurant"].Equals("SOFTRESTAURANT9.0PRO"))
            {
                version = 9;
            }
            else if (ConfigurationManager.AppSettings["softrestaurant"].Equals("SOFTRESTAURANT9.5PRO"))
            {
                version = 9.5;
            }
            else if (ConfigurationManager.AppSettings["softrestaurant"].Equals("SOFTRESTAURANT10"))
            {
                version = 10;
            }

            var respuesta = vProceso.VerificaMonitor(cadenaConexion, version);
            var serializer = new JavaScriptSerializer();

            var result = serializer.Serialize(Json(respuesta, JsonRequestBehavior.AllowGet).Data);
            return result;
        }

        public JsonResult GuardaPago(CuentaPago item)
        {
            if (Request.HttpMethod == "POST")
            {
                return Json(cuentaManager.InsertarCuentasPagos(item));
            }
            return Json(new { Error = true, Message = "Operación HTTP desconocida" }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public int ConsultaMesasMapa()
        {
            return cuentaManager.ConsultaMesas();
        }

        [HttpGet]
        public string imprimeBluetooth(string idcuenta, string idmesa)
        {
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(cuentaManager.imprimeBluetooth(idcuenta, idmesa), JsonRequestBehavior.AllowGet).Data);

            return result;
        }

        [HttpGet]
        public string imprimeBluetoothSmartPos(string idcuenta, string idmesa)
        {
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(cuentaManager.imprimeBluetoothSmartPos(idcuenta, idmesa), JsonRequestBehavior.AllowGet).Data);

            return result;
        }

        [HttpGet]
        public string imprimeBluetoothNotaConsumo(string idcuenta)
        {
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(cuentaManager.imprimeBluetoothNotaConsumo(idcuenta), JsonRequestBehavior.AllowGet).Data);

            return result;
        }

        /// <summary>
        /// M&eacute;todo GET para eliminar las cuentas al ser un kiosco que est&aacute; solamente en modo Cortes&iacute;a y el cliente cobr&oacute; en efectivo. Se regresa un entero.
        /// Los valores que puede regresar son los siguientes: 
        /// 1 = que se elimin&oacute; correctamente.
        /// 2 = ya no existe la cuenta en la base de datos.
        /// 3 = si se desencadena alg&uacute;n otro error que no tiene que ver con los dos primeros valores.
        /// </summary>
        /// <param name="idcuenta">Idcuenta.</param>
        [HttpGet]
        public int eliminarCuentaAlFinalizarPago(string idcuenta)
        {
            return cuentaManager.FinalizaCuentas(idcuenta);
        }

        [HttpGet]
        public string recuperaDatosBluetooth(string idcuenta)
        {
            return cuentaManager.DatosImpresionCuenta(idcuenta);
        }

        [HttpGet]
        public string recuperaDatosNotaDeConsumo(string idcuenta)
        {
            return cuentaManager.DatosImpresionNotaDeConsumo(idcuenta);
        }

        [HttpGet]
        public string recuperaUrlAutofacturaQR(string idcuenta)
        {
            var accion = new baseConv.Accion();

            var resultObj = cuentaManager.UrlAutofacturaQR(idcuenta);

            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(resultObj, JsonRequestBehavior.AllowGet).Data);

            return accion.Encripta(result);
        }

        /// <summary>
        /// Juntar mesas.
        /// </summary>
        /// <returns>1: sin empresa permisos. 2: la cuenta de la mesa origen esta pagada. 3: la cuenta de la mesa destino esta pagada 4: la mesa origen esta libre 5: la mesa destino esta libre 6: si no encuentra ninguno de los valores anteriores y omite el proceso netamente.</returns>
        /// <param name="mesaorigen">Mesaorigen.</param>
        /// <param name="mesadestino">Mesadestino.</param>
        /// <param name="usuario">Usuario.</param>
        /// <param name="tablet">Tablet.</param>
        [HttpGet]
        public int juntarMesas(string mesaorigen, string mesadestino, string usuario, string tablet)
        {
            var juntarDividirCuentas = new JuntarDividirCuentas();

            return juntarDividirCuentas.JuntarMesas(mesaorigen, mesadestino, usuario, tablet);
        }

        /// <summary>
        /// Dividir mesas por importe enviando parcialmente productos, propina y descuentos en caso que existan, sin preimpresiones y las cuales serán autorizadas sin necesidad de hacer corte, obteniendo un entero a modo de retorno.
        /// Los valores que puede regresar son los siguientes: 
        /// 1 = que se realiz&oacute; correctamente la divisi&oacute;n de la cuenta en mesas.
        /// 6 = no impactó ninguna división de la cuenta por errores a nivel de base de datos, sin embargo el método no marca un error.
        /// </summary>
        /// <param name="json">Json de entrada de los datos para proceder con la divisi&oacute;n de la cuenta en mesas.</param>
        [HttpPost]
        public int dividirMesasImporte(string json)
        {
            var juntarDividirCuentas = new JuntarDividirCuentas();
            var api = new baseConv.Accion();
            var jsonReceived = api.Desencripta(json);

            return juntarDividirCuentas.DividirMesasPartes(jsonReceived, false, "");
        }

        /// <summary>
        /// Dividir mesas por importe enviando parcialmente productos, propina y descuentos en caso que existan, con preimpresiones las cuales seran en la impresora Normal, a la cuales les falta su respectiva autorizaci&oacute;n, dependiendo el estatus, obteniendo un entero a modo de retorno.
        /// Los valores que puede regresar son los siguientes: 
        /// 1 = que se realiz&oacute; correctamente la divisi&oacute;n de la cuenta en mesas.
        /// 6 = no impactó ninguna división de la cuenta por errores a nivel de base de datos, sin embargo el método no marca un error.
        /// </summary>
        /// <param name="json">Json de entrada de los datos para proceder con la divisi&oacute;n de la cuenta en mesas.</param>
        [HttpPost]
        public int dividirMesasImporteImp(string json)
        {
            var juntarDividirCuentas = new JuntarDividirCuentas();
            var api = new baseConv.Accion();
            var jsonReceived = api.Desencripta(json);

            return juntarDividirCuentas.DividirMesasPartes(jsonReceived, true, "");
        }

        /// <summary>
        /// Dividir mesas por productos.
        /// </summary>
        /// <returns>1: sin empresa permisos. 2: el parámetro para impresión no fue válido. 3: la mesa destino es igual que la origen. 4: EL identificador de la mesa origen porporcionado es igual a 0. 5: El idproducto es igual a 0. 6: inconsistencias en el envío a través del método POST. 7: No es posible dividir un producto en partes, ya que su clasificacion no lo permite.  8: si no encuentra ninguno de los valores anteriores y omite el proceso netamente.</returns>
        /// <param name="json">Json.</param>
        [HttpPost]
        public int dividirMesasProductos(string json)
        {
            var cuentaManager = new JuntarDividirCuentas();

            var serializer = new JavaScriptSerializer();
            var api = new baseConv.Accion();
            var jsonDecript = serializer.Deserialize<List<string>>(json);

            if (jsonDecript != null && jsonDecript.Count == 4) 
            {
                var mesaorigen = api.Desencripta(jsonDecript[2]);
                var mesadestino = api.Desencripta(jsonDecript[1]);
                var idproducto = api.Desencripta(jsonDecript[0]);
                var porcientodividir = Convert.ToBoolean(jsonDecript[3]);

                return cuentaManager.dividirMesasProducto(mesadestino, mesaorigen, idproducto, porcientodividir, "");
            }

            return 6;
        }

        /// <summary>
        /// Dividir cuenta por importe sin productos.
        /// </summary>
        /// <returns>1: sin empresa permisos. 2: el parámetro para impresión no fue válido. 3: la mesa destino es igual que la origen. 4: EL identificador de la mesa origen porporcionado es igual a 0. 5: El idproducto es igual a 0. 6: inconsistencias en el envío a través del método POST. 7: No es posible dividir un producto en partes, ya que su clasificacion no lo permite.  8: si no encuentra ninguno de los valores anteriores y omite el proceso netamente.</returns>
        /// <param name="json">Json.</param>
        [HttpPost]
        public int dividirCuentaImporte(string json, bool imprimir, string estacion)
        {
            var juntarDividirCuentas = new JuntarDividirCuentas();
            var api = new baseConv.Accion();
            var jsonReceived = api.Desencripta(json);

            return juntarDividirCuentas.DividirMesasPartes(jsonReceived, imprimir, estacion);

		}

        /// <summary>
        /// Dividir cuenta por productos.
        /// </summary>
        /// <returns>1: sin empresa permisos. 2: el parámetro para impresión no fue válido. 3: la mesa destino es igual que la origen. 4: EL identificador de la mesa origen porporcionado es igual a 0. 5: El idproducto es igual a 0. 6: inconsistencias en el envío a través del método POST. 7: No es posible dividir un producto en partes, ya que su clasificacion no lo permite.  8: si no encuentra ninguno de los valores anteriores y omite el proceso netamente.</returns>
        /// <param name="json">Json.</param>
        [HttpPost]
        public int dividirCuentaProductos(string json, string estacion)
        {
            var cuentaManager = new JuntarDividirCuentas();

            var serializer = new JavaScriptSerializer();
            var api = new baseConv.Accion();
            var jsonDecript = serializer.Deserialize<List<string>>(json);

            if (jsonDecript != null && jsonDecript.Count == 4)
            {
                var cuentaorigen = api.Desencripta(jsonDecript[2]);
                var cuentadestino = api.Desencripta(jsonDecript[1]);
                var idproducto = api.Desencripta(jsonDecript[0]);
                var porcientodividir = Convert.ToBoolean(jsonDecript[3]);


                return cuentaManager.dividirMesasProducto(cuentadestino, cuentaorigen, idproducto, porcientodividir, estacion);
            }

            return 6;
        }

        /// <summary>
        /// Cambiar mesa.
        /// </summary>
        /// <returns>-1: Si no tiene empresa permisos para hacer uso de este método , si los parámetros son enviados en 0 o vacíos. 1: Si la cuenta origen no existe en la base de datos. 2: Si la cuenta origen esta pagada. 3: Si la cuenta origen no tiene productos. 4: Si el movimiento por dispositivo no se registra correctamente. 5: Si la mesa origen no tiene los datos de la mesa correspondiente. 6: Si al actualizar la cuenta origen no se afecta alguna fila. 7: Si al insertar el registro de cambio de mesa en cuentascambio falla. 8: Si no logra actualizar la información general de los productos (solamente en caso de que exista una cuenta destino). 9: Si la mesa origen no tiene los datos de la mesa correspondiente. 10: Si al actualizar la cuenta destino (solamente en caso de que exista una cuenta destino) el resultado es igual a cero. 11: Si al eliminar los productos de la cuenta origen el resultado es igual a cero. 12: cambio de mesa exitoso.  13: Si la cuenta destino es diferente de DE en su estatus (solamente en caso de que exista una cuenta destino).</returns>
        /// <param name="usuario">Usuario.</param>
        /// <param name="cuentaorigen">Cuentaorigen.</param>
        /// <param name="cuentanueva">Cuentanueva.</param>
        /// <param name="dispositivo">Dispositivo.</param>
        [HttpGet]
        public string cambiarMesa(string usuario, string cuentaorigen, string cuentanueva, string dispositivo, string idmesa = "")
        {
            return cuentaManager.CambiarMesa(usuario, cuentaorigen, cuentanueva, dispositivo, idmesa);
        }

        /// <summary>
        /// Cambiar de mesero a una cuenta en especifico.
        /// </summary>
        /// <param name="idcuenta">Idcuenta.</param>
        /// <param name="idmeseronuevo">Idmeseronuevo.</param>
        [HttpGet]
        public string cambiarMesero(string idcuenta, string idmeseronuevo)
        {
            return cuentaManager.CambiarMesero(idcuenta, idmeseronuevo);
        }

        /// <summary>
        /// Consultar cuenta por idcuenta.
        /// </summary>
        /// <param name="idcuenta">Idcuenta.</param>
        [HttpGet]
        public string consultaCuenta(string idcuenta)
        {
            var cuentamodel = cuentaManager.consultaCuenta(idcuenta);

            if (cuentamodel != null)
            {
                var accion = new baseConv.Accion();
                var serializer = new JavaScriptSerializer();
                var result = serializer.Serialize(Json(cuentamodel, JsonRequestBehavior.AllowGet).Data);

                return result;
            }
            else
            {
                return "errorsql";
            }

        }

        /// <summary>
        /// Consultar el campo servicioCode de cada cuenta de la promo
        /// </summary>
        /// <param name="idcuenta">Idcuenta.</param>
        [HttpGet]
        public string consultaServicecodeCuenta(string idcuenta)
        {
            var cuentamodel = cuentaManager.consultaCuentaPorServicecode(idcuenta);

            if (cuentamodel != null)
            {
                var accion = new baseConv.Accion();
                var serializer = new JavaScriptSerializer();
                var result = serializer.Serialize(Json(cuentamodel, JsonRequestBehavior.AllowGet).Data);

                return result;
            }
            else
            {
                return "errorsql";
            }

        }

        [HttpPost]
        public string consultaCuentaPost(string idcuenta)
        {
            var cuentamodel = cuentaManager.consultaCuenta(idcuenta);

            if (cuentamodel != null)
            {
                var accion = new baseConv.Accion();
                var serializer = new JavaScriptSerializer();
                var result = serializer.Serialize(Json(cuentamodel, JsonRequestBehavior.AllowGet).Data);

                return result;
            }
            else
            {
                return "errorsql";
            }

        }

        /// <summary>
        /// Método que verifica si una cuenta esta disponible para abrir usrabierta campo en la tabla cuentas.
        /// </summary>
        /// <param name="idcuenta">Idcuenta.</param>
        /// <param name="idmesero">Idmesero.</param>
        [HttpGet]
        public int validaCuentaDisponible(string idcuenta, string idmesero, string idmesa, string personas, string idarea, string estacion, string abrircuenta)
        {
            bool abrircuentaa = abrircuenta.Equals("true") ? true : false;            

            return cuentaManager.validaCuentaDisponible(idcuenta, idmesero, idmesa, personas, idarea, estacion, abrircuentaa);
        }

        [HttpGet]
        public string ObtenerNumcheque(string idcuenta)
        {
            return cuentaManager.ObtenerNumcheque(idcuenta);
        }

        [HttpGet]
        public long ObtenerFolioCuenta(string idcuenta)
        {
            return cuentaManager.ObtenerFolioCuenta(idcuenta);
        }

        [HttpGet]
        public string ObtenerCuentas(string id)
        {
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer
            {
                MaxJsonLength = 500000000
            };
            var result = serializer.Serialize(Json(cuentaManager.ObtenerCuenta2(id), JsonRequestBehavior.AllowGet).Data);

            return result;
        }

        [HttpGet]
        public string CuentasPagadas(string id)
        {
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(cuentaManager.obtenerCuentasPagadas(id), JsonRequestBehavior.AllowGet).Data);
            result = accion.Encripta(result);
            return result;
        }
        #endregion

        #region Métodos Asociados a Cuenta a través de un Mesero

        [HttpGet]
        public int AbrirCuenta(string id, string c, string mesa, string estacion, string idarea, string numper, string sistema = "2")
        {
            return cuentaManager.VerificaCuenta(id, c, mesa, estacion, idarea, numper, Convert.ToInt32(sistema), -1,0, "", "");
        }

        [HttpPost]
        public int AbrirTurnoMeseros(string idmesero, double monto, string estacion)
        {
            return cuentaManager.AbrirTurnoxMesero(idmesero, monto, estacion);
        }

        [HttpPost]
        public int CerrarTurnoMeseros(string idmesero, double efectivo, double tarjeta, double vales, double credito)
        {
            return cuentaManager.CerrarTurnoxMesero(idmesero,efectivo,tarjeta,vales,credito);
        }

        [HttpPost]
        public int VerificaEstadoTurnoMesero(string idmesero)
        {
            return cuentaManager.VerificaSiTieneTurnoAbierto(idmesero);
        }

        [HttpPost]
        public int AbrirCuentaDispositivo(string idmesero, string clavemesa, string mesa, string estacion, string idarea, string numper, int sistema, int iddispositivo, long idpropiedad, string habitacion, string apellido)
        {
            return cuentaManager.VerificaCuenta(idmesero, clavemesa, mesa, estacion, idarea, numper, sistema, iddispositivo, idpropiedad, habitacion, apellido);
        }
        #endregion
    }
}
