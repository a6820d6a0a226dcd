/*
 * Serves device configuration, image lists, payment methods and shift data to clients. Each string
 * action asks ConfiguracionManager for an object, serializes Json(...).Data with
 * JavaScriptSerializer, encrypts the text with baseConv.Accion.Encripta and returns it. The
 * device-facing actions then apply the same gate: the encrypted result is returned only if
 * ValidacionesBD.Registro(id, 1) is true, or the client reports existe as "false", or activado as
 * "true". Otherwise the literal "errorsql" is returned. The food-court and shift actions skip that
 * gate.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using WebServiceSRCM.Areas.ApiW.Models;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiW.Controllers
{
    public class ConfigController : Controller
    {
        private ConfiguracionManager configuracionManager;
        public ConfigController()
        {
            configuracionManager = new ConfiguracionManager();
        }


        [HttpGet]
        public string Configuracion(string id, string existe, string activado, string deviceId, string deviceName)
        {
            ValidacionesBD val = new ValidacionesBD();
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            // The manager query and the encryption run before the gate, so they happen even when
            // the caller ends up receiving errorsql.
            var result = serializer.Serialize(Json(configuracionManager.Config(deviceId, deviceName), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);

            // Registro is evaluated first, and the flags count only when it is false. The
            // comparisons are case-sensitive: with Registro false, existe "False" and activado
            // "TRUE" still yield errorsql.
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return result;
            }
            return "errorsql";
        }
        
        [HttpGet]
        public string ConfiguracionKiosco(string id, string existe, string activado, string deviceName, string deviceId)
        {
            ValidacionesBD val = new ValidacionesBD();
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            // ConfigKiosco takes deviceName before deviceId, the reverse of Config above.
            var result = serializer.Serialize(Json(configuracionManager.ConfigKiosco(deviceName, deviceId), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);

            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return result;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ConfiguracionImagenKiosco(string id, string existe, string activado)
        {
            ValidacionesBD val = new ValidacionesBD();
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            // Passes "2" as the first argument and an empty second argument to the same manager
            // method that ConfiguracionImagenesKiosco calls.
            var result = serializer.Serialize(Json(configuracionManager.ConfiguracionImagenesKiosco("2", ""), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);

            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return result;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ConfiguracionImagenesKiosco(string id, string existe, string activado)
        {
            ValidacionesBD val = new ValidacionesBD();
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            // The first argument is null. The second is a filter fragment excluding TipoImagen 4
            // and 5, which ends in "and" and is handed over as raw text.
            var result = serializer.Serialize(Json(configuracionManager.ConfiguracionImagenesKiosco(null, "TipoImagen not in (4,5) and"), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);

            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return result;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ConfiguracionImagenesFoodCourt()
        {
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            // Same manager call with "4" as the first argument, the value the
            // ConfiguracionImagenesKiosco filter excludes, and with no registration gate.
            var result = serializer.Serialize(Json(configuracionManager.ConfiguracionImagenesKiosco("4", ""), JsonRequestBehavior.AllowGet).Data);

            return accion.Encripta(result);
        }

        [HttpGet]
        public string UsarFoodCourt()
        {
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(configuracionManager.ConfigFoodCourt(), JsonRequestBehavior.AllowGet).Data);

            return accion.Encripta(result);
        }

        [HttpGet]
        public string ConexionFoodCourt()
        {
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(configuracionManager.ConexionesFoodCourt(), JsonRequestBehavior.AllowGet).Data);

            return accion.Encripta(result);
        }

        [HttpGet]
        public string FormasPagoCaja(string id, string existe, string activado)
        {
            ValidacionesBD val = new ValidacionesBD();
            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(configuracionManager.FormasPago(), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);

            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return result;
            }
            return "errorsql";
        }

        #region Turnos
        [HttpGet]
        public string ConfiguracionTurnoUsuario()
        {

            var accion = new baseConv.Accion();
            var serializer = new JavaScriptSerializer();
            var result = serializer.Serialize(Json(configuracionManager.TurnosActivosPorUsuario(), JsonRequestBehavior.AllowGet).Data);

            result = accion.Encripta(result);
            // The check is made on the encrypted text. When it equals the fixed value "W10=", the
            // caller gets "sinturnoxusuarios" instead.
            if (!"W10=".Equals(result))
            {
                return result;
            }
            return "sinturnoxusuarios";
        }

        [HttpGet]
        public int AsignarTurno(string id, long idturno)
        {
            // Returns the manager's integer as is, with no serialization, encryption or gate.
            return configuracionManager.TurnoAsignadoCuenta(id, idturno);
        }
        #endregion
    }
}
