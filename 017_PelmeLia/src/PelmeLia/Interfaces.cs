/*
 * The COM interfaces through which the point-of-sale program calls the classes of this library
 * (each class is marked ClassInterfaceType.None, so COM sees only these). Each lists the public
 * members of the class that implements it.
 */
using System.Data;
using System.Runtime.InteropServices;

namespace PelmeLia
{
    /// <summary>
    /// Because the interface is dual, early-bound COM callers reach each member by its position
    /// here, so adding, removing or reordering members changes what those callers invoke;
    /// corte_correo implements this interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterFaceCorteSend
    {
        string getError();
        string getInnerError();
        string getVersion();
        /// <summary>
        /// The conectiondb passed in must already be opened with abrebd, since its queries use a
        /// handler that stays null until abrebd returns true.
        /// </summary>
        void LeeConfiguracionCorte(ref ConexionDB.conectiondb conexion);
        string GenerarPDF(int idTurno, string rutaini, string encabezado, int version, string idempresa, string rutapdf, string tipodocto);
        int GenerarReporteProductos(int idturno, string rutaini, string encabezado, string idempresa, string rutaarchivo);
        int SendEmailNotificationCloseShift(string versionSR, string rutaini, string encabezado, int idturno, string idempresa);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterFaceMailSend
    {
        string getError();
        string getInnerError();
        string getVersion();
        /// <summary>
        /// SendMail takes autentificacion and habilitarSSL as int, while the other three send
        /// methods take them, and isHTMLBody, as bool.
        /// </summary>
        int SendMail(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto,
            string mensaje, string smtphost, int port, int autentificacion, string password, int habilitarSSL, string pathimageBottom);
        int SendMailWithHTMLFormat(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
            string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom);
        /// <summary>
        /// The two attachment methods share one signature, which adds attanchments after
        /// pathimageBottom.
        /// </summary>
        int SendMailWithAttanchments(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
            string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom, string attanchments);
        int SendMailWithAttanchmentsSegmented(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
            string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom, string attanchments);
    }

    /// <summary>
    /// Of the three interfaces in this namespace, only this one exposes getStackTraceError.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterFaceImagenesDB
    {
        string getError();
        string getInnerError();
        string getStackTraceError();
        string getVersion();
        /// <summary>
        /// insertaImagen and generaImagen end with rutaimagen, while eliminaImagen and
        /// generaImagenBase64 end at id.
        /// </summary>
        int insertaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id, string rutaimagen);
        int eliminaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id);
        int generaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id, string rutaimagen);
        string generaImagenBase64(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id);
        /// <summary>
        /// Unlike the single-image methods, this one takes columnaid before columnaext, so
        /// positional callers must pass them in that order.
        /// </summary>
        DataTable generarImagenesBase64(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaid, string columnaext);
    }
}
