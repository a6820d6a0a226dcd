/*
 * Converts between text and UTF-8 Base64, and cuts strings to a maximum length.
 */
using System;
using System.Text;

namespace AxInterface.Utilities
{
    public static class TextHelper
    {
        public static string DecodeBase64(string base64Text)
        {
            // Null is replaced with empty input, so it decodes to an empty string instead of
            // throwing.
            byte[] base64 = Convert.FromBase64String(base64Text ?? string.Empty);
            return Encoding.UTF8.GetString(base64);
        }

        public static string EncodeBase64(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Truncate(this string text, int length)
        {
            // For null the comparison is false and null is returned; "abcdef" with a length of 4
            // returns "abcd".
            if (text?.Length > length)
            {
                return text.Substring(0, length);
            }
            return text;
        }
    }
}
