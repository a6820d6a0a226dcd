/*
 * Client for a mobile wallet payment service, reached only through the loyalty server at
 * Constants.Instance.LoyaltyServiceUrl: it obtains an authorization token, requests a payment,
 * reads back the payments made against it, issues a promotional coupon and writes the QR code or
 * barcode image a ticket prints. Each service method validates its arguments, builds a
 * RequestHelper with the same three headers (AuthorizedApp, Mode, NumeroControlNS), sends one GET
 * or POST, unwraps the ModelResult envelope and returns a fresh JSON string. Failures in those
 * methods do not escape: they are logged and turned by HandleErrorMessage into JSON whose keys
 * follow that method's result, chosen by a type number. The Forbidden error text sends callers
 * back to GetAuthentication.
 */
using Newtonsoft.Json;
using TaldaRia.Domain.Models.Shared;
using BarcodeLib;
using QRCoder;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;

using WalletRenraVel.Helper;
using WalletRenraVel.Settings;
using WalletRenraVel.Models.Response;

namespace WalletRenraVel
{
    /// <summary>
    /// Instances keep no per-call state beyond the logger and _appKey; each request builds its own
    /// RequestHelper, so consecutive calls do not share request data.
    /// </summary>
    public class TokenCash
    {
        /// <summary>
        /// Selects which entry of Constants.Instance.AppKey is sent as the AuthorizedApp header;
        /// within this class it is only ever set to 0, by the constructor.
        /// </summary>
        private int _appKey;
        private readonly LoggingManager _logger = new LoggingManager();

        #region Public Methods

        public TokenCash()
        {
            _appKey = 0;
        }

        /// <summary>
        /// Obtiene el modo en curso (si ambiente de Demo o Productivo)
        /// </summary>
        public string GetMode()
        {
            // IsDemo decides the Mode header sent with every service request, so changing the
            // setting moves all calls between Demo and Productivo at once.
            return (Properties.Settings.Default.IsDemo)
                    ? "Demo"
                    : "Productivo";
        }

        /// <summary>
        /// Obtiene el token de autenticacion
        /// </summary>
        public string GetAuthentication(string accountNumber, string apiKey, string numerocontrol)
        {
            // Validamos que el parámetro Account Number no se encuentre vacio
            if (string.IsNullOrWhiteSpace(accountNumber))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "accountNumber", "GetAuthentication"), ECodeResponse.Warning, 1);

