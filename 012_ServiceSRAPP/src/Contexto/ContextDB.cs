/*
 * Maps the point-of-sale service's entity classes to SQL Server tables through Entity Framework
 * and exposes one queryable set per table. A caller builds the context from a connection string or
 * a configured connection name. On first use, Entity Framework runs OnModelCreating once to build
 * the model. That step fixes the decimal precision of the open-check totals and turns off
 * table-name pluralization before the base configuration applies. The sets mix types from the
 * Entity and Model namespaces, and the private method holds a static reference to the SQL Server
 * provider type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ServiceSRAPP.Contexto
{
    public class ContextDB : DbContext
    {
        /// <summary>
        /// The string goes straight to DbContext, which treats it as either a full connection
        /// string or the name of an entry in the application's connection strings configuration; no
        /// connection opens until the context is first queried or saved.
        /// </summary>
        public ContextDB(String ConexionCadena) : base(ConexionCadena)
        {

        }

        /// <summary>
        /// A set's property name only names the accessor; the table comes from the entity class
        /// name, which the convention removal in OnModelCreating keeps unpluralized, unless the
        /// class carries its own table mapping.
        /// </summary>
        public DbSet<ServiceSRAPP.Entity.Parametros3> parametros3 { get; set; }
        public DbSet<ServiceSRAPP.Entity.PaymentMethodSRAPP> PaymentMethodSRAPP { get; set; }
        public DbSet<ServiceSRAPP.Model.Tipodescuento> Tipodescuento { get; set; }
        public DbSet<ServiceSRAPP.Model.Tempchequespagos> Tempchequespagos { get; set; }
        public DbSet<ServiceSRAPP.Model.Tempnumerostarjetas> Tempnumerostarjetas { get; set; }
        public DbSet<ServiceSRAPP.Model.Folios> Folios { get; set; }
        public DbSet<ServiceSRAPP.Model.Clientes> Clientes { get; set; }
        public DbSet<ServiceSRAPP.Model.Mesas> Mesas { get; set; }
        public DbSet<ServiceSRAPP.Model.Colonias> Colonias { get; set; }
        public DbSet<ServiceSRAPP.Model.Tempcheques> Tempcheques { get; set; }
        public DbSet<ServiceSRAPP.Model.Cheques> Cheques { get; set; }
        public DbSet<ServiceSRAPP.Model.Tempcheqdet> Tempcheqdet { get; set; }
        public DbSet<ServiceSRAPP.Entity.Parametros2> Parametros2 { get; set; }
        public DbSet<ServiceSRAPP.Entity.FormasdePago> formasdepago { get; set; }
        public DbSet<ServiceSRAPP.Model.TempcheqdetAuthSrx> TempcheqdetAuthSrx { get; set; }
        public DbSet<ServiceSRAPP.Model.bitacorasistema> bitacorasistema { get; set; }
        public DbSet<ServiceSRAPP.Model.Direccionesdomicilio> direccionesdomicilios { get; set; }
        public DbSet<ServiceSRAPP.Model.Productosenproduccion> productosenproduccion { get; set; }
        public DbSet<ServiceSRAPP.Model.MesasAsignadas> mesasasignadas { get; set; }
        public DbSet<ServiceSRAPP.Model.Cuentas> Cuentas { get; set; }
        public DbSet<ServiceSRAPP.Entity.Turnos> Turnos { get; set; }
        public DbSet<ServiceSRAPP.Entity.Cuentasporcobrar> Cuentasporcobrar { get; set; }
        public DbSet<ServiceSRAPP.Model.DetallesCuentas> DetallesCuentas { get; set; }
        public DbSet<ServiceSRAPP.Entity.SyncronizationControl> SyncronizationControl { get; set; }
        public DbSet<ServiceSRAPP.Model.workspace_settings> workspace_settings { get; set; }
        public DbSet<ServiceSRAPP.Model.Workspace_Apps> Workspace_Apps { get; set; }
        public DbSet<ServiceSRAPP.Entity.TaldaRiaControl> TaldaRiaControl { get; set; }
        /// <summary>
        /// Configurar precisión de importes decimales
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Precision 10 with scale 4 allows ten digits in total, four of them after the point,
            // so the largest storable amount is 999999.9999; without this the default
            // decimal(18,2) mapping would round a value such as 12.3456 to 12.35 on save.
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.descuentoimporte).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.descuento).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalbebidas).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalotros).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalalimentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentoalimentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentobebidas).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentootros).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalbebidassindescuentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalalimentossindescuentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalotrossindescuentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalimpuestod1).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalimpuestod2).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalimpuestod3).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalarticulos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totalsindescuento).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentoalimentos).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentobebidas).HasPrecision(10, 4);
            modelBuilder.Entity<Model.Tempcheques>().Property(x => x.totaldescuentoycortesia).HasPrecision(10, 4);


            // With the pluralizing convention active, Entity Framework would look for a pluralized
            // form of each class name, for example bitacorasistemas for bitacorasistema, so the
            // existing singular tables would not be found; removing it makes each class name the
            // table name.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            base.OnModelCreating(modelBuilder);
        }


        /// <summary>
        /// Reading SqlProviderServices.Instance gives the build a direct reference to the
        /// EntityFramework.SqlServer assembly, so that assembly is copied next to the application
        /// and the provider can load; the reference has this effect whether or not the method is
        /// ever called.
        /// </summary>
        private void FixEfProviderServicesProblem()
        {
            //The Entity Framework provider type 'System.Data.Entity.SqlServer.SqlProviderServices' 
            //for the 'System.Data.SqlClient' ADO.NET provider could not be loaded. 
            //Make sure the provider assembly is available to the running application. 
            //See http://go.microsoft.com/fwlink/?LinkId=260882 for more information.

            var instance = System.Data.Entity.SqlServer.SqlProviderServices.Instance;
        }
    }
}
