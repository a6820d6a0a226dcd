/*
 * Record of an app registered to a workspace, with numeric id, name, status, application id and
 * key. Two static helpers turn a string into ciphertext and back through CriptographyAes, using a
 * key taken from the PrivateKey setting and Base64-decoded. Encrypt Base64-encodes the text before
 * encrypting, and Decrypt Base64-decodes the result after decrypting, so each step mirrors the
 * other.
 */
using TaldaRia.Cryptography;
using ServiceSRAPP.Procesos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace ServiceSRAPP.Model
{
    public class Workspace_Apps
    {
         [Key]
        public int idapp { get; set; }
        public string nombreapp { get; set; }
        public int status { get; set; }
        public Nullable<Guid> ApplicationId { get; set; }
        public string ApplicationKey { get; set; }
         /// <summary>
         /// Reading and decoding the key happen outside the try, so errors there are not caught
         /// here; only a failure inside the encryption step turns into a null result.
         /// </summary>
         public static string Encrypt(string value)
        {
            var result = "";
            var passPhrase = ObtenerClaves.Setting("PrivateKey");
            var encoding = new TaldaRia.Cryptography.Encoding();
            var cryptography = new CriptographyAes();
            var privateKey = encoding.DecodeBase64(passPhrase);
            try
            {
                result = cryptography.Encrypt(encoding.EncodeBase64(value), privateKey);
            }
            catch (Exception ex)
            {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Any exception from the decryption or the following Base64 decoding becomes a null
        /// result, so callers must test for null; errors while reading the key still propagate.
        /// </summary>
        public static string Decrypt(string value)
        {
            var result = "";
            var passPhrase = ObtenerClaves.Setting("PrivateKey");
            var encoding = new TaldaRia.Cryptography.Encoding();
            var cryptography = new CriptographyAes();
            var privateKey = encoding.DecodeBase64(passPhrase);
            try
            {
                result = encoding.DecodeBase64(cryptography.Decrypt(value, privateKey));
            }
            catch (Exception ex)
            {
                result = null;
            }
            return result;
        }

     
    }
}
