/*
 * Stand-in for the BarcodeLib package, which no registry here serves: only the members 007's
 * TokenCash calls (Barcode.Encode with TYPE.CODE128). The drawing is handed to ZXing.Net.
 */
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public enum TYPE
    {
        CODE128
    }

    public class Barcode
    {
        /// <summary>
        /// Draws the text as a Code 128 barcode, 300 by 100 pixels with a quiet zone.
        /// </summary>
        public Image Encode(TYPE type, string data)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = 300, Height = 100, Margin = 10 }
            };
            return writer.Write(data);
        }
    }
}
