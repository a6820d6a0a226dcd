/*
 * Stand-in for the ThoughtWorks QR code library, which cannot be had here. QRCodeEncoder keeps
 * the caller's settings (mode, scale, version, error correction), hands the encoding to the
 * QRCoder package and draws the modules itself; ExceptionHandler holds the exception types that
 * callers catch. Only the members that the project's code calls are here.
 */
using System;
using System.Drawing;
using System.Text;
using QRCoder;
using QRCoder.Exceptions;
using ThoughtWorks.QRCode.ExceptionHandler;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        /// <summary>Pixels per module.</summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>Symbol version 1-40; 0 picks the smallest that holds the data.</summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        /// <summary>
        /// Encodes the text's bytes in the given encoding (UTF-8 is marked as such in the symbol)
        /// as a black-on-white image. Text too long for the fixed version throws
        /// InvalidVersionException.
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            QRCodeGenerator.ECCLevel ecc = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            bool utf8 = encoding is UTF8Encoding;
            try
            {
                using (QRCodeGenerator generator = new QRCodeGenerator())
                using (QRCodeData data = generator.CreateQrCode(content, ecc, utf8, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
                {
                    // Each module is drawn as an exact QRCodeScale-pixel square (quiet zone included),
                    // so the symbol stays readable at any scale, 1 pixel per module too.
                    int size = data.ModuleMatrix.Count * QRCodeScale;
                    Bitmap image = new Bitmap(size, size);
                    for (int y = 0; y < size; y++)
                        for (int x = 0; x < size; x++)
                            image.SetPixel(x, y, data.ModuleMatrix[y / QRCodeScale][x / QRCodeScale] ? Color.Black : Color.White);
                    return image;
                }
            }
            catch (DataTooLongException ex)
            {
                throw new InvalidVersionException(ex.Message);
            }
        }
    }
}

namespace ThoughtWorks.QRCode.ExceptionHandler
{
    public class AlignmentPatternNotFoundException : Exception
    {
        public AlignmentPatternNotFoundException(string message) : base(message) { }
    }

    public class DecodingFailedException : Exception
    {
        public DecodingFailedException(string message) : base(message) { }
    }

    public class FinderPatternNotFoundException : Exception
    {
        public FinderPatternNotFoundException(string message) : base(message) { }
    }

    public class InvalidDataBlockException : Exception
    {
        public InvalidDataBlockException(string message) : base(message) { }
    }

    public class InvalidVersionException : Exception
    {
        public InvalidVersionException(string message) : base(message) { }
    }

    public class SymbolNotFoundException : Exception
    {
        public SymbolNotFoundException(string message) : base(message) { }
    }

    public class VersionInformationException : Exception
    {
        public VersionInformationException(string message) : base(message) { }
    }
}
