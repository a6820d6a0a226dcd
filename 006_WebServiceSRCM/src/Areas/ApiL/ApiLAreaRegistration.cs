/*
 * Registers the account routes for ordering devices: open, read, pay, print, recover, join, split
 * and move accounts, plus waiter shifts and quick-service accounts. MVC tries routes in the order
 * they are added and uses the first match, so a general pattern placed earlier hides any specific
 * one after it. Several URLs pack many values into one segment separated by commas, and each value
 * binds to the action parameter of the same name. Every route goes to the Cuenta controller except
 * the two quick-service ones, which go to CuentaRapida.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiL
{
    public class ApiLAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// MVC stores this name in each route's area data token and uses it for view lookup.
        /// Controllers are searched by default in this class's namespace and the namespaces below
        /// it.
        /// </summary>
        public override string AreaName 
        {
			get 
            {
                return "ApiCuentas";
            }
        }

        /// <summary>
        /// Fixed URLs under Servicio/Cuentas must stay above ConsultaCuenta, whose single
        /// {idcuenta} segment would otherwise take any of them as an account id.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Because id is optional, Servicio/Cuentas/Cuenta with no id also matches, and the
            // action gets no id.
            context.MapRoute(
                name: "CuentaObt",
                url: "Servicio/Cuentas/Cuenta/{id}",
                defaults: new { controller = "Cuenta", action = "Cuenta", id = UrlParameter.Optional }
            );

            // "CuentasPag" here and "Cuentapag" in CuentaPago are different literals even though
            // matching ignores case, so the two routes don't collide.
            context.MapRoute(
                name: "CuentasPagadas",
                url: "Servicio/Cuentas/CuentasPag/{id}",
                defaults: new { controller = "Cuenta", action = "CuentasPagadas", id = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "CuentaImp",
                url: "Servicio/Cuentas/Cuentai/{id}",
                defaults: new { controller = "Cuenta", action = "ImprimeCuenta", id = UrlParameter.Optional }
            );

            // The segment binds to an action parameter named user, not id.
            context.MapRoute(
                name: "VerificaMonitorAndroid",
                url: "Servicio/Cuentas/VM/{user}",
                defaults: new { controller = "Cuenta", action = "VerificaMonitor", user = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "CuentaReabrir",
                url: "Servicio/Cuentas/Cuentar/{id}",
                defaults: new { controller = "Cuenta", action = "Cuenta4", id = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "CuentaDescuentoGeneral",
                url: "Servicio/Cuentas/Cuentades/{id}",
                defaults: new { controller = "Cuenta", action = "Cuenta5", id = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "CuentaPago",
                url: "Servicio/Cuentas/Cuentapag/{id}",
                defaults: new { controller = "Cuenta", action = "Cuenta6", id = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "ObtenerCuentas",
                url: "Servicio/Cuentas/CuentasObt/{id}",
                defaults: new { controller = "Cuenta", action = "ObtenerCuentas", id = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "AgregaCuentasPagos",
                url: "Servicio/Cuentas/Cuentacp/{id}",
                defaults: new { controller = "Cuenta", action = "GuardaPago", id = UrlParameter.Optional }
            );

            // All seven values must be present for this segment to match. For example,
            // Cuentass/5,abc,M1,E1,A1,4,2 gives id 5, c abc, mesa M1, estacion E1, idarea A1,
            // numper 4 and sistema 2. A URL with six values fails here and reaches AbrirCuentaOld.
            context.MapRoute(
                name: "AbrirCuentaNew",
                url: "Servicio/Cuentas/Cuentass/{id},{c},{mesa},{estacion},{idarea},{numper},{sistema}",
                defaults: new
                {
                    controller = "Cuenta", action = "AbrirCuenta", id = UrlParameter.Optional,
                    c = UrlParameter.Optional, mesa = UrlParameter.Optional, estacion = UrlParameter.Optional,
                    idarea = UrlParameter.Optional, numper = UrlParameter.Optional, sistema = UrlParameter.Optional
                }
            );

            // This route and the next two carry no URL values, so their actions must get their
            // input from other sources, such as the query string or the request body.
            context.MapRoute(
                name: "AbrirTurnoxMesero",
                url: "Servicio/Cuentas/AbrirTurnoxMesero/",
                defaults: new {controller = "Cuenta", action = "AbrirTurnoMeseros"}
            );

            context.MapRoute(
                name: "CerrarTurnoxMesero",
                url: "Servicio/Cuentas/CerrarTurnoxMesero/",
                defaults: new {controller = "Cuenta", action = "CerrarTurnoMeseros"}
            );

            context.MapRoute(
                name: "VerificaEstadoTurno",
                url: "Servicio/Cuentas/VerificaEstadoTurno/",
                defaults: new {controller = "Cuenta", action = "VerificaEstadoTurnoMesero"}
            );

            // Must stay above ConsultaCuenta, which would otherwise read "AbrirCuenta" as an
            // idcuenta.
            context.MapRoute(
                name: "AbrirCuentaDispositivo",
                url: "Servicio/Cuentas/AbrirCuenta",
                defaults: new {controller = "Cuenta", action = "AbrirCuentaDispositivo"}
            );

            // Same action as AbrirCuentaNew but without sistema. It sits after that route because
            // the segment is matched from the right. A seven-value URL would also fit these six
            // values, with its first two values folded into id.
            context.MapRoute(
                name: "AbrirCuentaOld",
                url: "Servicio/Cuentas/Cuentass/{id},{c},{mesa},{estacion},{idarea},{numper}",
                defaults: new
                {
                    controller = "Cuenta", action = "AbrirCuenta", id = UrlParameter.Optional,
                    c = UrlParameter.Optional, mesa = UrlParameter.Optional, estacion = UrlParameter.Optional,
                    idarea = UrlParameter.Optional, numper = UrlParameter.Optional
                }
            );

            context.MapRoute(
                name: "ConsultaMesasMapa",
                url: "Servicio/Cuentas/MesasMapa",
                defaults: new {controller = "Cuenta", action = "ConsultaMesasMapa"}
            );

            // Matches only the bare Servicio/Cuentas path.
            context.MapRoute(
                name: "CuentasObt",
                url: "Servicio/Cuentas",
                defaults: new {controller = "Cuenta", action = "Cuentas"}
            );

            // Both values are required for the segment to match: Bluetooth/10,M3 gives idcuenta 10
            // and idmesa M3. The SmartPos route below splits the same way.
            context.MapRoute(
                name: "ImprimeCuentaB",
                url: "Servicio/Imprimir/Bluetooth/{idcuenta},{idmesa}",
                defaults: new
                {
                    controller = "Cuenta", action = "imprimeBluetooth", idcuenta = UrlParameter.Optional,
                    idmesa = UrlParameter.Optional
                }
            );


            context.MapRoute(
                name: "ImprimeCuentaS",
                url: "Servicio/Imprimir/SmartPos/{idcuenta},{idmesa}",
                defaults: new
                {
                    controller = "Cuenta", action = "imprimeBluetoothSmartPos", idcuenta = UrlParameter.Optional,
                    idmesa = UrlParameter.Optional
                }
            );

            // NotaConsumo and NotaConsumoFinaliza are distinct literals, so each URL reaches only
            // its own action.
            context.MapRoute(
                name: "ImprimeCuentaBNC",
                url: "Servicio/Imprimir/NotaConsumo/{idcuenta}",
                defaults: new
                    {controller = "Cuenta", action = "imprimeBluetoothNotaConsumo", idcuenta = UrlParameter.Optional}
            );

            context.MapRoute(
                name: "ImprimeCuentaFinaliza",
                url: "Servicio/Imprimir/NotaConsumoFinaliza/{idcuenta}",
                defaults: new
                    {controller = "Cuenta", action = "eliminarCuentaAlFinalizarPago", idcuenta = UrlParameter.Optional}
            );

            context.MapRoute(
                name: "RecuperaCuentaB",
                url: "Servicio/Recuperar/Bluetooth/{idcuenta}",
                defaults: new
                    {controller = "Cuenta", action = "recuperaDatosBluetooth", idcuenta = UrlParameter.Optional}
            );

            context.MapRoute(
                name: "RecuperaCuentaNC",
                url: "Servicio/Recuperar/NotaConsumo/{idcuenta}",
                defaults: new
                    {controller = "Cuenta", action = "recuperaDatosNotaDeConsumo", idcuenta = UrlParameter.Optional}
            );

            context.MapRoute(
                name: "RecuperaAutofacturaQR",
                url: "Servicio/Recuperar/Autofacturaqr/{idcuenta}",
                defaults: new
                    {controller = "Cuenta", action = "recuperaUrlAutofacturaQR", idcuenta = UrlParameter.Optional}
            );

            // Four values in order: Juntar/M1,M2,u1,t1 gives mesaorigen M1, mesadestino M2,
            // usuario u1 and tablet t1.
            context.MapRoute(
                name: "JuntarMesas",
                url: "Servicio/Cuentas/Juntar/{mesaorigen},{mesadestino},{usuario},{tablet}",
                defaults: new
                {
                    controller = "Cuenta", action = "juntarMesas", mesaorigen = UrlParameter.Optional,
                    mesadestino = UrlParameter.Optional, usuario = UrlParameter.Optional,
                    tablet = UrlParameter.Optional
                }
            );

            // The five split routes carry no URL values. As fixed literals, they stay above
            // ConsultaCuenta.
            context.MapRoute(
                name: "DividirMesasImporte",
                url: "Servicio/Cuentas/DividirImporte",
                defaults: new {controller = "Cuenta", action = "dividirMesasImporte"}
            );

            context.MapRoute(
                name: "DividirMesasImporteImp",
                url: "Servicio/Cuentas/DividirImporteImp",
                defaults: new {controller = "Cuenta", action = "dividirMesasImporteImp"}
            );

            context.MapRoute(
                name: "DividirMesasProductos",
                url: "Servicio/Cuentas/DividirProductos",
                defaults: new {controller = "Cuenta", action = "dividirMesasProductos"}
            );

            context.MapRoute(
                name: "DividirImporte",
                url: "Servicio/Cuentas/DividirCuentaImporte",
                defaults: new {controller = "Cuenta", action = "dividirCuentaImporte"}
            );

            context.MapRoute(
                name: "DividirProductos",
                url: "Servicio/Cuentas/DividirCuentaProductos",
                defaults: new {controller = "Cuenta", action = "dividirCuentaProductos"}
            );

            // Five values in order: user, source account, new account, device and table id.
            context.MapRoute(
                name: "CambiarMesa",
                url: "Servicio/Cuentas/CambioMesa/{usuario},{cuentaorigen},{cuentanueva},{dispositivo},{idmesa}",
                defaults: new
                {
                    controller = "Cuenta", action = "cambiarMesa", usuario = UrlParameter.Optional,
                    cuentaorigen = UrlParameter.Optional, cuentanueva = UrlParameter.Optional,
                    dispositivo = UrlParameter.Optional, idmesa = UrlParameter.Optional
                }
            );

            context.MapRoute(
                name: "CambiarMesero",
                url: "Servicio/Cuentas/CambioMesero/{idcuenta},{idmeseronuevo}",
                defaults: new
                    {controller = "Cuenta", action = "cambiarMesero", idcuenta = UrlParameter.Optional, idmeseronuevo = UrlParameter.Optional}
            );

            context.MapRoute(
                name: "CuentaEspera",
                url: "Servicio/Cuentas/CreaCuentaServicioRapido/",
                defaults: new {controller = "CuentaRapida", action = "EnviarCuenta"}
            );

            // folioKiosco has no default, so the segment is required.
            // Servicio/Cuentas/FolioCuentaEspera on its own falls through to ConsultaCuenta, with
            // that text as idcuenta.
            context.MapRoute(
                name: "FolioCuentaEspera",
                url: "Servicio/Cuentas/FolioCuentaEspera/{folioKiosco}",
                defaults: new {controller = "CuentaRapida", action = "ObtenerFolioSR"}
            );

            // Takes any single segment after Servicio/Cuentas that no route above has claimed. Any
            // new fixed route under that prefix must be registered before this one.
            context.MapRoute(
                name: "ConsultaCuenta",
                url: "Servicio/Cuentas/{idcuenta}",
                defaults: new {controller = "Cuenta", action = "consultaCuenta", idcuenta = UrlParameter.Optional}
            );

            // The separate prefixes CuentaServicecode, CuentaNumcheque and FolioCuenta keep these
            // three routes apart from the Servicio/Cuentas routes.
            context.MapRoute(
                name: "ConsultaCuentaServicecode",
                url: "Servicio/CuentaServicecode/{idcuenta}",
                defaults: new
                    { controller = "Cuenta", action = "consultaServicecodeCuenta", idcuenta = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "ConsultaNumcheque",
                url: "Servicio/CuentaNumcheque/{idcuenta}",
                defaults: new { controller = "Cuenta", action = "ObtenerNumcheque", idcuenta = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "ConsultaFolioCuenta",
                url: "Servicio/FolioCuenta/{idcuenta}",
                defaults: new { controller = "Cuenta", action = "ObtenerFolioCuenta", idcuenta = UrlParameter.Optional }
            );

            context.MapRoute(
                name: "ConsultaCuentaPost",
                url: "Servicio/CuentasPost/",
                defaults: new {controller = "Cuenta", action = "consultaCuentaPost"}
            );

            // Seven values in order: idcuenta, idmesero, idmesa, personas, idarea, estacion and
            // abrircuenta. All seven are needed for the segment to match.
            context.MapRoute(
                name: "ConsultarCuentaDisponible",
                url: "Servicio/Cuentas/CuentaDisponible/{idcuenta},{idmesero},{idmesa},{personas},{idarea},{estacion},{abrircuenta}",
                defaults: new
                {
                    controller = "Cuenta", action = "validaCuentaDisponible", idcuenta = UrlParameter.Optional,
                    idmesero = UrlParameter.Optional, idmesa = UrlParameter.Optional, personas = UrlParameter.Optional,
                    idarea = UrlParameter.Optional, estacion = UrlParameter.Optional, abrircuenta = UrlParameter.Optional
                }
            );

            // Generic route, registered last: the controller comes from the URL, the action
            // defaults to Index, and id is optional.
            context.MapRoute(
                name: "ApiL_default",
                url: "ApiL/{controller}/{action}/{id}",
                defaults: new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
