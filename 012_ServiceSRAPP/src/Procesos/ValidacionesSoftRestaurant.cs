/*
 * Answers four yes/no feature checks by running SQL text read from appSettings through
 * ObtenerClaves.Setting against one shared ContextDB. GetInstance builds a single static instance
 * and returns it on later calls. Each check first makes sure a context exists, creating one from
 * the stored Cadena when the caller passed none, and then runs its query.
 */
using ServiceSRAPP.Contexto;
using System;
using System.Linq;

namespace ServiceSRAPP.Procesos
{
    public class ValidacionesSoftRestaurant
    {
        /// <summary>
        /// Shared by every caller, so later GetInstance calls return this object and ignore their
        /// arguments unless resetInstance is true.
        /// </summary>
        private static ValidacionesSoftRestaurant validaciones;
        private ContextDB _dbEnvioeDelivery = null;
        private CadConexion.Cadena _cadenaSoftrestaurant = null;


        private ValidacionesSoftRestaurant(ContextDB dbEnvioeDelivery, CadConexion.Cadena cadenaSoftrestaurant) {
            _dbEnvioeDelivery = dbEnvioeDelivery;
            _cadenaSoftrestaurant = cadenaSoftrestaurant;
        }

        public static ValidacionesSoftRestaurant GetInstance(ContextDB dbEnvioeDelivery, CadConexion.Cadena cadenaSoftrestaurant, bool resetInstance = false)
        {
            // A new instance is built when none exists yet or when resetInstance is true, and it
            // takes the context and Cadena passed in this call.
            if (validaciones == null | resetInstance) { validaciones = new ValidacionesSoftRestaurant(dbEnvioeDelivery, cadenaSoftrestaurant); }
            return validaciones;
        }

        public bool UsaMapaDeMesas()
        {
            ValidateconexiondbEnvio();
            // First throws if the query returns no row, and any positive integer, such as 3,
            // counts as enabled.
            return _dbEnvioeDelivery.Database.SqlQuery<int>(ObtenerClaves.Setting("SQLQueryMapaDeMesas")).First() > 0;            
        }

        public bool UsaComanderoMovil()
        {
            ValidateconexiondbEnvio();
            return _dbEnvioeDelivery.Database.SqlQuery<int>(ObtenerClaves.Setting("SQLQuerySRMovil")).First() > 0;
        }

        public bool UsaMenuQR()
        {
            ValidateconexiondbEnvio();
            string resultado = _dbEnvioeDelivery.Database.SqlQuery<string>(ObtenerClaves.Setting("SQLQueryUsaMenuQR")).FirstOrDefault();
            // Unlike the integer checks, an empty result turns the feature on: no row, null or
            // blank text gives true, and " True " is trimmed and upper-cased to TRUE, while any
            // other text such as "false" gives false.
            return string.IsNullOrWhiteSpace(resultado) || resultado.Trim().ToUpper() == "TRUE";
        }

        public bool UploadSalesMenuQR()
        {
            ValidateconexiondbEnvio();
            string resultado = _dbEnvioeDelivery.Database.SqlQuery<string>(ObtenerClaves.Setting("SQLMenuQRUploadsales")).FirstOrDefault();
            // Follows the same rule as UsaMenuQR, applied to the SQLMenuQRUploadsales query.
            return string.IsNullOrWhiteSpace(resultado) || resultado.Trim().ToUpper() == "TRUE";
        }

        private void ValidateconexiondbEnvio() {
            if (_dbEnvioeDelivery == null)
            { _dbEnvioeDelivery = new ContextDB(_cadenaSoftrestaurant.getConnectionString()); }
        }
    }
}
