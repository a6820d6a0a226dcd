/*
 * Sends JSON by HTTP POST and turns the reply body into a ModelResult. The class derives from
 * HttpClient and exposes one shared instance through Instance, which carries a 15-second timeout
 * and a response buffer limit. POST does not use those settings: for every call it creates and
 * disposes its own HttpClient, adds any given headers and posts. Every failure reaches the caller
 * wrapped in one plain Exception.
 */
using ServiceSRAPP.Model;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;


namespace ServiceSRAPP.Helper
{
    public class HttpClientHelper : HttpClient
    {
        /// <summary>
        /// Created once, when the class is first used; the private constructor leaves Instance as
        /// the only way to reach it.
        /// </summary>
        private static readonly HttpClientHelper instance = new HttpClientHelper();
        private HttpClientHelper()
        {
            Timeout = TimeSpan.FromMilliseconds(15000);
            MaxResponseContentBufferSize = 256000;
        }
        HttpClient _client;
        /// <summary>
        /// Creates a plain HttpClient on first read and keeps it until replaced; assigning null
        /// makes the next read create a new one.
        /// </summary>
        public HttpClient http
        {
            get
            {
                if (_client == null)
                {
                    _client = new HttpClient();
                }
                return _client;
            }
            set
            {
                _client = value;
            }
        }
        static HttpClient httpClient;
        public static HttpClientHelper Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Adds each pair to the client's default headers, so they go on every request that client
        /// sends; HttpClient rejects content headers such as Content-Type here by throwing.
        /// </summary>
        public void AddHeaders(HttpClient client, Dictionary<string , string> headers)
        {
            foreach (var header in headers)
            {
                client.DefaultRequestHeaders.Add(header.Key, header.Value);
            }
        }
        /// <summary>
        /// Posts the UTF-8 JSON text to url on a fresh client with a 500-second timeout. It parses
        /// the body as ModelResult for error statuses too, so an error body in that shape reaches
        /// the caller as a normal result, and an empty body gives null.
        /// </summary>
        public async Task<ModelResult> POST<T>(string jsonObject, String url, Dictionary<string,string> headers)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(500000);
                    var content = new StringContent(jsonObject, Encoding.UTF8, "application/json");
                    if (headers != null)
                    {
                        AddHeaders(client, headers);
                    }
                    using (var response = await client.PostAsync(url, content))
                    {

                        if (!response.IsSuccessStatusCode)
                        {
                            var responseJson = await response.Content.ReadAsStringAsync();
                            HttpStatusCode responseCode = response.StatusCode;
                            // A 503 throws, but the catch below wraps it, so callers see an
                            // Exception whose InnerException is this ArgumentException.
                            if (responseCode == HttpStatusCode.ServiceUnavailable)
                            {
                                throw new ArgumentException("Ocurrio un error servicio no disponible");
                            }
                            var resultado = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var respuesta = JsonConvert.DeserializeObject<ModelResult>(resultado, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                            return respuesta;
                        }
                        else
                        {
                            using (HttpContent result = response.Content)
                            {
                                var resultado = await result.ReadAsStringAsync().ConfigureAwait(false);
                                var respuesta = JsonConvert.DeserializeObject<ModelResult>(resultado, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                                return respuesta;
                            }
                           

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Timeouts, network errors, parse errors and the 503 case all surface as an
                // Exception with an empty message, and the real cause is in InnerException.
                throw new Exception("",ex);
            }
        }

    }
}
