/*
 * Carries the registration fields a device sends, from numerocontrol and serienumero to hardware
 * details such as direccionmac, modelo and versionandroid. MVC model binding uses the
 * parameterless constructor, which starts every string as empty and id_aplicacion as 1. Fields a
 * request leaves out therefore arrive as empty strings, and the application as 1.
 */
namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class Registro
    {
        public string numerocontrol { get; set; }
        public string contrasenianumero { get; set; }
        public string id_dispositivo { get; set; }
        public string serienumero { get; set; }
        public int id_aplicacion { get; set; }
        public string Application { get; set; }
        public string LicenseCode { get; set; }
        public string uuid { get; set; }
        public string direccionmac { get; set; }
        public string modelo { get; set; }
        public string marca { get; set; }
        public string versionandroid { get; set; }

        public Registro()
        {
            this.numerocontrol = "";
            this.contrasenianumero = "";
            this.id_dispositivo = "";
            this.serienumero = "";
            this.id_aplicacion = 1;
            this.Application = "";
            this.LicenseCode = "";
            this.uuid = "";
            this.direccionmac = "";
            this.modelo = "";
            this.marca = "";
            this.versionandroid = "";
        }

        /// <summary>
        /// Sets only these five fields; the other seven strings stay null here, unlike with the
        /// parameterless constructor.
        /// </summary>
        public Registro(string numerocontrol, string contrasenianumero, string id_dispositivo, string serienumero, int id_aplicacion)
        {
            this.numerocontrol = numerocontrol;
            this.contrasenianumero = contrasenianumero;
            this.id_dispositivo = id_dispositivo;
            this.serienumero = serienumero;
            this.id_aplicacion = id_aplicacion;
        }
    }
}
