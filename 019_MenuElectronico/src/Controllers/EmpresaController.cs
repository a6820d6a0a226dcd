/*
 * Serves the company settings pages. Index builds a Cadena, calls getConnectionString, and passes
 * the dictionary that Information.data returns for the request URL to its view. Configuracion
 * loads the first stored Empresa for editing, and ActualizarEmpresa saves the posted form.
 * Uploaded logo and cover images first go through saveImage, which checks them and writes them
 * under ~/MenuElectronico/Empresa. ImagePathToBase64 then reads each written file back as Base64
 * text, which is set on the entity before EmpresaNeg.Guardar persists it.
 */
using CadConexion;
using DominioDatos.LogicaNegocio;
using encryptor;
using Entidades;
using ManagerPC;
using MenuElectronico.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MenuElectronico.Controllers
{
    public class EmpresaController : Controller
    {

        public ActionResult Index()
        {
            Cadena cad = new Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);
            cad.getConnectionString();
            Information info = new Information();
            Dictionary<string, string> vals = new Dictionary<string, string>();
            // Information.data receives the full request URL, including any query string.
            string hostMain = Request.Url.AbsoluteUri.ToString();
            vals = info.data(hostMain);
            return View(vals);
        }

        [HttpPost]
        public ActionResult ActualizarEmpresa(IEnumerable<HttpPostedFileBase> files, Empresa empresa)
        {
            bool Estatus = false;
            string Mensaje = "";

            // saveImage maps this virtual path with Server.MapPath, so both images land in this
            // one folder.
            string path = "~/MenuElectronico/Empresa";

            try
            {
                // When binding or validation fails, nothing is saved and the thrown message
                // becomes the reply text.
                if (ModelState.IsValid)
                {
                    //GUARDAR SI HAY IMAGEN
                    if (files.ElementAt(0) != null && files.ElementAt(0).ContentLength > 0)
                    {
                        // The files list is read by position: index 0 is the logo and index 1 the
                        // cover, so the form must post the two file inputs in that order. A slot
                        // left empty keeps whatever the bound empresa already carries for that
                        // image.
                        empresa.imagen_logo_menu = ImagePathToBase64(saveImage(files.ElementAt(0), path, "logo_menu"));
                    }

                    // GUARDAR SI HAY IMAGEN
                    if (files.ElementAt(1) != null && files.ElementAt(1).ContentLength > 0)
                    {
                        empresa.imagen_portada_menu = ImagePathToBase64(saveImage(files.ElementAt(1), path, "portada_menu"));
                    }

                    // Estatus becomes true only once Guardar returns. Any exception from
                    // saveImage, the image decoding or Guardar skips this and leaves its message
                    // in Mensaje.
                    EmpresaNeg.Guardar(empresa);
                    Estatus = true;

                    Mensaje = "Los cambios de la empresa se han guardado con éxito.";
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

            // The view is returned without a model, so it relies on the two ViewBag values.
            return View();
        }

        [HttpGet]
        public ActionResult Configuracion()
        {
            // Only the first Empresa returned is edited; when none is stored, the form opens on an
            // empty Empresa.
            Empresa emp = EmpresaNeg.Obtener().FirstOrDefault();
            if (emp == null) return View(new Empresa());
            // A blank nombre_menu is filled by decrypting nombre with the key that keyDecrypt
            // returns for the a86ed5f9d02ec5b3 field.
            emp.nombre_menu = string.IsNullOrWhiteSpace(emp.nombre_menu) ? encryptor.encryptor.dataDecrypt(emp.nombre, encryptor.encryptor.keyDecrypt(emp.a86ed5f9d02ec5b3)) : emp.nombre_menu;
            return View(emp);
        }

        public string ImagePathToBase64(string path)
        {
            // An empty path, which saveImage returns when there was no file, gives an empty string
            // instead of opening a file.
            if (!string.IsNullOrEmpty(path))
            {
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
                {
                    using (MemoryStream m = new MemoryStream())
                    {
                        // Saving with RawFormat writes the image back in its own format, so a PNG
                        // upload stays PNG inside the Base64 text.
                        image.Save(m, image.RawFormat);
                        return Convert.ToBase64String(m.ToArray());
                    }
                }
            }

            return "";
        }

        public string saveImage(HttpPostedFileBase file, string path, string name)
        {
            string ruta = "";

            if (file != null && file.ContentLength > 0)
            {
                // 2 × 1024 × 1024 = 2,097,152 bytes; a file one byte larger is refused.
                int MaxContentLength = 1024 * 1024 * 2; //Tamaño máximo 2MB
                string[] extensionesAceptadas = new string[] { ".jpg", ".png", ".gif", ".jpeg", ".bmp", ".JPG", ".PNG", ".GIF", ".JPEG", ".BMP" };

                //VERIFICAR SI ES TIPO IMAGEN         
                var extension = file.FileName.LastIndexOf(".") >= 0 ? file.FileName.Substring(file.FileName.LastIndexOf(".")) : "";
                // The extension is taken from the last dot: "foto.final.PNG" gives ".PNG", and a
                // name without a dot gives "", which is refused. The match against the list is
                // case-sensitive, so ".Png" is refused.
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
                string nombreArchivo = string.Format("{0}{1}", name, extension);
                // The file is named from name plus the upload's extension, e.g. logo_menu.jpg. A
                // new upload therefore overwrites the previous one that has the same extension.
                string pathImage = Path.Combine(Server.MapPath(path), nombreArchivo);
                file.SaveAs(pathImage);
                ruta = pathImage;
            }

            // Returns the physical path written, or "" when file is null or empty.
            return ruta;
        }


    }
}
