/*
 * Manages menu groups: Index lists the groups, ConsultaGrupo returns a partial view with one group
 * and its products, and ActualizarGrupo saves an edited group. On save, an optional image goes
 * through saveImage, which validates it and writes it named after the group id. ImagePathToBase64
 * then reads it back as Base64 text for the entity. The save also passes the group's
 * menu-visibility flag to ProductoNeg and flags that a sync is needed. getImage turns stored image
 * bytes back into Base64 text for redisplay.
 */
using Entidades;
using MenuElectronico.Models;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using DominioDatos.LogicaNegocio;
using System.Drawing;

namespace MenuElectronico.Controllers
{
    public class GrupoController : Controller
    {
        public ActionResult Index()
        {
            // An empty Grupo is the filter, so no criterion narrows the list.
            List<Grupo> grupos = GrupoNeg.Obtener(new Grupo(), null);
            return View(grupos);
        }

        public PartialViewResult ConsultaGrupo(string idgrupo)
        {

            Grupo grupo = GrupoNeg.Obtener(new Grupo() { idgrupo = idgrupo }, null).FirstOrDefault();

            // Products are filtered by the same group id.
            List<Entidades.Producto> productos = ProductoNeg.Obtener(new Producto() { idgrupo = idgrupo }, true, null);

            ViewBag.productos = productos;
            // The group's checkbox shows as checked when at least one of its products has
            // visible_menu set; a group with no products shows unchecked.
            ViewBag.visible_menu = productos.Where(x => x.visible_menu).Count() > 0 ? true : false;

            return PartialView("_GrupoDetalle", grupo);
        }

        [HttpPost]
        public ActionResult ActualizarGrupo(HttpPostedFileBase file, Grupo grupo, bool visible_menu)
        {
            bool Estatus = false;
            string Mensaje = "";
            try
            {
                if (ModelState.IsValid)
                {
                    string path = "~/MenuElectronico/Grupos/";
                    if (file != null && file.ContentLength > 0)
                    {
                        grupo.imagen_menu = ImagePathToBase64(saveImage(file, path, grupo.idgrupo));
                    }

                    GrupoNeg.Guardar(grupo);
                    // The single visible_menu flag from the form is handed to
                    // ProductoNeg.Actualizar with the group id. RequireSync follows both writes,
                    // so it is reached only when both succeed.
                    ProductoNeg.Actualizar(visible_menu, grupo.idgrupo);
                    MenuElectronico.Utils.SyncUtil.RequireSync();
                    Estatus = true;
                    Mensaje = "Los cambios del grupo " + grupo.descripcion.ToUpper() + " se han guardado con éxito.";
                }
                else
                {
                    throw new ArgumentException("Verifique los datos ingresados.");
                }

            }
            catch (Exception ex)
            {
                Mensaje = ex.Message;
            }

            ViewBag.Mensaje = Mensaje;
            ViewBag.Estatus = Estatus;

            // This runs whether or not the save succeeded. If the form posted stored image bytes
            // but imagen_menu is still empty, the bytes are converted back so the redisplayed form
            // still shows the picture.
            if (grupo.imagenmenuelectronico != null && string.IsNullOrEmpty(grupo.imagen_menu))
            {
                grupo.imagen_menu = getImage(grupo.imagenmenuelectronico);
            }

            return View(grupo);
        }

        public string saveImage(HttpPostedFileBase file, string path, string name)
        {
            string ruta = "";

            if (file != null && file.ContentLength > 0)
            {
                int MaxContentLength = 1024 * 1024 * 2; //Tamaño máximo 2MB
                string[] extensionesAceptadas = new string[] { ".jpg", ".png", ".gif", ".jpeg", ".bmp", ".JPG", ".PNG", ".GIF", ".JPEG", ".BMP" };

                //VERIFICAR SI ES TIPO IMAGEN           
                var extension = file.FileName.LastIndexOf(".") >= 0 ? file.FileName.Substring(file.FileName.LastIndexOf(".")) : "";
                if (!extensionesAceptadas.Contains(extension))
                {
                    throw new ArgumentException("La extensión de la imagen no es válida.");
                }

                //VERIFICAR TAMANO
                if (file.ContentLength > MaxContentLength)
                {
                    throw new ArgumentException("Su archivo excede el tamaño máximo: " + (MaxContentLength / (1024 * 1024)).ToString() + "MB");
                }

                if (!System.IO.Directory.Exists(Server.MapPath(path)))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath(path));
                }

                //GUARDAR
                string carpetaBase = Path.GetFullPath(Server.MapPath(path)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string nombreArchivo = string.Format("{0}{1}", name, extension);
                string pathImage = Path.GetFullPath(Path.Combine(carpetaBase, nombreArchivo));
                // The file name comes from the group id. If it resolves outside the folder, e.g.
                // an id of "..\x" that lands in the parent folder, the save is refused.
                if (!pathImage.StartsWith(carpetaBase, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("El nombre de la imagen no es válido.");
                }
                file.SaveAs(pathImage);
                ruta = pathImage;
            }

            return ruta;
        }

        public string ImagePathToBase64(string path)
        {
            // The path is not checked for empty here. The only caller passes the result of
            // saveImage on a non-empty file, which either returns a real path or throws.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
            {
                using (MemoryStream m = new MemoryStream())
                {
                    image.Save(m, image.RawFormat);
                    return Convert.ToBase64String(m.ToArray());
                }
            }
        }

        private string getImage(Byte[] imagenMenuElectronico)
        {
            string jpgSignature = "/9j/";
            string pngSignature = "iVBOR";
            string gifSignature = "Qk";
            string bmpSignature = "R0l";

            // The bytes are read as text in the system default encoding to test whether they start
            // with one of the four prefixes.
            string imageStreamToString = Encoding.Default.GetString(imagenMenuElectronico);

            //Si el string que viene es solo base64, no tiene signature.
            if (!imageStreamToString.StartsWith(jpgSignature) && !imageStreamToString.StartsWith(pngSignature) && !imageStreamToString.StartsWith(gifSignature) && !imageStreamToString.StartsWith(bmpSignature))
            {
                // None of the four prefixes matched, so the bytes are Base64-encoded here.
                return Convert.ToBase64String(imagenMenuElectronico);
            }

            // A prefix matched, so the decoded text is returned as it is.
            return imageStreamToString;
        }

    }
}
