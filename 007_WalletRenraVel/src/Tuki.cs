/*
 * Wraps each operation of a remote loyalty web API in a method that returns a JSON string, so
 * callers get text they can parse whether or not the call worked. Every request method follows the
 * same path. It rejects empty required arguments, builds a RequestHelper on the configured loyalty
 * service URL with the same three headers, and sends a GET to an api/Tuki route. It then unwraps a
 * ModelResult envelope and re-serializes the inner payload into a small anonymous object. The
 * token returned by GenerateToken is the first argument of every other service call, so
 * GenerateToken has to run first; the only state shared between calls is the control number, the
 * app key index and the logger. DownloadImage and GenerateTicketCode work outside the service and
 * return file paths instead of JSON.
 */
namespace WalletRenraVel
{
    #region Librerias Usadas

    using System;
    using System.Collections.Generic;
    using LoyaltyService.WebApi.Models.Tuki;
    using Models.Response;
    using Models.Response.Tuki;
    using Newtonsoft.Json;
    using TaldaRia.Domain.Models.Shared;
    using Settings;
    using Helper;
    using Models;
    using System.IO;
    using System.Drawing;
    using QRCoder;
    using System.Drawing.Imaging;

    #endregion

    /// <summary>
    /// Holds no connection and keeps nothing from one call to the next: each service method builds
    /// its own RequestHelper. Each one returns either a success JSON built here or whatever
    /// HandleMessage.WarningMessage produces, and never lets an exception escape to the caller.
    /// </summary>
    public class Tuki
    {
        #region Atributos

        /// <summary>
        /// Index into Constants.Instance.AppKey. Both constructors set it to 1, and the ToString()
        /// of that element becomes the AuthorizedApp header on every request.
        /// </summary>
        private int _appKey;
        /// <summary>
        /// Sent as the NumeroControlNS header by every service method. The parameterless
        /// constructor leaves it null unless it is assigned through this property, and whatever
        /// value it holds when a method runs is the one sent.
        /// </summary>
        public string _controlNumber { get; set; }
        /// <summary>
        /// Written to only inside the catch blocks of the service methods and GenerateTicketCode.
        /// DownloadImage swallows its exception without logging, and warning returns are never
        /// logged.
        /// </summary>
        private readonly LoggingManager _logger = new LoggingManager();
        /// <summary>
        /// Copied into the Application field of every success JSON built in this class.
        /// </summary>
        private string _application = "WalletRenraVel.Tuki";

        #endregion

        #region Constructores

        /// <summary>
        /// Stores the control number unchanged, with no check for null or empty, so whatever is
        /// passed here goes into the NumeroControlNS header of every later request.
        /// </summary>
        public Tuki(string numerocontrol)
        {

            _appKey = 1;
            _controlNumber = numerocontrol;
        }

        /// <summary>
        /// Leaves _controlNumber null, so the control number has to be assigned through the
        /// property afterwards for the requests to carry one.
        /// </summary>
        public Tuki()
        {
            _appKey = 1;
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Función que obtiene el tipo de entorno (Demo o Productivo)
        /// </summary>
        /// <returns>string -> Demo o Productivo</returns>
        public string GetMode()
        {
            // Read again on every request, so the Mode header always reflects the IsDemo setting
            // at the moment of the call. Only the two literal values Demo and Productivo are ever
            // produced.
            return Properties.Settings.Default.IsDemo ? "Demo" : "Productivo";
        }
        /// <summary>
        ///     Función que genera token de acceso de Tuki
        /// </summary>
        /// <param name="user">string -> Requerido</param>
        /// <param name="password">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Token:str -> Token
        /// </returns>
        public string GenerateToken(string user, string password)
        {
            // The whole call sits in one try. Any failure, such as a network error inside
            // RequestHelper, a body that is not valid JSON, or a null member while unwrapping the
            // reply, becomes the same generic warning string instead of an exception reaching the
            // caller.
            try
            {
                // Arguments are checked in order and the first empty one decides the message. Null
                // and the empty string are treated alike, but a string made only of spaces passes
                // and is sent.
                if (String.IsNullOrEmpty(user))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"user"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(password))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"password"} es requerido para esta solicitud.");
                }

