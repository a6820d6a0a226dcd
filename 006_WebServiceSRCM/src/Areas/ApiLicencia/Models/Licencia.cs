/*
 * Property bag for an activation request with two ways to fill it: the parameterless constructor
 * sets every string to empty rather than null and stamps the current time, while the second copies
 * each argument unchanged, nulls included.
 */
#pragma warning disable CS0162

using System;

namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class Licencia
    {
   

        public DateTime fecha { get; set; }
        public string id_dispositivo { get; set; }
        public string numerocontrol { get; set; }
        public string contraseniacontrol { get; set; }
        public string nombre_dispositivo { get; set; }
        public int sistema_registro { get; set; }

        public string vigencia { get; set; }

        public Licencia()
        {
            // DateTime.Now gives server-local time, not UTC.
            fecha = DateTime.Now;
            id_dispositivo = "";
            numerocontrol = "";
            contraseniacontrol = "";
            nombre_dispositivo = "";
            // The default registering system is 1, not the int default of 0.
            sistema_registro = 1;
            vigencia = "";
        }

        public Licencia(DateTime fecha, string id_dispositivo, String numerocon, String contracon, String nombre, int sistema_registro, string vigencia)
        {
            this.fecha = fecha;
            this.id_dispositivo = id_dispositivo;
            this.numerocontrol = numerocon;
            this.contraseniacontrol = contracon;
            this.nombre_dispositivo = nombre;
            this.sistema_registro = sistema_registro;
            this.vigencia = vigencia;
        }
    }
}
