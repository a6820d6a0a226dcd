/*
 * Sends a local file to a web service through the subirArchivos proxy, as bytes plus a name and a
 * type. UploadFile and UploadFilePrueba follow the same path and differ only in the service method
 * they call. Each checks the URL, checks that the file exists, encodes it with EncodeFile and
 * stores the service's reply. They return 1 on success and 0 on failure, leaving the reason in a
 * field read through getError.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.Services;
using System.Web.Services.Protocols;
using PelmeLia.elvaZo;

namespace Externos
{
    /// <summary>
    /// Clase Externa a Grape Commerce que permite subir información hacia una base de datos externa
    /// </summary>
    /// 
    [ClassInterface(ClassInterfaceType.None)]
    public class RennoRa : InterfaceRennoRa
    {
        /// <summary>
        /// Neither Err nor Mensaje is reset at the start of a call, so each keeps the value from
        /// the last call that set it.
        /// </summary>
        private string Err = string.Empty;
        private string Mensaje = string.Empty;

        public string getError()
        {
            return Err;
        }

        public string getVersion()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = asm.GetName();
            Version ver = name.Version;
            return ver.ToString();
        }
        public string getMessage()
        {
            return Mensaje;
        }

        public int UploadFile(string rutaArchivo, string nombreArchivo, string tipoArchivo, string URL)
        {

            int resultado = 1;
            subirArchivos ws = new subirArchivos();
            string Respuesta = string.Empty;

            try
            {

                // The URL is checked before the file; a null URL throws and is caught, giving 0.
                if (URL.Trim().Length > 0)
                {

                    ws.Url = URL;

                    if (System.IO.File.Exists(rutaArchivo))
                    {

                        // The reply is stored for getMessage, and resultado stays 1.
                        Mensaje = ws.UploadFile(EncodeFile(rutaArchivo), nombreArchivo, tipoArchivo);

                    }
                    else
                    {

                        Err = "El archivo especificado no existe o no esta disponible para su uso";
                        resultado = 0;
                    }

                }
                else
                {

                    Err = "Debe configurar una dirección para el servicio Web";
                    resultado = 0;


                }

            }
            catch (Exception e)
            {

                // Appends the inner exception's ToString, with its type and stack, or nothing when
                // there is none.
                Err = e.Message + " " + e.InnerException;
                resultado = 0;
            }

            return resultado;
        }

        /// <summary>
        /// Same flow as UploadFile but calls the service's UploadFilePrueba method.
        /// </summary>
        public int UploadFilePrueba(string rutaArchivo, string nombreArchivo, string tipoArchivo, string URL)
        {

            int resultado = 1;
            subirArchivos ws = new subirArchivos();
            string Respuesta = string.Empty;

            try
            {

                if (URL.Trim().Length > 0)
                {

                    ws.Url = URL;

                    if (System.IO.File.Exists(rutaArchivo))
                    {

                        Mensaje = ws.UploadFilePrueba(EncodeFile(rutaArchivo), nombreArchivo, tipoArchivo);

                    }
                    else
                    {

                        Err = "El archivo especificado no existe o no esta disponible para su uso";
                        resultado = 0;
                    }

                }
                else
                {

                    Err = "Debe configurar una dirección para el servicio Web";
                    resultado = 0;


                }

            }
            catch (Exception e)
            {

                Err = e.Message + " " + e.InnerException;
                resultado = 0;
            }

            return resultado;
        }

        /// <summary>
        /// Reads the whole file as it stands, byte for byte, as the payload.
        /// </summary>
        private byte[] EncodeFile(string rutaArchivo)
        {
            return File.ReadAllBytes(rutaArchivo);
        }

    }
}
