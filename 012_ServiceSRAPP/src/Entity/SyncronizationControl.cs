/*
 * Maps a table keyed by a string id that ties one account id to one company id.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Entity
{
    public class SyncronizationControl
    {
        [Key]
        public string SyncronizationControlId { get; set; }
        public string AccountId { get; set; }
        public string CompanyId { get; set; }
    }
}
