/*
 * Prepares images for sending. ReduceImage decodes a Base64 image and shrinks it to fit within 640
 * by 480. FoxEncodedImage turns bytes into uppercase hex text encoded as UTF-8 bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace AxInterface.Utilities
{
    public static class ImageHelper
    {
        public static byte[] ReduceImage(string base64Image)
        {
            byte[] bytesImage = Convert.FromBase64String(base64Image);

            using (var msResize = new MemoryStream(bytesImage))
            {
                using (var img = Image.FromStream(msResize))
                {
                    // Only images smaller than both limits keep their original bytes and format;
                    // every other image is redrawn and returned as PNG.
                    if (img.Width < 640 && img.Height < 480)
                    {
                        return bytesImage;
                    }

                    // The smaller ratio keeps the aspect ratio and is never above 1, so images are
                    // never enlarged: 1280x720 gives min(0.5, 0.667) = 0.5, which is 640x360, and
                    // the int casts drop fractions.
                    double proportion = Math.Min((double)640 / img.Width, (double)480 / img.Height);
                    int newWidth = (int)(proportion * img.Width);
                    int newHeight = (int)(proportion * img.Height);
                    using (var bmp = new Bitmap(newWidth, newHeight))
                    {
                        using (var gph = Graphics.FromImage(bmp))
                        {
                            gph.CompositingQuality = CompositingQuality.HighQuality;
                            gph.SmoothingMode = SmoothingMode.HighQuality;
                            gph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            gph.DrawImage(img, 0, 0, newWidth, newHeight);
                        }
                        using (var msResized = new MemoryStream())
                        {
                            bmp.Save(msResized, ImageFormat.Png);
                            return msResized.ToArray();
                        }
                    }
                }
            }
        }

        public static byte[] FoxEncodedImage(byte[] image)
        {
            // BitConverter yields pairs such as 0A-FF; removing the dashes gives 0AFF, so the
            // result holds two bytes for each input byte.
            string hexString = BitConverter.ToString(image).Replace("-", string.Empty);
            return Encoding.UTF8.GetBytes(hexString);
        }
    }
}
