using System;

using System.Security.Cryptography;


using System.Configuration;
using System.IO;
using System.Text;

namespace encryptor
{
    public class EncriptadoNeg
    {
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArr =
                System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

            byte[] resultArray = null;
            System.Configuration.AppSettingsReader settings = new AppSettingsReader();


            try
            {
                string key = (string)settings.GetValue("SecurityKey",
                                            typeof(String));
                if (useHashing)
                {
                    keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                    hashmd5.Clear();
                }
                else
                    keyArray = System.Text.Encoding.UTF8.GetBytes(key);

                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;


                //Creating objects ICryptoTransform with Encrypt the data Array(toEncryptArr)
                ICryptoTransform cTransform2 = tdes.CreateEncryptor();
                resultArray =
                  cTransform2.TransformFinalBlock(toEncryptArr, 0,
                  toEncryptArr.Length);

            }
            catch (Exception)
            {
                throw;
            }


            //Cleaning the memory
            tdes.Clear();

            //Resulting the Entry in a Base 64 String.
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);

        }

        public static string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            //Get the byte code of the string

            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            System.Configuration.AppSettingsReader settings = new AppSettingsReader();
            //Get your key from config file to open the lock!
            string key = (string)settings.GetValue("SecurityKey", typeof(String));

            if (useHashing)
            {
                //if hashing was used get the hash code with regards to your key
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                //release any resource held by the MD5CryptoServiceProvider

                hashmd5.Clear();
            }
            else
            {
                //if hashing was not implemented get the byte code of the key
                keyArray = System.Text.Encoding.UTF8.GetBytes(key);
            }
            //Declare a new instance of the class TripleDESCryptoServiceProvider that exposes the TransformFinalBlock method to decrypt the data.
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(
                                 toEncryptArray, 0, toEncryptArray.Length);
            //Release resources held by TripleDes Encryptor                
            tdes.Clear();
            //Return the decrypted data as a string
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }

        public string Encode(string encodeMe)
        {
            byte[] encoded = System.Text.Encoding.UTF8.GetBytes(encodeMe);
            return Convert.ToBase64String(encoded);
        }

        public static string Decode(string decodeMe)
        {
            byte[] encoded = Convert.FromBase64String(decodeMe);
            return System.Text.Encoding.UTF8.GetString(encoded);
        }

        public static String ingles(String code)
        {
            SymmetricAlgorithm algoritmo = SymmetricAlgorithm.Create("Rij%!=8(5dwjkx6ndael)*S2SR9iFm@dTl$&(qmdub($&29");
            ConfigurarAlgoritmo(algoritmo);
            GenerarClave(algoritmo);
            GenerarIV(algoritmo);

            //Mensaje a encriptar
            byte[] mensajeEncriptado = Encriptar(code, algoritmo);
            var total = 0;
            foreach (var i in mensajeEncriptado)
            {
                total = i;
            }
            return total.ToString();
        }
        private static void ConfigurarAlgoritmo(SymmetricAlgorithm algoritmo)
        {
            algoritmo.BlockSize = 256;
            algoritmo.Mode = CipherMode.CBC;
            algoritmo.Padding = PaddingMode.PKCS7;
        }

        private static void GenerarClave(SymmetricAlgorithm algoritmo)
        {
            algoritmo.KeySize = 256;

            foreach (byte b in algoritmo.Key) ;

            algoritmo.GenerateKey();

            foreach (byte b in algoritmo.Key) ;

            RandomNumberGenerator random = RandomNumberGenerator.Create();
            random.GetBytes(algoritmo.Key);

            foreach (byte b in algoritmo.Key) ;
        }

        private static void GenerarIV(SymmetricAlgorithm algoritmo)
        {
            algoritmo.GenerateIV();

            foreach (byte b in algoritmo.IV) ;
        }

        public static byte[] Encriptar(String mensajeSinEncriptar, SymmetricAlgorithm algoritmo)
        {
            //Creacion del encriptador
            ICryptoTransform encriptador = algoritmo.CreateEncryptor();

            //Creacion de la informacion en bytes
            byte[] mensaje = Encoding.Default.GetBytes(mensajeSinEncriptar);

            MemoryStream memoria = new MemoryStream();
            CryptoStream cifrado = new CryptoStream(memoria, encriptador, CryptoStreamMode.Write);

            cifrado.Write(mensaje, 0, mensaje.Length);
            cifrado.FlushFinalBlock();

            memoria.Close();
            cifrado.Close();
            return memoria.ToArray();
        }

        public static byte[] Desencriptar(byte[] mensajeEncriptado, SymmetricAlgorithm algoritmo)
        {
            int i = 0;
            byte[] mensajeMostrar = new byte[mensajeEncriptado.Length];

            ICryptoTransform descifrador = algoritmo.CreateDecryptor();

            MemoryStream memoria = new MemoryStream(mensajeEncriptado);
            CryptoStream descifrado = new CryptoStream(memoria, descifrador, CryptoStreamMode.Read);

            int leidos;
            while (i < mensajeMostrar.Length && (leidos = descifrado.Read(mensajeMostrar, i, mensajeMostrar.Length - i)) > 0)
                i += leidos;

            memoria.Close();
            descifrado.Close();

            Array.Resize(ref mensajeMostrar, i);
            return mensajeMostrar;
        }

        /// <summary>
        /// Metodo para encriptar palabra en MD5
        /// </summary>
        /// <param name="source"> palabra a cifrar </param>
        /// <returns>palabra cifrada</returns>
        public static string EncriptaMD5(string source)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                string hash = GetMd5Hash(md5Hash, source);
                return VerifyMd5Hash(md5Hash, source, hash) ? hash : "";
            }
        }
        /// <summary>
        /// Metodo para encriptar a MD5
        /// </summary>
        /// <param name="input"> dato a cifrar </param>
        /// <returns> dato encriptado</returns>
        public static string GetMd5Hash(MD5 md5Hash, string input)
        {

            // Convert the input string to a byte array and compute the hash. 
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes 
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data  
            // and format each one as a hexadecimal string. 
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string. 
            return sBuilder.ToString();
        }
        /// <summary>
        /// Metodo para comparar hash
        /// </summary>
        /// <param name="input"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            // Hash the input. 
            string hashOfInput = GetMd5Hash(md5Hash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
