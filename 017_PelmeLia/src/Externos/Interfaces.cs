/*
 * The COM interfaces through which outside programs call the classes of this namespace (each
 * class is marked ClassInterfaceType.None, so COM sees only these). Each lists the public members
 * of the class that implements it.
 */
using System.Runtime.InteropServices;

namespace Externos
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterFaceCoiner
    {
        string getError();
        string getInnerError();
        string getStackTraceError();
        string getVersion();
        string getCodigo();
        int generaQR(string folio, string fecha, decimal total, string idestablecimiento, string dominio, string llave, string rutaImg, int formatoImg);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterfaceRennoRa
    {
        string getError();
        string getVersion();
        string getMessage();
        int UploadFile(string rutaArchivo, string nombreArchivo, string tipoArchivo, string URL);
        int UploadFilePrueba(string rutaArchivo, string nombreArchivo, string tipoArchivo, string URL);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InterFaceEnlaceRenvatia
    {
        string getError();
        string getInnerError();
        string getStackTraceError();
        string getVersion();
        int consultarEstatusOcupacionHabitacion(string numHabitacion);
        int obtenerDatosOcupacion(string numHabitacion);
        bool realizarCargo(string numHabitacion, decimal consumoBebidas, decimal consumoComidas, string moneda);
        habitacion oHabitacion { get; }
    }
}
