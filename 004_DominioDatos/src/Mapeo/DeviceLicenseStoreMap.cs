/*
 * Maps device licences to DeviceLicenseStore. Each licence links to a device registration through
 * FolioRegistro and, optionally, to a parent licence through ParentId.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class DeviceLicenseStoreMap : ClassMap<DeviceLicenseStore>
    {
        public DeviceLicenseStoreMap()
        {
            this.Table("DeviceLicenseStore");

            Id(x => x.LicenseId).GeneratedBy.Assigned();
            Map(x => x.StartDate);
            Map(x => x.EndDate);
            Map(x => x.LicenseCode);
            Map(x => x.Application);
            Map(x => x.CompanyId);
            Map(x => x.ExpirationLicenseDate);
            Map(x => x.Days);
            this.References(x => x.RegistroDispositivo).Column("FolioRegistro");
            // ParentLicense and Licenses share the ParentId column, so they describe one
            // parent-child link; Cascade.All makes saving or deleting a parent also save or delete
            // its child licences.
            this.References(x => x.ParentLicense).Column("ParentId");
            this.HasMany(x => x.Licenses).Cascade.All().KeyColumn("ParentId");
        }
    }
}
