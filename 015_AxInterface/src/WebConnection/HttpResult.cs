/*
 * Holds the status code, body text and response headers of one HTTP call, as the service agents'
 * ReadResponseAsync fills them; Successful is true only for codes 200 to 299, so 204 succeeds
 * while 302 or 404 does not.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace AxInterface.WebConnection
{
    public class HttpResult
    {
        public HttpResult()
        {
            // Created here so the agents can add headers without a null check, and readers can
            // enumerate an empty set.
            Headers = new Dictionary<string, string>();
        }

        public HttpResult(HttpStatusCode statusCode)
            : this()
        {
            this.StatusCode = statusCode;
        }

        /// <summary>
        /// Resultant status code
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// A dictionary that represent the response headers
        /// </summary>
        public Dictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// Contains content usually from a GET method
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Gets a value that indicates whether the HTTP response was successful.
        /// </summary>
        public Boolean Successful { get { return ((int)StatusCode >= 200) && ((int)StatusCode <= 299); } }
    }
}
