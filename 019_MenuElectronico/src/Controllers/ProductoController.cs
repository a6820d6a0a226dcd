/*
 * Handles the product pages of the electronic menu: listing products by group, showing one
 * product's detail and saving edits posted with an optional image. On save, an uploaded image is
 * checked for extension and size, written under a products folder named after the product id, read
 * back and stored on the product as a base64 string before ProductoNeg.Guardar runs. Stored image
 * bytes are turned back into base64 text by getImage when the edit view is shown again without a
 * new upload.
 */
using DominioDatos.LogicaNegocio;
using Entidades;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MenuElectronico.Controllers
{
    public class ProductoController : Controller
    {
        /// <summary>
        /// Loads all groups and preloads the products of the first group, so the page opens with a
        /// list already filled; the drop-down keeps only groups whose id appears in
        /// ProductoNeg.ObtenerIdGrupos.
        /// </summary>
        public ActionResult Index()
        {
            var Grupos = GrupoNeg.Obtener(new Grupo(), null);
            var productos = ProductoNeg.Obtener(new Producto { idgrupo = Grupos.Select(x => x.idgrupo).FirstOrDefault() }, false);
            var listaIds = ProductoNeg.ObtenerIdGrupos();
            ViewBag.listaGrupo = new SelectList(Grupos.Where(x => listaIds.Contains(x.idgrupo)).ToList(), "idgrupo", "clave_descripcion");
            return View(productos);
        }

        public PartialViewResult ConsultarProductosPorGrupo(string idgrupo)
        {
            var productos = ProductoNeg.Obtener(new Producto { idgrupo = idgrupo }, false);
            return PartialView("_BusquedaProductos", productos);
        }

        public PartialViewResult ConsultaProducto(string idproducto)
        {
            var producto = ProductoNeg.Obtener(new Producto { idproducto = idproducto }, false).FirstOrDefault();
            return PartialView("_ProductoDetalle", producto);
        }

        [HttpPost]
        public ActionResult ActualizarProducto(HttpPostedFileBase file, Producto producto)
        {
            bool Estatus = false;
            string Mensaje = "";

            try
            {
                if (ModelState.IsValid)
                {       
                    string path = "~/MenuElectronico/Productos/";

                    if (file != null && file.ContentLength > 0)
                    {
                        // The file is saved first and then read back, so imagen_menu holds the
                        // base64 of the stored file rather than the raw upload stream.
                        producto.imagen_menu = ImagePathToBase64(saveImage(file, path, producto.idproducto));
                    }

                    ProductoNeg.Guardar(producto);
                    // Reached only when Guardar returns without throwing.
                    Utils.SyncUtil.RequireSync();
                    Estatus = true;
                    Mensaje = "Los cambios del producto " + producto.descripcion.ToUpper() + " se han guardado con éxito.";
                }
                else
                {
                    throw new ArgumentException("Verifique los datos ingresados.");
                }
            }
            catch(Exception ex )
            {
                Mensaje = ex.Message;
            }

            ViewBag.Mensaje = Mensaje;
            ViewBag.Estatus = Estatus;

            // Fills imagen_menu from the stored bytes only when no new image was set, so the view
            // can still show the current picture.
            if (producto.imagenmenuelectronico != null && string.IsNullOrEmpty(producto.imagen_menu))
            {
                producto.imagen_menu = getImage(producto.imagenmenuelectronico);
            }

            return View(producto);
        }

        /// <summary>
        /// Returns the full path of the written file, or an empty string when no file or an empty
        /// file is given.
        /// </summary>
        public string saveImage(HttpPostedFileBase file, string path, string name)
        {
            string pathCompleto = "";

            if (file != null && file.ContentLength > 0)
            {
                int maxContentLength = 1024 * 1024 * 4; //Tamaño máximo 4 MB
                // The check is case-sensitive, so mixed case such as ".Jpg" is not in the list and
                // is rejected.
                var extensionesValidas = new string[] { ".jpg", ".png", ".gif", ".jpeg", ".bmp", ".JPG", ".PNG", ".GIF", ".JPEG", ".BMP" };

                if (file.FileName.LastIndexOf(".") < 0 || !extensionesValidas.Contains(file.FileName.Substring(file.FileName.LastIndexOf("."))))
                {
                    throw new ArgumentException("La extensión de la imagen no es válida.");
                }

                // The limit is 4 × 1024 × 1024 = 4194304 bytes, and the message divides it back to
                // show 4MB.
                if (file.ContentLength > maxContentLength) //Tamaño de la imagen
                {
                    throw new ArgumentException("Su archivo excede el tamaño máximo: " + (maxContentLength / (1024 * 1024)) + "MB");
                }

                if (!Directory.Exists(Server.MapPath(path)))
                {
                    Directory.CreateDirectory(Server.MapPath(path));
                }

                var extensionArchivo = file.FileName.Substring(file.FileName.LastIndexOf("."));
                // The name is the product id plus the upload's extension, for example id "P01"
                // with "foto.png" gives "P01.png".
                var fileName = string.Format("{0}{1}", name, extensionArchivo);
                var directorioBase = Path.GetFullPath(Server.MapPath(path));
                var pathOriginal = Path.GetFullPath(Path.Combine(directorioBase, fileName));

                // The resolved path must still lie under the base folder after Path.GetFullPath
                // has collapsed any relative segments in the name.
                if (!EstaDentroDeDirectorio(pathOriginal, directorioBase))
                {
                    throw new ArgumentException("El nombre del archivo no es válido.");
                }

                file.SaveAs(pathOriginal);
                pathCompleto = pathOriginal;
            }

            return pathCompleto;
        }

        private static bool EstaDentroDeDirectorio(string rutaArchivo, string directorioBase)
        {
            // The trailing separator stops a sibling folder from matching, so with base
            // "C:\x\Productos" the path "C:\x\Productos2\a.png" fails the check.
            string baseConSeparador = directorioBase.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return rutaArchivo.StartsWith(baseConSeparador, StringComparison.OrdinalIgnoreCase);
        }

        public string ImagePathToBase64(string path)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
            {
                using (MemoryStream m = new MemoryStream())
                {
                    // Saving in RawFormat keeps the image's own format instead of re-encoding it
                    // to another one.
                    image.Save(m, image.RawFormat);
                    byte[] imageBytes = m.ToArray();
                    return Convert.ToBase64String(imageBytes);
                }
            }
        }

        public System.Drawing.Image Base64ToImage(string base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            var ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
            // Convert byte[] to Image
            return System.Drawing.Image.FromStream(ms, true);
        }

        private string getImage(byte[] imagenMenuElectronico)
        {
            // Stored bytes may already be base64 text; if they read as text starting with one of
            // these four prefixes they are returned unchanged, otherwise the raw bytes are base64
            // encoded.
            string imgConvertedToString = System.Text.Encoding.Default.GetString(imagenMenuElectronico);

            string base64PNG = "iVBOR";
            string base64JPG = "/9j/";
            string base64BMP = "Qk";
            string base64GIF = "R0l";

            if (!imgConvertedToString.StartsWith(base64JPG) && !imgConvertedToString.StartsWith(base64PNG) && !imgConvertedToString.StartsWith(base64BMP) && !imgConvertedToString.StartsWith(base64GIF))
            {
                return Convert.ToBase64String(imagenMenuElectronico);
            }

            return imgConvertedToString;
        }
    }
}
