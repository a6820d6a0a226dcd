/*
 * Serves the kiosk administration screens. Read actions load the kiosk configuration, payment
 * methods, stored images and food court connections into view models. Save actions bind form
 * posts, persist them through the business-layer classes and answer with a ModelResult serialized
 * to JSON. Uploaded images arrive as multipart files whose form keys encode the image kind and a
 * position. GuardaImagenes decodes each key with GetPictureData, stores the file as a base64
 * string and extends a comma-separated keep list, which DeletePictures then uses to delete,
 * reorder or update the stored images of that kind. GuardarConfiguracion, both image saves and
 * ActualizarConexion call SyncUtil.RequireSync after their writes succeed.
 */
using DominioDatos.LogicaNegocio;
using Entidades;
using MenuElectronico.Models;
using MenuElectronico.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web;
using System.Drawing;
using System.Net;

namespace MenuElectronico.Controllers
{
    /// <summary>
    /// Controlador de las funciones/acciones del kiosko.
    /// </summary>
    public class KioskoController : Controller
    {
        #region Configuracion Kiosko

        /// <summary>
        /// Builds the setup screen model from five reads: payment methods, kiosk configuration,
        /// Parametros3, stored images and the app settings of group 19. Most reads are checked for
        /// null before use. When a configuration, a parameter set or an image set is missing, the
        /// matching parts of the view model keep their constructor defaults.
        /// </summary>
        public ActionResult Configuracion()
        {
            IList<FormaDePago> formas = FormaDePagoNeg.Obtener(null);
            ConfiguracionKiosco config = ConfiguracionKioscoNeg.Obtener(null);
            Parametros3 parameters = Parametros3Neg.Obtener();
            IList<ImagenKiosco> imagenes = ImagenKioscoNeg.Obtener(null);
            KioscoSetupViewModel returnModel = new KioscoSetupViewModel(config);

            // The food court checkbox appears only when a setting whose Field is
            // activate_food_court, compared case-insensitively, has the value TRUE in any letter
            // case. A missing setting, a blank value or any other text leaves the checkbox hidden.
            AppSettings appFoodCourt = AppSettingsNeg.Obtener((short)19)
                .FirstOrDefault(x => x.Field.ToLower().Equals("activate_food_court"));
            returnModel.MostrarCheckFoodCourt = false;
            if(appFoodCourt != null && !string.IsNullOrWhiteSpace(appFoodCourt.Value) && appFoodCourt.Value.ToUpper().Equals("TRUE"))
            {
                returnModel.MostrarCheckFoodCourt = true;
            }

            // When Parametros3 is null, neither branch runs, so MostrarCheckDescripcionDelivery
            // keeps whatever value the view model's constructor gave it.
            if(parameters != null)
            {
                // The delivery description option is offered only when both AccountId and
                // CompanyId are non-empty. A single empty value is enough to hide it.
                if (parameters.AccountId != null && parameters.AccountId.Length > 0 && parameters.CompanyId != null
                    && parameters.CompanyId.Length > 0)
                {
                    returnModel.MostrarCheckDescripcionDelivery = true;
                }
                else
                {
                    returnModel.MostrarCheckDescripcionDelivery = false;
                }
            }
            
            // Each stored payment method becomes one row of the form, in the order the business
            // layer returns them.
            if (formas != null && formas.Any())
            {
                foreach (var forma in formas)
                {
                    returnModel.FormasDePago.Add(new FormaDePagoViewModel(forma));
                }
            }
            if (imagenes != null)
            {
                // Only the first stored image of type Fondo becomes the background preview. Any
                // further Fondo images are ignored by this screen.
                if(imagenes.Any(x => x.TipoImagen == ETipoImagen.Fondo))
                {
                    returnModel.ImagenFondo = new ImagenesViewModel(imagenes.FirstOrDefault(x => x.TipoImagen == ETipoImagen.Fondo));
                }
            }
            if (imagenes != null)
            {
                // The food court background preview follows the same rule, taking the first image
                // of type FondoFoodCourt.
                if (imagenes.Any(x => x.TipoImagen == ETipoImagen.FondoFoodCourt))
                {
                    returnModel.FoodCourtImagenFondo = new ImagenesViewModel(imagenes.FirstOrDefault(x => x.TipoImagen == ETipoImagen.FondoFoodCourt));
                }
            }

            return View(returnModel);
        }

        #endregion

        #region Imagen Inicio

        /// <summary>
        /// Shows the slideshow editor for one image kind, selected by tipoImagen. The transition
        /// falls back to 5 seconds when no kiosk configuration is stored, and images of any other
        /// kind are filtered out.
        /// </summary>
        public ActionResult ImagenInicio(ETipoImagen tipoImagen)
        {
            IList<ImagenKiosco> imagenesInicio = ImagenKioscoNeg.Obtener(null);
            ConfiguracionKiosco config = ConfiguracionKioscoNeg.Obtener(null);

            KioskoPicturesViewModel returnModel = new KioskoPicturesViewModel()
            {
                SegundosTransicion = config != null ? config.SegundosTransicionInicio : 5,
                Imagenes = new List<ImagenesViewModel>(),
                TipoImagen = tipoImagen
            };

            if (imagenesInicio != null && imagenesInicio.Any())
            {
                // Images keep the order in which ImagenKioscoNeg.Obtener returns them. Nothing is
                // sorted here.
                foreach (var iInicio in imagenesInicio.Where(x => x.TipoImagen == tipoImagen))
                {
                    returnModel.Imagenes.Add(new ImagenesViewModel(iInicio));
                }
            }

            return View(returnModel);
        }

        #endregion

        #region Imagen Promocional

        /// <summary>
        /// Promotional counterpart of ImagenInicio. The kind is fixed to Promocional and the
        /// transition comes from SegundosTransicionPromocional, defaulting to 5 seconds. The
        /// model's TipoImagen is left unset.
        /// </summary>
        public ActionResult ImagenPromocional()
        {
            IList<ImagenKiosco> imagenesPromocional = ImagenKioscoNeg.Obtener(null);
            ConfiguracionKiosco config = ConfiguracionKioscoNeg.Obtener(null);

            KioskoPicturesViewModel returnModel = new KioskoPicturesViewModel()
            {
                SegundosTransicion = config != null ? config.SegundosTransicionPromocional : 5,
                Imagenes = new List<ImagenesViewModel>()
            };

            if (imagenesPromocional != null && imagenesPromocional.Any())
            {
                foreach (var iProm in imagenesPromocional.Where(x => x.TipoImagen == ETipoImagen.Promocional))
                {
                    returnModel.Imagenes.Add(new ImagenesViewModel(iProm));
                }
            }

            return View(returnModel);
        }

        #endregion

        #region Food Court

        /// <summary>
        /// Lists the food court connections as view models in the order the business layer returns
        /// them. ObtenerOrdenConexion is where connections are sorted by Orden.
        /// </summary>
        public ActionResult FoodCourt()
        {
            IList<ConexionKiosko> conexiones = ConexionKioskoNeg.Obtener();
            IList<ConexionKioskoViewModel> conexionesReturn = new List<ConexionKioskoViewModel>();

            if (conexiones != null && conexiones.Any())
            {
                foreach (var cn in conexiones)
                {
                    conexionesReturn.Add(new ConexionKioskoViewModel(cn));
                }
            }

            return View(conexionesReturn);
        }

        #endregion

        #region Guardar Valores

