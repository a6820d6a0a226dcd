/*
 * Reports the outcome of an API call with the application, an error payload, a numeric status and
 * a type, all starting empty or 0 so a new instance has no null string.
 */
using System;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Objeto que representa una respuesta de un porcess asíncrono.
    /// </summary>
    public class Message
    {
        public Message()
        {
            this.Application = "";
            this.ErrorMessage = "";
            this.Status = 0;
            this.Type = "";
        }
        /// <summary>
        /// Aplicacion que utilizará el API GetSales
        /// </summary>
        public string Application { get; set; }
        /// <summary>
        /// Typed object, so the error can be a string or a structured JSON value; it starts as an
        /// empty string.
        /// </summary>
        public object ErrorMessage { get; set; }
        public int Status { get; set; }
        public string Type { get; set; }
    }
}
