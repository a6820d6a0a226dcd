/*
 * Registers the ApiIdiomas area. Two fixed Servicio URLs map straight to the Idiomas controller's
 * list actions, and a generic Idiomas controller/action/id pattern defaults the action to Index.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiIdiomas
{
    public class ApiIdiomasAreaRegistration : AreaRegistration 
    {
        public override string AreaName {
            get {
                return "ApiIdiomas";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The pattern has no placeholders, so only this exact path matches and no arguments
            // are bound.
            context.MapRoute(
                "IdiomaObt", 
                "Servicio/Idiomas", 
                new { controller = "Idiomas", action = "obtenerIdiomas"}
            );

            context.MapRoute(
                "IdiomaEtiq",
                "Servicio/IdiomasEtiqueta",
                new { controller = "Idiomas", action = "obtenerEtiquetasIdiomas" }
            );

            context.MapRoute(
                "ApiIdiomas",
                "Idiomas/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
