// Stand-in for VFPToolkit.Strings: the FoxPro functions ASC, CHR, BINTOC and CTOBIN that 006's CryptoWx.Cifrado calls.
// BinToC writes an integer as `size` characters (one byte each, most significant first, sign bit toggled);
// cToBin reads such characters back.
namespace VFPToolkit
{
    public static class Strings
    {
        public static int Asc(char c) { return c; }

        public static char Chr(int code) { return (char)code; }

        public static string BinToC(int n, int size = 4)
        {
            long v = ((long)n ^ (1L << (size * 8 - 1))) & ((1L << (size * 8)) - 1);
            var chars = new char[size];
            for (int i = size - 1; i >= 0; i--, v >>= 8) chars[i] = (char)(v & 0xFF);
            return new string(chars);
        }

        public static int cToBin(string s)
        {
            long v = 0;
            foreach (char c in s) v = (v << 8) | (c & 0xFFu);
            return (int)(v ^ (1L << (s.Length * 8 - 1)));
        }
    }
}
