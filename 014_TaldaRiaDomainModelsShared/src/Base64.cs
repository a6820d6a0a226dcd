/*
 * Converts text to and from Base64, using UTF-8 for the bytes on both sides, so a round trip
 * returns the original string. Any failure, such as null input or a string that is not valid
 * Base64, reaches the caller as a plain Exception that holds only the original message.
 */
using System;
using System.Text;

namespace TaldaRia.Domain.Models.Shared
{
    public class Base64
    {
        public static string Base64Encode(string plainText)
        {
            try
            {
                var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(plainTextBytes);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
