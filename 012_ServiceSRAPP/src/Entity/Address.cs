/*
 * Holds a diner's delivery address as plain data that ServiceSRAPP.Entity.Diner carries. The
 * constructor leaves no string null except Iddireccion, so a fresh or partly filled instance reads
 * empty text rather than null.
 */
using System;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Dirección de entrega, este objeto debe estar dentro de la dirección de usuario
    /// </summary>
    public class Address
    {
        public Address()
        {
            this.DinerAddressId = "";
            this.Intersection = "";
            // new decimal() is 0, so Latitude and Longitude start at 0 rather than null even
            // though both are nullable; null only appears when it is set explicitly.
            this.Latitude = new decimal ();
            this.Longitude = new decimal ();
            this.Reference = "";
            this.City = "";
            this.District = "";
            this.InternalNumber = "";
            this.Street = "";
            this.Number = "";
            this.Municipality = "";
            this.Identifier = "";
            this.ZipCode = "";
        }

        public string DinerAddressId { get; set; }
        public string Intersection { get; set; }
        public Nullable<decimal> Latitude { get; set; }
        public Nullable<decimal> Longitude { get; set; }
        public string Reference { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string InternalNumber { get; set; }
        public string Street { get; set; }
        
        public string Number { get; set; }
        public string Municipality { get; set; }
        public string Identifier { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Iddireccion is not set in the constructor, so it starts as null while every other string
        /// starts empty.
        /// </summary>
        public string Iddireccion { get; set; }
    }
}