            // Validamos que el parámetro Api Key no se encuentre vacio
            if (string.IsNullOrWhiteSpace(apiKey))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "apiKey", "GetAuthentication"), ECodeResponse.Warning, 1);

            // From here on a WebException is mapped from its HTTP status to text, and any other
            // exception, including a failed cast of the result to string, yields the fixed
            // account-number message.
            try
            {
                // Consuming API
                var requestHelper = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);

                // Header's Credentials.
                requestHelper.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                requestHelper.AddHeader("Mode", GetMode());
                // numerocontrol is not validated, unlike the other arguments, and goes straight
                // into the header.
                requestHelper.AddHeader("NumeroControlNS", numerocontrol);
                // Credentials travel as request parameters of the GET, not in a body.
                requestHelper.AddParameter("accountNumber", accountNumber);
                requestHelper.AddParameter("apiKey", apiKey);

                // GET [token]
                requestHelper.Get("api/TokenCash/GetAuthentication");

                // Pedir los datos
                var response = requestHelper.GetResponse();

                // Deserialización de la respuesta
                var deserializeObject = JsonConvert.DeserializeObject<ModelResult>(response);

                // A body that deserializes to null, such as a literal null, lands here instead of
                // throwing.
                if (deserializeObject == null)
                    return HandleErrorMessage(string.Format("La respuesta {0} del metodo {1} ha sido proporcionada en un formato inválido.", "authorization", "authentication"), ECodeResponse.Danger, 1);

                // Validacion de respuesta
                if ((deserializeObject?.Message != null) && deserializeObject.Message.Status == TaldaRia.Domain.Models.Shared.CodeResponse.OK)
                {
                    // Only an OK status reaches here. Object is cast, not converted, so a
                    // non-string payload throws InvalidCastException and is reported through the
                    // general catch.
                    var token = (string)deserializeObject.Object;

                    //  Retornando resultado.
                    return JsonConvert.SerializeObject(new
                    {
                        Application = "TokenCash",
                        Status = ECodeResponse.Ok,
                        ErrorMessage = string.Empty,
                        Authorization = token
                    });
                }

                // Reached when Message is null or its status is not OK; the server's own message
                // text is not passed on.
                return HandleErrorMessage("Ocurrio un problema al realizar la solicitud.", ECodeResponse.Warning, 1);
            }
            catch (WebException webException)
            {
                // The WebException is logged in full before HandleErrorMessage reads its response
                // and disposes it.
                this._logger.Error(webException);
                return HandleErrorMessage(webException, 1);
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
                // Every non-HTTP failure, whether a parse error or a cast error, is reported to
                // the caller as invalid credentials.
                return HandleErrorMessage("El número de cuenta o cadena APIKEY ingresados no son válidos, verifiquelos e intente nuevamente.", ECodeResponse.Danger, 1);
            }
        }

        /// <summary>
        /// Obtiene las referencias de la transacción
        /// </summary>
        public string RequestPayment(string authenticationKey, string reference, int cashRegisterNumber, decimal amount, string numerocontrol)
        {
            // Validamos que el parámetro Authentication Key no se encuentre vacio
            if (string.IsNullOrWhiteSpace(authenticationKey))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "authenticationKey", "RequestPayment"), ECodeResponse.Warning, 2);

            // Validamos que el parámetro Reference no se encuentre vacio
            if (string.IsNullOrWhiteSpace(reference))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "reference", "RequestPayment"), ECodeResponse.Warning, 2);

            // Validamos que el parámetro Cash Register Number no se encuentre vacio
            if (cashRegisterNumber <= 0)
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada con un valor menor a 1, en el metodo {1}. Favor de proporcionar un valor no nulo.", "cashRegisterNumber", "RequestPayment"), ECodeResponse.Warning, 2);

            // Validamos que el parámetro Amount no se encuentre vacio
            if (amount <= 0)
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada con un valor menor o igual a 0, en el metodo {1}. Favor de proporcionar un valor no nulo.", "amount", "RequestPayment"), ECodeResponse.Warning, 2);

            try
            {
                // Consuming API
                var requestHelper = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);

                // Header's Credentials.
                requestHelper.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                requestHelper.AddHeader("Mode", GetMode());
                requestHelper.AddHeader("NumeroControlNS", numerocontrol);
                // The amount goes out twice: as the Transaction header text produced by
                // decimal.ToString(), and as Amount in the body.
                requestHelper.AddHeader("Transaction", amount.ToString());

                // POST [token]
                requestHelper.Post("api/TokenCash/RequestPayment", new
                {
                    AuthenticationKey = authenticationKey,
                    Reference = reference,
                    CashRegisterNumber = cashRegisterNumber,
                    Amount = amount
                });

                // Pedir los datos
                var response = requestHelper.GetResponse();

                // The raw body is logged before parsing, so a response that then fails to
                // deserialize is still recorded.
                _logger.Log(response, "REQUEST PAYMENT");

                // Deserialización de la respuesta
                var deserializeObject = JsonConvert.DeserializeObject<ModelResult>(response);

                // Type 2 selects the Token/Transaction error shape that matches this method's
                // success result.
                if (deserializeObject == null)
                    return HandleErrorMessage(string.Format("La respuesta {0} del metodo {1} ha sido proporcionada en un formato inválido.", "token", "tokens"), ECodeResponse.Danger, 2);

                // Unlike GetAuthentication, Message.Status is not checked, so any non-null
                // envelope counts as success. Object is turned back into JSON text with ToString
                // and parsed again; a null Object throws here and ends in the general catch.
                var responsedata = JsonConvert.DeserializeObject<PaymentRequestViewModel>(deserializeObject.Object.ToString());

                //  Retornando resultado.
                return JsonConvert.SerializeObject(new
                {
                    Application = "TokenCash",
                    Status = ECodeResponse.Ok,
                    ErrorMessage = string.Empty,
                    Token = responsedata.Token,
                    Transaction = responsedata.Transaction
                });
            }
            catch (WebException webException)
            {
                this._logger.Error(webException);
                // Type 2 keeps the error JSON in the Token/Transaction shape.
                return HandleErrorMessage(webException, 2);
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
                // Concatenating InnerException uses its ToString, which appends its full text; a
                // null inner exception adds nothing, leaving the message plus a trailing space.
                return HandleErrorMessage(ex.Message + " " + ex.InnerException, ECodeResponse.Danger, 2);
            }
        }

        /// <summary>
        /// Obtiene los pagos según las referencias proporcionas
        /// </summary>
        public string GetPayments(string authenticationKey, string token, string paymentToken, int cashRegisterNumber, string timeStamp, string numerocontrol)
        {
            // Validamos que el parámetro Authentication Key no se encuentre vacio
            if (string.IsNullOrWhiteSpace(authenticationKey))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "authenticationKey", "GetPayments"), ECodeResponse.Warning, 3);

            // Validamos que el parámetro Token no se encuentre vacio
            if (string.IsNullOrWhiteSpace(token))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "token", "GetPayments"), ECodeResponse.Warning, 3);

            // Validamos que el parámetro Payment Token no se encuentre vacio
            if (string.IsNullOrWhiteSpace(paymentToken))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "paymentToken", "GetPayments"), ECodeResponse.Warning, 3);

            // Validamos que el parámetro Time Stamp no se encuentre vacio
            if (string.IsNullOrWhiteSpace(timeStamp))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "timeStamp", "GetPayments"), ECodeResponse.Warning, 3);

            // Validamos que el parámetro Cash Register Number no se encuentre vacio
            if (cashRegisterNumber <= 0)
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada con un valor menor a 1, en el metodo {1}. Favor de proporcionar un valor no nulo.", "cashRegisterNumber", "GetPayments"), ECodeResponse.Warning, 3);
            // The four string checks run before the register check, and the first failure returns.
            // Every identifying value then goes as a request parameter of a GET, with
            // cashRegisterNumber converted to text.
            try
            {
                // Consuming API
                var requestHelper = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);

                // Header's Credentials.
                requestHelper.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                requestHelper.AddHeader("Mode", GetMode());
                requestHelper.AddHeader("NumeroControlNS", numerocontrol);

                requestHelper.AddParameter("authenticationKey", authenticationKey);
                requestHelper.AddParameter("token", token);
                requestHelper.AddParameter("paymentToken", paymentToken);
                requestHelper.AddParameter("cashRegisterNumber", cashRegisterNumber.ToString());
                requestHelper.AddParameter("timeStamp", timeStamp);

                // GET [token]
                requestHelper.Get("api/TokenCash/GetPayments");
                // Pedir los datos
                var response = requestHelper.GetResponse();

                // Raw body logged under its own tag before parsing, as in RequestPayment.
                _logger.Log(response, "GET PAYMENTS");

                // Deserialización de la respuesta
                var deserializeObject = JsonConvert.DeserializeObject<ModelResult>(response);

                if (deserializeObject == null)
                    return HandleErrorMessage(string.Format("La respuesta {0} del metodo {1} ha sido proporcionada en un formato inválido.", "payment", "payments"), ECodeResponse.Danger, 2);

                // Parsed as PaymentListViewModel without consulting Message.Status. Pays is cast
                // to object in the result so the conditional can yield either the list or an empty
                // string: an empty list comes back as "" rather than [], and a null list makes Any
                // throw into the general catch.
                var responsedata = JsonConvert.DeserializeObject<PaymentListViewModel>(deserializeObject.Object.ToString());

                //  Retornando resultado.
                return JsonConvert.SerializeObject(new
                {
                    Application = "TokenCash",
                    Status = ECodeResponse.Ok,
                    ErrorMessage = string.Empty,
                    Amount = responsedata.Amount,
                    FeeAmount = responsedata.FeeAmount,
                    TipAmount = responsedata.TipAmount,
                    Currency = responsedata.Currency,
                    Pays = responsedata.Pays.Any() ? (object)responsedata.Pays : string.Empty
                });
            }
            catch (WebException webException)
            {
                this._logger.Error(webException);
                // Type 3 selects the payment-record error shape.
                return HandleErrorMessage(webException, 3);
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
                // Only ex.Message is returned here, without the inner exception that
                // RequestPayment appends.
                return HandleErrorMessage(ex.Message, ECodeResponse.Danger, 3);
            }
        }

        /// <summary>
        /// Obtiene el cupon para promoción
        /// </summary>
        public string CreateCoupon(string authenticationKey, string reference, int cashRegisterNumber, decimal amount, string numerocontrol)
        {
            // Validamos que el parámetro Authentication Key no se encuentre vacio
            if (string.IsNullOrWhiteSpace(authenticationKey))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "authenticationKey", "CreateCoupon"), ECodeResponse.Warning, 4);

            // Validamos que el parámetro Reference no se encuentre vacio
            if (string.IsNullOrWhiteSpace(reference))
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada vacia en el metodo {1}. Favor de proporcionar un valor no nulo.", "reference", "CreateCoupon"), ECodeResponse.Warning, 4);

            // Validamos que el parámetro Cash Register Number no se encuentre vacio
            if (cashRegisterNumber <= 0)
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada con un valor menor a 1, en el metodo {1}. Favor de proporcionar un valor no nulo.", "cashRegisterNumber", "CreateCoupon"), ECodeResponse.Warning, 4);

            // Validamos que el parámetro Amount no se encuentre vacio
            if (amount <= 0)
                return HandleErrorMessage(string.Format("La variable {0} ha sido proporcionada con un valor menor o igual a 0, en el metodo {1}. Favor de proporcionar un valor no nulo.", "amount", "CreateCoupon"), ECodeResponse.Warning, 4);

            // Same request as RequestPayment except that no Transaction header is added.
            try
            {
                // Consuming API
                var requestHelper = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);

                // Header's Credentials.
                requestHelper.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                requestHelper.AddHeader("Mode", GetMode());
                requestHelper.AddHeader("NumeroControlNS", numerocontrol);

                // POST [token]
                requestHelper.Post("api/TokenCash/CreateCoupon", new
                {
                    AuthenticationKey = authenticationKey,
                    Reference = reference,
                    CashRegisterNumber = cashRegisterNumber,
                    Amount = amount
                });

                // Pedir los datos
                var response = requestHelper.GetResponse();

                // Raw coupon response logged before parsing, as in the other calls.
                _logger.Log(response, "CREATE COUPON");
                // Deserialización de la respuesta
                var deserializeObject = JsonConvert.DeserializeObject<ModelResult>(response);

                if (deserializeObject == null)
                    return HandleErrorMessage(string.Format("La respuesta {0} del metodo {1} ha sido proporcionada en un formato inválido.", "coupon", "coupons"), ECodeResponse.Danger, 2);

                // As in the payment calls, a null Object throws on ToString and ends in the
                // general catch. ExpirationDate arrives as text and is reparsed with
                // Convert.ToDateTime, then written as day/month/year with hours, minutes and
                // seconds. An empty or null value stays an empty string, while text that does not
                // parse as a date throws into the general catch.
                var responsedata = JsonConvert.DeserializeObject<CouponViewModel>(deserializeObject.Object.ToString());
                //  Retornando resultado.
                return JsonConvert.SerializeObject(new
                {
                    Application = "TokenCash",
                    Status = ECodeResponse.Ok,
                    ErrorMessage = string.Empty,
                    Coupon = responsedata.Coupon,
                    ExpirationDate = string.IsNullOrEmpty(responsedata.ExpirationDate) ? string.Empty : Convert.ToDateTime(responsedata.ExpirationDate).ToString("dd/MM/yyyy HH:mm:ss"),
                });
            }
            catch (WebException webException)
            {
                this._logger.Error(webException);
                // Type 4 falls to the default branch of HandleErrorMessage, giving the
                // Coupon/ExpirationDate shape.
                return HandleErrorMessage(webException, 4);
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
                return HandleErrorMessage(ex.Message, ECodeResponse.Danger, 4);
            }
        }

        /// <summary>
        /// Obtiene el código del ticket.
        /// </summary>
        public string CreateCodeForTicket(string path, string token, int type = 1)
        {
            // Unlike the service methods, this one throws ArgumentNullException for a blank path
            // or token instead of returning error JSON; whitespace-only values count as blank.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            // destFile starts empty and is set back to empty on any failure, so the result is
            // either the full image path or an empty string, never an exception from drawing or
            // saving.
            var destFile = string.Empty;
            // type 1, the default, draws a QR code; every other value, not only 2, draws a Code
            // 128 barcode.
            if (type == 1)
            {
                // Generando el QRCode                
                try
                {
                    // The path is joined with a literal backslash and the token becomes the file
                    // name: path "out" and token "T1" give "out\T1.jpg". A token holding
                    // characters a file name cannot contain makes Save throw and return empty.
                    destFile = string.Format("{0}\\{1}.jpg", path, token);

                    using (var qrGenerator = new QRCodeGenerator())
                    // Error-correction level Q lets a QR code still be read with roughly a quarter
                    // of its codewords damaged, at the cost of a denser symbol; -1 leaves the QR
                    // version to be chosen from the token's length.
                    using (var qrCodeData = qrGenerator.CreateQrCode(token, QRCodeGenerator.ECCLevel.Q, false, false, QRCodeGenerator.EciMode.Default, -1))
                    using (var qrCode = new QRCode(qrCodeData))
                    // GetGraphic(20) draws 20 pixels per module, and this Bitmap constructor then
                    // scales the result to exactly 350 by 350, so a longer token with more modules
                    // prints with smaller modules.
                    using (var qrGraphic = qrCode.GetGraphic(20))
                    using (var qrCodeImage = new Bitmap(qrGraphic, 350, 350))
                    {
                        // Saved as JPEG, matching the .jpg name.
                        qrCodeImage.Save(destFile, ImageFormat.Jpeg);
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error(exception);
                    destFile = string.Empty;
                }

            }
            else
            {
                try
                {
                    // Same naming scheme as the QR branch, so a QR code and a barcode for one
                    // token would write the same file.
                    destFile = string.Format("{0}\\{1}.jpg", path, token);

                    // Generando el codigo de barras CODE 128                
                    var barcode = new Barcode();

                    // Encoding for Code128
                    var image = barcode.Encode(TYPE.CODE128, token);

                    // Unlike the QR branch, no ImageFormat is passed to Save.
                    image.Save(destFile);
                }
                catch (Exception exception)
                {
                    _logger.Error(exception);
                    destFile = string.Empty;
                }
            }

            return destFile;

        }

        /// <summary>
        /// Builds error JSON for the calling method by type: 1 authentication, 2 payment request, 3
        /// payment query, and anything else coupon, each with empty values in that method's result
        /// fields. Application is always "WalletRenraVel" here, while success results use
        /// "TokenCash".
        /// </summary>
        private string HandleErrorMessage(string errorMessage, ECodeResponse status, int type)
        {
            var name = "WalletRenraVel";
            string json = string.Empty;

            switch (type)
            {
                case 1:
                    json = JsonConvert.SerializeObject(new { Application = name, ErrorMessage = errorMessage, Status = status, Authorization = string.Empty });
                    break;
                case 2:
                    json = JsonConvert.SerializeObject(new { Application = name, ErrorMessage = errorMessage, Status = status, Token = string.Empty, Transaction = string.Empty });
                    break;
                // Type 3 fills every field of a single payment record (accounts, amounts,
                // reference, time zone and so on) with empty text or zero.
                case 3:
                    json = JsonConvert.SerializeObject(new
                    {
                        Application = name,
                        ErrorMessage = errorMessage,
                        Status = status,
                        Token = string.Empty,
                        Transaction = string.Empty,
                        DateTime = string.Empty,
                        TimeZone = string.Empty,
                        Authorization = string.Empty,
                        CashRegister = 0,
                        FromAccount = string.Empty,
                        ToAccount = string.Empty,
                        Amount = 0.0m,
                        Currency = string.Empty,
                        FeeAmount = 0.0m,
                        TipAmount = 0.0m,
                        Reference = string.Empty,
                        TokenTransaction = string.Empty
                    });
                    break;
                // Covers type 4 and any other unknown number.
                default:
                    json = JsonConvert.SerializeObject(new { Application = name, ErrorMessage = errorMessage, Status = status, Coupon = string.Empty, ExpirationDate = string.Empty });
                    break;
            }

            return json;
        }

        /// <summary>
        /// Turns the HTTP status of a failed call into a fixed message and passes it on as a Danger
        /// error of the given type.
        /// </summary>
        private string HandleErrorMessage(WebException webException, int type)
        {
            string errorMessage = string.Empty;

            // The using block disposes the error response. When there is no response at all, for
            // example after a timeout, Response is null; using accepts null, and httpResponse is
            // then null as well.
            using (WebResponse response = webException.Response)
            {
                HttpWebResponse httpResponse = response as HttpWebResponse;

                // StatusCode.ToString() yields the HttpStatusCode enum name, so a 401 matches
                // "Unauthorized" and a 402 matches "PaymentRequired". A null httpResponse switches
                // on null and falls to default, which returns the WebException's own message.
                switch (httpResponse?.StatusCode.ToString())
                {
                    case "BadRequest":
                        errorMessage = "The request was unacceptable, often due to missing a required parameter.";
                        break;
                    case "Unauthorized":
                        errorMessage = "No valid JWT provided.";
                        break;
                    case "PaymentRequired":
                        errorMessage = "The parameters were valid but the request failed.";
                        break;
                    case "InternalServerError":
                        errorMessage = "Something went wrong on Tokencash end.";
                        break;
                    case "Forbidden":
                        errorMessage = "Invalid authorization signature. Favor de acceder nuevamente al método: WalletRenraVel.GetAuthentication.";
                        break;
                    default:
                        errorMessage = webException.Message;
                        break;
                }
            }

            // Always reported as Danger, whatever the HTTP status was.
            return HandleErrorMessage(errorMessage, ECodeResponse.Danger, type);
        }

        #endregion
    }
}
