/*
 * Wraps calls to one base URL. Callers may add query parameters and headers, call Get or Post,
 * then read the body from GetResponse and the status from StatusResponse. Get uses HttpWebRequest
 * with query parameters and optional basic authorization. Post uses a fresh HttpClient and sends
 * the entity as JSON. Both block until the reply arrives. A WebException from Get (an HTTP error
 * status or a failed connection) reaches the caller as it is, so it can read the status; any other
 * failure is wrapped in a new Exception that keeps the original as its inner exception.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace WalletRenraVel.Helper
{
    class RequestHelper
    {
        /// <summary>
        /// Parameters are used only by Get. Hashtable enumeration order is unspecified, so their
        /// order in the URL is too.
        /// </summary>
        private Hashtable Parameters;
        private Hashtable Headers;
        private HttpWebRequest WebRequestService;
        private HttpClient httpClientService;
        private string UserName;
        private string Password;
        private string URL;
        /// <summary>
        /// Starts at 202 in the URL-only constructor, so a caller testing for 200 sees success only
        /// after a request has replied.
        /// </summary>
        public int StatusResponse { get; private set; }
        private string TypeAuthorization = string.Empty;
        private string TypeRequest = "POST";
        private string Response = string.Empty;

        public RequestHelper(string url)
        {
            URL = url;
            Parameters = new Hashtable();
            Headers = new Hashtable();
            StatusResponse = (int)HttpStatusCode.Accepted;

            // Adds TLS 1.2 to the process-wide allowed protocols, keeps those already enabled, and
            // affects every later connection in the process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        public RequestHelper(string url, string authorization, string username, string password)
        {
            URL = url;
            TypeAuthorization = authorization.ToUpper();
            UserName = username;
            Password = password;
            Parameters = new Hashtable();
            Headers = new Hashtable();
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when the key already exists, so each parameter or
        /// header name can be added only once per instance.
        /// </summary>
        public void AddParameter(string key, string value)
        {
            Parameters.Add(key, value);
        }
        public void AddHeader(string key, string value)
        {
            Headers.Add(key, value);
        }

        public bool Post(string request, object entity)
        {
            try
            {
                // Each call makes its own HttpClient with BaseAddress set to URL, so the request
                // argument is resolved relative to it; the basic credentials are not applied on
                // this path.
                httpClientService = new HttpClient();
                httpClientService.Timeout = TimeSpan.FromMinutes(30);
                httpClientService.BaseAddress = new Uri(URL);
                httpClientService.DefaultRequestHeaders.Accept.Clear();

                SetHeaders();

                var postTask = httpClientService.PostAsync(request, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json"));
                // Reading Result blocks the thread until the body arrives. A non-success status
                // does not throw here; it is only recorded in StatusResponse.
                Response = postTask.Result.Content.ReadAsStringAsync().Result.ToString();
                StatusResponse = (int)postTask.Result.StatusCode;
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception", ex);
            }
        }

        public bool Get(string request)
        {
            try
            {
                string querys = "";
                string url = URL + request;
                if (Parameters != null)
                {
                    foreach (DictionaryEntry item in Parameters)
                    {
                        querys = querys + string.Format("&{0}={1}", item.Key, WebUtility.UrlEncode(item.Value as string));
                    }
                }
                // Each pair is appended as &key=value after a question mark, so a=1 gives URL plus
                // request plus ?&a=1, and with no parameters the URL ends in a bare ?.
                url = url + "?" + querys;
                HttpWebResponse response;
                var JsonInfo = "";

                WebRequestService = WebRequest.Create(url) as HttpWebRequest;
                WebRequestService.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";
                Authorization();
                SetHeaders();

                // HttpWebRequest.GetResponse throws WebException for error status codes, so on
                // this path StatusResponse is updated only for successful replies.
                response = (HttpWebResponse)(WebRequestService.GetResponse());

                StatusResponse = (int)response.StatusCode;

                using (var reader = new StreamReader(WebRequestService.GetResponse().GetResponseStream()))
                {
                    JsonInfo = reader.ReadToEnd();
                    reader.Close();
                    WebRequestService.GetResponse().Close();
                }

                Response = JsonInfo;
                return true;
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception("Incidente realizar Request ", ex);
            }
        }

        public string GetResponse()
        {

            return Response;
        }
        #region override

        private void Authorization()
        {
            // Only BASIC sets a header. DIGEST and every other value leave the request without one
            // from this method, and the constructor's uppercasing makes basic match too.
            switch (TypeAuthorization)
            {
                case "BASIC":
                    string login = string.Format("{0}:{1}", UserName, Password);
                    // User a with password b becomes a:b, which is encoded with the system default
                    // encoding and sent as Basic YTpi.
                    WebRequestService.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(login));
                    break;
                case "DIGEST":

                    break;
            }
        }
        private void SetHeaders()
        {
            if (Headers.Count > 0)
            {
                foreach (DictionaryEntry item in Headers)
                {
                    // Entries with an empty key or value are skipped.
                    if (!string.IsNullOrEmpty(item.Key.ToString()) && !string.IsNullOrEmpty(item.Value.ToString()))
                    {
                        if (WebRequestService != null)
                        {
                            WebRequestService.Headers.Add(item.Key.ToString(), item.Value.ToString());
                        }
                        if (httpClientService != null)
                        {
                            // On HttpClient an Authorization entry is sent with the Bearer scheme
                            // and the stored value as token, while HttpWebRequest receives it
                            // unchanged.
                            if (item.Key.ToString() == "Authorization")
                            {
                                httpClientService.DefaultRequestHeaders.Authorization =
                                    new AuthenticationHeaderValue("Bearer", item.Value.ToString());
                            }
                            else
                            {
                                httpClientService.DefaultRequestHeaders.Add(item.Key.ToString(), item.Value.ToString());
                            }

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
        #endregion override
    }
}
