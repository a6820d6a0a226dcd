// Stand-in for the interop interface of the Restcard loyalty-card COM server (a Windows COM program that can't be had here).
// Compile level only: the members 006's RestcardManager calls. The server itself is created by CLSID, which fails under Mono.
using System.Runtime.InteropServices;

namespace clasemonederonational
{
    [ComImport, Guid("5E6D1A7C-1D2B-4C55-9E57-0E5F4C9B8A11")]
    public interface monederonational
    {
        bool conectaraservidor(string ip, string bd, string username, string password);
        void desconectaservidor();
        string existetarjeta(string numerotarjeta, string clavclimone);
        bool begintrans();
        void committrans();
        void rollbacktrans();
        bool pagapuntos(string clavclimone, string numerotarjeta, string sucursal, string caja, string fecha, string hora,
            string total, string descuentousado, string folio, string vencimiento, string vencesaldo, string fechavence,
            string puntosvencidos, string tipopuntos, string concepto, string referencia, string observaciones);
    }
}
