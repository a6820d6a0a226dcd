/*
 * Works like HttpServiceAgent, except that the caller passes a media type with each request. That
 * Content_Type value becomes the only Accept header and, for POST, labels the serialized body,
 * while stored authorization, custom headers and query parameters are applied per request as
 * before. Each GET and POST has an async and a blocking form. Transport failures are wrapped in
 * HttpRequestException, and HTTP error statuses come back as HttpResult values. The agent owns and
 * disposes its HttpClient.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using AxInterface.Utilities;
using Newtonsoft.Json;

namespace AxInterface.WebConnection
{
    public class HttpServiceAgentERP : IDisposable
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Stored headers and parameters stay in effect for every later request until the matching
        /// Clear method runs.
        /// </summary>
        private readonly IDictionary<string, string> _headers;
        private readonly IDictionary<string, string> _parameters;
        private bool _disposed;

        /// <param name="baseUri">Base path in the form http://host/ </param>
        public HttpServiceAgentERP(string baseUri)
        {
            _httpClient = new HttpClient();
            // Action paths are resolved relative to this address; a relative or malformed baseUri
            // makes the Uri constructor throw.
            _httpClient.BaseAddress = new Uri(baseUri);

            _headers = new Dictionary<string, string>();
            _parameters = new Dictionary<string, string>();

            // This changes a static, process-wide setting: TLS 1.1 and 1.2 are added to whatever
            // protocols are already enabled.
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Gets the HTTP host address
        /// </summary>
        public string HostAddress
        {
            get { return _httpClient.BaseAddress.Host; }
        }

        /// <summary>
        /// Sets the request timeout in minutes
        /// </summary>
        public Int32 TimeOut { set { _httpClient.Timeout = TimeSpan.FromMinutes(value); } }

        /// <summary>
        /// Adds a basic authentication header
        /// </summary>
        public HttpServiceAgentERP SetBasicAuthorization(string user, string password)
        {
            // Encodes user:password as UTF-8 and then Base64 for the Basic scheme.
            string basicValue = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", user, password)));
            // Add throws on a duplicate key, so a second authorization call fails until
            // ClearHeaders empties the dictionary.
            _headers.Add("Authorization", basicValue);
            return this;
        }

        /// <summary>
        /// Adds a token based authentication header
        /// </summary>
        public HttpServiceAgentERP SetTokenAuthorization(string token)
        {
            string tokenValue = "Bearer " + token;
            _headers.Add("Authorization", tokenValue);
            return this;
        }

        /// <summary>
        /// Adds a custom header
        /// </summary>
        public HttpServiceAgentERP SetHeader(string name, string value)
        {
            _headers.Add(name, value);
            return this;
        }

        /// <summary>
        /// Clears the headers pool
        /// </summary>
        public HttpServiceAgentERP ClearHeaders()
        {
            _headers.Clear();
            return this;
        }

        public HttpServiceAgentERP SetParameter(string key, string value)
        {
            // Adding an existing key throws; clear the parameters before reusing a key.
            _parameters.Add(key, value);
            return this;
        }

        public HttpServiceAgentERP ClearParameters()
        {
            _parameters.Clear();
            return this;
        }

        /// <summary>
        /// Performs a GET operation
        /// </summary>
        /// <param name="action">The relative url path</param>
        public async Task<HttpResult> GetAsync(string action, string Content_Type)
        {
            // Content_Type is parsed into the Accept header outside the try block, so a malformed
            // media type throws FormatException directly instead of the wrapped
            // HttpRequestException.
            string requestUri = AddParametersToUri(action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUri);
            ConfigureHeaders(request.Headers, Content_Type); // Include headers for this request

            try
            {
                // An error status is returned, not thrown; check Successful on the result.
                using (HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    return await ReadResponseAsync(response);
                }
            }
            catch (Exception fail)
            {
                throw new HttpRequestException("Error al procesar la solicitud http GET.", fail);
            }
        }

        /// <summary>
        /// Performs a GET operation
        /// </summary>
        /// <param name="action">The relative url path</param>
        public HttpResult Get(string action, string Content_Type)
        {
            string requestUri = AddParametersToUri(action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUri);
            ConfigureHeaders(request.Headers, Content_Type); // Include headers for this request

            try
            {
                // Runs the request on a thread-pool task and blocks until it finishes, so
                // continuations do not depend on the caller's synchronization context.
                return AsyncHelper.Run<HttpResult>(async () =>
                {
                    using (HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                    {
                        return await ReadResponseAsync(response);
                    }
                });
            }
            catch (Exception fail)
            {
                throw new HttpRequestException("Error al procesar la solicitud http GET.", fail);
            }
        }

        /// <summary>
        /// Performs a POST operation with an object as a message body
        /// </summary>
        /// <param name="action">The relative url path</param>
        /// <param name="body">The body content object (will be serialized)</param>
        public async Task<HttpResult> PostAsync(string action, object body, string Content_Type)
        {
            string requestUri = AddParametersToUri(action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            ConfigureHeaders(request.Headers, Content_Type); // Include headers for this request

            try
            {
                // The body is always serialized to JSON, and Content_Type only labels it;
                // StringContent adds a utf-8 charset to that media type, and a malformed value
                // throws inside the try and is wrapped.
                using (HttpContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, Content_Type))
                {
                    request.Content = content;
                    using (HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                    {
                        return await ReadResponseAsync(response);
                    }
                }
            }
            catch (Exception fail)
            {
                // The original failure is kept as the inner exception, for POST as for GET.
                throw new HttpRequestException("Error al procesar la solicitud http POST.", fail);
            }
        }
        /// <summary>
        /// Performs a POST operation with an object as a message body
        /// </summary>
        /// <param name="action">The relative url path</param>
        /// <param name="body">The body content object (will be serialized)</param>
        public HttpResult Post(string action, object body, string Content_Type)
        {
            string requestUri = AddParametersToUri(action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            ConfigureHeaders(request.Headers, Content_Type); // Include headers for this request

            try
            {
                return AsyncHelper.Run<HttpResult>(async () =>
                {
                    using (HttpContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, Content_Type))
                    {
                        request.Content = content;
                        using (HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                        {
                            return await ReadResponseAsync(response);
                        }
                    }
                });
            }
            catch (Exception fail)
            {
                throw new HttpRequestException("Error al procesar la solicitud http POST.", fail);
            }
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first Dispose call disposes the client; later calls find the flag set and
            // do nothing.
            if (!_disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _httpClient.Dispose();
                }

                _disposed = true;
            }
        }

        protected async Task<HttpResult> ReadResponseAsync(HttpResponseMessage httpResponse)
        {
            HttpResult result = new HttpResult(httpResponse.StatusCode);
            // The body is read for every status, so an error response still carries its text.
            result.Content = await httpResponse.Content.ReadAsStringAsync();

            // Read response headers here
            foreach (KeyValuePair<string, IEnumerable<string>> header in httpResponse.Headers)
            {
                // Only message headers are copied, not content headers; several values of one
                // header are joined with commas into a single entry.
                result.Headers.Add(header.Key, String.Join(",", header.Value));
            }

            return result;
        }

        /// <summary>
        /// Sets the required headers 
        /// </summary>
        protected void ConfigureHeaders(string Content_Type)
        {
            // Default headers are shared by all requests on the client, so they are rebuilt each
            // time: one call's Accept value does not carry into the next, but concurrent calls on
            // one agent share a single set.
            _httpClient.DefaultRequestHeaders.Clear();

            // We include these headers with every request
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(Content_Type));

            // Include the rest of headers stored in the internal buffer
            foreach (KeyValuePair<string, string> setting in _headers)
            {
                _httpClient.DefaultRequestHeaders.Add(setting.Key, setting.Value);
            }
        }

        private void ConfigureHeaders(HttpRequestHeaders headers, string Content_Type)
        {
            headers.Accept.Add(new MediaTypeWithQualityHeaderValue(Content_Type));
            foreach (KeyValuePair<string, string> setting in _headers)
            {
                headers.Add(setting.Key, setting.Value);
            }
        }

        /// <summary>
        /// Adds query parameters to the request uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        protected string AddParametersToUri(string uri)
        {
            // With parameters a=1 and b=2, action "orders" becomes "orders?a=1&b=2", with values
            // inserted without encoding; with no parameters the action is returned as is.
            string requestUri = uri;
            if (_parameters.Count > 0)
            {
                requestUri += "?";
                bool and = false;
                foreach (var pair in _parameters)
                {
                    if (and)
                    {
                        requestUri += "&";
                    }

                    requestUri += string.Format("{0}={1}", pair.Key, pair.Value);
                    and = true;
                }
            }
            return requestUri;
        }
    }
}
