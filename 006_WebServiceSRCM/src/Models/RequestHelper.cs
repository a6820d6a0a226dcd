/*
 * Wraps outgoing HTTP calls to one base URL. Callers queue query parameters and headers, call
 * Post, Put or Get with a path appended to that URL, and then read the body through GetResponse.
 * The form Post and Get use HttpWebRequest and put the parameters in the query string, while the
 * entity Post and Put use HttpClient and send JSON. Both routes share SetHeaders, which copies the
 * queued headers onto whichever client object exists, and Authorization, which adds a Basic header
 * on the HttpWebRequest route. Every failure is rethrown wrapped in a new Exception.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Collections;
using System.Net;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace WebServiceSRCM.Models
{
    public class RequestHelper
    {
        /// <summary>
        /// Parameters feed the query string and Headers feed the request. Both are Hashtables, so
        /// they iterate in no set order, and adding a key twice throws ArgumentException.
        /// </summary>
        Hashtable Parameters;
        Hashtable Headers;

        HttpWebRequest WebRequestService;
        HttpClient httpClientService;

        /// <summary>
        /// Starts at 202 under the URL-only constructor and at 0 under the credentials constructor.
        /// Only the entity Post, Put and Get update it.
        /// </summary>
        public int StatusResponse { get; private set; }
        /// <summary>
        /// Milliseconds, applied only by Get; null keeps the HttpWebRequest default.
        /// </summary>
        public int? TimeOut { get; set; }

        private string TypeAuthorization = string.Empty;
        private string TypeRequest = "POST";
        private string UserName;
        private string Password;
        private string Response = string.Empty;
        private string URL;

        /// <summary>
        /// Also ORs TLS 1.2 into the process-wide ServicePointManager protocols, which affects
        /// every later HttpWebRequest in the app domain; the credentials constructor does not do
        /// this.
        /// </summary>
        public RequestHelper(string url)
        {
            URL = url;
            Parameters = new Hashtable();
            Headers = new Hashtable();
            StatusResponse = 202;
            TimeOut = null;
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// authorization is upper-cased so Authorization() matches "basic" and "Basic" alike; a
        /// null value throws here.
        /// </summary>
        public RequestHelper(string url, string authorization, string username, string password)
        {
            URL = url;
            TypeAuthorization = authorization.ToUpper();
            UserName = username;
            Password = password;
            Parameters = new Hashtable();
            Headers = new Hashtable();
        }

        public void AddParameter(string key, string value)
        {
            Parameters.Add(key, value);
        }

        public void AddHeader(string key, string value)
        {
            Headers.Add(key, value);
        }

        /// <summary>
        /// Joins the parameters as key=value pairs separated by &amp;, so a=1 and b=2 give
        /// a=1&amp;b=2 in either order, and appends them after ?; the same string is also written
        /// as the form body. Values are inserted as given, without URL encoding. With no parameters
        /// the URL ends in a bare ?.
        /// </summary>
        public bool Post(string request)
        {
            try
            {
                String Data = "";
                String postURL = URL + request;

                foreach (DictionaryEntry de in Parameters)
                {
                    if (Data.Length > 0)
                        Data += string.Format("&{0}={1}", de.Key, de.Value);
                    else Data += string.Format("{0}={1}", de.Key, de.Value);
                }
                postURL += "?" + Data;

                WebRequestService = WebRequest.Create(postURL) as HttpWebRequest;
                WebRequestService.Method = TypeRequest;
                WebRequestService.ContentType = "application/x-www-form-urlencoded";
                WebRequestService.ContentLength = Encoding.UTF8.GetByteCount(Data);
                WebRequestService.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";
                WebRequestService.Accept = "application/json,text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                // Authorization and SetHeaders must run after WebRequest.Create and before
                // GetRequestStream, because HttpWebRequest rejects header changes once the request
                // has started.
                Authorization();

                SetHeaders();

                StreamWriter requestWriter = new StreamWriter(WebRequestService.GetRequestStream());
                requestWriter.Write(Data);
                requestWriter.Close();

                // GetResponse throws WebException for error status codes, so those cases reach the
                // catch and come back wrapped.
                StreamReader responseReader = new StreamReader(WebRequestService.GetResponse().GetResponseStream());
                string ResponseText = responseReader.ReadToEnd();
                responseReader.Close();

                WebRequestService.GetResponse().Close();

                Response = ResponseText;

                return true;
            }
            catch (Exception ex)
            {
                // The original error survives only as InnerException, which callers must inspect
                // for the real cause.
                throw new Exception("Incidente realizar Request ", ex);
            }
        }

        /// <summary>
        /// Sends entity as JSON through a fresh HttpClient with a 30-minute timeout, resolving
        /// request against URL as BaseAddress. Basic credentials are attached whenever both
        /// username and password are set, whatever the authorization type. .Result blocks the
        /// thread until the reply arrives, and a non-success status does not throw: its code and
        /// body are simply stored.
        /// </summary>
        public bool Post(string request, object entity)
        {
            try
            {
                httpClientService = new HttpClient();
                httpClientService.Timeout = TimeSpan.FromMinutes(30);
                httpClientService.BaseAddress = new Uri(URL);
                httpClientService.DefaultRequestHeaders.Accept.Clear();

                if (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
                {
                    httpClientService.DefaultRequestHeaders.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(string.Format("{0}:{1}", UserName, Password))));
                }
                // Runs after httpClientService is assigned, so the queued headers land on this
                // client's defaults.
                SetHeaders();

                httpClientService.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var entidad = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");

                var taskManager = httpClientService.PostAsync(request, entidad);

                using (var respuesta = taskManager.Result)
                {
                    Response = respuesta.Content.ReadAsStringAsync().Result.ToString();
                    StatusResponse = Convert.ToInt32(respuesta.StatusCode);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception", ex);
            }
            finally
            {
                if (httpClientService != null)
                    httpClientService.Dispose();
            }
        }

        /// <summary>
        /// Works like the entity Post but serializes through PutAsJsonAsync from
        /// System.Net.Http.Formatting and sends no Authorization header other than a queued one.
        /// </summary>
        public bool Put(string request, object entity)
        {
            try
            {
                httpClientService = new HttpClient();
                httpClientService.Timeout = TimeSpan.FromMinutes(30);
                httpClientService.BaseAddress = new Uri(URL);
                httpClientService.DefaultRequestHeaders.Accept.Clear();
                SetHeaders();
                httpClientService.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var taskManager = httpClientService.PutAsJsonAsync(request, entity);
                using (var respuesta = taskManager.Result)
                {
                    Response = respuesta.Content.ReadAsStringAsync().Result.ToString();
                    StatusResponse = Convert.ToInt32(respuesta.StatusCode);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception", ex);
            }
            finally
            {
                if (httpClientService != null)
                    httpClientService.Dispose();
            }
        }

        /// <summary>
        /// Builds the same query string as the form Post, then sends a bodiless request and records
        /// the status code. StatusResponse is set only for codes that HttpWebRequest does not raise
        /// as WebException.
        /// </summary>
        public bool Get(string request)
        {
            try
            {
                String Data = "";
                String postURL = URL + request;

                foreach (DictionaryEntry de in Parameters)
                {
                    if (Data.Length > 0)
                        Data += string.Format("&{0}={1}", de.Key, de.Value);
                    else Data += string.Format("{0}={1}", de.Key, de.Value);
                }
                postURL += "?" + Data;

                WebRequestService = WebRequest.Create(postURL) as HttpWebRequest;
                // A negative value other than -1, which means infinite, makes the Timeout setter
                // throw ArgumentOutOfRangeException.
                if (TimeOut != null)
                {
                    WebRequestService.Timeout = (int)TimeOut;
                }
                WebRequestService.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";

                Authorization();

                SetHeaders();

                var response = (HttpWebResponse)WebRequestService.GetResponse();

                StatusResponse = (int)response.StatusCode;


                StreamReader responseReader = new StreamReader(WebRequestService.GetResponse().GetResponseStream());
                string ResponseText = responseReader.ReadToEnd();

                responseReader.Close();

                WebRequestService.GetResponse().Close();

                Response = ResponseText;

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Incidente realizar Request ", ex);
            }
        }

        /// <summary>
        /// Returns the body stored by the last completed call. It is empty until one completes and
        /// unchanged when a call throws.
        /// </summary>
        public string GetResponse()
        {
            return Response;
        }

        /// <summary>
        /// Only BASIC adds a header: Base64 of username:password encoded with Encoding.Default, so
        /// user a and password b give "Basic YTpi". Any other value leaves the request without an
        /// Authorization header.
        /// </summary>
        private void Authorization()
        {
            switch (TypeAuthorization)
            {
                case "BASIC":
                    WebRequestService.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(string.Format("{0}:{1}", UserName, Password)));
                    break;
                case "DIGEST":

                    break;
            }
        }

        /// <summary>
        /// Skips entries whose key or value text is empty. Each header goes to every client object
        /// currently held, so which field is set at call time decides where the headers land.
        /// </summary>
        private void SetHeaders()
        {
            if (Headers.Count > 0)
            {
                foreach (DictionaryEntry item in Headers)
                {
                    if ((!string.IsNullOrEmpty(item.Key.ToString())) && (!string.IsNullOrEmpty(item.Value.ToString())))
                    {
                        if (WebRequestService != null)
                        {
                            WebRequestService.Headers.Add(item.Key.ToString(), item.Value.ToString());
                        }
                        if (httpClientService != null)
                        {
                            httpClientService.DefaultRequestHeaders.Add(item.Key.ToString(), item.Value.ToString());
                        }
                    }
                }

            }
        }

        private void CleanParameter()
        {
            Parameters = new Hashtable();
            Headers = new Hashtable();
        }
    }
}
