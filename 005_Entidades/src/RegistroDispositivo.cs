/*
 * Records a registered device with its folio, ids, control number and password, date, name,
 * enabled flag, validity, last update time, payment-box settings, application and licences.
 */
using System;
using System.Collections.Generic;

namespace Entidades
{
    public class RegistroDispositivo
    {
        public virtual int? Folio { get; set; }
        public virtual string IdDispositivo { get; set; }
        public virtual string NumeroControl { get; set; }
        public virtual string ContraseniaControl { get; set; }
        public virtual DateTime Fecha { get; set; }
        public virtual string NombreDispositivo { get; set; }
        public virtual string Contraclave { get; set; }
        public virtual bool Habilitado { get; set; }
        public virtual int SistemaRegistro { get; set; }
        public virtual string Vigencia { get; set; }
        public virtual DateTime UltimaActualizacion { get; set; }
        public virtual string IdCajaMercadoPago { get; set; }
        public virtual bool UsarMercadoPago { get; set; }
        public virtual string Aplicacion { get; set; }
        /// <summary>
        /// Each DeviceLicenseStore in this list points back to the device through its
        /// RegistroDispositivo property, and nothing here sets both sides.
        /// </summary>
        public virtual IList<DeviceLicenseStore> Licencias { get; set; }
    }
}
