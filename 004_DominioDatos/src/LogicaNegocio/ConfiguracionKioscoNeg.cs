/*
 * Reads and saves the kiosk configuration, which is keyed by company id. Reading filters by
 * IdEmpresa when one is given; otherwise it returns the first stored configuration. Saving a
 * configuration that has no company id replaces it with a default one tied to the first company
 * from EmpresaNeg.Obtener, so every saved row has a company.
 */
using CadConexion;
using Entidades;
using NHibernate;
using System;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;

namespace DominioDatos.LogicaNegocio
{
    public class ConfiguracionKioscoNeg
    {
        /// <summary>
        /// Static initializers run in textual order, so cc must stay above cadenaConexion, which is
        /// derived from it.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();

        public static ConfiguracionKiosco Obtener(ConfiguracionKiosco configuracion) {
            using (ISession s = NHBD.OpenSession())
            {
                IQueryOver<ConfiguracionKiosco, ConfiguracionKiosco> configuraciones = s.QueryOver<ConfiguracionKiosco>();
                
                // The null-conditional lets a null configuracion through as no filter, which
                // yields the first row or null.
                if (!string.IsNullOrEmpty(configuracion?.IdEmpresa)) {
                	configuraciones = configuraciones.Where(x => x.IdEmpresa == configuracion.IdEmpresa);
                }
                return configuraciones.List().FirstOrDefault();
            }
        }
        public static bool Guardar(ConfiguracionKiosco configuracion)
        {
            try {
                
                // Every other field of the passed object is discarded here. The new object carries
                // only the defaults below: for example UsarParaLlevar and UsarPagarEnCaja are
                // true, both colors are #000000 and both keyboard types are 1. The caller's own
                // reference is left unchanged.
                if (string.IsNullOrEmpty(configuracion.IdEmpresa)) {
                    configuracion = new ConfiguracionKiosco {
                        IdEmpresa = EmpresaNeg.Obtener().FirstOrDefault().idempresa,
                        UsarComerAqui = false,
                        UsarParaLlevar = true,
                        UsarNumeroMesa = false,
                        UsarPagarEnCaja = true,
                        UsarNumeroOrden = false,
                        UsarPagarAqui = false,
                        UsarDescripcionDelivery = false,
                        DesglosarProductosTicketPagarCaja = false,
                        SegundosTransicionInicio = 0,
                        SegundosTransicionPromocional = 0,
                        ColorFondo = "#000000",
                        ColorTexto = "#000000",
                        TipoFondoPantalla = 0,
                        ImprimirComandaPagarCaja = false,
                         TipoTecladoNumeroMesa = 1,
                          TipoTecladoNumeroOrden = 1
                    };
                }

                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(configuracion);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar configuración del kiosco : " + ex.Message);
            }
        }
    }
}
