using System;
using System.Text;

using System.Security.Cryptography;
using System.IO;

namespace encryptor
{
    public class encryptor
    {
        //Clave de encriptación, OBLIGATORIO debe ser de 32 caracteres (para AES-256)
        public static string clave = "REPLACE_WITH_32_CHARACTER_KEY___";
        //Cadena de transación, OBLIGATORIO debe ser de 16 caracteres
        private const string VECTOR = "Ff1jwYr8s0EApPGL";

        /// <summary>
        /// Cifra la cadena enviada con AES del framework de .Net
        /// </summary>
        /// <param name="textoCifrar">texto a cifrar</param>
        /// <returns>Retorna el string cifrado en Base64</returns>
        public static String dataEncrypt(String textoCifrar, string llaveCliente = "")
        {
            //Obtiene los bytes de los strings a utilizar 
            try
            {
                byte[] keyArray = System.Text.Encoding.ASCII.GetBytes(VECTOR);
                byte[] passwordBytes = null;
                if (!string.IsNullOrEmpty(llaveCliente))
                {
                    passwordBytes = System.Text.Encoding.ASCII.GetBytes(llaveCliente);
                }
                else
                {
                    passwordBytes = System.Text.Encoding.ASCII.GetBytes(clave);
                }
                byte[] textByte = System.Text.Encoding.UTF8.GetBytes(textoCifrar);

                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.Padding = PaddingMode.ANSIX923;
                rijndael.Mode = CipherMode.CBC;

                //se crea el objeto para aplicar AES
                ICryptoTransform tdes = rijndael.CreateEncryptor(passwordBytes, keyArray);

                //se cifra el texto
                MemoryStream memStream = new MemoryStream();
                CryptoStream encStream = new CryptoStream(memStream, tdes, CryptoStreamMode.Write);
                encStream.Write(textByte, 0, textByte.Length);
                encStream.FlushFinalBlock();
                Byte[] output = memStream.ToArray();
                memStream.Close();
                encStream.Close();

                //Codifica la cadena en Base64 para poderla imprimir
                String resultado = Convert.ToBase64String(output);
                return resultado;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Descifra una cadena con AES de .Net
        /// </summary>
        /// <param name="textoCifrado">texto a descifrar</param>
        /// <returns>Retorna el texto descifrado</returns>
        public static string dataDecrypt(String textoCifrado, String llaveCliente="")
        {
                //Se obtienen los bytes de la cadena recibida
                try
                {
                    byte[] keyArray = System.Text.Encoding.ASCII.GetBytes(VECTOR);
                    byte[] passwordBytes = null;
                    if (!string.IsNullOrEmpty(llaveCliente))
                    {
                        passwordBytes = System.Text.Encoding.ASCII.GetBytes(llaveCliente);
                    }
                    byte[] toEncrypt = Convert.FromBase64String(textoCifrado);

                    RijndaelManaged rijndael = new RijndaelManaged();
                    rijndael.Padding = PaddingMode.ANSIX923;
                    rijndael.Mode = CipherMode.CBC;

                    //Se crea el objeto para aplicar AES
                    ICryptoTransform tdes = rijndael.CreateDecryptor(passwordBytes, keyArray);
                    //Se descifral el texto
                    MemoryStream msDecrypt = new MemoryStream(toEncrypt);
                    CryptoStream encStream = new CryptoStream(msDecrypt, tdes, CryptoStreamMode.Read);

                    byte[] initialText = new Byte[toEncrypt.Length];
                    Int32 countResult = encStream.Read(initialText, 0, initialText.Length);
                    msDecrypt.Close();
                    encStream.Close();
                    //Convierte los bytes descifrados a texto
                    string resultado = System.Text.Encoding.UTF8.GetString(initialText, 0, countResult);
                    return resultado;
                }
                catch
                {
                    return "";
                }
        }

        public static string keyDecrypt(String textoCifrado)
        {
            //Se obtienen los bytes de la cadena recibida
            try
            {
                byte[] keyArray = System.Text.Encoding.ASCII.GetBytes(VECTOR);
                byte[] passwordBytes = null;


                    passwordBytes = System.Text.Encoding.ASCII.GetBytes(clave);

                byte[] toEncrypt = Convert.FromBase64String(textoCifrado);

                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.Padding = PaddingMode.ANSIX923;
                rijndael.Mode = CipherMode.CBC;

                //Se crea el objeto para aplicar AES
                ICryptoTransform tdes = rijndael.CreateDecryptor(passwordBytes, keyArray);
                //Se descifral el texto
                MemoryStream msDecrypt = new MemoryStream(toEncrypt);
                CryptoStream encStream = new CryptoStream(msDecrypt, tdes, CryptoStreamMode.Read);

                byte[] initialText = new Byte[toEncrypt.Length];
                Int32 countResult = encStream.Read(initialText, 0, initialText.Length);
                msDecrypt.Close();
                encStream.Close();
                //Convierte los bytes descifrados a texto
                string resultado = System.Text.Encoding.UTF8.GetString(initialText, 0, countResult);
                return resultado;
            }
            catch
            {
                return "";
            }
        }

        public static String encryptMD5(String dato)
        {
            String resultado = dato;
            resultado = EncriptadoNeg.EncriptaMD5(resultado);
            return resultado;
        }
    }
}
