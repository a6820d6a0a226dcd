/*
 * Resolves the loyalty service address and app keys. It starts from the defaults in settings and
 * calls the demo or production configuration endpoint chosen by IsDemo. The remote answer is kept
 * only on a 200 status with a non-empty body, and any exception returns the defaults.
 */
using Newtonsoft.Json;
using System;
using WalletRenraVel.Models;
using WalletRenraVel.Properties;

namespace WalletRenraVel.Helper
{
    public static class PathService
    {
        /// <summary>
        /// Path de Respaldo y key
        /// </summary>
        /// <returns></returns>
        public static PathModel GetPath()
        {
            // The defaults are built before the try block, so an AppKeyDefault that is not a JSON
            // array of GUIDs throws to the caller instead of falling back.
            PathModel pathModel = new PathModel() {
                MainPath = Properties.Settings.Default.LoyaltyUrlDefault ,
                Key = JsonConvert.DeserializeObject<System.Collections.Generic.List<Guid>>(Properties.Settings.Default.AppKeyDefault)
            };

            try
            {
                bool builder = Properties.Settings.Default.IsDemo;
                string url = string.Empty;
                if (builder)
                    url = Properties.Settings.Default.PathDemo;
                else
                    url = Properties.Settings.Default.PathProd;
                RequestHelper requestHelper = new RequestHelper(url);
                requestHelper.Get("");

                string resultado = requestHelper.GetResponse();
                // Deserializing replaces the whole model, so a field absent from the remote JSON
                // stays null instead of keeping its default.
                if (requestHelper.StatusResponse == 200 && !string.IsNullOrEmpty(resultado))
                    pathModel = Newtonsoft.Json.JsonConvert.DeserializeObject<PathModel>(resultado);
                return pathModel;
            }
            catch (Exception ex)
            {
                return pathModel;
            }
        }
    }
}
