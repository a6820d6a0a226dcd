/*
 * Extracts a zip archive into a folder that must already exist, overwriting any files already
 * there. The constructor only stores the two paths. DescomprimirZip does all the work and returns
 * false, without opening the archive, when the folder is missing.
 */
using Ionic.Zip;
using System;
using System.IO;

namespace WindowsFormsApplication1
{
    class Descomprimir
    {

        private string rutaorigen;
        private string directoriodestino;

     


        public Descomprimir(string origen, string destino)
        {
            rutaorigen = origen;
            directoriodestino = destino;
        }

        public bool DescomprimirZip()
        {

            bool Resultado;

          
            if (Directory.Exists(directoriodestino))
            {
               
                string destinoCompleto = Path.GetFullPath(directoriodestino);
                // The trailing separator makes the prefix test below exact: without it, a
                // destination of C:\out would also accept C:\outfile\x.
                if (!destinoCompleto.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    destinoCompleto += Path.DirectorySeparatorChar;
                }

                using (ZipFile zip = ZipFile.Read(rutaorigen))
                {

                    foreach (ZipEntry e in zip)
                    {
                        string rutaEntrada = Path.GetFullPath(Path.Combine(destinoCompleto, e.FileName));
                        // An entry whose resolved path falls outside the destination, for example
                        // one containing ..\, is skipped without notice.
                        if (!rutaEntrada.StartsWith(destinoCompleto, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        e.Extract(directoriodestino, ExtractExistingFileAction.OverwriteSilently);
                    }
                    Resultado = true;
                }
            }
            else
            {
                return false;
            }

            return Resultado;
        }
    }
}
