/*
 * Reads pending sale data from the Soft Restaurant database through SQL queries held in
 * configuration, groups the rows by restaurant sale id, and shapes each group into a model for a
 * remote sale API. obtenerNuevosDetalles feeds EnviaCapturaProductos. That method marks the folios
 * as in use, posts each sale, gathers SQL update statements from the successful responses, runs
 * them as one batch and then releases the folios. EnviaNotificacionComedor is called after each
 * successful post. obtenerCancelaciones, emenutempcheqPagados and emenucheqPagados build
 * cancellation and paid-account models in the same grouped way, the last two adding tax-adjusted
 * sale discounts and per-line discounts. All of them share the partial class's db context,
 * accountId, companyId and logger.
 */
using System;
using System.Text;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;
using ServiceSRAPP.Entity;
using System.Threading.Tasks;
using CadConexion;
using ServiceSRAPP.Helper;
using ServiceSRAPP.Model;
using System.Configuration;
using NLog;
using Newtonsoft.Json;
using SRLicense;
using TaldaRia.Cryptography;
using System.Collections.Generic;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Enum;

namespace ServiceSRAPP.Procesos
{
    public partial class PDescarga
    {

        /// <summary>
        /// Returns one parent per distinct salerestaurantid, with one cancelled detail per row of
        /// the SQLQueryTempCancela query. Any error, including a Guid.Parse failure on an id that
        /// is not a GUID, is logged and rethrown, so a caller never receives a partial list.
        /// </summary>
        private List<SaleCancelledParentModel> obtenerCancelaciones() {

            List<SaleCancelledParentModel> cancelados = new List<SaleCancelledParentModel>();

            try
            {
                //Obtenemos los articulos que se han cancelado de los productos capturados (vista creada manualmente en la base de datos de softRestaurant)
                string query = ObtenerClaves.Setting("SQLQueryTempCancela");
                // ToList materialises the rows so the grouping below runs in memory; the
                // null-conditional only covers a null query object.
                var canceladossql = db.Database.SqlQuery<TempCancela>(query)?.ToList();
                if (canceladossql != null) {
                    // GroupBy keeps groups in order of first appearance, so rows for sales A, B, A
                    // give two parents: A with two details, then B with one.
                    var grupopedido = canceladossql.GroupBy(x =>x.salerestaurantid).Select(x => x);
                    foreach(var pedido in grupopedido) {
                        var info = new SaleCancelledParentModel()
                        {
                            AccountId = Guid.Parse(accountId),
                            CancelledDetails = new List<SaleCancelledDetailModel>(),
                            CompanyId = Guid.Parse(companyId),
                            SaleId = Guid.Parse(pedido.Key),
                            FolioCheque = pedido.FirstOrDefault().foliocheque
                        };
                        foreach (var canc in pedido)
                        {
                            info.CancelledDetails.Add(new SaleCancelledDetailModel(){
                                Date = canc.fecha.ToUniversalTime(),
                                Quantity = canc.cantidad,
                                Reason = canc.razon,
                                ReferenceUser = canc.usuario,
                                SaleDetailId = Guid.Parse(canc.saledetailid)
                            });
                        }
                        cancelados.Add(info);
                    }
                }
            }
            catch(Exception exc)
            {
                logger.Error(exc,"Error al consultar detalles cancelados desde Soft Restaurant. Metodo: obtenerCancelaciones()");
                throw;
            }
            return cancelados;
        }
        /// <summary>
        /// Posts a SaleNotification for one sale to HostApiSale + ApiMethodPostNotification +
        /// accountId. Every exception is logged and swallowed, so a failed notification does not
        /// interrupt the caller's loop over sales.
        /// </summary>
        private void EnviaNotificacionComedor(Guid? saleId, int tipoNotificacion, string info) {
            try
            {
                logger.Log(LogLevel.Info, "Enviando notificación a cuenta " + saleId.ToString());
                var URL_NOTIFICACION = ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiMethodPostNotification") + accountId;
                ModelResult result = null;
                    var toSend = JsonConvert.SerializeObject(new SaleNotification(){
                        SaleId = saleId,
                        Date = DateTime.UtcNow,
                        Information = info,
                        NotificationType = tipoNotificacion
                    });
                result = this.PostToService(URL_NOTIFICACION, toSend,"");
                // The payload is logged only when the response carries no Message or a status
                // other than Ok; a null result throws here and ends in the catch below.
                if(result.Message == null || result.Message.Status != CodeResponse.Ok) {
                    logger.Log(LogLevel.Info, "Objeto enviado:" + toSend);
                }
            } catch(Exception exc) {
                logger.Error(exc);
            }
        }

