/*
 * Describes a table-service sale to send. SaleInfo carries nullable Guid ids, a discount, the full
 * Sales record and a list of SaleInfoDetail lines, each pointing at a SaleInfoDetailProduct with
 * its id, name and compound flag. With Newtonsoft's default settings, missing Guid ids are written
 * as null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Clase de SaleRestaurant lista de servicio de mesa con productos de comandas.
    /// </summary>
    public class SaleInfoDetailProduct
    {
        public Nullable<Guid> ProductId { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsCompound { get; set; }
    }
    /// <summary>
    /// Clase de SaleRestaurant lista de servicio de mesa con productos de comandas.
    /// </summary>
    public class SaleInfo
    {
        public Nullable<Guid> AccountId { get; set; }
        public Nullable<Guid> CompanyId { get; set; }
        public Nullable<Guid> SaleId { get; set; }

        /// <summary>
        /// [JsonIgnore] leaves Folio out of the serialized output, so it stays in memory only.
        /// </summary>
        [JsonIgnore]
        public long Folio { get; set; }
        public decimal Disccount { get; set; }
        /// <summary>
        /// This embeds the full Entity Sales record, whose own SaleDetail list holds a different
        /// type from the SaleInfoDetail list below.
        /// </summary>
        public Sales SaleRestaurant{ get; set; }
        public List<SaleInfoDetail> SaleDetail { get; set; }
    }
    /// <summary>
    /// Clase de SaleRestaurant lista de servicio de mesa con productos de comandas.
    /// </summary>
    public class SaleInfoDetail
    {
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> Subtotal { get; set; }
        public Nullable<decimal> Total { get; set; }
        public bool IsModifier { get; set; }
        public string Comments { get; set; }
        public Nullable<int> PriorityOrder { get; set; }
        public SaleInfoDetailProduct Product { get; set; }
    }
}
