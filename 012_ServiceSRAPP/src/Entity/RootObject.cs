/*
 * Models the sales API response and the status change request in the ServiceSRAPP.Entity
 * namespace. RootObject wraps a list of Sales with a Message and an untyped PartialView, and each
 * Sales is one order with totals, state, lines, diner and payments. Its SaleDetail, Diner,
 * PaymentMethod and Message are the Entity types, which carry more fields than their
 * ServiceSRAPP.Entidades counterparts. When Newtonsoft builds a Sales through its constructor,
 * keys missing from the JSON keep the constructor defaults, and properties without a default stay
 * null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ServiceSRAPP.Entity
{
    // Objeto de respuesta de todos los Apis.
    public class RootObject
    {
        public List<Sales> Sale { get; set; }
        public Message Message { get; set; }
        public object PartialView { get; set; }
    }

    /// <summary>
    /// Status is an int code and Message is typed object, so any JSON value can be placed there.
    /// </summary>
    public class RequesChange
    {
        public string Saleid { get; set; }
        public int Status { get; set; }
        public object Message { get; set; }
    }


    /// <summary>
    /// Representa una venta.
    /// </summary>
    public class Sales
    {
        /// <summary>
        /// FoodOrder, DeliveryCharge, Disccount and Total are nullable but start at 0, so null
        /// appears only when the JSON sends null explicitly.
        /// </summary>
        public Sales()
        {
            this.SaleRestaurantId = "";
            this.FoodOrder = 0;
            this.Phone = "";
            this.ESaleStatus = 0;
            this.Comments = "";
            this.Folio = 0;
            this.IsPaid = false;
            this.PaymentReference = "";
            this.DeliveryCharge = 0;
            this.Disccount = 0;
            this.Subtotal = 0;
            this.Tax = 0;
            this.Tips = 0;
            this.Total = 0;
            this.IsCanceled = false;
            this.Reason = "";
        }

        public string SaleRestaurantId { get; set; }
        public string CompanyId { get; set; }
        public int? FoodOrder { get; set; }
        public string Phone { get; set; }
        public DateTime? TimeMarkToConfirmed { get; set; }
        public DateTime? TimeMarkToDelivery { get; set; }
        public DateTime? TimeMarkToDeliveryArrive { get; set; }
        public int ESaleStatus { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Date is not nullable and not set by the constructor, so a sale whose JSON lacks it reads
        /// as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Date { get; set; }
        public long? Folio { get; set; }
        public Boolean IsPaid { get; set; }
        public string PaymentReference { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public decimal? Disccount { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Tax { get; set; }
        public decimal Tips { get; set; }
        public decimal? Total { get; set; }
        public bool IsCanceled { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// SaleDetail, Diner and PaymentMethod are not created by the constructor, so they stay
        /// null when the JSON omits them and need a null check before use.
        /// </summary>
        public List<SaleDetail> SaleDetail { get; set; }
        public Diner Diner { get; set; }
        public bool IsToGoOrder { get; set; }
        public decimal CashPaymentWith { get; set; }
        public List<PaymentMethod> PaymentMethod { get; set; }
        public string OrderReference { get; set; }

        public string Application { get; set; }
        public int statusSr { get; set; }
        public string TableCode { get; set; }

        /// <summary>
        /// tableStatus is virtual, so a subclass can override it; it and TableCode have no
        /// counterpart in Objeto.
        /// </summary>
        public virtual int tableStatus { get; set; }
        public string ApplicationKey { get; set; }
    }
}
