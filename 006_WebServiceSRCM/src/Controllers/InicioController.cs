/*
 * Serves the start page: Index returns its default view with no model.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Models;

namespace WebServiceSRCM.Controllers
{
    public class InicioController : Controller
    {   

        public ActionResult Index()
        {
            return View();
        }
    }    
}
