/*
 * Shows the error page, passing the message value bound from the request to the view through
 * ViewBag.
 */
using CadConexion;
using ManagerPC;
using System;
using System.Web;
using System.Web.Mvc;

namespace MenuElectronico.Controllers
{
    public class ErrorController : Controller
    {
        // GET: Error
        public ActionResult Index(string message)
        {
            ViewBag.Message = message;
            return View();
        }
    }
}
