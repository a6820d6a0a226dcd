/*
 * Builds a JSON warning reply from an object holding the fixed application name, the given message
 * and the Warning status, which Newtonsoft serializes as its number 2.
 */
using Newtonsoft.Json;
using TaldaRia.Domain.Models.Shared;
using WalletRenraVel.Helper;
using WalletRenraVel.Models.Response;

namespace WalletRenraVel.Models
{
    public class HandleMessage
    {
        private static string _application = "WalletRenraVel";

        public static string WarningMessage(string message)
        {
            var handleResponseModel = new { Application = _application, Message = message, Status = ECodeResponse.Warning };
            return JsonConvert.SerializeObject(handleResponseModel);
        }
    }
}
