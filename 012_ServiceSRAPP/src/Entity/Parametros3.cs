/*
 * Holds the app integration settings: the authorized app, station, online-sales switch, payment
 * form ids, and company and account ids, all strings starting empty and ventasOnline false.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Tabla de control de parametros 3
    /// </summary>
    public class Parametros3
    {
        public Parametros3()
        {
            this.AuthorizedApp = "";
            this.CompanyId = "";
            this.AccountId = "";
            this.estacionsrx = "";
            this.idformadepagosrx = "";
            this.idpagoefectivosrx = "";
            this.ventasOnline = false;
        }

        /// <summary>
        /// AuthorizedApp is the key and the constructor sets it to an empty string, so an unsaved
        /// instance has an empty key, not a null one.
        /// </summary>
        [Key]
        public string AuthorizedApp { get; set; }
        public string estacionsrx { get; set; }
        public bool ventasOnline { get; set; }
        public string idformadepagosrx { get; set; }
        public string CompanyId { get; set; }
        public string AccountId { get; set; }
        public string idpagoefectivosrx { get; set; }
    }
}
