/*
 * Decides whether a caller may use the licensed feature and, if so, returns the license GUID;
 * otherwise it returns null. The caller's GUID must first be in a fixed allow-list. Validate then
 * opens one connection, reads the license row with GetLicenseData and, only if that row exists,
 * reads the stored key with GetSRKey, and passes the filled LicenseModel to GetLicense. GetLicense
 * decrypts the stored key with the built-in key and uses the result to decrypt the control number
 * and the license. It uses the zero-padded control number as the key for the end date, so each
 * step depends on the one before. Every failure is logged and turned into null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NLog;

namespace SRLicense
{
    public class Authorization
    {
        #region Variables
        /// <summary>
        /// Callers whose GUID is not in this list are rejected by Validate before any database work
        /// is done.
        /// </summary>
        private static List<Guid> AuthorizedApp = new List<Guid>() { Guid.Parse("F0CE8312-C466-4AA6-A1A4-B058EBD8A60E") };
        /// <summary>
        /// Columns are read by position, so their order must stay ControlNumber, License, EndDate;
        /// if several rows match, GetLicenseData keeps the last one read.
        /// </summary>
        private static readonly string LICENSE_QUERY = @"SELECT numerocontrol, licencia, fecha_vencimiento FROM registro_licencias rl WHERE nombre = 'DELIVERYHUB' and tipolicencia = 3";
        /// <summary>
        /// GetSRKey uses only the first row's value.
        /// </summary>
        private static readonly string KEY_QUERY = @"SELECT a86ed5f9d02ec5b3 FROM empresas";
        static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Rijndael CBC decryption with ANSI X9.23 padding and a fixed IV; both methods return an
        /// empty string instead of throwing, so callers test for empty to detect failure.
        /// </summary>
        private class Encryptor
        {
            // Llave de encriptación del paso fácil
            private const string Vector = "<IV-PLACEHOLDER>";
            private const string Clave = "<ENCRYPTION-KEY-PLACEHOLDER-32B>";
            /// <summary>
            /// Método para desencriptar.
            /// Si la cadena aparece vacía, es porque la clave de desencriptación no es la correcta, o no está bien la encriptación
            /// </summary>
            public static string DataDecrypt(string texto, string llave = "")
            {
                try
                {
                    byte[] vectorBytes = Encoding.ASCII.GetBytes(Vector);
                    byte[] claveBytes = null;
                    // A non-empty llave replaces the built-in key; its ASCII bytes must be a valid
                    // Rijndael key size (16, 24 or 32 bytes), or CreateDecryptor throws and the
                    // catch returns empty.
                    if (!string.IsNullOrEmpty(llave))
                    {
                        claveBytes = Encoding.ASCII.GetBytes(llave);
                    }
                    else
                    {
                        claveBytes = Encoding.ASCII.GetBytes(Clave);
                    }

                    byte[] encryptedBytes = Convert.FromBase64String(texto);
                    RijndaelManaged objeto = new RijndaelManaged();
                    objeto.Padding = PaddingMode.ANSIX923;
                    objeto.Mode = CipherMode.CBC;

                    ICryptoTransform decryptor = objeto.CreateDecryptor(claveBytes, vectorBytes);

                    MemoryStream memoryStream = new MemoryStream(encryptedBytes);
                    CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                    // Plaintext is never longer than the ciphertext, so the ciphertext length is
                    // enough for the buffer; only the byte count returned by Read is decoded.
                    byte[] normalBytes = new byte[encryptedBytes.Length];
                    int normalByteCount = cryptoStream.Read(normalBytes, 0, normalBytes.Length);
                    memoryStream.Close();
                    cryptoStream.Close();

                    string cadenaNormal = Encoding.UTF8.GetString(normalBytes, 0, normalByteCount);

                    string cadena = cadenaNormal.ToString();

                    return cadena;
                }
                catch
                {
                    // Bad Base64, a null input, a wrong key or a padding mismatch all end here as
                    // an empty string.
                    return string.Empty;
                }
            }
            /// <summary>
            /// Same steps as DataDecrypt but always with the built-in key; used to recover the
            /// stored key that then decrypts the other license fields.
            /// </summary>
            public static string KeyDecrypt(string text)
            {
                try
                {
                    byte[] vectorBytes = Encoding.ASCII.GetBytes(Vector);
                    byte[] claveBytes = Encoding.ASCII.GetBytes(Clave);

                    byte[] encryptedBytes = Convert.FromBase64String(text);
                    RijndaelManaged objeto = new RijndaelManaged();
                    objeto.Padding = PaddingMode.ANSIX923;
                    objeto.Mode = CipherMode.CBC;

                    ICryptoTransform decryptor = objeto.CreateDecryptor(claveBytes, vectorBytes);

                    MemoryStream memoryStream = new MemoryStream(encryptedBytes);
                    CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                    byte[] normalBytes = new byte[encryptedBytes.Length];
                    int normalByteCount = cryptoStream.Read(normalBytes, 0, normalBytes.Length);
                    memoryStream.Close();
                    cryptoStream.Close();

                    string cadenaNormal = Encoding.UTF8.GetString(normalBytes, 0, normalByteCount);

                    return cadenaNormal;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns the decrypted license GUID only when the app GUID is allowed, the row and key
        /// exist and are non-empty, and the end date is still ahead; otherwise it returns null,
        /// including after any exception.
        /// </summary>
        public static Guid? Validate(string connectionString, Guid authorizedApp)
        {
            try
            {
                if (!AuthorizedApp.Any(x => x == authorizedApp))
                {
                    Logger.Info($"Llave no válida: {authorizedApp}");
                    return null;
                }
                LicenseModel license = null;
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    // With no license row, the key is not queried, license stays null and the
                    // method falls through to return null.
                    license = GetLicenseData(connection);
                    if(license!= null)
                        license.Key = GetSRKey(connection);
                }
                if (license != null)
                {
                    // EndDate is not checked here; a null or empty value fails later in
                    // DataDecrypt and is logged as the date failure.
                    if (string.IsNullOrEmpty(license.Key))
                    {
                        Logger.Info("La llave guardada en la bd es vacia");
                        return null;
                    }
                    if (string.IsNullOrEmpty(license.ControlNumber))
                    {
                        Logger.Info("El NC guardado en la bd es vacio");
                        return null;
                    }
                    if (string.IsNullOrEmpty(license.License))
                    {
                        Logger.Info("La licencia guardada en la bd es vacia");
                        return null;
                    }
                    return GetLicense(license);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "==========Authorization.Validate");
            }
            return null;
        }
        #region Private
        /// <summary>
        /// Returns null when the query has no rows; otherwise returns a model holding the last
        /// row's three columns, read as strings.
        /// </summary>
        private static LicenseModel GetLicenseData(SqlConnection connection)
        {
            LicenseModel license = null;
            using (SqlCommand command = new SqlCommand(LICENSE_QUERY, connection))
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                        license = new LicenseModel();

                    while (reader.Read())
                    {
                        license.ControlNumber = reader.GetString(0);
                        license.License = reader.GetString(1);
                        license.EndDate = reader.GetString(2);
                    }
                }
            }
            return license;
        }
        /// <summary>
        /// Returns the first row's value, or null when the table has no rows.
        /// </summary>
        private static string GetSRKey(SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand(KEY_QUERY, connection))
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)

                        while (reader.Read())
                        {
                            return reader.GetString(0);
                        }
                }
            }
            return null;
        }
        private static Guid? GetLicense(LicenseModel model)
        {
            try
            {
                // The stored key is itself encrypted with the built-in key; its plaintext becomes
                // the key for the control number and the license.
                var srKey = Encryptor.KeyDecrypt(model.Key);
                if (string.IsNullOrEmpty(srKey))
                {
                    Logger.Info("No es posible obtener la llave");
                    return null;
                }

                var controlNumber = Encryptor.DataDecrypt(model.ControlNumber, srKey);
                if (string.IsNullOrEmpty(controlNumber))
                {
                    Logger.Info("No es posible obtener NC");
                    return null;
                }

                // The decrypted control number, padded to 32 characters, becomes the key for the
                // end date, not srKey.
                var vectorNC = GetControlNumberLenght(controlNumber);

                var license = Encryptor.DataDecrypt(model.License, srKey);
                if (string.IsNullOrEmpty(license))
                {
                    Logger.Info("No es posible obtener License");
                    return null;
                }

                var endDate = Encryptor.DataDecrypt(model.EndDate, vectorNC);
                if (string.IsNullOrEmpty(endDate))
                {
                    Logger.Info("No se logro obtener la Fecha");
                    return null;
                }

                // An expired date returns null without a log entry; the license plaintext must be
                // GUID text, or Guid.Parse throws and the catch below returns null.
                if (ValidateDate(endDate))
                    return Guid.Parse(license);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "==========Authorization.GetLicense");
            }
            return null;
        }

        /// <summary>
        /// Appends '0' until the string is 32 characters long, so its ASCII bytes make a 32-byte
        /// key; for example, a 6-character value gets 26 zeros. A value of 32 characters or more is
        /// returned unchanged.
        /// </summary>
        private static string GetControlNumberLenght(string controlNumber)
        {
            StringBuilder sb = new StringBuilder(controlNumber);
            if (controlNumber.Length < 32)
            {
                for (int nr = controlNumber.Length; nr < 32; nr++)
                    sb.Append("0");
            }
            return sb.ToString();
        }

        /// <summary>
        /// True only when the current local time is strictly before the parsed date: a date one day
        /// ahead passes, and one at or before now fails. DateTime.Parse follows the current culture
        /// and throws on unreadable text, which GetLicense catches.
        /// </summary>
        static bool ValidateDate(string endDate)
        {
            var hoy = DateTime.Now;
            var fecha = DateTime.Parse(endDate);
            return hoy < fecha;
        }
        #endregion
    }
}
