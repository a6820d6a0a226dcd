/*
 * Maps Parametros3 to a table with one row per company, linking a caller-assigned companyid to an
 * accountid.
 */
using Entidades;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Data;
using FluentNHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class Parametros3Map : ClassMap<Parametros3>
    {
        public Parametros3Map()
        {
            Table("Parametros3");

            Id(x => x.CompanyId).Column("companyid").GeneratedBy.Assigned();
            Map(x => x.AccountId).Column("accountid");
        }
    }
}
