/*
 * Reply envelope with text, any payload and a success flag; a new one starts with Correcto true
 * and Objeto null.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Models
{
	public class Respuesta
	{
		public String Mensaje { get; set; }
		public object Objeto { get; set; }
		public Boolean Correcto { get; set; }
        public Respuesta()
        {
            Correcto = true;
            Objeto = null;
        }
	}
}
