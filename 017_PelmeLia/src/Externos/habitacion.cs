/*
 * Holds the occupancy data of one room as plain strings: state, guest, folio, check-in and
 * check-out, as copied from the dictionary that enlaceRenvatia receives. The properties only get
 * and set their backing fields, with no checks.
 */
namespace Externos
{
    /// <summary>
    /// Datos de ocupación de una habitación.
    /// </summary>
    public class habitacion
    {
        /// <summary>
        /// Fields start empty, so an instance read before any successful lookup returns empty
        /// strings unless a caller sets null.
        /// </summary>
        private string _estado = string.Empty;
        private string _huesped = string.Empty;
        private string _folio = string.Empty;
        private string _checkin = string.Empty;
        private string _checkout = string.Empty;

        public string estado
        {
            get
            {
                return _estado;
            }
            set
            {
                _estado = value;
            }
        }

        public string huesped
        {
            get
            {
                return _huesped;
            }
            set
            {
                _huesped = value;
            }
        }

        public string folio
        {
            get
            {
                return _folio;
            }
            set
            {
                _folio = value;
            }
        }

        public string checkin
        {
            get
            {
                return _checkin;
            }
            set
            {
                _checkin = value;
            }
        }

        public string checkout
        {
            get
            {
                return _checkout;
            }
            set
            {
                _checkout = value;
            }
        }
    }
}
