/*
 * Turns a text into a hex string and back with a key. The key's letters are folded into a
 * multiplier and a 16-bit mask, each character is multiplied and masked, and both keys change
 * after every character. Encripta and Desencripta must derive and step the keys in the same order,
 * because Desencripta divides by the multiplier Encripta used at that position.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using VFPToolkit;

namespace CryptoWx
{
    public class Cifrado
    {
        /// <summary>
        /// Each char becomes at least two lowercase hex digits, e.g. 'A' (65) gives "41"; a char
        /// above 255 yields more than two.
        /// </summary>
        private static String ConvertStringToHex(String asciiString)
        {
            string hex = "";
            string ascii = asciiString;

            for (int i = 0; i < ascii.Length; i++)
            {
                char c = ascii[i];
                hex += String.Format("{0:x2}", Convert.ToUInt32(String.Format("{0}",(int)c)));
            }

            return hex;
        }
        /// <summary>
        /// Reads the hex two digits at a time, so an odd-length input makes the final Substring
        /// throw.
        /// </summary>
        private static String ConvertHexToString(String hexValue)
        {
            string StrValue = "";
            for (int i = 0; i < hexValue.Length; i = i + 2)
            {
                StrValue += Convert.ToChar(Convert.ToUInt32(hexValue.Substring(i, 2), 16)).ToString();
            }
            return StrValue;
        }
        /// <summary>
        /// Same key folding as in Encripta, but on the trimmed key; First() throws on an empty key.
        /// </summary>
        private static void GetClaves(String tcLlave, out int tnClaveMul, out int tnClaveXor)
        {
            string lcLlave = tcLlave.ToLower().Trim();

            tnClaveMul = 31;
            tnClaveXor = 3131;
            do
            {
                tnClaveMul ^= Strings.Asc(lcLlave.First());
                tnClaveXor = ((tnClaveXor + 1) * (Strings.Asc(lcLlave.First()) + 1)) & 0xFFFF;

                lcLlave = (lcLlave.Length > 1 ? lcLlave.Substring(1) : (string)String.Empty);
            } while (lcLlave.Length > 0);

            return;
        }
        public static String Encripta(String tcCadena, String tcLlave)
        {

            string lcEncriptado = "";
            int lnClaveMul = 31;
            int lnClaveXor = 3131;
            int lnLetra;
            string lcLlave = tcLlave.ToLower();
            // Worked example: key "a" (97) gives multiplier 31 ^ 97 = 126 and mask (3132 * 98) &
            // 0xFFFF = 44792.
            for (int i = 0; i < lcLlave.Length; i++)
            {
                char letra = lcLlave[i];
                lnClaveMul ^= Strings.Asc(letra);
                lnClaveXor = ((lnClaveXor + 1) * (Strings.Asc(letra) + 1)) & 0xFFFF;
            }
            lcLlave = tcCadena;
            for (int i = 0; i < lcLlave.Length; i++)
            {
                // Multiplication binds tighter than ^, so this is (Asc * (mul + 1)) ^ mask;
                // afterwards mul advances by 59 modulo 256 and the mask flips to its 16-bit
                // complement.
                lnLetra = Strings.Asc(lcLlave[i]) * (lnClaveMul + 1) ^ lnClaveXor;
                lnClaveMul = ((lnClaveMul + 59) & 0xFF);
                lnClaveXor = ~lnClaveXor & 0xFFFF;
                lcEncriptado += Strings.BinToC(lnLetra, 2);
            }

            lcEncriptado = ConvertStringToHex(lcEncriptado);
            return lcEncriptado;
        }
        public static String Desencripta(String tcCadena, String tcLlave)
        {
            string lcDesencriptado = "";
            int lnClaveMul = 31;
            int lnClaveXor = 3131;

            string lcLlave = tcLlave.ToLower();
            for (int i = 0; i < lcLlave.Length; i++)
            {
                char letra = lcLlave[i];
                lnClaveMul ^= Strings.Asc(letra);
                lnClaveXor = ((lnClaveXor + 1) * (Strings.Asc(letra) + 1)) & 0xFFFF;
            }

            string Cadena = ConvertHexToString(tcCadena);

            for (int i = 0; i < Cadena.Length; i = i + 2)
            {
                // Undoes Encripta by removing the mask first and then dividing by the same
                // multiplier; a result outside 0..255 becomes character 0.
                int lnLetra = (((Strings.cToBin(Cadena.Substring(i, 2))) ^ lnClaveXor) / (lnClaveMul + 1));
                lnClaveMul = ((lnClaveMul + 59) & 0xFF);
                lnClaveXor = ~lnClaveXor & 0xFFFF;
                lcDesencriptado += Strings.Chr(((0 <= lnLetra && lnLetra <= 255) ? lnLetra : 0)).ToString();
            }

            return lcDesencriptado;
        }

    }
}
