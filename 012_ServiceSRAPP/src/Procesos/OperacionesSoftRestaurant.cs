/*
 * Writes delivery tabs into the point-of-sale database through one shared instance that holds an
 * Entity Framework context and a connection-string source. Each method runs SQL from named
 * settings templates filled by String.Format, batching one statement per folio into a single
 * command. InsertaCuentas turns staged tabs and items into Cuentas and DetallesCuentas rows,
 * remapping folios and drawing ticket numbers, and bulk inserts both in the caller's transaction.
 * UsarCuenta locks or unlocks tabs and FinalizaCuentaSRM clears them.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using CadConexion;
using ServiceSRAPP.Consultas;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Model;

namespace ServiceSRAPP.Procesos
{
    public class OperacionesSoftRestaurant
    {
        private static OperacionesSoftRestaurant operaciones;
        private ContextDB _dbEnvioeDelivery;
        private Cadena _cadenaSoftrestaurant;
        private OperacionesSoftRestaurant(ContextDB dbEnvioeDelivery, Cadena cadenaSoftrestaurant)
        {
            _dbEnvioeDelivery = dbEnvioeDelivery;
            _cadenaSoftrestaurant = cadenaSoftrestaurant;
        }

        public static OperacionesSoftRestaurant GetInstance(ContextDB dbEnvioeDelivery, Cadena cadenaSoftrestaurant, bool resetInstance = false)
        {
            // Later calls return the existing instance and ignore their arguments, so new
            // connection details only take effect with resetInstance set to true.
            if (operaciones == null || resetInstance)
            {
                operaciones = new OperacionesSoftRestaurant(dbEnvioeDelivery, cadenaSoftrestaurant);
            }
            return operaciones;
        }
        // bloquear o desbloquear cuentas en SRM
        public void UsarCuenta(List<long> folios, bool bloquear)
        {
            if (folios != null && folios.Any())
            {
                ValidateconexiondbEnvio();
                StringBuilder consulta = new StringBuilder();
                foreach (long folio in folios)
                {
                    // The template gets the lock flag as {0} (1 locks, 0 unlocks) and the numeric
                    // folio as {1}, unescaped. For folios 10 and 11 with bloquear true, two lines
                    // are sent together in one ExecuteSqlCommand.
                    consulta.AppendLine(String.Format(ObtenerClaves.Setting("SQLBloqueaCuenta"), bloquear ? 1 : 0, folio.ToString()));
                }
                _dbEnvioeDelivery.Database.ExecuteSqlCommand(consulta.ToString());
            }
        }

        public int ObtenerSiguienteComandaSRM(String folio)
        {
            ValidateconexiondbEnvio();
            // First throws if the query yields no row, so the template must always return a next
            // ticket number for the folio.
            return _dbEnvioeDelivery.Database.SqlQuery<int>(String.Format(ObtenerClaves.Setting("SQLSRMSiguienteComanda"), EscaparTexto(folio))).First();
        }

        public Boolean InsertaCuentas(List<Tempcheques> chequesInsert, List<Tempcheques> newFolios, List<Tempcheqdet> chequesDetalles, DbContextTransaction transaction)
        {
            Boolean resp = true;
            if (chequesInsert != null && chequesInsert.Any())
            {
                ValidateconexiondbEnvio();
                // Only table-service tabs (tipodeservicio 1) that are not paid become Cuentas;
                // their items are filtered the same way below.
                List<Cuentas> cuentas = chequesInsert
                    .Where(x => x.tipodeservicio == 1 && x.pagado == false)
                    .Select(cheque => new Cuentas()
                    {
                        clavearea = cheque.idarearestaurant,
                        clavemesa = cheque.mesa,
                        clavemesero = cheque.idmesero,
                        enviadosr = true,
                        estacion = cheque.estacion,
                        foliocuenta = cheque.folio,
                        idmesa = cheque.mesa,
                        imprimir = false,
                        numeropersonas = Convert.ToDecimal(cheque.nopersonas),
                        tiposervicio = 1
                    }).ToList();
                cuentas.ForEach(cuenta =>
                {
                    // Each account takes the folio from newFolios with the same salerestaurantid.
                    // Example: staged folio 15 with id "A7" and a newFolios entry "A7" with folio
                    // 102 gives foliocuenta 102. With no match, 0 is stored; a folio above
                    // Int32.MaxValue makes Convert.ToInt32 throw.
                    String idsale = chequesInsert.Where(c => c.folio == cuenta.foliocuenta).Select(c => c.salerestaurantid).FirstOrDefault();
                    if (!String.IsNullOrWhiteSpace(idsale))
                    {
                        long nuevoFolio = newFolios.Where(z => z.salerestaurantid == idsale).Select(z => z.folio).FirstOrDefault();
                        cuenta.foliocuenta = Convert.ToInt32(nuevoFolio);
                    }
                });
                if (cuentas != null && cuentas.Any())
                {
                    // resp gates the item insertion below: if this bulk insert reports false, no
                    // DetallesCuentas are written.
                    resp = InsercionMasiva.ExecuteBulkInsert<Cuentas>(_dbEnvioeDelivery, ref cuentas, false, transaction, "");
                }
            }
            if (chequesDetalles != null && chequesDetalles.Any() && resp)
            {
                ValidateconexiondbEnvio();
                List<DetallesCuentas> detalles = new List<DetallesCuentas>();
                IEnumerable<IGrouping<long, Tempcheqdet>> detallesPorFolio = chequesDetalles.GroupBy(x => x.foliodet);
                // Distinct product keys are escaped and quoted into one list, e.g. 'P1','P2', so
                // descriptions come from a single query.
                String clavesProductos = String.Join(",", chequesDetalles.GroupBy(x => x.idproducto).Select(x => "'" + EscaparTexto(x.Key) + "'"));
                List<Productos> productos = _dbEnvioeDelivery.Database.SqlQuery<Productos>(String.Format(ObtenerClaves.Setting("SQLQueryProductos"), clavesProductos)).ToList();
                int siguienteComanda = 0;
                foreach (IGrouping<long, Tempcheqdet> cheqdet in detallesPorFolio)
                {
                    Tempcheques cheque = chequesInsert.FirstOrDefault(x => x.folio == cheqdet.Key);
                    // An item group whose folio has no staged tab is treated as unpaid table
                    // service and is still inserted.
                    bool insertar = (cheque?.tipodeservicio ?? 1) == 1 && !(cheque?.pagado ?? false);
                    if (insertar)
                    {
                        siguienteComanda = ObtenerSiguienteComandaSRM(cheqdet.Key.ToString());
                        // All items of a folio share the ticket number drawn just above. Every
                        // item must have hora set, since .Value throws on null, and an item with
                        // no matching product gets an empty description.
                        detalles.AddRange(cheqdet.Select(detalle => new DetallesCuentas()
                        {
                            cantidad = detalle.cantidad,
                            clave = detalle.idproducto,
                            clavemesa = detalle.mesa,
                            comanda = detalle.comanda,
                            comentario = detalle.comentario,
                            descripcion = productos.FirstOrDefault(x => x.idproducto == detalle.idproducto)?.descripcion ?? String.Empty,
                            descuento = detalle.descuento,
                            enviadosr = true,
                            estacion = detalle.idestacion,
                            hora = detalle.hora.Value,
                            idcomanda = siguienteComanda,
                            idproductocompuesto = detalle.idproductocompuesto,
                            mitad = detalle.mitad,
                            modificador = detalle.modificador,
                            movimiento = detalle.movimiento,
                            nivel = detalle.nivel,
                            precio = detalle.precio,
                            productocompuestoprincipal = detalle.productocompuestoprincipal,
                            sistema_envio = 4,
                            tiempo = detalle.tiempo,
                            tiposerviciodet = 1L
                        }).ToList());
                    }
                }
                if (detalles != null && detalles.Any())
                {
                    resp = InsercionMasiva.ExecuteBulkInsert<DetallesCuentas>(_dbEnvioeDelivery, ref detalles, false, transaction, "");
                }
            }
            // Returns false when a bulk insert returned false, otherwise true.
            return resp;
        }
        // Limpiar cuentas en SRM
        public void FinalizaCuentaSRM(List<String> folios)
        {
            ValidateconexiondbEnvio();
            if (folios != null && folios.Any())
            {
                StringBuilder consulta = new StringBuilder();
                foreach (String folio in folios)
                {
                    // These folios are strings, so each is quote-escaped before it goes into the
                    // template.
                    consulta.AppendLine(String.Format(ObtenerClaves.Setting("SQLSRMLimpiaCuenta"), EscaparTexto(folio)));
                }
                _dbEnvioeDelivery.Database.ExecuteSqlCommand(consulta.ToString());
            }
        }

        private void ValidateconexiondbEnvio()
        {
            if (_dbEnvioeDelivery == null)
            {
                // The context is created from the connection string the first time a method needs
                // it, so a null context passed to GetInstance is accepted.
                _dbEnvioeDelivery = new ContextDB(_cadenaSoftrestaurant.getConnectionString());
            }
        }

        private static String EscaparTexto(String valor)
        {
            // Doubles single quotes for SQL string literals, e.g. it's becomes it''s; null passes
            // through unchanged.
            return valor == null ? null : valor.Replace("'", "''");
        }

    }
}
