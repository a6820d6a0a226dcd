/*
 * Writes one sale through a single static method that opens its own context and one database
 * transaction for every step. Entity Framework tracking handles the single rows, and the
 * InsercionMasiva bulk inserts are given the same transaction. Most steps run only while the
 * shared result flag is still true, and a false result from a bulk insert stops the later steps
 * that check it. The counters row in Folios, found by series, is read and written inside that
 * transaction together with the check it numbers. The transaction commits only if result ends
 * true; any exception rolls back, is logged and returns false.
 */
using CadConexion;
using Newtonsoft.Json;
using NLog;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Model;
using ServiceSRAPP.Procesos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ServiceSRAPP.Consultas
{
    public static class ProcessSR
    {
        /// <summary>
        /// Shared by every call; used for the success lines, the missing-series line and the
        /// serialized exception.
        /// </summary>
        static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region METODOS
        /// <summary>
        /// Returns true only when every checked step succeeded and the transaction was committed.
        /// Cliente, tempcheques and every list must be non-null. Colonias, direccionesdomicilio,
        /// tempchequespagos, tempnumerotarjetas and cuentasporcobrars may be null, which skips
        /// their step.
        /// </summary>
        public static Boolean GuardarVentaSR(Colonias Colonias, Model.Clientes Cliente, Direccionesdomicilio direccionesdomicilio, Tempcheques tempcheques, Tempchequespagos tempchequespagos, Tempnumerostarjetas tempnumerotarjetas, List<bitacorasistema> Listbitacorasistemasinsert, List<Tempcheqdet> Listtempcheqdet, List<Tempcheqdet> ListtempcheqdetUpdate, List<TempcheqdetAuthSrx> ListtempcheqdetAuth, List<Productosenproduccion> ListProductosproduccion, List<MesasAsignadas> mesasAsignadas, List<Mesas> mesas, String seriefolio, Entity.Cuentasporcobrar cuentasporcobrars, String estacionsr, Cadena cadenaSoftretaurant)
        {
            // The context is built from the given connection string, so every read and write below
            // goes to that one database.
            var dbInsert = new ContextDB(cadenaSoftretaurant.getConnectionString());
            Boolean result = true;
            long folio = 0;
            List<Tempcheques> tempchequesList = new List<Tempcheques>();
            using (var transaction = dbInsert.Database.BeginTransaction())
            {
                try
                {
                    Folios folio_A = null;
                    // Read once inside the transaction; it decides below whether the mobile
                    // order-taking calls (FinalizaCuentaSRM, InsertaCuentas) run.
                    Boolean UsaComandero = ValidacionesSoftRestaurant.GetInstance(dbInsert, cadenaSoftretaurant, true).UsaComanderoMovil();
                    if (Colonias != null && Colonias.IsNew)
                    {
                        dbInsert.Colonias.Add(Colonias);
                    }

                    // An existing customer whose data changed is looked up by dinerid and its fields
                    // are overwritten on the tracked row; an unchanged one comes without dinerid and
                    // is left as it is. If no row has that dinerid, FirstOrDefault returns null, the
                    // next line throws, and the catch returns false.
                    if (Cliente.IsNew)
                    {
                        dbInsert.Clientes.Add(Cliente);
                    }
                    else if (Cliente.dinerid != null)
                    {
                        var itemCliente = dbInsert.Clientes.Where(x => x.dinerid == Cliente.dinerid).FirstOrDefault();
                        itemCliente.cumpleaños = Cliente.cumpleaños;
                        itemCliente.email = Cliente.email;
                        itemCliente.nombre = Cliente.nombre;
                        itemCliente.telefono1 = Cliente.telefono1;
                        itemCliente.contacto = Cliente.contacto;
                        dbInsert.Entry(itemCliente).CurrentValues.SetValues(itemCliente);
                    }
                    if (direccionesdomicilio != null)
                    {
                        // A new address is added as given. An existing one is matched on
                        // dineraddressid and all its columns are copied from the incoming object.
                        if (direccionesdomicilio.IsNew)
                        {
                            dbInsert.direccionesdomicilios.Add(direccionesdomicilio);
                        }
                        else
                        {
                            if (direccionesdomicilio != null)
                            {
                                var itemdireccion = dbInsert.direccionesdomicilios.Where(x => x.dineraddressid == direccionesdomicilio.dineraddressid).FirstOrDefault();
                                itemdireccion.idcolonia = direccionesdomicilio.idcolonia;
                                itemdireccion.dineraddressid = direccionesdomicilio.dineraddressid;
                                itemdireccion.cruzamiento1 = direccionesdomicilio.cruzamiento1;
                                itemdireccion.referencia = direccionesdomicilio.referencia;
                                itemdireccion.ciudad = direccionesdomicilio.ciudad;
                                itemdireccion.numerointerior = direccionesdomicilio.numerointerior;
                                itemdireccion.calle = direccionesdomicilio.calle;
                                itemdireccion.numeroexterior = direccionesdomicilio.numeroexterior;
                                itemdireccion.delegacion = direccionesdomicilio.delegacion;
                                itemdireccion.iddireccion = direccionesdomicilio.iddireccion;
                                itemdireccion.codigopostal = direccionesdomicilio.codigopostal;
                                dbInsert.Entry(itemdireccion).CurrentValues.SetValues(direccionesdomicilio);
                            }
                        }
                    }

                    // The log entries are bulk-inserted inside the same transaction, so a rollback
                    // later discards them too.
                    if (Listbitacorasistemasinsert.Any() && result)
                    {
                        result = InsercionMasiva.ExecuteBulkInsert<bitacorasistema>(dbInsert, ref Listbitacorasistemasinsert, false, transaction, "");
                    }


                    // Existing check: its row is found by salerestaurantid and overwritten with
                    // the incoming values. The series counter is written back with the same value
                    // it was read with, so no new check number is used.
                    if (!tempcheques.IsNew && result)
                    {
                        folio_A = dbInsert.Folios.Where(x => x.serie == seriefolio).FirstOrDefault();
                        decimal ultimoFolio = folio_A.ultimofolio.Value;
                        Tempcheques item = dbInsert.Tempcheques.Where(x => x.salerestaurantid == tempcheques.salerestaurantid).FirstOrDefault();
                        dbInsert.Entry(item).CurrentValues.SetValues(tempcheques);
                        folio_A.ultimofolio = ultimoFolio;
                        dbInsert.Entry(folio_A).CurrentValues.SetValues(folio_A);
                        dbInsert.SaveChanges();
                        if (result && UsaComandero)
                        {
                            List<String> folios = new List<string>();
                            // Only a paid check is passed to FinalizaCuentaSRM; an unpaid one
                            // sends an empty list. pagado must have a value, or the .Value access
                            // throws and the catch returns false.
                            if (tempcheques.pagado.Value)
                            {
                                folios.Add(tempcheques.folio.ToString());
                            }
                            OperacionesSoftRestaurant.GetInstance(dbInsert, cadenaSoftretaurant, UsaComandero).FinalizaCuentaSRM(folios);
                        }

                    }
                    else
                    {
                        // New check: the series row supplies the order, check and production
                        // counters, and all three are advanced here.
                        folio_A = dbInsert.Folios.Where(x => x.serie == seriefolio).FirstOrDefault();
                        if (folio_A != null)
                        {
                            decimal folioactual = folio_A.ultimofolio.GetValueOrDefault();
                            decimal ordenactual = folio_A.ultimaorden.GetValueOrDefault();
                            decimal folioprod = folio_A.ultimofolioproduccion.GetValueOrDefault();
                            ordenactual += 1;
                            folioprod++;
                            // The check number advances only for a sale with no table, or one
                            // already printed. Example: ultimofolio 120 and ultimaorden 45 give
                            // order 46. A takeaway sale gets numcheque 121, while an unprinted
                            // table sale gets numcheque 0 and the counter stays at 120.
                            if (String.IsNullOrWhiteSpace(tempcheques.mesa) || tempcheques.impreso.Value)
                            {
                                folioactual += 1;
                            }
                            tempcheques.orden = ordenactual;
                            tempcheques.numcheque = (!String.IsNullOrWhiteSpace(tempcheques.mesa) && !tempcheques.impreso.Value) ? 0 : Convert.ToInt64(folioactual);
                            // Detail lines whose production folio and foliodet both equal the
                            // check's folio are given the new production folio. Example: folio 500
                            // on both fields with ultimofolioproduccion 9 becomes 10.
                            Listtempcheqdet.ForEach(temp =>
                            {
                                if (temp.folioproduccion.HasValue && (int)temp.folioproduccion == tempcheques.folio && tempcheques.folio == temp.foliodet)
                                {
                                    temp.folioproduccion = Convert.ToInt16(folioprod);
                                }
                            });
                            dbInsert.Tempcheques.Add(tempcheques);
                            // The query runs against the database before SaveChanges, so it
                            // returns only rows already stored for this salerestaurantid, not the
                            // check just added.
                            tempchequesList = dbInsert.Tempcheques.Where(x => x.salerestaurantid == tempcheques.salerestaurantid).ToList();
                            folio_A.ultimaorden = ordenactual;
                            folio_A.ultimofolio = folioactual;
                            folio_A.ultimofolioproduccion = folioprod;
                            dbInsert.Entry(folio_A).CurrentValues.SetValues(folio_A);
                            // Saves the new check and the three advanced counters together. Later
                            // steps read tempcheques.folio after this save.
                            dbInsert.SaveChanges();

                        }
                        else
                        {
                            logger.Log(NLog.LogLevel.Info, $@"No se encontro folio para la estacion : {estacionsr}");
                            result = false;
                        }


                        if (result && UsaComandero)
                        {

                            List<Tempcheques> xmlList = new List<Tempcheques>();
                            xmlList.Add(tempcheques);
                            // Passes the new check, the rows found earlier and the detail lines to
                            // the mobile order-taking step inside the same transaction; its return
                            // value becomes result.
                            result = OperacionesSoftRestaurant.GetInstance(dbInsert, cadenaSoftretaurant, UsaComandero).InsertaCuentas(xmlList, tempchequesList, Listtempcheqdet, transaction);
                        }


                    }



                    if (Listtempcheqdet.Any() && result)
                    {

                        // Each detail line is tied to the check through foliodet. The local folio
                        // is set here and again before the payment step. Convert.ToInt32 throws
                        // on a folio above the int range, and the catch then returns false.
                        Listtempcheqdet.ForEach(detail =>
                        {
                            if (!String.IsNullOrWhiteSpace(tempcheques.salerestaurantid))
                            {
                                long foliotemchequesinsert = tempcheques.folio;
                                folio = tempcheques.folio;
                                detail.foliodet = Convert.ToInt32(tempcheques.folio);
                                ListProductosproduccion.Where(z => z.folio == foliotemchequesinsert).ToList().ForEach(x => { x.folio = tempcheques.folio; });
                            }
                        });

                        result = InsercionMasiva.ExecuteBulkInsert<Tempcheqdet>(dbInsert, ref Listtempcheqdet, false, transaction, "");

                    }

                    if (ListtempcheqdetAuth.Any() && result)
                    {

                        // The authorization detail rows get the same foliodet as the regular
                        // detail lines. This loop does not set the local folio.
                        ListtempcheqdetAuth.ForEach(detail =>
                        {
                            if (!String.IsNullOrWhiteSpace(tempcheques.salerestaurantid))
                            {
                                long foliotemchequesinsert = tempcheques.folio;
                                detail.foliodet = Convert.ToInt32(tempcheques.folio);
                                ListProductosproduccion.Where(z => z.folio == foliotemchequesinsert).ToList().ForEach(x => { x.folio = tempcheques.folio; });
                            }
                        });

                        result = InsercionMasiva.ExecuteBulkInsert<TempcheqdetAuthSrx>(dbInsert, ref ListtempcheqdetAuth, false, transaction, "");

                    }

                    if (ListtempcheqdetUpdate.Any() && result)
                    {

                        // Duplicate saledetailid values are collapsed before the lookup, so each
                        // stored detail row is loaded once.
                        List<String> lstfoliodet = ListtempcheqdetUpdate.Select(x => x.saledetailid).Distinct().ToList();

                        // Each stored detail row that matches an incoming line is marked as having
                        // its kitchen ticket printed and takes that line's movimiento, using the
                        // first incoming line with that id.
                        dbInsert.Tempcheqdet.Where(c => lstfoliodet.Contains(c.saledetailid)).ToList().ForEach(Tempdet =>
                        {
                            var temp = ListtempcheqdetUpdate.Where(Z => Z.saledetailid == Tempdet.saledetailid).FirstOrDefault();
                            if (temp != null)
                            {
                                Tempdet.comanda_impresa = true;
                                Tempdet.movimiento = temp.movimiento;
                            }
                            else
                            {
                                Tempdet.comanda_impresa = false;
                            }

                        });
                        dbInsert.SaveChanges();

                    }


                    folio = tempcheques.folio;
                    if (tempchequespagos != null && result)
                    {
                        // Only a new payment is written, keyed by the check's folio. The
                        // bulk-insert result is assigned to result.
                        if (tempchequespagos.IsNew)
                        {
                            tempchequespagos.folio = folio;
                            List<Tempchequespagos> tempchequespagosList = new List<Tempchequespagos>();
                            tempchequespagosList.Add(tempchequespagos);
                            result = InsercionMasiva.ExecuteBulkInsert<Tempchequespagos>(dbInsert, ref tempchequespagosList, false, transaction, null);
                        }
                    }

                    if (tempnumerotarjetas != null && result)
                    {
                        // The card number row follows the same rule as the payment: written only
                        // when new, with foliocuenta set from the same folio.
                        if (tempnumerotarjetas.IsNew)
                        {
                            tempnumerotarjetas.foliocuenta = folio;
                            List<Tempnumerostarjetas> tempnumerotarjetasList = new List<Tempnumerostarjetas>();
                            tempnumerotarjetasList.Add(tempnumerotarjetas);
                            result = InsercionMasiva.ExecuteBulkInsert<Tempnumerostarjetas>(dbInsert, ref tempnumerotarjetasList, false, transaction, null);
                        }
                    }

                    // The kitchen production items are bulk-inserted last among the sale rows; a
                    // failure here stops the table and receivable steps.
                    if (ListProductosproduccion.Any() && result)
                    {
                        result = InsercionMasiva.ExecuteBulkInsert<Productosenproduccion>(dbInsert, ref ListProductosproduccion, false, transaction, "");
                    }



                    // Table assignments are written only when the table map is enabled; otherwise
                    // mesasAsignadas and mesas are skipped entirely.
                    if (mesasAsignadas.Any() && result && ValidacionesSoftRestaurant.GetInstance(dbInsert, cadenaSoftretaurant, false).UsaMapaDeMesas())
                    {
                        mesasAsignadas.ForEach(mesa =>
                        {
                            // A negative idmesaasignada marks an assignment not yet stored, so it
                            // is added. Any other id is loaded, its folio, activo and idmesa are
                            // updated, and it is saved at once.
                            if (mesa.idmesaasignada < 0)
                            {
                                dbInsert.mesasasignadas.Add(mesa);
                            }
                            else
                            {
                                var mesareal = dbInsert.mesasasignadas.Where(table => table.idmesaasignada == mesa.idmesaasignada).FirstOrDefault();
                                mesareal.folio = mesa.folio;
                                mesareal.activo = mesa.activo;
                                mesareal.idmesa = mesa.idmesa;
                                dbInsert.Entry(mesareal).CurrentValues.SetValues(mesareal);
                                dbInsert.SaveChanges();
                            }

                        });

                        if (mesas.Any())
                        {
                            // Each table row is loaded by idmesa and all its values are replaced
                            // from the incoming object, then saved one by one.
                            mesas.ForEach(mesa =>
                            {
                                var mesareal = dbInsert.Mesas.Where(table => table.idmesa == mesa.idmesa).FirstOrDefault();
                                var p = dbInsert.Entry(mesareal);
                                p.CurrentValues.SetValues(mesa);
                                dbInsert.SaveChanges();
                            });
                        }
                    }


                    if (result && cuentasporcobrars != null)
                    {
                        // The next receivable number is the highest stored foliocxc plus one, or 1
                        // when there are none. Example: the highest stored is 57, so the new
                        // receivable gets 58.
                        var itemCuentasporcobrar = dbInsert.Cuentasporcobrar.OrderByDescending(x => x.foliocxc).FirstOrDefault();
                        if (itemCuentasporcobrar == null)
                        {
                            itemCuentasporcobrar = new Entity.Cuentasporcobrar();
                            itemCuentasporcobrar.foliocxc = 0;
                        }
                        // The receivable points at the check number, so an unprinted table sale
                        // links to numcheque 0.
                        cuentasporcobrars.foliocuenta = tempcheques.numcheque.ToString();
                        itemCuentasporcobrar.foliocxc++;
                        cuentasporcobrars.foliocxc = itemCuentasporcobrar.foliocxc;
                        dbInsert.Cuentasporcobrar.Add(cuentasporcobrars);
                        dbInsert.SaveChanges();
                    }

                    // The log message depends on IsNew, matching the branch taken for the check
                    // above.
                    if (result)
                    {
                        if (tempcheques.IsNew)
                        {
                            logger.Log(LogLevel.Info, $@"Se descargo y guardo la venta SaleId: {tempcheques.salerestaurantid}" + "hora de descarga: " + DateTime.Now.ToString());
                        }
                        else
                        {
                            logger.Log(LogLevel.Info, $@"Se actualizó la venta SaleId: {tempcheques.salerestaurantid}" + "hora de descarga: " + DateTime.Now.ToString());
                        }


                        // A false result from any checked step reaches the rollback instead, and
                        // the method returns false with no exception raised.
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
                catch (Exception e)
                {
                    // The exception is serialized to JSON with the sale id so the log keeps the
                    // full error. The method returns false rather than rethrowing.
                    transaction.Rollback();
                    transaction.Dispose();
                    dbInsert = null;
                    logger.Error("Error en la inserccion de la venta: " + tempcheques.salerestaurantid + Environment.NewLine + JsonConvert.SerializeObject(e));
                    return false;
                }

                return result;
            }
        }
        #endregion
    }

}
