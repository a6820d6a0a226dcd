/*
 * Maps a sync record for one workspace with byte codes for entity and operation type, a synced
 * flag, an attempt count and a creation time; SyncDate is nullable.
 */
using System;

namespace ServiceSRAPP.Entity
{
    public class TaldaRiaControl
    {
        public long id { get; set; }
        public Guid WorkspaceId { get; set; }
        public byte EntityType { get; set; }
        public byte OperationType { get; set; }
        public bool IsSync { get; set; }
        public int Attempts { get; set; }
        public DateTime CreateDate { get; set; }
        public Nullable<DateTime> SyncDate { get; set; }
    }
}
