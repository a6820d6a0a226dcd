/*
 * Models a device licence with start, end and expiration dates kept as strings and a day count. It
 * also holds the licence code, application and company ids. It links to its owning
 * RegistroDispositivo and to parent and child licences.
 */
namespace Entidades
{
using System;
using System.Collections.Generic;

public class DeviceLicenseStore
{

    public virtual Nullable<System.Guid> LicenseId
    {
        get;
        set;
    }

    public virtual string StartDate
    {
        get;
        set;
    }

    public virtual string EndDate
    {
        get;
        set;
    }

    public virtual Nullable<System.Guid> LicenseCode
    {
        get;
        set;
    }

    public virtual Nullable<System.Guid> Application
    {
        get;
        set;
    }

    public virtual Nullable<System.Guid> CompanyId
    {
        get;
        set;
    }

    public virtual long Days
    {
        get;
        set;
    }

    public virtual RegistroDispositivo RegistroDispositivo
    {
        get;
        set;
    }

    public virtual string ExpirationLicenseDate
    {
        get;
        set;
    }

    /// <summary>
    /// ParentLicense and Licenses let licences form a tree, and nothing here keeps a child's
    /// ParentLicense in step with its parent's Licenses list.
    /// </summary>
    public virtual DeviceLicenseStore ParentLicense
    {
        get;
        set;
    }

    public virtual IList<DeviceLicenseStore> Licenses
    {
        get;
        set;
    }

}

}
