/*
 * Defines the response types that Objeto and RootObject in ServiceSRAPP.Entidades use: a Message
 * for call status, a delivery Address, the Diner who owns it and a sale's PaymentMethod. Message
 * and Address fill their strings with empty values in their constructors, while Diner and
 * PaymentMethod have no constructor, so their unset references stay null. They mirror the
 * ServiceSRAPP.Entity types of the same names but are separate types, so values must be copied
 * between the two models.
 */
using System;

namespace ServiceSRAPP.Entidades
{
    /// <summary>
    /// Objeto que representa una respuesta de un proceso asíncrono.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// ErrorMessage is typed object but starts as an empty string, so it reads as a string
        /// until a JSON value replaces it with another type.
        /// </summary>
        public Message()
        {
            this.Application = "";
            this.ErrorMessage = "";
            this.Status = 0;
            this.Type = "";
        }

        public string Application { get; set; }
        public object ErrorMessage { get; set; }
        public int Status { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Dirección de entrega del usuario
    /// </summary>
    public class Address
    {
        public Address()
        {
            this.DinerAddressId = "";
            this.Intersection = "";
            // Latitude and Longitude start at 0, not null, so an address without coordinates reads
            // as 0,0.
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
        /// <summary>
        /// Unlike ServiceSRAPP.Entity.Address, this class has no Iddireccion.
        /// </summary>
        public string ZipCode { get; set; }
    }

    /// <summary>
    /// Usuario de la cuenta
    /// </summary>
    public class Diner
    {
        public string DinerId { get; set; }
        public Nullable<DateTime> Birthday { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public bool IsEnabled { get; set; }
        public Nullable<bool> IsFemale { get; set; }
        public string LastName { get; set; }
        public string Mobile { get; set; }
        public Address Address { get; set; }
    }

    /// <summary>
    /// Método de pago de la venta
    /// </summary>
    public class PaymentMethod
    {
        /// <summary>
        /// This class lacks the CardNumber and PreviusBalance of ServiceSRAPP.Entity.PaymentMethod,
        /// so those values are dropped when a payment is read into this type.
        /// </summary>
        public int PaymentMethodID { get; set; }
        public string Name { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<decimal> ExchangeRate { get; set; }
        public Nullable<decimal> Change { get; set; }
        public string Reference { get; set; }
        public string PaymentReferenceID { get; set; }
        public string PaymentReference { get; set; }
    }
}