        /// <summary>
        /// Saves the whole kiosk setup form. Both background checks run before anything is written,
        /// so a missing required background image aborts the save with a message and leaves the
        /// stored configuration untouched. After that the steps are sequential writes:
        /// configuration, then payment methods, then images. An exception in a later step is
        /// returned as the message, while earlier writes remain, because this method does not undo
        /// them.
        /// </summary>
        [HttpPost]
        public JsonResult GuardarConfiguracion(bool UsarComerAqui, bool UsarParaLlevar, bool UsarNumeroMesa,
            bool UsarNumeroOrden, bool UsarPagarEnCaja, bool UsarPagarAqui, bool UsarFoodCourt,
            bool DesglosarProductosTicketPagarCaja, bool ImprimirComandaPagarCaja, bool UsarDescripcionDelivery,
            string FormasPago, string IdEmpresa, int SegundosTransicionInicio, int SegundosTransicionPromocional,
            int TipoFondo, string ColorFondo, string ColorTexto, int FoodCourtTipoFondo, string FoodCourtColorFondo,
            string FoodCourtColorTexto, int TipoNumeroMesa, int TipoNumeroOrden)
        {
            ModelResult result = new ModelResult() { Status = false };
            ConfiguracionKiosco config = null;
            try
            {
                // A blank IdEmpresa is replaced by the id of the first company from EmpresaNeg. If
                // no company exists, FirstOrDefault yields null and the member access throws, and
                // the catch returns that text. The same fallback is repeated for the food court
                // check and for the configuration object.
                if (!ValidaImagenFondo(Request, TipoFondo, string.IsNullOrWhiteSpace(IdEmpresa) ? EmpresaNeg.Obtener().FirstOrDefault().idempresa : IdEmpresa, ETipoImagen.Fondo))
                {
                    throw new Exception("Es necesario especificar una imagen de fondo para la pantalla del kiosko");
                }

                if (!ValidaImagenFondo(Request, FoodCourtTipoFondo, string.IsNullOrWhiteSpace(IdEmpresa) ? EmpresaNeg.Obtener().FirstOrDefault().idempresa : IdEmpresa, ETipoImagen.FondoFoodCourt))
                {
                    throw new Exception("Es necesario especificar una imagen de fondo para la pantalla de Food Court");
                }

                // Builds a new configuration entirely from the posted values instead of loading
                // and patching the stored one. Each setting in the form therefore overwrites its
                // stored counterpart on every save.
                config = new ConfiguracionKiosco()
                {
                    UsarComerAqui = UsarComerAqui,
                    UsarNumeroMesa = UsarNumeroMesa,
                    UsarNumeroOrden = UsarNumeroOrden,
                    UsarPagarAqui = UsarPagarAqui,
                    UsarPagarEnCaja = UsarPagarEnCaja,
                    UsarParaLlevar = UsarParaLlevar,
                    UsarDescripcionDelivery = UsarDescripcionDelivery,
                    DesglosarProductosTicketPagarCaja = DesglosarProductosTicketPagarCaja,
                    IdEmpresa = string.IsNullOrWhiteSpace(IdEmpresa) ? EmpresaNeg.Obtener().FirstOrDefault().idempresa : IdEmpresa,
                    SegundosTransicionInicio = SegundosTransicionInicio,
                    SegundosTransicionPromocional = SegundosTransicionPromocional,
                    ColorFondo = ColorFondo,
                    ColorTexto = ColorTexto,
                    TipoFondoPantalla = TipoFondo,
                    ImprimirComandaPagarCaja = ImprimirComandaPagarCaja,
                    TipoTecladoNumeroMesa = TipoNumeroMesa,
                    TipoTecladoNumeroOrden = TipoNumeroOrden,
                    UsarFoodCourt = UsarFoodCourt,
                    FoodCourtColorFondo = FoodCourtColorFondo,
                    FoodCourtColorTexto = FoodCourtColorTexto,
                    FoodCourtTipoFondoPantalla = FoodCourtTipoFondo
                };
                ConfiguracionKioscoNeg.Guardar(config);

                // Payment methods arrive as a JSON array of FormaDePagoViewModel, and each item is
                // converted with ToEntity and saved on its own. A blank string skips the step and
                // leaves the stored payment methods as they were.
                if (!string.IsNullOrWhiteSpace(FormasPago))
                {
                    IList<FormaDePagoViewModel> formas = JsonConvert.DeserializeObject<IList<FormaDePagoViewModel>>(FormasPago);
                    if (formas != null && formas.Any())
                    {
                        foreach (var forma in formas)
                        {
                            FormaDePagoNeg.Guardar(forma.ToEntity());
                        }
                    }
                }

                // The two integer arguments select the overload that handles the main and food
                // court backgrounds together. Because the keep list starts empty, a background
                // type of 1 removes every stored background of that kind. Any other type keeps all
                // of them when nothing was uploaded, and keeps only the newly uploaded ones when
                // something was.
                GuardaImagenes(Request, config.IdEmpresa, string.Empty, string.Empty, string.Empty, TipoFondo, FoodCourtTipoFondo);

                SyncUtil.RequireSync();
                // The session copy of UsarFoodCourt is refreshed only after every write has
                // succeeded. A failed save leaves the previous session value in place.
                Session["UsarFoodCourt"] = config != null ? config.UsarFoodCourt : false;
                result.Status = true;
                result.Message = "Los cambios de configuración del kiosko se han guardado con éxito.";
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves the start-screen slideshow. It updates, or creates, the configuration with the
        /// posted transition seconds, then hands the uploads, the keep list and the visibility JSON
        /// to GuardaImagenes for the posted image kind. A missing configuration is created with
        /// defaults (color background, keypad types 1, a 5-second promotional transition, every
        /// option off) and the first company's id, which the image rows then receive.
        /// </summary>
        [HttpPost]
        public JsonResult GuardarImagenInicio(ETipoImagen TipoImagen, int SegundosTransicion, string ImagenesNoEliminar,
            string VisibilidadImagenes)
        {
            ModelResult result = new ModelResult() { Status = false };
            ConfiguracionKiosco config = null;
            try
            {
                config = ConfiguracionKioscoNeg.Obtener(null);
                if (config == null)
                {
                    config = new ConfiguracionKiosco()
                    {
                        IdEmpresa = EmpresaNeg.Obtener().FirstOrDefault().idempresa,
                        UsarComerAqui = false,
                        UsarNumeroMesa = false,
                        UsarNumeroOrden = false,
                        UsarPagarAqui = false,
                        UsarPagarEnCaja = false,
                        UsarParaLlevar = false,
                        DesglosarProductosTicketPagarCaja = false,
                        SegundosTransicionInicio = SegundosTransicion,
                        SegundosTransicionPromocional = 5,
                        TipoFondoPantalla = (int)ETipoFondoPantalla.COLOR,
                        ImprimirComandaPagarCaja = false,
                        TipoTecladoNumeroMesa = 1,
                        TipoTecladoNumeroOrden = 1
                    };
                }
                else
                {
                    // Only the start transition changes on an existing configuration. Every other
                    // stored setting is saved back unchanged.
                    config.SegundosTransicionInicio = SegundosTransicion;
                }
                ConfiguracionKioscoNeg.Guardar(config);

                // No action details are passed, so the per-image action array stays empty. The
                // stored background type is passed as tipoFondo, but DeletePictures consults it
                // only for background kinds.
                GuardaImagenes(Request, config.IdEmpresa, ImagenesNoEliminar, string.Empty, VisibilidadImagenes, config.TipoFondoPantalla, TipoImagen);

                SyncUtil.RequireSync();
                result.Status = true;
                result.Message = "Los cambios se han guardado con éxito.";
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Promotional counterpart of GuardarImagenInicio. The only setting changed is
        /// SegundosTransicionPromocional. DetalleImagenes supplies each image's action, indexed by
        /// the image's position in the slideshow.
        /// </summary>
        [HttpPost]
        public JsonResult GuardarimagenPromocional(int SegundosTransicion,
            string ImagenesNoEliminar, string DetalleImagenes, string VisibilidadImagenes)
        {
            ModelResult result = new ModelResult() { Status = false };
            ConfiguracionKiosco config = null;
            try
            {
                config = ConfiguracionKioscoNeg.Obtener(null);
                if (config == null)
                {
                    config = new ConfiguracionKiosco()
                    {
                        IdEmpresa = EmpresaNeg.Obtener().FirstOrDefault().idempresa,
                        UsarComerAqui = false,
                        UsarNumeroMesa = false,
                        UsarNumeroOrden = false,
                        UsarPagarAqui = false,
                        UsarPagarEnCaja = false,
                        UsarParaLlevar = false,
                        DesglosarProductosTicketPagarCaja = false,
                        SegundosTransicionInicio = 5,
                        SegundosTransicionPromocional = SegundosTransicion,
                        TipoFondoPantalla = (int)ETipoFondoPantalla.COLOR,
                        ImprimirComandaPagarCaja = false,
                        TipoTecladoNumeroMesa = 1,
                        TipoTecladoNumeroOrden = 1
                    };
                }
                else
                {
                    config.SegundosTransicionPromocional = SegundosTransicion;
                }
                ConfiguracionKioscoNeg.Guardar(config);

                // Uses the enum overload with Promocional. Upload keys named uploadFile are
                // therefore treated as promotional too, and each new promotional image reads its
                // action from DetalleImagenes at its position.
                GuardaImagenes(Request, config.IdEmpresa, ImagenesNoEliminar, DetalleImagenes, VisibilidadImagenes,
                    config.TipoFondoPantalla, ETipoImagen.Promocional);

                SyncUtil.RequireSync();
                result.Status = true;
                result.Message = "Los cambios se han guardado con éxito.";
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Checks uploads before they are saved. Status is true only when every posted file loads
        /// as an image, and also true when no files are posted.
        /// </summary>
        [HttpPost]
        public JsonResult ValidarImagen()
        {
            ModelResult result = new ModelResult() { Status = false };
            try
            {
                result.Status = ValidaImagenes(Request);
                result.Message = string.Empty;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Codigos para la configuracion del Food Court

        /// <summary>
        /// Tests a food court server by calling its verification endpoint over plain HTTP. The
        /// input checks stop at the first problem and leave its message in the result. A reachable
        /// server that does not confirm the connection yields Status false with an empty message.
        /// Any exception, such as an unreachable host, a non-numeric port or an undecodable reply,
        /// is reported with one generic message.
        /// </summary>
        [HttpGet]
        public JsonResult ProbarConexionFoodCourt(string servidor, string puerto)
        {
            ModelResult result = new ModelResult() { Status = false };
            bool isCorrectoSoFar = true;
            try
            {
                // A null servidor or puerto throws a NullReferenceException on Length and ends in
                // the generic catch message instead of the specific one.
                if (servidor.Length == 0)
                {
                    result.Message = "Es necesario especificar la dirección de conexión del servidor";
                    isCorrectoSoFar = false;
                }

                if (puerto.Length == 0 && isCorrectoSoFar)
                {
                    result.Message = "Es necesario especificar el puerto de conexión del servidor";
                    isCorrectoSoFar = false;
                }

                // int.Parse doubles as the numeric check. "abc" throws into the generic catch,
                // while "70000" parses and is rejected here with its own message.
                if (isCorrectoSoFar && int.Parse(puerto) > 65535)
                {
                    result.Message = "El puerto de conexión no puede ser mayor a 65535";
                    isCorrectoSoFar = false;
                }

                if (isCorrectoSoFar)
                {
                    string restServicePath = string.Empty;

                    // The reply body is read as a base64 string, and its decoded bytes are parsed
                    // as UTF-8 JSON for a list of RespuestaServicio.
                    HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create("http://" + servidor + ":" + puerto + "/Servicio/Verifica/1,Test");
                    // Lets the server compress the reply with gzip or deflate. The request
                    // decompresses it before the reader sees the text.
                    httpReq.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpReq.GetResponse())
                    {
                        using (Stream responseStream = httpResponse.GetResponseStream())
                        {
                            using (StreamReader streamReader = new StreamReader(responseStream))
                            {
                                restServicePath = streamReader.ReadToEnd();
                                if (!string.IsNullOrWhiteSpace(restServicePath))
                                {
                                    byte[] jsonByte = Convert.FromBase64String(restServicePath);

                                    List<RespuestaServicio> carriersFromResponse = JsonConvert.DeserializeObject<List<RespuestaServicio>>
                                        (Encoding.UTF8.GetString(jsonByte));

                                    // Only the first item of the reply decides, and its
                                    // verificaconexion must equal 1. An empty list keeps Status
                                    // false. A JSON null deserializes to null, throws on Count and
                                    // is reported as a failed connection.
                                    if (carriersFromResponse.Count > 0 && (carriersFromResponse.FirstOrDefault()).verificaconexion == 1)
                                    {
                                        result.Status = true;
                                    }
                                }
                            }
                        }
                    }
                    // Cleared on every path that reached the request, whether it succeeded or not.
                    // The client tells a refused check from a confirmed one only by Status.
                    result.Message = string.Empty;
                }
            }
            catch (Exception)
            {
                result.Message = "No fue posible realizar la conexión";
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates or updates a food court connection from a form post with an optional logo file.
        /// The action always re-renders the same view with the posted model. The outcome travels in
        /// ViewBag: Estatus, Mensaje and the connection id, plus, for new connections, the HTML of
        /// a list row.
        /// </summary>
        [HttpPost]
        public ActionResult ActualizarConexion(HttpPostedFileBase file, ConexionKioskoViewModel conexion)
        {

            bool estatus = false;
            string mensaje = string.Empty;
            try
            {
                if (ModelState.IsValid)
                {
                    // The uploaded file replaces the image only when it has content. Otherwise the
                    // base64 Imagen bound from the form is kept.
                    if (file != null && file.ContentLength > 0)
                    {
                        conexion.Imagen = ImageToBase64(file);
                    }

                    // A new connection is placed last, so with three stored connections it
                    // receives Orden 4. An existing connection keeps the Orden it was posted with.
                    if (!conexion.Id.HasValue)
                    {
                        conexion.Orden = ConexionKioskoNeg.Obtener().Count() + 1;
                    }

                    // Blank schedule times are stored as "00:00", and the port is stored as text
                    // through ToString.
                    var con = new ConexionKiosko()
                    {
                        Imagen = conexion.Imagen,
                        Orden = conexion.Orden,
                        IdConexion = conexion.Id,
                        Nombre = conexion.Nombre,
                        Servidor = conexion.Servidor,
                        Puerto = conexion.Puerto.ToString(),
                        AplicaLunes = conexion.AplicaLunes,
                        AplicaMartes = conexion.AplicaMartes,
                        AplicaMiercoles = conexion.AplicaMiercoles,
                        AplicaJueves = conexion.AplicaJueves,
                        AplicaViernes = conexion.AplicaViernes,
                        AplicaSabado = conexion.AplicaSabado,
                        AplicaDomingo = conexion.AplicaDomingo,
                        LunesInicio = string.IsNullOrWhiteSpace(conexion.LunesInicio) ? "00:00" : conexion.LunesInicio,
                        LunesFin = string.IsNullOrWhiteSpace(conexion.LunesFin) ? "00:00" : conexion.LunesFin,
                        MartesInicio = string.IsNullOrWhiteSpace(conexion.MartesInicio) ? "00:00" : conexion.MartesInicio,
                        MartesFin = string.IsNullOrWhiteSpace(conexion.MartesFin) ? "00:00" : conexion.MartesFin,
                        MiercolesInicio = string.IsNullOrWhiteSpace(conexion.MiercolesInicio) ? "00:00" : conexion.MiercolesInicio,
                        MiercolesFin = string.IsNullOrWhiteSpace(conexion.MiercolesFin) ? "00:00" : conexion.MiercolesFin,
                        JuevesInicio = string.IsNullOrWhiteSpace(conexion.JuevesInicio) ? "00:00" : conexion.JuevesInicio,
                        JuevesFin = string.IsNullOrWhiteSpace(conexion.JuevesFin) ? "00:00" : conexion.JuevesFin,
                        ViernesInicio = string.IsNullOrWhiteSpace(conexion.ViernesInicio) ? "00:00" : conexion.ViernesInicio,
                        ViernesFin = string.IsNullOrWhiteSpace(conexion.ViernesFin) ? "00:00" : conexion.ViernesFin,
                        SabadoInicio = string.IsNullOrWhiteSpace(conexion.SabadoInicio) ? "00:00" : conexion.SabadoInicio,
                        SabadoFin = string.IsNullOrWhiteSpace(conexion.SabadoFin) ? "00:00" : conexion.SabadoFin,
                        DomingoInicio = string.IsNullOrWhiteSpace(conexion.DomingoInicio) ? "00:00" : conexion.DomingoInicio,
                        DomingoFin = string.IsNullOrWhiteSpace(conexion.DomingoFin) ? "00:00" : conexion.DomingoFin
                    };

                    ConexionKioskoNeg.Guardar(con);
                    SyncUtil.RequireSync();
                    // The row partial is rendered to a string only for new connections; for edits
                    // PartialRow is empty. It runs after Guardar and is built from con, so the row
                    // shows the entity exactly as it was passed to the save.
                    ViewBag.PartialRow = !conexion.Id.HasValue ? RenderPartialViewToString("EditorTemplates/_ItemConexion", new ConexionKioskoViewModel(con))
                        : string.Empty;
                    ViewBag.IdConexion = con.IdConexion;
                    estatus = true;
                    mensaje = "Los cambios se han guardado con éxito.";
                }
                else
                {
                    // An invalid model goes through the same catch as any other failure. Its text
                    // becomes ViewBag.Mensaje, with Estatus false.
                    throw new ArgumentException("Verifique los datos ingresados.");
                }
            }
            catch (Exception ex)
            {
                mensaje = ex.Message;
            }
            ViewBag.Mensaje = mensaje;
            ViewBag.Estatus = estatus;
            return View(conexion);
        }

        /// <summary>
        /// Deletes a connection by id. A connection that is not found is not treated as an error:
        /// Status is still true, so repeating the call with the same id also reports success.
        /// </summary>
        [HttpGet]
        public JsonResult EliminarConexion(Guid idConexion)
        {
            ModelResult result = new ModelResult() { Status = false };
            try
            {
                ConexionKiosko con = ConexionKioskoNeg.Obtener(new ConexionKiosko() { IdConexion = idConexion });
                if (con != null)
                {
                    ConexionKioskoNeg.Eliminar(con);
                }
                result.Status = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Applies a new order from a JSON array of connections. Each item is passed to
        /// ConexionKioskoNeg.Obtener to fetch the stored connection, which is then stored with the
        /// posted Orden plus one, so a posted 0 is saved as 1 and a posted 2 as 3.
        /// </summary>
        [HttpGet]
        public JsonResult OrdenarConexiones(string ordenStr)
        {
            ModelResult result = new ModelResult() { Status = false };
            // Deserialization runs before the try block. Malformed JSON or a null ordenStr
            // therefore throws out of the action instead of producing a ModelResult.
            List<ConexionKiosko> conexiones = JsonConvert.DeserializeObject<List<ConexionKiosko>>(ordenStr);
            try
            {
                foreach (var con in conexiones)
                {
                    // Connections are saved one at a time. If a lookup returns null, the
                    // assignment throws, the remaining items are skipped, and the ones already
                    // saved keep their new order.
                    ConexionKiosko cn = ConexionKioskoNeg.Obtener(con);
                    cn.Orden = con.Orden + 1;
                    ConexionKioskoNeg.Guardar(cn);
                }
                result.Status = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Grupos

        public PartialViewResult ConsultaGrupos()
        {
            // Loads every group with no text filter for the group selection modal.
            List<Grupo> gruposConsulta = GrupoNeg.Obtener(new Grupo(), null);

            return PartialView("_ModalSelectGroup", gruposConsulta);
        }

        public PartialViewResult ConsultaProductos()
        {
            List<Grupo> gruposConsulta = GrupoNeg.Obtener(new Grupo(), null);
            // The product modal opens on the products of the first group returned, or on an empty
            // list when there are no groups.
            List<Producto> productoConsulta = gruposConsulta.Any() ? ProductoNeg.Obtener(
                new Producto() { idgrupo = (gruposConsulta.FirstOrDefault()).idgrupo }, false, null) : new List<Producto>();
            List<string> listaIds = ProductoNeg.ObtenerIdGrupos();

            // The dropdown offers only groups whose id appears in the list from
            // ProductoNeg.ObtenerIdGrupos, showing clave_descripcion as text and idgrupo as value.
            ViewBag.listaGrupo = new SelectList(
                gruposConsulta.Where(x => listaIds.Contains(x.idgrupo)).ToList(), "idgrupo", "clave_descripcion");

            return PartialView("_ModalSelectProduct", productoConsulta);
        }

        public PartialViewResult ConsultarProductosPorGrupo(string idgrupo)
        {
            // Returns the product rows of one group with no text filter.
            List<Producto> productoConsulta = ProductoNeg.Obtener(new Producto() { idgrupo = idgrupo }, false, null);

            return PartialView("_ItemProducto", productoConsulta);
        }

        public PartialViewResult BuscarProductosPorGrupo(string idgrupo, string filtro)
        {
            // Same query as ConsultarProductosPorGrupo, with filtro passed as the text filter to
            // ProductoNeg.Obtener.
            List<Producto> productoConsulta = ProductoNeg.Obtener(new Producto() { idgrupo = idgrupo }, false, filtro);

            return PartialView("_ItemProducto", productoConsulta);
        }

        public PartialViewResult BuscarGrupos(string filtro)
        {

            // Returns the group rows matching filtro, rendered with the _ItemGrupo partial.
            List<Grupo> gruposConsulta = GrupoNeg.Obtener(new Grupo(), filtro);

            return PartialView("_ItemGrupo", gruposConsulta);
        }

        public PartialViewResult NuevaImagenPromocional(string uuid)
        {
            // Renders an editor row for a promotional image that is not stored yet. The given uuid
            // becomes its id, with no action and always visible. A uuid that is not a GUID throws
            // FormatException.
            ImagenesViewModel nuevaImagen = new ImagenesViewModel(
                new ImagenKiosco() { IdImagen = Guid.Parse(uuid), AccionImagen = EAccionImagen.Ninguna, TipoVisibilidad = ETipoVisibilidad.SiempreVisible });
            return PartialView("_ItemImagenPromocional", nuevaImagen);
        }

        public PartialViewResult NuevaImagenInicial(string uuid)
        {
            // Start-screen counterpart of NuevaImagenPromocional, with the same defaults and the
            // same FormatException on a malformed uuid.
            ImagenesViewModel nuevaImagen = new ImagenesViewModel(new ImagenKiosco()
            {
                IdImagen = Guid.Parse(uuid),
                AccionImagen = EAccionImagen.Ninguna,
                TipoVisibilidad = ETipoVisibilidad.SiempreVisible
            });
            return PartialView("_ItemImagenInicial", nuevaImagen);
        }

        #endregion

        #region Conexion

        public PartialViewResult ConsultaConexion(string idconexion)
        {
            ConexionKiosko con;

            // A blank id yields an empty connection for the new-connection form. Any other id must
            // parse as a GUID or Guid.Parse throws, and the stored connection is then loaded by
            // that id.
            if (string.IsNullOrWhiteSpace(idconexion))
            {
                con = new ConexionKiosko();
            }
            else
            {
                con = ConexionKioskoNeg.Obtener(new ConexionKiosko() { IdConexion = Guid.Parse(idconexion) });
            }

            return PartialView("_ConexionDetalle", new ConexionKioskoViewModel(con));
        }

        public PartialViewResult ObtenerOrdenConexion()
        {
            IList<ConexionKiosko> conexiones = ConexionKioskoNeg.Obtener();
            // Sorted ascending by Orden for the reorder dialog. A null or empty list is passed to
            // the partial as it is.
            if (conexiones != null && conexiones.Count > 0)
            {
                conexiones = conexiones.OrderBy(x => x.Orden).ToList();
            }
            return PartialView("_OrdenarConexiones", conexiones);
        }

        #endregion

        #region Metodos Auxiliares

        /// <summary>
        /// Metodo para guardar las imagenes
        /// </summary>
        /// <param name="request"></param>
        /// <param name="idEmpresa"></param>
        /// <param name="noEliminar"></param>
        /// <param name="detalleImagenes"></param>
        /// <param name="visibilidadImagenes"></param>
        /// <param name="tipoFondo"></param>
        /// <param name="tipoImagen"></param>
        private void GuardaImagenes(HttpRequestBase request, string idEmpresa, string noEliminar, string detalleImagenes,
            string visibilidadImagenes, int tipoFondo, ETipoImagen tipoImagen)
        {
            // Uploads are processed only when the request carries files. DeletePictures runs
            // afterwards in every case, so a post without files still deletes, reorders and
            // updates existing images according to the keep list.
            if (request.Files.Keys.Count > 0)
            {
                IList<AccionImagenViewModel> detalle = null;
                IList<ImagenesViewModel> visibilidad = null;
                ImagenesViewModel visibilidadItem = null;

                // Both JSON arrays are positional: item n describes the image whose order is n,
                // which is the number encoded in the file key.
                if (!string.IsNullOrWhiteSpace(detalleImagenes))
                {
                    detalle = JsonConvert.DeserializeObject<IList<AccionImagenViewModel>>(detalleImagenes);
                }

                if (!string.IsNullOrWhiteSpace(visibilidadImagenes))
                {
                    visibilidad = JsonConvert.DeserializeObject<IList<ImagenesViewModel>>(visibilidadImagenes);
                }

                // Enumerating request.Files yields the form keys, not the client file names. Each
                // key encodes the kind and the position in the form that GetPictureData decodes.
                foreach (string file in request.Files)
                {
                    HttpPostedFileBase httpFileBase = request.Files[file];
                    //se obtienen parametros necesarios para el guardado
                    var detaFile = GetPictureData(file, tipoImagen);

                    // Visibility comes from the item at this image's position. Without visibility
                    // JSON, the image is stored as always visible with no days or times.
                    visibilidadItem = visibilidad != null ? visibilidad[(int)detaFile[2]] : null;

                    var image = new ImagenKiosco()
                    {
                        Imagen = ImageToBase64(httpFileBase),
                        Order = (int)detaFile[2],
                        TipoImagen = (ETipoImagen)detaFile[1],
                        IdEmpresa = idEmpresa,
                        IdImagen = detaFile.ContainsKey(3) ? (Guid?)detaFile[3] : null,
                        TipoVisibilidad = visibilidadItem != null ? visibilidadItem.TipoVisibilidad : ETipoVisibilidad.SiempreVisible,
                        AplicaLunes = visibilidadItem != null ? visibilidadItem.AplicaLunes : false,
                        AplicaMartes = visibilidadItem != null ? visibilidadItem.AplicaMartes : false,
                        AplicaMiercoles = visibilidadItem != null ? visibilidadItem.AplicaMiercoles : false,
                        AplicaJueves = visibilidadItem != null ? visibilidadItem.AplicaJueves : false,
                        AplicaViernes = visibilidadItem != null ? visibilidadItem.AplicaViernes : false,
                        AplicaSabado = visibilidadItem != null ? visibilidadItem.AplicaSabado : false,
                        AplicaDomingo = visibilidadItem != null ? visibilidadItem.AplicaDomingo : false,
                        LunesInicio = visibilidadItem != null ? visibilidadItem.LunesInicio : null,
                        LunesFin = visibilidadItem != null ? visibilidadItem.LunesFin : null,
                        MartesInicio = visibilidadItem != null ? visibilidadItem.MartesInicio : null,
                        MartesFin = visibilidadItem != null ? visibilidadItem.MartesFin : null,
                        MiercolesInicio = visibilidadItem != null ? visibilidadItem.MiercolesInicio : null,
                        MiercolesFin = visibilidadItem != null ? visibilidadItem.MiercolesFin : null,
                        JuevesInicio = visibilidadItem != null ? visibilidadItem.JuevesInicio : null,
                        JuevesFin = visibilidadItem != null ? visibilidadItem.JuevesFin : null,
                        ViernesInicio = visibilidadItem != null ? visibilidadItem.ViernesInicio : null,
                        ViernesFin = visibilidadItem != null ? visibilidadItem.ViernesFin : null,
                        SabadoInicio = visibilidadItem != null ? visibilidadItem.SabadoInicio : null,
                        SabadoFin = visibilidadItem != null ? visibilidadItem.SabadoFin : null,
                        DomingoInicio = visibilidadItem != null ? visibilidadItem.DomingoInicio : null,
                        DomingoFin = visibilidadItem != null ? visibilidadItem.DomingoFin : null
                    };

                    // Only promotional images carry an action and a related id, read from detalle
                    // at the same position. DetalleImagenes must therefore be posted whenever
                    // promotional files are uploaded through this overload.
                    if (image.TipoImagen == ETipoImagen.Promocional)
                    {
                        image.AccionIdRelacionado = detalle[(int)detaFile[2]].Id;
                        image.AccionImagen = detalle[(int)detaFile[2]].Action;
                    }

                    ImagenKioscoNeg.Guardar(image);

                    // Appends "order-id," to the keep list so that DeletePictures retains the
                    // image just saved. Two uploads at positions 0 and 1 add two such pieces, each
                    // followed by a comma.
                    noEliminar += image.Order + "-" + image.IdImagen + ",";
                }
            }
            DeletePictures(idEmpresa, noEliminar, tipoFondo, detalleImagenes, visibilidadImagenes, tipoImagen);
        }

        /// <summary>
        /// Metodo para guardar las imagenes
        /// </summary>
        /// <param name="request"></param>
        /// <param name="idEmpresa"></param>
        /// <param name="noEliminar"></param>
        /// <param name="detalleImagenes"></param>
        /// <param name="visibilidadImagenes"></param>
        /// <param name="tipoFondo"></param>
        /// <param name="tipoFondoFoodCourt"></param>
        private void GuardaImagenes(HttpRequestBase request, string idEmpresa, string noEliminar, string detalleImagenes,
            string visibilidadImagenes, int tipoFondo, int tipoFondoFoodCourt)
        {
            // Each background type keeps only its own images.
            string noEliminarFoodCourt = noEliminar;
            // Same upload loop as the enum overload, but the file kind defaults to Fondo, and each
            // saved image joins the keep list of its own background kind. The two DeletePictures
            // calls at the end then prune the main and food court backgrounds separately, each
            // with its own background type.
            if (request.Files.Keys.Count > 0)
            {
                IList<AccionImagenViewModel> detalle = null;
                IList<ImagenesViewModel> visibilidad = null;
                ImagenesViewModel visibilidadItem = null;

                if (!string.IsNullOrWhiteSpace(detalleImagenes))
                {
                    detalle = JsonConvert.DeserializeObject<IList<AccionImagenViewModel>>(detalleImagenes);
                }

                if (!string.IsNullOrWhiteSpace(visibilidadImagenes))
                {
                    visibilidad = JsonConvert.DeserializeObject<IList<ImagenesViewModel>>(visibilidadImagenes);
                }

                foreach (string file in request.Files)
                {
                    HttpPostedFileBase httpFileBase = request.Files[file];
                    //se obtienen parametros necesarios para el guardado
                    var detaFile = GetPictureData(file, ETipoImagen.Fondo);

                    visibilidadItem = visibilidad != null ? visibilidad[(int)detaFile[2]] : null;

                    var image = new ImagenKiosco()
                    {
                        Imagen = ImageToBase64(httpFileBase),
                        Order = (int)detaFile[2],
                        TipoImagen = (ETipoImagen)detaFile[1],
                        IdEmpresa = idEmpresa,
                        IdImagen = detaFile.ContainsKey(3) ? (Guid?)detaFile[3] : null,
                        TipoVisibilidad = visibilidadItem != null ? visibilidadItem.TipoVisibilidad : ETipoVisibilidad.SiempreVisible,
                        AplicaLunes = visibilidadItem != null ? visibilidadItem.AplicaLunes : false,
                        AplicaMartes = visibilidadItem != null ? visibilidadItem.AplicaMartes : false,
                        AplicaMiercoles = visibilidadItem != null ? visibilidadItem.AplicaMiercoles : false,
                        AplicaJueves = visibilidadItem != null ? visibilidadItem.AplicaJueves : false,
                        AplicaViernes = visibilidadItem != null ? visibilidadItem.AplicaViernes : false,
                        AplicaSabado = visibilidadItem != null ? visibilidadItem.AplicaSabado : false,
                        AplicaDomingo = visibilidadItem != null ? visibilidadItem.AplicaDomingo : false,
                        LunesInicio = visibilidadItem != null ? visibilidadItem.LunesInicio : null,
                        LunesFin = visibilidadItem != null ? visibilidadItem.LunesFin : null,
                        MartesInicio = visibilidadItem != null ? visibilidadItem.MartesInicio : null,
                        MartesFin = visibilidadItem != null ? visibilidadItem.MartesFin : null,
                        MiercolesInicio = visibilidadItem != null ? visibilidadItem.MiercolesInicio : null,
                        MiercolesFin = visibilidadItem != null ? visibilidadItem.MiercolesFin : null,
                        JuevesInicio = visibilidadItem != null ? visibilidadItem.JuevesInicio : null,
                        JuevesFin = visibilidadItem != null ? visibilidadItem.JuevesFin : null,
                        ViernesInicio = visibilidadItem != null ? visibilidadItem.ViernesInicio : null,
                        ViernesFin = visibilidadItem != null ? visibilidadItem.ViernesFin : null,
                        SabadoInicio = visibilidadItem != null ? visibilidadItem.SabadoInicio : null,
                        SabadoFin = visibilidadItem != null ? visibilidadItem.SabadoFin : null,
                        DomingoInicio = visibilidadItem != null ? visibilidadItem.DomingoInicio : null,
                        DomingoFin = visibilidadItem != null ? visibilidadItem.DomingoFin : null
                    };

                    if (image.TipoImagen == ETipoImagen.Promocional)
                    {
                        image.AccionIdRelacionado = detalle[(int)detaFile[2]].Id;
                        image.AccionImagen = detalle[(int)detaFile[2]].Action;
                    }

                    ImagenKioscoNeg.Guardar(image);

                    if (image.TipoImagen == ETipoImagen.FondoFoodCourt)
                    {
                        noEliminarFoodCourt += image.Order + "-" + image.IdImagen + ",";
                    }
                    else
                    {
                        noEliminar += image.Order + "-" + image.IdImagen + ",";
                    }
                }
            }
            // Both prunes receive the same action and visibility JSON. For background kinds,
            // DeletePictures only deletes or keeps images by background type and never reaches its
            // reorder branch, so that JSON has no effect here.
            DeletePictures(idEmpresa, noEliminar, tipoFondo, detalleImagenes, visibilidadImagenes, ETipoImagen.Fondo);
            DeletePictures(idEmpresa, noEliminarFoodCourt, tipoFondoFoodCourt, detalleImagenes, visibilidadImagenes, ETipoImagen.FondoFoodCourt);
        }

        /// <summary>
        /// Metodo que valida que el archivo sea del tipo imagen adecuado.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private bool ValidaImagenes(HttpRequestBase request)
        {
            // Returns false at the first file that GDI+ cannot load, without checking the
            // remaining files.
            if (request.Files.Keys.Count > 0)
            {
                foreach (string file in request.Files)
                {
                    HttpPostedFileBase hpf = request.Files[file];
                    // The file is converted to base64 and decoded back before loading. Because
                    // ImageToBase64 closes the file's input stream, the same posted file cannot be
                    // read again later in this request.
                    string imgStr = ImageToBase64(hpf);
                    try
                    {
                        using (var stream = new MemoryStream(Convert.FromBase64String(imgStr)))
                        {
                            // The loaded image is disposed at once; only whether the load throws
                            // matters.
                            Image.FromStream(stream).Dispose();
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Convierte una imagen con formato httppostedfilebase a string
        /// </summary>
        /// <param name="file">Imagen a convertir</param>
        /// <returns>Cadena en base a 64 de la imagen</returns>
        private string ImageToBase64(HttpPostedFileBase file)
        {
            // The array allocated here is replaced by the result of ReadBytes, which is shorter
            // than ContentLength if the stream ends early.
            byte[] pictureInBytes = new byte[file.ContentLength];
            // Disposing the BinaryReader also closes file.InputStream, so each posted file can be
            // converted only once.
            using (var binaryReader = new BinaryReader(file.InputStream))
            {
                pictureInBytes = binaryReader.ReadBytes(file.ContentLength);
            }
            return Convert.ToBase64String(pictureInBytes);
        }

        /// <summary>
        /// Obtiene data de la imagen del nombre de archivo que viene del request
        /// </summary>
        /// <param name="fileName">Nombre de la imagen en el formato del request</param>
        /// <param name="tipoImagenInicial">Tipo de imagen inicial (inicio o promocional)</param>
        /// <returns></returns>
        private Dictionary<int, object> GetPictureData(string fileName, ETipoImagen tipoImagenInicial)
        {
            // Key 1 is the image kind, chosen by the first marker found in the form key.
            // uploadFile gives the caller's kind, promotionalFile gives Promocional,
            // backgroundFoodCourtFile gives FondoFoodCourt, and anything else, such as
            // backgroundFile, gives Fondo.
            Dictionary<int, object> returnData = new Dictionary<int, object>
            {
                {
                    1, fileName.Contains("uploadFile") ? tipoImagenInicial : fileName.Contains("promotionalFile") ? 
                    ETipoImagen.Promocional : fileName.Contains("backgroundFoodCourtFile") ? ETipoImagen.FondoFoodCourt : ETipoImagen.Fondo
                }
            };
            // With the markers stripped, the key should begin with the position.
            // "promotionalFile2-x" leaves "2-x", the hyphen is at index 1, and key 2 becomes 2.
            // "backgroundFile0" leaves "0", IndexOf returns -1, and the whole remainder parses to
            // 0.
            fileName = fileName.Replace("uploadFile", string.Empty).Replace("promotionalFile", string.Empty)
                .Replace("backgroundFile", string.Empty).Replace("backgroundFoodCourtFile" ,string.Empty);
            int divider = fileName.IndexOf("-");
            // A key without a leading number makes int.Parse throw FormatException, which reaches
            // the calling save action's catch and is returned as its message.
            returnData.Add(2, int.Parse(divider > 0 ? fileName.Substring(0, divider) : fileName));
            // Key 3, when present, is the GUID after the hyphen. Callers read it through
            // ContainsKey and otherwise leave IdImagen null.
            if (fileName.Length < (divider + 1) && !fileName.Contains("backgroundFile") && !fileName.Contains("backgroundFoodCourtFile"))
            {
                returnData.Add(3, Guid.Parse(fileName.Substring(divider + 1)));
            }
            return returnData;
        }

        /// <summary>
        /// Elimina las imagenes 
        /// </summary>
        /// <param name="idEmpresa">id de la empresa </param>
        /// <param name="noEliminar">ids de imagenes que no se deben eliminar</param>
        /// <param name="tipoFondo">tipo de fondo</param>
        /// <param name="detalleImagenes">valores de accion de imagenes</param>
        /// <param name="visibilidadImagenes">valores de visibilidad de imagenes</param>
        /// <param name="tipoImagen">tipo de imagen a eliminar</param>
        private void DeletePictures(string idEmpresa, string noEliminar, int tipoFondo, string detalleImagenes, string visibilidadImagenes,
            ETipoImagen tipoImagen)
        {
            //Se obtiene el estado actual de las imagenes
            IList<ImagenKiosco> imagenesActuales = ImagenKioscoNeg.Obtener(new ImagenKiosco() { IdEmpresa = idEmpresa })
                .Where(x => x.TipoImagen == tipoImagen).ToList();
            //Se crea la lista de imagenes que no se deben eliminar
            IList<ImagenKiosco> imagenesNoBorrar = new List<ImagenKiosco>();
            // The keep list is a series of "order-guid" pieces, each ending in a comma. The
            // trailing comma produces an empty last piece, which the loop below skips.
            string[] imagenesNoEliminarArr = noEliminar.Split(',');
            IList<AccionImagenViewModel> acciones = null;
            IList<ImagenesViewModel> visibilidadList = null;
            ImagenesViewModel visiVM = null;

            //Asignacion de valores en caso de no ser vacios o nulos
            if (!string.IsNullOrWhiteSpace(visibilidadImagenes))
            {
                // Visibility and action arrays use the same positions as the keep list orders, so
                // they must be parsed from the same post.
                visibilidadList = JsonConvert.DeserializeObject<IList<ImagenesViewModel>>(visibilidadImagenes);
            }

            if (!string.IsNullOrWhiteSpace(detalleImagenes))
            {
                acciones = JsonConvert.DeserializeObject<IList<AccionImagenViewModel>>(detalleImagenes);
            }
            //Esto se hace porque el arreglo de acciones el guardado de imagenes inicial viene en null, y eso provocaba error dado que
            //en el foreach idTabla se instancia de este arreglo
            if (acciones == null)
            {
                acciones = new List<AccionImagenViewModel>();
            }

            //Si el arreglo tiene elementos se obtienen todas las imagenes a no borrar
            if (imagenesNoEliminarArr.Any())
            {
                foreach (var im in imagenesNoEliminarArr)
                {
                    if (!string.IsNullOrWhiteSpace(im))
                    {
                        // Each piece is split at its first hyphen: "3-" followed by a GUID gives
                        // order 3 and that GUID. A piece without a hyphen makes divider -1, and
                        // Substring throws.
                        int divider = im.IndexOf("-");
                        imagenesNoBorrar.Add(new ImagenKiosco()
                        {
                            Order = int.Parse(im.Substring(0, divider)),
                            IdImagen = Guid.Parse(im.Substring(divider + 1))
                        });
                    }
                }
            }

            // Only images of the requested kind and company are considered. Every stored image
            // ends up either deleted or updated and saved again.
            if (imagenesActuales != null && imagenesActuales.Any())
            {
                foreach (var imagen in imagenesActuales)
                {
                    if (imagen.TipoImagen == ETipoImagen.Fondo || imagen.TipoImagen == ETipoImagen.FondoFoodCourt)
                    {
                        // Background kinds follow tipoFondo. A value of 1 deletes every stored
                        // image of the kind, including one just uploaded in the same request. Any
                        // other value deletes only images absent from the keep list, and only when
                        // that list is non-empty, so an empty list keeps them all.
                        if (tipoFondo == 1)
                        {
                            ImagenKioscoNeg.Eliminar(imagen);
                        }
                        else if (imagenesNoBorrar.Any() && !imagenesNoBorrar.Any(x => x.IdImagen == imagen.IdImagen))
                        {
                            ImagenKioscoNeg.Eliminar(imagen);
                        }
                    }
                    else if (!imagenesNoBorrar.Any(x => x.IdImagen == imagen.IdImagen))//se compara el guid
                    {
                        // Other kinds are matched by GUID only. Any stored image whose id is
                        // missing from the keep list is deleted, so an empty keep list clears
                        // every image of that kind.
                        ImagenKioscoNeg.Eliminar(imagen);
                    }
                    else//Update de las imagenes que se quedan
                    {
                        // A kept image takes its order from the keep list, and that order then
                        // indexes both JSON arrays. An image listed with order 2 reads its action
                        // from acciones[2] and its visibility from visibilidadList[2], so each
                        // array needs an entry for every position used.
                        imagen.Order = imagenesNoBorrar.FirstOrDefault(x => x.IdImagen == imagen.IdImagen).Order;

                        if (imagen.TipoImagen == ETipoImagen.Promocional)
                        {
                            imagen.AccionImagen = acciones[imagen.Order].Action;
                            // The action Ninguna clears the related id. Any other action takes the
                            // id posted at the same position.
                            if (imagen.AccionImagen == EAccionImagen.Ninguna)
                            {
                                imagen.AccionIdRelacionado = null;
                            }
                            else
                            {
                                imagen.AccionIdRelacionado = acciones[imagen.Order].Id;
                            }

                        }
                        // Without visibility JSON, a kept image is reset to always visible with no
                        // days or times, replacing its stored schedule.
                        visiVM = visibilidadList != null ? visibilidadList[imagen.Order] : null;
                        imagen.TipoVisibilidad = visiVM != null ? visiVM.TipoVisibilidad : ETipoVisibilidad.SiempreVisible;
                        imagen.AplicaLunes = visiVM != null ? visiVM.AplicaLunes : false;
                        imagen.AplicaMartes = visiVM != null ? visiVM.AplicaMartes : false;
                        imagen.AplicaMiercoles = visiVM != null ? visiVM.AplicaMiercoles : false;
                        imagen.AplicaJueves = visiVM != null ? visiVM.AplicaJueves : false;
                        imagen.AplicaViernes = visiVM != null ? visiVM.AplicaViernes : false;
                        imagen.AplicaSabado = visiVM != null ? visiVM.AplicaSabado : false;
                        imagen.AplicaDomingo = visiVM != null ? visiVM.AplicaDomingo : false;
                        imagen.LunesInicio = visiVM != null ? visiVM.LunesInicio : null;
                        imagen.LunesFin = visiVM != null ? visiVM.LunesFin : null;
                        imagen.MartesInicio = visiVM != null ? visiVM.MartesInicio : null;
                        imagen.MartesFin = visiVM != null ? visiVM.MartesFin : null;
                        imagen.MiercolesInicio = visiVM != null ? visiVM.MiercolesInicio : null;
                        imagen.MiercolesFin = visiVM != null ? visiVM.MiercolesFin : null;
                        imagen.JuevesInicio = visiVM != null ? visiVM.JuevesInicio : null;
                        imagen.JuevesFin = visiVM != null ? visiVM.JuevesFin : null;
                        imagen.ViernesInicio = visiVM != null ? visiVM.ViernesInicio : null;
                        imagen.ViernesFin = visiVM != null ? visiVM.ViernesFin : null;
                        imagen.SabadoInicio = visiVM != null ? visiVM.SabadoInicio : null;
                        imagen.SabadoFin = visiVM != null ? visiVM.SabadoFin : null;
                        imagen.DomingoInicio = visiVM != null ? visiVM.DomingoInicio : null;
                        imagen.DomingoFin = visiVM != null ? visiVM.DomingoFin : null;

                        // Each kept image is written back individually, even when none of its
                        // values changed.
                        ImagenKioscoNeg.Guardar(imagen);
                    }
                }
            }
        }

        /// <summary>
        /// Convierte de cadena base64 a un objeto HttpPostedFileBase, mas no lo guarda en ningun lado, solo hace
        /// la conversion
        /// </summary>
        /// <param name="base64File"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private HttpPostedFileBase Base64ToHttpPostedFile(string base64File, string name)
        {
            // A blank string yields null instead of a file.
            if (string.IsNullOrWhiteSpace(base64File))
            {
                return null;
            }
            byte[] fileInByte = Convert.FromBase64String(base64File);
            Image img = null;
            string typeFile = string.Empty;
            string filenameDefault = string.Empty;
            using (var stream = new MemoryStream(fileInByte))
            {
                // Image.FromStream throws ArgumentException when the bytes are not an image it can
                // read.
                img = Image.FromStream(stream);
            }
            // Only JPEG, PNG, GIF and BMP receive a content type; any other format leaves typeFile
            // empty.
            if (System.Drawing.Imaging.ImageFormat.Jpeg.Equals(img.RawFormat))
            {
                typeFile = "image/jpeg";
            }
            else if (System.Drawing.Imaging.ImageFormat.Png.Equals(img.RawFormat))
            {
                typeFile = "image/png";
            }
            else if (System.Drawing.Imaging.ImageFormat.Gif.Equals(img.RawFormat))
            {
                typeFile = "image/gif";
            }
            else if (System.Drawing.Imaging.ImageFormat.Bmp.Equals(img.RawFormat))
            {
                typeFile = "image/bmp";
            }

            // Derives the extension from the content type: name "fondo" with image/png gives
            // "fondo.png". An empty type leaves the name with no extension.
            filenameDefault = name + typeFile.Replace("image/", ".");

            // The wrapper receives a fresh MemoryStream over the same bytes, positioned at the
            // start, because the stream used for detection was disposed.
            return new HttpPostedFileBaseCustom(new MemoryStream(fileInByte), typeFile, filenameDefault);

        }

        /// <summary>
        /// Valida que el fondo sea una imagen si se escoge el tipo de fondo.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="tipoFondo"></param>
        /// <param name="idEmpresa"></param>
        /// <param name="tipoImagen"></param>
        /// <returns></returns>
        private bool ValidaImagenFondo(HttpRequestBase request, int tipoFondo, string idEmpresa, ETipoImagen tipoImagen)
        {
            // Only the image background type needs an image. Every other background type returns
            // true at once.
            if (tipoFondo == (int)ETipoFondoPantalla.IMAGEN)
            {
                if (request.Files.Keys.Count > 0)
                {
                    bool may = false;
                    foreach (string file in request.Files)
                    {
                        // Matching is by form key substring. "backgroundFoodCourtFile" does not
                        // contain "backgroundFile", so a food court upload never satisfies the
                        // main background check, and a main background key never satisfies the
                        // food court check.
                        if (file.Contains(tipoImagen == ETipoImagen.Fondo ? "backgroundFile" : "backgroundFoodCourtFile")
                        )
                        {
                            may = true;
                        }
                    }
                    // Without a matching upload, an image of this kind already stored for the
                    // company is enough.
                    if (!may)
                    {
                        //Se revisa si anteriormente se le ha guardado una imagen de fondo
                        var imagenesActuales = ImagenKioscoNeg.Obtener(new ImagenKiosco() { IdEmpresa = idEmpresa });
                        if (imagenesActuales != null && imagenesActuales.Any(x => x.TipoImagen == tipoImagen))
                        {
                            may = true;
                        }
                    }
                    return may;
                }
                else
                {
                    // With no files at all, the stored images alone decide, and a missing image of
                    // this kind returns false.
                    var imagenesActuales = ImagenKioscoNeg.Obtener(new ImagenKiosco() { IdEmpresa = idEmpresa });
                    if (imagenesActuales.FirstOrDefault(x => x.TipoImagen == tipoImagen) == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Metodo para renderizar una vista parcial a un string
        /// <param name="viewName">Nombre de la vista a renderizar</param>
        /// <param name="model">Modelo a utilizar por esa vista</param>
        /// <returns>String del html de la vista parcial</returns>
        /// </summary>
        public string RenderPartialViewToString(string viewName, object model)
        {
            // A blank view name falls back to the name of the current action.
            if (string.IsNullOrEmpty(viewName))
                viewName = ControllerContext.RouteData.GetRequiredString("action");

            // Sets the controller's own ViewData.Model. ActualizarConexion afterwards calls
            // View(conexion), which assigns its model again.
            ViewData.Model = model;

            using (StringWriter sw = new StringWriter())
            {
                // The partial is located through the registered view engines with the current
                // controller context, so the name resolves against this controller's view folders
                // and the shared ones.
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(ControllerContext, viewName);
                ViewContext viewContext = new ViewContext(ControllerContext, viewResult.View, ViewData, TempData, sw);
                viewResult.View.Render(viewContext, sw);

                // Returns the HTML that the partial wrote into the StringWriter.
                return sw.GetStringBuilder().ToString();
            }
        }

        #endregion
    }
}