                // A fresh RequestHelper on every call. The three headers that follow are identical
                // in every service method here: app key, Demo or Productivo mode, and control
                // number.
                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("user", user);
                request.AddParameter("password", password);
                // User and password are added as parameters of a GET to the GenerateToken route.
                request.Get("api/Tuki/GenerateToken");

                // Any status other than 200, including other 2xx codes, is reported as the service
                // being unavailable, and the body is not read in that case.
                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    // The reply is an envelope: Message carries the service's own status and error
                    // text, and Object carries the payload. If Message is null, the next line
                    // throws and the catch turns that into the generic warning.
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    // HTTP 200 alone does not mean success; the envelope status must also be
                    // CodeResponse.OK. Two enums are involved: CodeResponse is read from the
                    // service, while ECodeResponse is what this class writes back to its caller.
                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // The payload is turned back into JSON text through ToString and parsed a
                        // second time into the endpoint's own response type. If Object is null
                        // this throws and ends in the catch.
                        TokenResponse responseData = JsonConvert.DeserializeObject<TokenResponse>(auth.Object.ToString());
                        // The caller receives Application, Status, Message and Token. That token
                        // string is what every other service method in this class expects as its
                        // token argument.
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Token = responseData.token
                        });
                    }
                    // The service answered but refused the request. Its ErrorMessage is passed to
                    // WarningMessage, so the caller sees the service's own reason instead of a
                    // local one.
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                // Only this path logs. Both warning returns above go back without logging, so a
                // refused or unavailable call leaves no log entry.
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }
        /// <summary>
        ///     Función que verifica si un número de tarjeta se encuentra afiliado a Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Points:int -> Puntos
        /// </returns>
        public string VerifyAfiliateUse(string token, string cardnumber)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }

                // Same validate, request and unwrap sequence as GenerateToken. Only the route, the
                // parameters and the payload type change.
                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                // Token and card number are sent to the VerifyAfiliateUser route.
                request.Get("api/Tuki/VerifyAfiliateUser");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // Only message and points are copied out of AfiliateUserResponse; any
                        // other fields it has are dropped from the returned JSON.
                        AfiliateUserResponse responseData = JsonConvert.DeserializeObject<AfiliateUserResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Points = responseData.points
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }
        /// <summary>
        ///     Función que afilia un número de tarjeta a Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Points:int -> Puntos
        /// </returns>
        public string AfiliateUser(string token, string cardnumber)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }

                // Headers and parameters are exactly those of VerifyAfiliateUse, so the two calls
                // differ only in the route the service receives.
                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                // The route is AfiliateUser; a null or empty card number never reaches it because
                // of the checks above.
                request.Get("api/Tuki/AfiliateUser");
                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // Parsed with the same AfiliateUserResponse type as VerifyAfiliateUse, so
                        // both methods return the same Application, Status, Message and Points
                        // shape, and a caller can read them the same way.
                        AfiliateUserResponse responseData = JsonConvert.DeserializeObject<AfiliateUserResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Points = responseData.points
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }
        /// <summary>
        ///     Función que agrega puntos de lealtad a un número de tarjeta Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <param name="amount">string -> Requerido</param>
        /// <param name="ticket">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Points:int -> Puntos agregados
        ///     CurrentPoints:int -> Puntos actuales
        /// </returns>
        public string AddPoints(string token, string cardnumber, string amount, string ticket)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }

                // amount and ticket are strings and are never parsed here, so their format
                // (decimal separator, leading zeros) is whatever the service accepts. An empty
                // value is rejected, but a value such as 0 or a non-number is forwarded unchanged.
                if (String.IsNullOrEmpty(amount))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"amount"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(ticket))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"ticket"} es requerido para esta solicitud");
                }

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                request.AddParameter("amount", amount);
                request.AddParameter("ticket", ticket);
                // Four parameters on one GET. Nothing in this method checks whether the ticket was
                // already sent, so calling it again sends the same request again.
                request.Get("api/Tuki/AddPoints");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // PointsResponse nests its values under data. A null data inside an OK
                        // envelope throws here and ends in the generic warning instead of a
                        // partial result.
                        PointsResponse responseData = JsonConvert.DeserializeObject<PointsResponse>(auth.Object.ToString());
                        // Points is data.addPoints and CurrentPoints is data.currentPoints, both
                        // copied straight from the service with no arithmetic done here.
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Points = responseData.data.addPoints,
                            CurrentPoints = responseData.data.currentPoints
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");

            }

        }
        /// <summary>
        ///     Función que obtiene los puntos de lealtad de un número de tarjeta afiliado en Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     CurrentPoints:int -> Puntos actuales
        /// </returns>
        public string GetAfiliatedPoints(string token, string cardnumber)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                // Read-only query for one card. Only CurrentPoints is returned, even though the
                // same PointsResponse type also carries addPoints for AddPoints.
                request.Get("api/Tuki/GetAfiliatedPoints");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // If data is missing the access below throws and the caller gets the
                        // generic warning, not a zero balance.
                        PointsResponse responseData = JsonConvert.DeserializeObject<PointsResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            CurrentPoints = responseData.data.currentPoints
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }

        /// <summary>
        ///     Función que ejecuta el cobro de puntos proveniente de un número de tarjeta afiliado en Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <param name="amount">string -> Requerido</param>
        /// <param name="otp">string -> Opcional</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     CurrentPoints:int -> Puntos actuales
        /// </returns>
        public string PayAfiliatedPoints(string token, string cardnumber, string amount, string otp = "")
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }

                // otp is not validated. It defaults to an empty string and is always added as a
                // parameter, so the service receives an empty otp whenever none is given.
                if (String.IsNullOrEmpty(amount))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"amount"} es requerido para esta solicitud.");
                }

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                request.AddParameter("amount", amount);
                request.AddParameter("otp", otp);
                // The reply is read as PointsResponse, and only the remaining CurrentPoints is
                // returned; the amount charged is not echoed back.
                request.Get("api/Tuki/PayAfiliatedPoints");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        PointsResponse responseData = JsonConvert.DeserializeObject<PointsResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            CurrentPoints = responseData.data.currentPoints
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }

        /// <summary>
        ///     Función que obtiene los cobros de puntos ejecutados a través de Tuki en un ticket de facturación
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="ticket">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Items:lista -> Cobros preaprobados
        /// </returns>
        public string GetPreprovedPays(string token, string ticket)
        {
            try
            {
                // The one-line guard form used from here on behaves exactly like the braced checks
                // in the methods above.
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(ticket)) return HandleMessage.WarningMessage($"El parámetro {"ticket"} es requerido para esta solicitud.");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("ticket", ticket);
                // Queries by ticket, not by card, so every matching entry for that ticket is
                // expected in the single reply.
                request.Get("api/Tuki/GetPreprovedPays");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // Unlike most methods here, this payload has its own success flag, checked
                        // inside an envelope that is already OK.
                        PreApprovedPayResponse responseData = JsonConvert.DeserializeObject<PreApprovedPayResponse>(auth.Object.ToString());
                        // Only a success value of exactly 1 reads data.items. Any other value,
                        // including 0, is treated as an empty result rather than an error.
                        if (responseData.success == 1)
                        {
                            return JsonConvert.SerializeObject(new
                            {
                                Application = _application,
                                Status = ECodeResponse.Ok,
                                Message = responseData.message,
                                Items = responseData.data.items
                            });
                        }
                        // Status stays Ok and Items is an empty list rather than null, so a caller
                        // can iterate Items without a null check. The service's message is still
                        // passed along.
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Items = new List<item>()
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }
        /// <summary>
        ///     Función que obtiene la información de comercio de un afiliado a Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     Data:LoyaltyService.WebApi.Models.Tuki.CommerceInfo -> Datos de Comercio
        /// </returns>
        public string GetCommerceInfo(string token)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                // Only the token is sent; the request carries no merchant identifier other than
                // the headers.
                request.Get("api/Tuki/GetCommerceInfo");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // data is passed through whole as the Data field, so Json.NET
                        // re-serializes every member of the commerce model under its own name.
                        CommerceInfoResponse responseData = JsonConvert.DeserializeObject<CommerceInfoResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Data = responseData.data
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        /// <summary>
        /// Sends token and card number to the AddVisitPoints route, with the same validation,
        /// headers and error handling as AddPoints, but no amount or ticket.
        /// </summary>
        public string AddVisitPoints(string token, string cardnumber)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(cardnumber)) return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                request.Get("api/Tuki/AddVisitPoints");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // The payload is parsed as PointsResponse only for its message. Points and
                        // CurrentPoints in the result are the literal 0, not service values, so
                        // the real balance has to be read with GetAfiliatedPoints.
                        PointsResponse responseData = JsonConvert.DeserializeObject<PointsResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Points = 0,
                            CurrentPoints = 0
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }

        /// <summary>
        /// Takes a ticket and an amount but no card number. The argument order is ticket then
        /// amount, the reverse of AddPoints, so positional callers must not swap them.
        /// </summary>
        public string AddTicketPoints(string token, string ticket, string amount)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(ticket)) return HandleMessage.WarningMessage($"El parámetro {"ticket"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(amount)) return HandleMessage.WarningMessage($"El parámetro {"amount"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("ticket", ticket);
                request.AddParameter("amount", amount);
                // The reply is parsed as TukiResponse, and only its message is returned; success
                // is read from Status alone.
                request.Get("api/Tuki/AddTicketPoints");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        TukiResponse responseData = JsonConvert.DeserializeObject<TukiResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        /// <summary>
        /// idprepay is forwarded untouched as the only argument besides the token. The result
        /// carries just the service's message, so callers judge the outcome by Status.
        /// </summary>
        public string ConfirmPayPreapproved(string token, string idprepay)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(idprepay)) return HandleMessage.WarningMessage($"El parámetro {"idprepay"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("idprepay", idprepay);
                // A null or empty idprepay is rejected above and never reaches this route.
                request.Get("api/Tuki/ConfirmPayPreapproved");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        TukiResponse responseData = JsonConvert.DeserializeObject<TukiResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        /// <summary>
        /// Requires a card number as well as the token and returns the card's rewards.
        /// </summary>
        public string GetAffiliatedRewards(string token, string cardnumber)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(cardnumber)) return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                request.Get("api/Tuki/GetAffiliatedRewards");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // rewards is passed through as is. If the service sends null, the caller
                        // gets a null Rewards, unlike the empty Items list that GetPreprovedPays
                        // falls back to.
                        TukiRewardResponse responseData = JsonConvert.DeserializeObject<TukiRewardResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Rewards = responseData.rewards
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        /// <summary>
        /// Same shape as GetAffiliatedRewards, but only the token is sent, to the GetWelcomeRewards
        /// route.
        /// </summary>
        public string GetWelcomeRewards(string token)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.Get("api/Tuki/GetWelcomeRewards");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        TukiRewardResponse responseData = JsonConvert.DeserializeObject<TukiRewardResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Rewards = responseData.rewards
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        /// <summary>
        /// Mirrors GetPreprovedPays step by step, including the success == 1 check and the
        /// empty-list fallback, but calls the GetPreapprovedRewards route.
        /// </summary>
        public string GetPreapprovedRewards(string token, string ticket)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(ticket)) return HandleMessage.WarningMessage($"El parámetro {"ticket"} es requerido para esta solicitud.");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("ticket", ticket);
                request.Get("api/Tuki/GetPreapprovedRewards");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // Parsed with the same PreApprovedPayResponse type as payments, so reward
                        // entries come back in the same item model and Items field.
                        PreApprovedPayResponse responseData = JsonConvert.DeserializeObject<PreApprovedPayResponse>(auth.Object.ToString());
                        if (responseData.success == 1)
                        {
                            return JsonConvert.SerializeObject(new
                            {
                                Application = _application,
                                Status = ECodeResponse.Ok,
                                Message = responseData.message,
                                Items = responseData.data.items
                            });
                        }
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Items = new List<item>()
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }
        }

        public string ConfirmPreapprovedReward(string token, string idPreRew)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(idPreRew)) return HandleMessage.WarningMessage($"El parámetro {"idPreRew"} es requerido para esta solicitud.");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("idPreRew", idPreRew);
                // The route called is RedemPreapprovedReward, and the id goes out under the exact
                // parameter name idPreRew; the result carries only the service's message.
                request.Get("api/Tuki/RedemPreapprovedReward");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        TukiResponse responseData = JsonConvert.DeserializeObject<TukiResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }

        /// <summary>
        /// description and vigency default to empty strings and are always added as parameters,
        /// empty or not.
        /// </summary>
        public string InsertReward(string token, string name , string points, string sku = "", string description = "", string vigency = "")
        {

            try
            {

                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(name)) return HandleMessage.WarningMessage($"El parámetro {"name"} es requerido para esta solicitud.");
                if (String.IsNullOrEmpty(points)) return HandleMessage.WarningMessage($"El parámetro {"points"} es requerido para esta solicitud.");
                if (String.IsNullOrEmpty(sku)) return HandleMessage.WarningMessage($"El parámetro {"sku"} es requerido para esta solicitud.");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("name", name);
                request.AddParameter("points", points);
                request.AddParameter("sku", sku);
                request.AddParameter("description", description);
                // All six parameters are sent in one GET to the InsertReward route.
                request.AddParameter("vigency", vigency);

                request.Get("api/Tuki/InsertReward");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // reward.item is returned as Reward, together with code. If reward is
                        // null, the member access throws and the catch returns the generic
                        // warning.
                        TukiInsertRewardResponse responseData = JsonConvert.DeserializeObject<TukiInsertRewardResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Reward = responseData.reward.item,
                            Code = responseData.code
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");


            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }
        
        /// <summary>
        /// Lists rewards by token alone, using the same TukiRewardResponse shape and Rewards field
        /// as GetAffiliatedRewards and GetWelcomeRewards.
        /// </summary>
        public string GetRewards(string token)
        {
            try
            {
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.Get("api/Tuki/GetRewards");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        TukiRewardResponse responseData = JsonConvert.DeserializeObject<TukiRewardResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            Rewards = responseData.rewards
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }

        /// <summary>
        ///     Función que ejecuta el cobro de un beneficio enviado afiliado en Tuki
        /// </summary>
        /// <param name="token">string -> Requerido</param>
        /// <param name="cardnumber">string -> Requerido</param>
        /// <param name="idReward">string -> Requerido</param>
        /// <returns>
        ///     Application:str -> Nombre de la aplicación
        ///     Status:clase enum-> ECodeResponse
        ///     Message:str -> Mensaje
        ///     CurrentPoints:int -> Puntos actuales
        /// </returns>
        public string PayReward(string token, string cardnumber, string idReward)
        {
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                }

                if (String.IsNullOrEmpty(cardnumber))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"cardnumber"} es requerido para esta solicitud.");
                }
                if (String.IsNullOrEmpty(idReward))
                {
                    return HandleMessage.WarningMessage($"El parámetro {"idReward"} es requerido para esta solicitud.");
                }

                RequestHelper request = new RequestHelper(Constants.Instance.LoyaltyServiceUrl);
                request.AddHeader("AuthorizedApp", Constants.Instance.AppKey[_appKey].ToString());
                request.AddHeader("Mode", GetMode());
                request.AddHeader("NumeroControlNS", _controlNumber);
                request.AddParameter("token", token);
                request.AddParameter("cardnumber", cardnumber);
                request.AddParameter("idReward", idReward);
                // Sends the card number and reward id together, so the service decides which
                // card's points are used.
                request.Get("api/Tuki/PayReward");

                if (request.StatusResponse == 200) //Ok
                {
                    var json = request.GetResponse();
                    ModelResult auth = JsonConvert.DeserializeObject<ModelResult>(json);

                    if (auth.Message.Status == CodeResponse.OK)
                    {
                        // Only the remaining CurrentPoints is returned; the cost of the reward is
                        // not reported.
                        PointsResponse responseData = JsonConvert.DeserializeObject<PointsResponse>(auth.Object.ToString());
                        return JsonConvert.SerializeObject(new
                        {
                            Application = _application,
                            Status = ECodeResponse.Ok,
                            Message = responseData.message,
                            CurrentPoints = responseData.data.currentPoints
                        });
                    }
                    return HandleMessage.WarningMessage(auth.Message.ErrorMessage);
                }
                return HandleMessage.WarningMessage("El servicio de lealtad no está disponible");
            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                return HandleMessage.WarningMessage("Ocurrio un problema al realizar la petición al servicio de lealtad");
            }

        }


        /// <summary>
        /// Never returns a warning JSON. The result is the saved file path on success and an empty
        /// string on any failure, with nothing logged.
        /// </summary>
        public string DownloadImage(string url, string path)
        {
            string imagePath = "";

            try
            {
                // The file name is the text after the last '/' in url. A url ending in /logo.png
                // with path C:\img gives C:\img\logo.png, and a null url throws at Split and ends
                // in the catch.
                string[] urlparts = url.Split('/');
                string filename = urlparts[urlparts.Length - 1];
                // path and file name are joined with a literal backslash, not Path.Combine.
                string fullPath = $"{path}\\{filename}";

                Image img = null;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                request.AllowWriteStreamBuffering = true;
                // Timeout is in milliseconds, so the request gives up after 30 seconds and the
                // catch returns an empty path.
                request.Timeout = 30000;
                using (System.Net.WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                // Image.FromStream decodes whatever image format the server sent. Save without a
                // format writes it in the image's own format where an encoder exists, and falls
                // back to PNG otherwise.
                using (img = Image.FromStream(stream))
                {
                    img.Save(fullPath);
                    response.Close();
                }
                // imagePath is set only after Save succeeds, so any earlier exception leaves it
                // empty for the catch to return.
                imagePath = fullPath;

            }
            catch (Exception)
            {

                return imagePath;
            }

            return imagePath;
        }

        /// <summary>
        /// Returns one of three kinds of string: the JPEG path on success, a HandleMessage warning
        /// when an argument is empty, or an empty string when building or saving the image throws.
        /// Callers have to tell a path from a warning themselves.
        /// </summary>
        public string GenerateTicketCode(string token, string path, string idCommerce, string idBranch, string amount, string ticket, string mesa)
        {
            string fullQrCodePath = string.Empty;
            try
            {
                // All seven arguments are required and checked in order, and the first empty one
                // decides the warning.
                if (String.IsNullOrEmpty(token)) return HandleMessage.WarningMessage($"El parámetro {"token"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(path)) return HandleMessage.WarningMessage($"El parámetro {"path"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(idCommerce)) return HandleMessage.WarningMessage($"El parámetro {"idCommerce"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(idBranch)) return HandleMessage.WarningMessage($"El parámetro {"idBranch"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(amount)) return HandleMessage.WarningMessage($"El parámetro {"amount"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(ticket)) return HandleMessage.WarningMessage($"El parámetro {"ticket"} es requerido para esta solicitud");
                if (String.IsNullOrEmpty(mesa)) return HandleMessage.WarningMessage($"El parámetro {"mesa"} es requerido para esta solicitud");

                // The QR text joins the fields with hyphens around a 12-digit timestamp down to
                // the minute. For example, idCommerce 12, idBranch 3, amount 150.00, ticket 884
                // and mesa 7 give 12-3-<yyyyMMddHHmm>-150.00-884-7.
                string text = $"{idCommerce}-{idBranch}-{DateTime.Now.ToString("yyyyMMddHHmm")}-{amount}-{ticket}-{mesa}";
                // The file name is the timestamp followed directly by ticket and mesa with no
                // separator, so with ticket 884 and mesa 7 it ends in 8847. Two codes for the same
                // ticket and mesa in the same minute get the same name, and the later save writes
                // to the same file.
                string name = $"{DateTime.Now.ToString("yyyyMMddHHmm")}{ticket}{mesa}";
                // The .jpg extension matches the Jpeg format passed to Save below, and path is
                // joined with a literal backslash as in DownloadImage.
                fullQrCodePath =  $"{path}\\{name}.jpg";
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                // ECC level Q lets a scanner read the code with roughly a quarter of its modules
                // damaged, at the cost of a denser symbol than the lower levels.
                using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
                using (QRCode qrCode = new QRCode(qrCodeData))
                // GetGraphic(20) draws 20 pixels per module, and the Bitmap constructor then
                // scales that image to 350 by 350 pixels, so the saved size is fixed whatever the
                // length of the text.
                using (Bitmap qrGraphic = qrCode.GetGraphic(20))
                using (Bitmap qrCodeImage = new Bitmap(qrGraphic, 350, 350))
                {
                    qrCodeImage.Save(fullQrCodePath, ImageFormat.Jpeg);
                }

            }
            catch (Exception Ex)
            {
                _logger.Error(Ex);
                // Reset here so that a failure after the path was computed, such as during Save,
                // returns an empty string and not a path to a file that was never written.
                fullQrCodePath = string.Empty;
            }
            // Reached on both the success and the exception path; only the empty-argument checks
            // return earlier.
            return fullQrCodePath;
        }
        #endregion
    }
}
