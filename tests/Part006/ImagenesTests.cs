// 006 WebServiceSRCM jobs 32-33 (ApiT, 018 Obtener): the image bundles for the handhelds, the menu, the kiosk and
// the food court are zipped with the images inside their folders, and downloaded through DescargaZip.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Joins the "Srcm006" xUnit collection, so it shares one Srcm006Host with the other classes
    /// there, and its tests never run in parallel with theirs.
    /// </summary>
    [Collection("Srcm006")]
    public class ImagenesTests
    {
        /// <summary>
        /// The shared host: Port addresses the running service, and Sql and Get seed and query it.
        /// </summary>
        readonly Srcm006Host site;

        public ImagenesTests(Srcm006Host site)
        {
            this.site = site;
        }

        /// <summary>
        /// Draws a real 8x8 bitmap and encodes it as PNG, so exported files can be decoded again;
        /// the second test checks that width of 8 after reading the file back.
        /// </summary>
        static byte[] Png()
        {
            using (var bmp = new Bitmap(8, 8))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Calls DescargaZip for the named bundle, blocking on .Result, and opens the bytes with
        /// DotNetZip. Folder entries and zero-length files are dropped, so a name found in the
        /// result proves that the image was written with content, not just that its folder exists.
        /// </summary>
        string[] Zip(string nombre)
        {
            using (var http = new HttpClient())
            using (var zip = Ionic.Zip.ZipFile.Read(new MemoryStream(http.GetByteArrayAsync($"http://127.0.0.1:{site.Port}/Servicio/DescargaZip/{nombre}").Result)))
                return zip.Where(e => !e.IsDirectory && e.UncompressedSize > 0).Select(e => e.FileName).ToArray();
        }

        [Fact]
        public void ImageBundles_HoldTheImagesInsideTheirFolders()
        {
            byte[] png = Png();
            string base64 = Convert.ToBase64String(png);
            // PR9BAD holds three bytes that are no picture, in the same group as the good product,
            // so each export has to get past an unreadable image and still write the others.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, extmenu, imagenmenuelectronico) VALUES ('PR9BAD', 'Imagen rota', 'G9IMG', 'png', @x)", "@x", new byte[] { 1, 2, 3 });
            // PR9IMG carries the same PNG twice: as Base64 text in imagen_menu and as raw bytes in
            // imagenmenuelectronico.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, extmenu, imagen_menu, imagenmenuelectronico) VALUES ('PR9IMG', 'Con imagen', 'G9IMG', 'png', @b, @png)", "@b", base64, "@png", png);
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion, extmenu, solicitaautorizacion, color, colorletra, prioridad, servicecode, imagen_menu) VALUES ('G9IMG', 'Grupo con imagen', 1, 'png', 0, 0, 0, 9, 'SC9', @b)", "@b", base64);
            // Two kiosk images share PriorityOrder -9, and the asserts expect Inicio/-9.png, so
            // that file is named after PriorityOrder.
            site.Sql("INSERT INTO ImagenesKiosco (PriorityOrder, TipoImagen, Imagen) VALUES (-9, 1, @b), (-9, 4, @b)", "@b", base64);
            // The payment form's picture is stored as the UTF-8 bytes of the PNG written in hex,
            // with BitConverter's dashes removed.
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, prioridadboton, visible, visible_kiosco, imagen) VALUES ('FPIMG9', 'Con imagen', 9, 1, 1, @hex)",
                "@hex", System.Text.Encoding.UTF8.GetBytes(BitConverter.ToString(png).Replace("-", "")));
            // A fresh Guid names the connection, so its expected file, Conexiones/{guid}.png,
            // cannot match a row left by an earlier run.
            var conexion = Guid.NewGuid();
            site.Sql("INSERT INTO ConexionKiosko (IdConexion, PriorityOrder, Nombre, Imagen) VALUES (@g, 9, 'Barra nueve', @b)", "@g", conexion, "@b", base64);

            // Each generation route answers the text "true", and its bundle is downloaded only
            // after that answer.
            Assert.Equal("true", site.Get("/Servicio/Imagenproductos"));
            string[] comandero = Zip("ComanderoMovil.zip");
            Assert.Contains("Productos/PR9IMG.png", comandero);

            Assert.Equal("true", site.Get("/Servicio/ImagenesMenu"));
            string[] menu = Zip("MenuElectronico.zip");
            Assert.Contains("Productos/PR9IMG.png", menu);
            Assert.Contains("Grupos/G9IMG.png", menu);

            Assert.Equal("true", site.Get("/Servicio/ImagenesKiosco"));
            // The kiosk bundle is also read from MenuElectronico.zip, right after ImagenesKiosco,
            // so these asserts see what that call produced.
            string[] kiosco = Zip("MenuElectronico.zip");
            Assert.Contains("Productos/PR9IMG.png", kiosco);
            Assert.Contains("Inicio/-9.png", kiosco);
            Assert.Contains("FormasPago/FPIMG9.png", kiosco);

            Assert.Equal("true", site.Get("/Servicio/ImagenesFoodCourt"));
            string[] foodCourt = Zip("MenuElectronico.zip");
            Assert.Contains($"Conexiones/{conexion}.png", foodCourt);
            Assert.Contains("Inicio/-9.png", foodCourt);
            // The food court bundle holds the connection and start images but leaves the product
            // images out.
            Assert.DoesNotContain("Productos/PR9IMG.png", foodCourt);
        }

        [Fact]
        public void ImagesStoredAsFileBytes_AreExportedInMenuAndHandheldModes()
        {
            // As 017's ImagenesDB.insertaImagen stores a picture: the file's bytes and its extension.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, extmenu, imagenmenuelectronico) VALUES ('PR9RAW', 'Archivo', 'G9IMG', 'png', @png)", "@png", Png());

            // Obtener is built directly with the catalog's connection string and false;
            // Productos() writes the handheld files to disk instead of answering over HTTP.
            var comandero = new ImagenesSoftRestaurant.Obtener(site.Db.ConnectionString(Srcm006Host.Catalog), false);
            comandero.Productos();
            string carpeta = AppDomain.CurrentDomain.BaseDirectory + "ComanderoMovil";   // as Obtener builds it
            // Opening the exported file as a Bitmap proves that raw bytes read from the column
            // come out as a decodable image.
            using (var bmp = new Bitmap(Path.Combine(carpeta, "Productos", "PR9RAW.png")))
                Assert.Equal(8, bmp.Width);
            // Removes the folder that Productos() created, so later tests and runs do not find it.
            Directory.Delete(carpeta, true);

            // The same raw-byte row goes through the menu route, which must also export it.
            Assert.Equal("true", site.Get("/Servicio/ImagenesMenu"));
            Assert.Contains("Productos/PR9RAW.png", Zip("MenuElectronico.zip"));
        }
    }
}
