/*
 * Maps the area named ApiImagenProductos. Five fixed Servicio paths go to actions of the
 * Imagenproducto controller, which either builds an image zip or hands one back. Other paths fall
 * to the ApiT/{controller}/{action}/{id} default.
 */
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiT
{
    public class ApiTAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiImagenProductos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Neither this route nor the three after it take any parameters.
            context.MapRoute("ImagenObt", "Servicio/Imagenproductos", new { controller = "Imagenproducto", action = "Imagen" });
            context.MapRoute("Imagen", "Servicio/ImagenesMenu", new { controller = "Imagenproducto", action = "ImagenMenu" });
            context.MapRoute("ImagenKiosco", "Servicio/ImagenesKiosco", new { controller = "Imagenproducto", action = "ImagenKiosco" });
            context.MapRoute("ImagenFoodCourt", "Servicio/ImagenesFoodCourt", new { controller = "Imagenproducto", action = "ImagenFoodCourt" });
            // The file name arrives as one path segment, so
            // Servicio/DescargaZip/ComanderoMovil.zip passes ComanderoMovil.zip to GetFile.
            context.MapRoute("DescargaZip", "Servicio/DescargaZip/{fileName}", new { controller = "Imagenproducto", action = "GetFile", fileName = UrlParameter.Optional });

            context.MapRoute(
                "ApiT_default",
                "ApiT/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
