/*
 * Wraps one HttpClient bound to a base address to send JSON GET and POST requests and return their
 * outcome as an HttpResult. Callers set authorization, custom headers and query parameters
 * fluently; these are held in two dictionaries and applied at the start of every request, where
 * ConfigureHeaders rebuilds the client's default headers and AddParametersToUri appends the query
 * string. Each operation has an async form and a blocking form that runs the same work through
 * AsyncHelper. All four wrap failures in an HttpRequestException, while HTTP error statuses are
 * returned as results. The agent owns its HttpClient and disposes it.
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
    public class HttpServiceAgent : IDisposable
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Headers and parameters persist across requests until cleared, so every later call on the
        /// agent sends them again.
        /// </summary>
        private readonly IDictionary<string, string> _headers;
        private readonly IDictionary<string, string> _parameters;
        private bool _disposed;

        /// <param name="baseUri">Base path in the form http://host/ </param>
        public HttpServiceAgent(string baseUri)
        {
            _httpClient = new HttpClient();
            // Relative action paths are resolved against this address; the Uri constructor throws
            // here if baseUri is not a valid absolute URI.
            _httpClient.BaseAddress = new Uri(baseUri);

            _headers = new Dictionary<string, string>();
            _parameters = new Dictionary<string, string>();

            // ServicePointManager is process-wide, so this ORs TLS 1.1 and 1.2 into the protocols
            // of every connection in the process, keeping any already enabled.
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
        public HttpServiceAgent SetBasicAuthorization(string user, string password)
        {
            // Builds the standard Basic credential: user and password joined by a colon, UTF-8
            // encoded, then Base64 encoded.
            string basicValue = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", user, password)));
            // Dictionary.Add throws ArgumentException on an existing key, so setting authorization
            // twice, or both Basic and Bearer, fails unless ClearHeaders runs in between.
            _headers.Add("Authorization", basicValue);
            return this;
        }

        /// <summary>
        /// Adds a token based authentication header
        /// </summary>
        public HttpServiceAgent SetTokenAuthorization(string token)
        {
            string tokenValue = "Bearer " + token;
            _headers.Add("Authorization", tokenValue);
            return this;
        }

        /// <summary>
        /// Adds a custom header
        /// </summary>
        public HttpServiceAgent SetHeader(string name, string value)
        {
            // The same duplicate rule applies: adding a name already present throws.
            _headers.Add(name, value);
            return this;
        }

        /// <summary>
        /// Clears the headers pool
        /// </summary>
        public HttpServiceAgent ClearHeaders()
        {
            _headers.Clear();
            return this;
        }

        public HttpServiceAgent SetParameter(string key, string value)
        {
            // A key can be added only once; ClearParameters must run before a key gets a new
            // value.
            _parameters.Add(key, value);
            return this;
        }

        public HttpServiceAgent ClearParameters()
        {
            _parameters.Clear();
            return this;
        }

        /// <summary>
        /// Performs a GET operation
        /// </summary>
        /// <param name="action">The relative url path</param>
        public async Task<HttpResult> GetAsync(string action)
        {
            // Headers are applied before the try block, so an invalid header value surfaces as its
            // own exception rather than the wrapped HttpRequestException.
            ConfigureHeaders(); // Include headers for this request

            string requestUri = AddParametersToUri(action);

            try
            {
                // A non-success status is not an exception; it comes back as an HttpResult whose
                // Successful is false.
                using (HttpResponseMessage response = await _httpClient.GetAsync(requestUri).ConfigureAwait(false))
                {
                    return await ReadResponseAsync(response);
                }
            }
            catch (Exception fail)
            {
                // Every failure, including a timeout or a refused connection, is rethrown with the
                // original as the inner exception.
                throw new HttpRequestException("Error al procesar la solicitud http GET.", fail);
            }
        }

        /// <summary>
        /// Performs a GET operation
        /// </summary>
        /// <param name="action">The relative url path</param>
        public HttpResult Get(string action)
        {
            ConfigureHeaders(); // Include headers for this request

            string requestUri = AddParametersToUri(action);

            try
            {
                // The request runs on a thread-pool task while the caller blocks, so the await
                // continuations never need a synchronization context held by the calling thread.
                return AsyncHelper.Run<HttpResult>(async () =>
                {
                    using (HttpResponseMessage response = await _httpClient.GetAsync(requestUri).ConfigureAwait(false))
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
        public async Task<HttpResult> PostAsync(string action, object body)
        {
            ConfigureHeaders(); // Include headers for this request

            string requestUri = AddParametersToUri(action);

            try
            {
                // The body is serialized with Newtonsoft.Json default settings and sent as UTF-8
                // with the application/json media type.
                using (HttpContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"))
                {
                    using (HttpResponseMessage response = await _httpClient.PostAsync(requestUri, content).ConfigureAwait(false))
                    {
                        return await ReadResponseAsync(response);
                    }
                }
            }
            catch (Exception fail)
            {
                throw new HttpRequestException("Error al procesar la solicitud http POST.", fail);
            }
        }

        /// <summary>
        /// Performs a POST operation with an object as a message body
        /// </summary>
        /// <param name="action">The relative url path</param>
        /// <param name="body">The body content object (will be serialized)</param>
        public HttpResult Post(string action, object body)
        {
            ConfigureHeaders(); // Include headers for this request

            string requestUri = AddParametersToUri(action);

            try
            {
                return AsyncHelper.Run<HttpResult>(async () =>
                {
                    using (HttpContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"))
                    {
                        using (HttpResponseMessage response = await _httpClient.PostAsync(requestUri, content).ConfigureAwait(false))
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
            // The flag makes repeated Dispose calls have no further effect; only the first
            // disposes the HttpClient.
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
            // The body is read whatever the status, so error responses keep their text for the
            // caller.
            result.Content = await httpResponse.Content.ReadAsStringAsync();

            // Read response headers here
            foreach (KeyValuePair<string, IEnumerable<string>> header in httpResponse.Headers)
            {
                // Only message headers are copied; content headers such as Content-Type belong to
                // the content and are left out. A header with several values becomes one entry
                // joined by commas, so values a and b give "a,b".
                result.Headers.Add(header.Key, String.Join(",", header.Value));
            }

            return result;
        }

        /// <summary>
        /// Sets the required headers 
        /// </summary>
        protected void ConfigureHeaders()
        {
            // Default headers are shared by every request on the client, so they are cleared and
            // rebuilt from the dictionary each time; requests running at once on one agent share
            // whichever set was applied last.
            _httpClient.DefaultRequestHeaders.Clear();

            // We include these headers with every request
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // Include the rest of headers stored in the internal buffer
            foreach (KeyValuePair<string, string> setting in _headers)
            {
                _httpClient.DefaultRequestHeaders.Add(setting.Key, setting.Value);
            }
        }

        /// <summary>
        /// Adds query parameters to the request uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        protected string AddParametersToUri(string uri)
        {
            // Parameters are appended in dictionary order with no URL encoding: from=1 and to=2 on
            // action "customers" give "customers?from=1&to=2"; with none, the action is returned
            // unchanged.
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