        /// <summary>
        /// Returns the ModelResult of the last POST, or null when there was nothing to send. The
        /// catch releases the folios and rethrows, so an error in any POST or in the batch update
        /// still leaves the accounts unmarked.
        /// </summary>
        private async Task<ModelResult> EnviaCapturaProductos()
        {
            ModelResult result = null;
            // This call sits outside the try, so if it throws, no folios have been marked and none
            // need to be released.
            var listaCaptura = this.obtenerNuevosDetalles();
            try {
                StringBuilder commandUpdate = new StringBuilder();
                if (listaCaptura != null && listaCaptura.Any())
                {
                    // The whole batch of folios is marked with UsarCuenta(true) before the first
                    // request; the matching false call runs after the batch update, or in the
                    // catch.
                    OperacionesSoftRestaurant.GetInstance(this.db, this.cadenaSoftretaurant, false).UsarCuenta(listaCaptura.Select(x => x.Folio).ToList(), true);
                    string URL_CAPTURAR = ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiMethodAddDetails");
                    foreach (var sale in listaCaptura) {
                        logger.Log(LogLevel.Info, "Enviando productos capturados en cuenta " + sale.SaleId.ToString() + "folio: " + sale.Folio.ToString());

                        string jsonResp = JsonConvert.SerializeObject(sale);

                        var headers = new Dictionary<string, string>();
                        // Every request carries the EMenuAppKey setting in the AuthorizedApp
                        // header.
                        headers.Add("AuthorizedApp", ObtenerClaves.Setting("EMenuAppKey"));
                        result = await HttpClientHelper.Instance.POST<ModelResult>(jsonResp, URL_CAPTURAR, headers);


                        // Only an Ok response adds update statements and sends the notification;
                        // any other response just logs the payload sent for that sale and moves on
                        // to the next one.
                        if (result.Message != null && result.Message.Status == CodeResponse.Ok) {
                            if (!string.IsNullOrEmpty(result.Message.ErrorMessage)) {
                                logger.Log(LogLevel.Info, "EnviaCapturaProductos():" + result.Message.ErrorMessage);
                            }
                            if (result.Object != null) {
                                // The response object is read back through its string form as
                                // Entity.Sales, and its SaleDetail entries supply the ids and
                                // priority orders used in the updates.
                                var detallesRespuesta = JsonConvert.DeserializeObject<Entity.Sales>(result.Object.ToString());
                                // Statements are added from the highest PriorityOrder down, so
                                // orders 3, 1, 2 give update lines in the order 3, 2, 1.
                                foreach(var item in detallesRespuesta.SaleDetail.OrderByDescending(x =>x.PriorityOrder)) {
                                    // SQLUpdateTempCheqdet is a format template filled with detail
                                    // id, priority order, folio and comment. Only the comment is
                                    // escaped, by doubling single quotes, so O'Neil becomes
                                    // O''Neil inside a SQL string literal.
                                    commandUpdate.AppendLine(string.Format(ObtenerClaves.Setting("SQLUpdateTempCheqdet"), item.SaleDetailsId.ToString(), item.PriorityOrder.ToString(), sale.Folio.ToString(), (item.Comments ?? string.Empty).ToString().Replace("'", "''")));
                                }
                            }
                            this.EnviaNotificacionComedor(sale.SaleId, 4, "Productos capturados desde Soft Restaurant");
                        } else {
                            logger.Log(LogLevel.Info, "Objeto enviado:" + jsonResp);
                        }
                    }
                    // All statements run in a single command after the loop; if an exception
                    // occurs earlier, the statements gathered so far are discarded.
                    if (commandUpdate.Length>0) {
                        this.db.Database.ExecuteSqlCommand(commandUpdate.ToString());
                    }
                    OperacionesSoftRestaurant.GetInstance(this.db, this.cadenaSoftretaurant, false).UsarCuenta(listaCaptura.Select(x => x.Folio).ToList(), false);
                }
            } catch {
                OperacionesSoftRestaurant.GetInstance(this.db, this.cadenaSoftretaurant, false).UsarCuenta(listaCaptura.Select(x => x.Folio).ToList(), false);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Builds one SaleInfo per salerestaurantid from SQLQueryNuevosDetalles rows. A row is kept
        /// only when its workspaceid is set and not Guid.Empty, and a sale whose rows were all
        /// skipped is left out. On error the context is disposed and set to null before rethrowing,
        /// so db must be recreated before its next use.
        /// </summary>
        private List<SaleInfo> obtenerNuevosDetalles() {
            List<SaleInfo> detallesnuevos = new List<SaleInfo>();
            try
            {//Obtenemos de la vista emenutempcheqdet los detalles capturados;
                string query = ObtenerClaves.Setting("SQLQueryNuevosDetalles");
                var nuevossql = db.Database.SqlQuery<VistaNuevosDetalles>(query)?.ToList();
                if (nuevossql != null) {
                    var grupopedido = nuevossql.GroupBy(x =>x.salerestaurantid).Select(x => x);
                    foreach(var pedido in grupopedido) {
                        var info = new SaleInfo()
                        {
                            AccountId = Guid.Parse(accountId),
                            CompanyId = Guid.Parse(companyId),
                            SaleDetail = new List<SaleInfoDetail>(),
                            SaleId = Guid.Parse(pedido.Key),
                            Folio = pedido.First().folio
                        };
                        foreach (var prod in pedido)
                        {
                            // Rows without a workspace product id are not sent; their idproducto
                            // is logged instead.
                            if (prod.workspaceid.HasValue && prod.workspaceid != Guid.Empty)
                            {
                                info.SaleDetail.Add(new SaleInfoDetail()
                                {
                                    Quantity = prod.cantidad,
                                    Price = prod.precio,
                                    Subtotal = prod.cantidad * prod.precio,
                                    Total = prod.cantidad * prod.precio,
                                    IsModifier = prod.modificador,
                                    Comments = prod.comentario,
                                    PriorityOrder = int.Parse(prod.movimiento.ToString()),
                                    Product = new SaleInfoDetailProduct()
                                    {
                                        IsCompound = !string.IsNullOrWhiteSpace(prod.idproductocompuesto) && !prod.modificador,
                                        Name = prod.nombre,
                                        ProductId = prod.workspaceid
                                    }
                                });
                            }
                            else
                            {
                                logger.Log(LogLevel.Info, "Se solicita realiazar la sicronizacion del siguiente producto codigo: " + prod.idproducto);
                            }
                        }
                        if (info.SaleDetail.Any()) {
                            detallesnuevos.Add(info);
                        }
                    }
                }    
            }
            catch(Exception exc)
            {
                db.Dispose();
                db = null;
                logger.Error(exc, "Error al consultar detalles capturados desde Soft Restaurant. Metodo: obtenerNuevosDetalles()");
                throw;
            }

            return detallesnuevos;
        }

        /// <summary>
        /// Reads paid accounts through QueryEmenuTempCheqPagados, plus the general tax parameters,
        /// and builds Sales models with a sale discount and per-line discounts. Grouping and
        /// product filtering follow obtenerNuevosDetalles, and on error the context is disposed and
        /// nulled before rethrowing.
        /// </summary>
        private List<Sales> emenutempcheqPagados()
        {
            List<Sales> cuentas = new List<Sales>();
            try
            {
                //Leer vista de cuentas pagadas:
                string query = ObtenerClaves.Setting("QueryEmenuTempCheqPagados");
                string queryfortax = ObtenerClaves.Setting("QueryGetGeneralTax");
                var cuentassql = db.Database.SqlQuery<VistaNuevosDetalles>(query)?.ToList();
                // Only the first row of tax parameters is used; when there is none, the discount
                // factor below is 1.
                ParametrosModel impuestos = db.Database.SqlQuery<ParametrosModel>(queryfortax)?.FirstOrDefault();
                if (cuentassql != null)
                {
                    var grupopedido = cuentassql.GroupBy(x =>x.salerestaurantid).Select(x => x);
                    foreach(var pedido in grupopedido)
                    {
                        decimal descuento = 0;
                        // The sale-level discount is read from the first row of each group. A
                        // positive descuento triggers it, but the amount comes from
                        // descuentoimporte, which must then have a value or .Value throws.
                        var descuentocompleto = pedido.First().descuento;
                        if(descuentocompleto > 0)
                        {
                            // The factor is 1 plus the sum of the three tax percentages over 100.
                            // With impuesto1 = 16 and the others 0, the factor is 1.16, so a
                            // descuentoimporte of 50 gives a Disccount of 58.00.
                            decimal Cfinaltax = impuestos == null ? decimal.One : decimal.One + ((impuestos.impuesto1 + impuestos.impuesto2 + impuestos.impuesto3) / 100);
                            descuentocompleto = pedido.First().descuentoimporte;
                            descuento = descuentocompleto.Value * Cfinaltax;
                        }
                           
                        var info = new Sales()
                        {
                            CompanyId = companyId,
                            SaleDetail = new List<SaleDetail>(),
                            SaleRestaurantId = pedido.Key,
                            Disccount = descuento
                        };
                        foreach (var prod in pedido)
                        {
                            if (prod.workspaceid.HasValue && prod.workspaceid != Guid.Empty)
                            {
                                // The line discount is computed on the catalogue price, with null
                                // quantity or price taken as 0. Three units at 20 with
                                // descuentoproducto 10 give a subtotal of 60 and a discount of 6.
                                // Subtotal and Total below use precio instead and stay null when
                                // either operand is null.
                                var subtotalProd = prod.cantidad.GetValueOrDefault() * prod.preciocatalogo.GetValueOrDefault();
                                decimal discountProd = 0;
                                var discount = prod.descuentoproducto;
                                // A null descuentoproducto compares as false, so the line discount
                                // stays 0.
                                if( discount > 0)
                                {
                                    discountProd = subtotalProd * (discount.Value / 100);
                                }
                                info.SaleDetail.Add(
                                    new SaleDetail()
                                    {
                                        SaleDetailsId = Guid.Parse(prod.saledetailid),
                                        Quantity = prod.cantidad,
                                        Price = prod.precio,
                                        Subtotal = prod.cantidad * prod.precio,
                                        Total = prod.cantidad * prod.precio,
                                        IsModifier =prod.modificador,
                                        Comments =prod.comentario,
                                        PriorityOrder = int.Parse(prod.movimiento.ToString()),
                                        Disccount = discountProd
                                    }
                                );
                            }
                            else
                            {
                                logger.Log(LogLevel.Info, "Se solicita realiazar la sicronizacion del siguiente producto codigo: " + prod.idproducto);
                            }
                        }
                        if (info.SaleDetail.Any())
                        {
                            cuentas.Add(info);
                        }
                    }
                }      
            }
            catch(Exception exc)
            {
                db.Dispose();
                db = null;
                logger.Error(exc, "Error al consultar detalles capturados desde Soft Restaurant. Metodo: obtenerNuevosDetalles()");
                throw;
            }

            return cuentas;
        }

        /// <summary>
        /// Works like emenutempcheqPagados but reads QueryEmenuCheqPagados. On error it replaces db
        /// with a fresh ContextDB built from cadenaSoftretaurant before rethrowing, so the class
        /// still holds a usable context afterwards.
        /// </summary>
        private List<Sales> emenucheqPagados()
        {
            List<Sales> cuentas = new List<Sales>();
            try
            {
                //Leer vista de cuentas pagadas:
                string query = ObtenerClaves.Setting("QueryEmenuCheqPagados");
                string queryfortax = ObtenerClaves.Setting("QueryGetGeneralTax");
                var cuentassql = db.Database.SqlQuery<VistaNuevosDetalles>(query)?.ToList();
                ParametrosModel impuestos = db.Database.SqlQuery<ParametrosModel>(queryfortax)?.FirstOrDefault();
                if (cuentassql != null)
                {
                    var grupopedido = cuentassql.GroupBy(x =>x.salerestaurantid).Select(x => x);
                    foreach(var pedido in grupopedido)
                    {
                        decimal descuento = 0;
                        var descuentocompleto = pedido.First().descuento;
                        if(descuentocompleto > 0)
                        {
                            // Uses the same factor as the temporary-account reader: 1 plus the
                            // three tax percentages over 100, or 1 when no tax row was found.
                            decimal Cfinaltax = impuestos == null ? decimal.One : decimal.One + ((impuestos.impuesto1 + impuestos.impuesto2 + impuestos.impuesto3) / 100);
                            descuentocompleto = pedido.First().descuentoimporte;
                            descuento = descuentocompleto.Value * Cfinaltax;
                        }
                        var info = new Sales()
                        {
                            CompanyId = companyId,
                            SaleDetail = new List<SaleDetail>(),
                            SaleRestaurantId = pedido.Key,
                            Disccount = descuento
                        };
                        foreach (var prod in pedido)
                        {
                            if (prod.workspaceid.HasValue && prod.workspaceid != Guid.Empty)
                            {
                                // Uses the same catalogue-price rule as emenutempcheqPagados:
                                // quantity × preciocatalogo, with the percentage discount applied
                                // only when descuentoproducto is positive.
                                var subtotalProd = prod.cantidad.GetValueOrDefault() * prod.preciocatalogo.GetValueOrDefault();
                                decimal discountProd = 0;
                                var discount = prod.descuentoproducto;
                                if( discount > 0)
                                {
                                    discountProd = subtotalProd * (discount.Value / 100);
                                }
                                SaleDetail saledetail =new SaleDetail()
                                {
                                    SaleDetailsId = Guid.Parse(prod.saledetailid),
                                    Quantity = prod.cantidad,
                                    Price = prod.precio,
                                    Subtotal = prod.cantidad * prod.precio,
                                    Total = prod.cantidad * prod.precio,
                                    IsModifier =prod.modificador,
                                    Comments =prod.comentario,
                                    PriorityOrder = int.Parse(prod.movimiento.ToString()),
                                    Disccount = discountProd
                                };
                                info.SaleDetail.Add(saledetail);
                            }
                            else
                            {
                                logger.Log(LogLevel.Info, "Se solicita realiazar la sicronizacion del siguiente producto codigo: " + prod.idproducto);
                            }
                        }
                        if (info.SaleDetail.Any())
                        {
                            cuentas.Add(info);
                        }
                    }
                }      
            }
            catch(Exception exc)
            {
                db = null;
                db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                logger.Error(exc, "Error al consultar detalles capturados desde Soft Restaurant. Metodo: obtenerNuevosDetalles()");
                throw;
            }

            return cuentas;
        }


    }
}
