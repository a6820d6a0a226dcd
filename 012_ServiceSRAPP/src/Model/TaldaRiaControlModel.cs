/*
 * Converts TaldaRiaControl records to and from a model whose members are all nullable, with enum
 * types for the entity and operation kinds.
 */
using ServiceSRAPP.Entity;
using System;

namespace ServiceSRAPP.Model
{
    public class TaldaRiaControlModel
    {

        public TaldaRiaControlModel(){}

        /// <summary>
        /// Casts the entity's id to int and its codes to EEntityType and EOperationType without any
        /// range check, so a code with no named enum member passes through as a bare number.
        /// </summary>
        public TaldaRiaControlModel(TaldaRiaControl entity)
        {
            id = (int)entity.id;
            WorkspaceId = entity.WorkspaceId;
            EntityType = (EEntityType)entity.EntityType;
            OperationType = (EOperationType)entity.OperationType;
            IsSync = entity.IsSync;
            Attempts = entity.Attempts;
            CreateDate = entity.CreateDate;
            SyncDate = entity.SyncDate;
        }

        public int? id { get; set; }
        public Guid? WorkspaceId { get; set; }
        public EEntityType? EntityType { get; set; }
        public EOperationType? OperationType { get; set; }
        public bool? IsSync { get; set; }
        public int? Attempts { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? SyncDate { get; set; }

        public TaldaRiaControl ToEntity()
        {
            // Nulls become defaults here: id and Attempts become 0, the enum codes 0, IsSync false
            // and SyncDate DateTime.MinValue, while a missing CreateDate becomes DateTime.Now. For
            // example, a model with only EntityType set yields a CreateDate of the current time.
            TaldaRiaControl entity = new TaldaRiaControl
            {
                id = id.GetValueOrDefault(),
                WorkspaceId = WorkspaceId.GetValueOrDefault(),
                EntityType = (byte)EntityType.GetValueOrDefault(),
                OperationType = (byte)OperationType.GetValueOrDefault(),
                IsSync = IsSync != null ? IsSync.GetValueOrDefault() : false,
                Attempts = Attempts.GetValueOrDefault(),
                CreateDate = CreateDate != null ? CreateDate.GetValueOrDefault() : DateTime.Now,
                SyncDate = SyncDate.GetValueOrDefault()
            };

            return entity;
        }
    }
}
