/*
 * TaldaRia.Cryptography under the names 012 calls: the AES text cipher is 006's
 * Security/CriptographyAes (Encrypt/Decrypt with a pass phrase), the Base64 text encoding is 014's
 * Base64 (UTF-8), here as instance methods.
 */
using TaldaRia.Domain.Models.Shared;

namespace TaldaRia.Cryptography
{
    public class CriptographyAes : WebServiceSRCM.Security.CriptographyAes
    {
    }

    public class Encoding
    {
        public string EncodeBase64(string value)
        {
            return Base64.Base64Encode(value);
        }

        public string DecodeBase64(string value)
        {
            return Base64.Base64Decode(value);
        }
    }
}
