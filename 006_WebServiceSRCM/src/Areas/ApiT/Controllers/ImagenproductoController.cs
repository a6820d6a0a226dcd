/*
 * Exposes image-package actions over GET. Four actions run a build on ImagenproductoManager and
 * return its boolean result as JSON. GetFile streams a finished zip from the application's base
 * directory, and it answers 404 until some build has left a zip there.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiT.Models;
using baseConv;
using System.Web.Script.Serialization;
using MonitorAndroid;
using System.Data.SqlClient;
using System.Net.Mime;

namespace WebServiceSRCM.Areas.ApiT.Controllers
{
    public class ImagenproductoController : Controller
    {
        private ImagenproductoManager imagenManager;

        public ImagenproductoController()
        {
            imagenManager = new ImagenproductoManager();
        }

        

        [HttpGet]
        public JsonResult Imagen()
        {

            // Only the boolean reaches the client; any error detail stays on the server side.
            bool exito = false;
            if (imagenManager.ObtenerImagenProductos())
            {
                exito = true;
            }

            return Json(exito, JsonRequestBehavior.AllowGet);

        }


        [HttpGet]
        public JsonResult ImagenMenu()
        {
            return Json(imagenManager.ObtenerImagenesMenu(), JsonRequestBehavior.AllowGet);
        }


        [HttpGet]
        public JsonResult ImagenKiosco()
        {
            return Json(imagenManager.ObtenerImagenesKiosco(), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public JsonResult ImagenFoodCourt()
        {
            return Json(imagenManager.ObtenerImagenesFoodCourt(), JsonRequestBehavior.AllowGet);

        }


        [HttpGet]
        public ActionResult GetFile(string fileName)
        {

            string baseDirectory = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
            // The trailing separator matters for the prefix test below. Without it, a base of
            // C:\site would also accept C:\site2\a.zip.
            if (!baseDirectory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseDirectory += System.IO.Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses .. segments before the checks run, so a name such as ..\x.zip
            // is judged by where it really points.
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDirectory, fileName ?? string.Empty));
            if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase) || !fullPath.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) || !System.IO.File.Exists(fullPath))
            {
                return HttpNotFound();
            }

            byte[] fileBytes = System.IO.File.ReadAllBytes(fullPath);

            string mimeType = "application/zip";

            // The header carries the requested name rather than the resolved path, and Inline
            // marks the content for display rather than as an attachment.
            System.Net.Mime.ContentDisposition cd = new System.Net.Mime.ContentDisposition
            {
                FileName = fileName,
                Inline = true,
            };

            Response.AppendHeader("Content-Disposition", cd.ToString());

            return File(fileBytes, mimeType);
        }



    }
}
