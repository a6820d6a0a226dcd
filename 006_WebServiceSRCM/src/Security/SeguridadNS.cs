/*
 * Encryption of the licence and device-registration values kept in the database
 * (registro_dispositivos, registro_licencias): AES with a key derived from the given text key
 * (RowKey.key()) and a fixed IV per key, so one value always encrypts to the same text and the
 * stored ids can be looked up with "=". Values are Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EncriptadoNS
{
    public class SeguridadNS
    {
        public string Encriptar(string texto, string llave)
        {
            using (var aes = Crear(llave, 256))
            using (var enc = aes.CreateEncryptor())
            {
                byte[] datos = Encoding.UTF8.GetBytes(texto ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(datos, 0, datos.Length));
            }
        }

        public string Desencriptar(string cifrado, string llave)
        {
            return Desencriptar(cifrado, llave, 256);
        }

        // The validity code: fields separated by '|', the second the date as yyyyMMdd. Null when it can't be read.
        public string[] DesencriptaVigencia(string cifrado, string llave, int bits)
        {
            try
            {
                string[] campos = Desencriptar(cifrado, llave, bits).Split('|');
                return campos.Length > 1 ? campos : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Desencriptar(string cifrado, string llave, int bits)
        {
            using (var aes = Crear(llave, bits))
            using (var dec = aes.CreateDecryptor())
            {
                byte[] datos = Convert.FromBase64String(cifrado);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(datos, 0, datos.Length));
            }
        }

        private static Aes Crear(string llave, int bits)
        {
            byte[] material = Encoding.UTF8.GetBytes(llave ?? "");
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                byte[] clave = new byte[bits / 8];
                Array.Copy(sha.ComputeHash(material), clave, clave.Length);
                aes.Key = clave;
            }
            using (var md5 = MD5.Create())
                aes.IV = md5.ComputeHash(material);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
