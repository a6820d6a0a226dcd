/*
 * Describes a marketplace application by its ids, keys, name, description, web site, logo and
 * code.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    /// <summary>
    /// Every property maps to a column of the same name.
    /// </summary>
    [Table("MarketplaceApp")]
    public class MarketplaceApp
    {
        [Column("ApplicationId")]
        public Guid? ApplicationId { get; set; }

        /// <summary>
        /// AppKey is text, while ApplicationKey below is a nullable Guid, and the two are separate
        /// columns.
        /// </summary>
        [Column("AppKey")]
        public string AppKey { get; set; }

        [Column("ApplicationKey")]
        public Guid? ApplicationKey { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("Description")]
        public string Description { get; set; }

        [Column("WebSite")]
        public string WebSite { get; set; }

        [Column("Logo")]
        public string Logo { get; set; }

        [Column("Code")]
        public string Code { get; set; }
    }
}
