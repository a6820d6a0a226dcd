/*
 * Provides several unrelated ways to protect strings, each returning Base64 or hex text.
 * Encrypt(value) and Decrypt(value) are one pair, keyed by the two static strings. Encrypt(value,
 * key) and Decrypt(value, key) are a second pair, deriving key and IV from a passphrase.
 * encrypInAES128 and descrypInAES128 are a third pair, using a hex key with a random IV placed
 * before the ciphertext. EncryptSha gives a SHA-256 hex digest. Text encodings and key handling
 * differ between pairs, so output can only be reversed by its own partner.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WebServiceSRCM.Security
{
    public class CriptographyAes
    {
        /// <summary>
        /// Only read after the static constructor has turned it into Base64 of its UTF-8 bytes.
        /// </summary>
        static string KeyString="CHANGE_ME_16CHAR";
        static string IvString= "CHANGE_ME_KEY_24_CHARS!!";
        /// <summary>
        /// Assigning Key later sets the size from the key's byte length, so this value does not fix
        /// the key length.
        /// </summary>
        static int KeySize = 256;
        static int BlockSize = 128;
        

        /// <summary>
        /// Runs once before first use; Encrypt and Decrypt decode this Base64 back, so they receive
        /// the UTF-8 bytes of the original text.
        /// </summary>
        static CriptographyAes()
        {
            KeyString = Convert.ToBase64String(Encoding.UTF8.GetBytes(KeyString));
            IvString = Convert.ToBase64String(Encoding.UTF8.GetBytes(IvString));
        }
        
        public string Encrypt(string value)
        {
            var rijndaelManaged = new RijndaelManaged();
            var message = value;
            // Assiging apropiate sizes
            rijndaelManaged.KeySize = KeySize;
            rijndaelManaged.BlockSize = BlockSize;

            // Setting Mode and Padding
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            var keyString = KeyString;
            var ivString = IvString;
            // Coverting Key and IV to Binary
            var keyBytes = Convert.FromBase64String(keyString);
            var ivBytes = Convert.FromBase64String(ivString);

            // Assgining the key and iv to the algorithm instance
            rijndaelManaged.IV = keyBytes;
            rijndaelManaged.Key = ivBytes;
            var plainBytes = Encoding.UTF8.GetBytes(message);
            var encryptorTransform = rijndaelManaged.CreateEncryptor();
            // A fixed key and IV mean equal plaintexts always give equal Base64 output.
            return Convert.ToBase64String(encryptorTransform.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
        }

        /// <summary>  
        /// Function to Encrypt the Password  
        /// </summary>  
        /// <param name="value">Pass the string</param>  
        /// <param name="key">Pass the Secret key</param>  
        /// <returns>string</returns>  
        public string Encrypt(string value, string key)
        {
            // Uses UTF-16 bytes, so only Decrypt(value, key), which decodes UTF-16, reads this
            // output.
            var encryptedBytes = System.Text.Encoding.Unicode.GetBytes(value);
            using (var c = System.Security.Cryptography.Aes.Create())
            {
                // PBKDF2 with a fixed salt, so the same passphrase always yields the same key and
                // IV.
                var destructor = new Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                c.Key = destructor.GetBytes(32);
                // The IV is the 16 bytes following the 32 key bytes in the same derived stream;
                // Decrypt must draw them in this same order.
                c.IV = destructor.GetBytes(16);

                using (var ms = new System.IO.MemoryStream())
                {
                    using (var destructorStream = new CryptoStream(ms, c.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        destructorStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                        // Closing writes the final padded block before ms.ToArray reads the
                        // buffer.
                        destructorStream.Close();
                    }
                    value = Convert.ToBase64String(ms.ToArray());
                }
            }
            return value;
        }

        /// <summary>  
        /// Function to Descrpt the password  
        /// </summary>  
        /// <param name="value">Pass the encrypted string</param>  
        /// <param name="key">Pass the secret key</param>  
        /// <returns></returns>  
        public string Decrypt(string value, string key)
        {
            // Non-Base64 input throws FormatException here, and nothing in this method catches it.
            var decryptedBytes = Convert.FromBase64String(value);
            using (var c = System.Security.Cryptography.Aes.Create())
            {
                var destructor = new Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                c.Key = destructor.GetBytes(32);
                c.IV = destructor.GetBytes(16);

                using (var ms = new System.IO.MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, c.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(decryptedBytes, 0, decryptedBytes.Length);
                        // Close processes and strips the last padded block; a wrong passphrase
                        // usually fails here with a CryptographicException.
                        cs.Close();
                    }
                    value = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return value;


        }

        /// <summary>  
        /// Function to Decrypt the Password  
        /// </summary>  
        /// <param name="value">Pass the string to Decrypt</param>  
        /// <returns>string</returns>  
        public string Decrypt(string value)
        {
            var rijndaelManaged = new RijndaelManaged();
            var encryptedBytes = Convert.FromBase64String(value);
            // Assiging apropiate sizes
            rijndaelManaged.KeySize = KeySize;
            rijndaelManaged.BlockSize = BlockSize;

            // Setting Mode and Padding
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;

            var keyString = KeyString;
            var ivString = IvString;
            // Coverting Key and IV to Binary
            var keyBytes = Convert.FromBase64String(keyString);
            var ivBytes = Convert.FromBase64String(ivString);

            // Assgining the key and iv to the algorithm instance
            rijndaelManaged.IV = keyBytes;
            rijndaelManaged.Key = ivBytes;
            var plainBytes = encryptedBytes;
            var transform = rijndaelManaged.CreateDecryptor();
            var result = transform.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
            // Mirror of Encrypt(value): same swapped key and IV bytes, and the output is read as
            // UTF-8.
            return Encoding.UTF8.GetString(result);
        }

        /// <summary>  
        /// Function to Hash the password  
        /// </summary>  
        /// <param name="value">Pass the original password</param>  
        /// <returns></returns>  
        public string EncryptSha(string value)
        {
            // Produces 32 digest bytes, which become 64 lowercase hex characters.
            var sha = new SHA256CryptoServiceProvider();
            byte[] concatenatedBytes =
                        Encoding.UTF8.GetBytes(value);
            byte[] data = sha.ComputeHash(concatenatedBytes);
            StringBuilder output = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                output.Append(data[i].ToString("x2").ToLower());
            }
            return output.ToString();
        }

        public string encrypInAES128(string strKey, string strText)
        {
            try
            {
                string clave = strText;
                using (var aes = System.Security.Cryptography.Aes.Create())
                {                
                    aes.Mode = CipherMode.CBC;
                    aes.KeySize = 128;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.BlockSize = 128;
                    aes.FeedbackSize = 128;

                    byte[] key = new byte[0];
                    
                    // strKey must be hex. For example, 32 hex digits give 16 bytes, which makes
                    // AES-128.
                    key = StringToByteArray(strKey);

                    aes.Key = key;


                    // The IV was never assigned, so aes.IV is the random one that Aes generates;
                    // this makes each call's output different.
                    byte[] encrypted = EncryptStringToBytes_Aes128(clave, aes.Key, aes.IV);
                    byte[] combined = new byte[encrypted.Length + aes.IV.Length];
                    Array.Copy(aes.IV,0,combined,0,aes.IV.Length);
                    // The output layout is IV (16 bytes) then ciphertext. For example, 5 ASCII
                    // characters pad to one 16-byte block, giving 32 bytes and 44 Base64
                    // characters.
                    Array.Copy(encrypted,0,combined,aes.IV.Length,encrypted.Length);

                    return Convert.ToBase64String(combined);
                }
                
            }
            catch (Exception ex)
            {
                // Any failure, including an empty text or a bad hex key, is only printed and
                // returns "".
                Console.WriteLine("Error: {0}", ex.Message);
                return "";
            }


        }

        public string descrypInAES128(string strKey, string strText)
        {
            try
            {
               
                using (var aes = System.Security.Cryptography.Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.KeySize = 128;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.BlockSize = 128;
                    aes.FeedbackSize = 128;


                    byte[] key = new byte[0];
                    byte[] cadena = new byte[0];
                    key = StringToByteArray(strKey);


                    byte[] combined = Convert.FromBase64String(strText);

                    byte[] ivReceived = new byte[16];

                    // The first 16 bytes are the IV that encrypInAES128 placed in front. Input
                    // shorter than 16 bytes throws and ends up returning "".
                    Array.Copy(combined, 0, ivReceived, 0, 16);
                    aes.IV = ivReceived;

                    combined = Convert.FromBase64String(strText);


                    cadena = new byte[combined.Length - 16];
                    // The ciphertext is everything after the IV. A 16-byte input leaves it empty,
                    // which DecryptStringFromBytes_Aes128 rejects, so the method returns "".
                    Array.Copy(combined, 16, cadena, 0, combined.Length - 16);



                    aes.Key = key;


                    return DecryptStringFromBytes_Aes128(cadena, aes.Key, aes.IV);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: {0}", ex.Message);
                return "";
            }


        }


        /// <summary>
        /// Encrypts the text written as UTF-8 by StreamWriter and returns only the ciphertext
        /// bytes, without the IV.
        /// </summary>
        static byte[] EncryptStringToBytes_Aes128(string plainText, byte[] Key, byte[] IV)
        {

            
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");
            byte[] encrypted;
            // Create an Aes object
            // with the specified key and IV.
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.KeySize = 128;
                aes.Padding = PaddingMode.PKCS7;
                aes.BlockSize = 128;
                aes.FeedbackSize = 128;

                aes.Key = Key;
                aes.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor,
                            CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // Disposing the writer flushed it and closed the CryptoStream, which adds
                        // the final padded block. ToArray still works on the closed MemoryStream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory streExam.
            return encrypted;
            
        }

        /// <summary>
        /// Decrypts with the given key and IV and decodes the plaintext as UTF-8 through
        /// StreamReader.
        /// </summary>
        static string DecryptStringFromBytes_Aes128(byte[] cipherText, byte[] Key,byte [] IV)
        {
            
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // Create an Aes object
            // with the specified key and IV.
            using (Aes aes = Aes.Create())
            {

                aes.Key = Key;
                aes.IV = IV;
                aes.Mode = CipherMode.CBC;
                aes.KeySize = 128;
                aes.Padding = PaddingMode.PKCS7;
                aes.BlockSize = 128;
                aes.FeedbackSize = 128;

                // Setting KeySize and BlockSize discards any key and IV already assigned, so they
                // are set again. Without this, CreateDecryptor would receive freshly generated
                // random values.
                aes.Key = Key;
                aes.IV = IV;

                // Create a decryptor to perform the stream transform.
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);


                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {              
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }

                    }


                }



            }

            return plaintext;
           
        }



        /// <summary>
        /// Parses two hex digits at every even index, so "0aFF" gives {0x0A, 0xFF}. An odd length
        /// makes the last Substring throw, and non-hex digits throw FormatException.
        /// </summary>
        static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)             
                             .Where(x => x % 2 == 0)
                              .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                              .ToArray();

            

        }


        /// <summary>
        /// Inverse of StringToByteArray, producing two lowercase hex digits per byte.
        /// </summary>
        private static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }






    }
}
