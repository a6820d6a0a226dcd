namespace WebServiceSRCM.Areas.ApiF
{
    using System.Web.Mvc;

    public class ApiFAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// Crear la plantilla http para poder obtener la respuesta 
        /// a la peticiones con un formato dado y personalizado con el nombre de la area
        /// </summary>
        public override string AreaName 
        {
            get 
            {
                return "ApiSubgrupos";
            }
        }
        
        /// <summary>
        /// Registrar el area dentro del mvc con el nombre de la clase de firma para 
        /// poder utilizar dicha area en el sistema
        /// </summary>
        /// <param name="context">
        /// El nombre de la clase de firma de la plantilla
        /// </param>
        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "SubgrupoObt",
                "Servicio/Subgrupos/{id},{existe},{activado}",
                new { controller="subgrupos", action="subgrupos", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );
            
            context.MapRoute(
                "ApiF_default",
                "ApiF/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
