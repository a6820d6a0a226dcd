/*
 * The exchanges with the ordering platform that the download cycle calls: the QR-menu upload that
 * runs before each download (products captured in the restaurant, cancelled lines, paid table
 * accounts), the fetch of pending orders, the cancelled-sales report, the status notifications of
 * the orders handled in the cycle, a plain JSON POST, and the check totals split by product
 * classification. The platform answers every call with a ModelResult. Calls go to HostApiSale
 * plus a path setting, with the account's AuthorizedApp key (Parametros3) in the header.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Enum;
using ServiceSRAPP.Helper;
using ServiceSRAPP.Model;

namespace ServiceSRAPP.Procesos
{
    public partial class PDescarga
    {
        /// <summary>
        /// Uploads the QR-menu data when the restaurant uses the QR menu and uploads its sales:
        /// products captured on open accounts, cancelled lines and paid table accounts. Each upload
        /// that the platform accepts is marked in the database so it is sent once.
        /// </summary>
        private async Task ProcesarEnvioMenuQR()
        {
            validateconexiondb();
            var validaciones = ValidacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false);
            if (!validaciones.UsaMenuQR() || !validaciones.UploadSalesMenuQR())
            {
                return;
            }
            await EnviaCapturaProductos();
            validateconexiondb();

            var cancelaciones = obtenerCancelaciones();
            if (cancelaciones.Any())
            {
                var result = PostToService(ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiMethodCancelDetails"), JsonConvert.SerializeObject(cancelaciones), "");
                if (result.Message != null && result.Message.Status == CodeResponse.Ok)
                {
                    foreach (var cancelado in cancelaciones)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE tempcancela SET procesadosrx = 1 WHERE foliocheque = @p0", cancelado.FolioCheque);
                    }
                }
            }

            var pagadas = emenutempcheqPagados();
            validateconexiondb();
            pagadas.AddRange(emenucheqPagados());
            if (pagadas.Any())
            {
                var result = PostToService(ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiMethodPaidSales") + accountId, JsonConvert.SerializeObject(pagadas), "");
                if (result.Message != null && result.Message.Status == CodeResponse.Ok)
                {
                    pConsultas.setdata(db, cadenaSoftretaurant);
                    foreach (var pagada in pagadas)
                    {
                        pConsultas.ChangeStatusSaleDb(new TempChequesModel { salerestaurantid = pagada.SaleRestaurantId, StatusSR = 1 });
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the account's pending orders. result becomes the platform's answer, whose Object
        /// is the JSON array of Sales.
        /// </summary>
        private void ObtenerPedidosJson(ref ModelResult result)
        {
            string url = ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiGetSales") + accountId;
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            request.Headers.Add("AuthorizedApp", authorizedapp);
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                result = JsonConvert.DeserializeObject<ModelResult>(reader.ReadToEnd());
            }
        }

        /// <summary>Reports the cancelled sales (json: AccountId and salesIds) to the platform.</summary>
        private ModelResult GetCancelSale(string url, string json)
        {
            var result = PostToService(url, json, "");
            if (result.Message == null || result.Message.Status != CodeResponse.Ok)
            {
                logger.Log(LogLevel.Info, "Cancelaciones no recibidas: " + json);
            }
            return result;
        }

        /// <summary>
        /// Posts json to url and returns the platform's answer. apiKey is the AuthorizedApp header;
        /// empty means the account's key.
        /// </summary>
        private ModelResult PostToService(string url, string json, string apiKey)
        {
            var headers = new Dictionary<string, string>();
            headers.Add("AuthorizedApp", string.IsNullOrEmpty(apiKey) ? authorizedapp : apiKey);
            return Task.Run(() => HttpClientHelper.Instance.POST<ModelResult>(json, url, headers)).Result ?? new ModelResult();
        }

        /// <summary>
        /// Sends the new status of the orders handled in the cycle: accepted ones are in process,
        /// cancelled ones cancelled, paid table accounts paid. The status is also written on the
        /// stored check once the platform takes it.
        /// </summary>
        private void EnviarNotificaciones(List<string> aceptados, List<string> cancelados, List<string> mesasPagadas)
        {
            var cambios = new SendChangeStatus { AccountId = accountId, Orders = new List<RestaurantChange>() };
            cambios.Orders.AddRange(aceptados.Distinct().Select(x => new RestaurantChange { SaleId = x, Status = (int)ESaleStatus.InProcess, Date = DateTime.UtcNow }));
            cambios.Orders.AddRange(cancelados.Distinct().Select(x => new RestaurantChange { SaleId = x, Status = (int)ESaleStatus.Canceled, Date = DateTime.UtcNow }));
            cambios.Orders.AddRange(mesasPagadas.Distinct().Select(x => new RestaurantChange { SaleId = x, Status = (int)ESaleStatus.Paid, Date = DateTime.UtcNow }));
            if (!cambios.Orders.Any())
            {
                return;
            }
            try
            {
                var result = PostToService(ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiChangeStatus"), JsonConvert.SerializeObject(cambios), "");
                if (result.Message == null || result.Message.Status != CodeResponse.Ok)
                {
                    logger.Log(LogLevel.Info, "Notificaciones no recibidas: " + JsonConvert.SerializeObject(cambios));
                    return;
                }
                pConsultas.setdata(db, cadenaSoftretaurant);
                foreach (var cambio in cambios.Orders)
                {
                    pConsultas.ChangeStatusSaleDb(new TempChequesModel { salerestaurantid = cambio.SaleId, ESaleStatus = cambio.Status });
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error al enviar notificaciones. Metodo: EnviarNotificaciones()");
            }
        }

        /// <summary>
        /// Splits the lines of a sale by their product's classification (grupos.clasificacion: 1
        /// food, 2 drinks, anything else others). Per group: the amount with tax after the sale's
        /// discount percentage, the same before it, before tax, and the discount; then the three
        /// taxes and the number of articles (modifiers not counted).
        /// </summary>
        private TotalesClasificacion GetTotalesClasificacion(List<SaleDetail> detalle, ContextDB db, decimal descuentoVenta, decimal porcentajeDescuento)
        {
            var totales = new TotalesClasificacion { descuento = descuentoVenta };
            var productos = detalle.Select(x => x.ProductSyncIdSr).Where(x => x != null).Distinct().ToList();
            var clasificaciones = new List<TipoClasificacionPorProducto>();
            if (productos.Any())
            {
                var parametros = productos.Select((p, i) => new SqlParameter("@p" + i, p)).ToArray();
                clasificaciones = db.Database.SqlQuery<TipoClasificacionPorProducto>(
                    "SELECT p.idproducto AS Idproducto, g.clasificacion AS TipoClasificacion FROM productos p INNER JOIN grupos g ON g.idgrupo = p.idgrupo WHERE p.idproducto IN (" + string.Join(",", parametros.Select(x => x.ParameterName)) + ")",
                    parametros).ToList();
            }
            foreach (var linea in detalle)
            {
                decimal subtotal = linea.Subtotal ?? (linea.Price ?? 0) * (linea.Quantity ?? 0);
                decimal descuento = subtotal * porcentajeDescuento / 100;
                decimal neto = subtotal - descuento;
                decimal impuesto1 = neto * linea.TaxValue1 / 100, impuesto2 = neto * linea.TaxValue2 / 100, impuesto3 = neto * linea.TaxValue3 / 100;
                decimal tasa = 1 + (linea.TaxValue1 + linea.TaxValue2 + linea.TaxValue3) / 100;
                totales.totalImpuestos1 += impuesto1;
                totales.totalImpuestos2 += impuesto2;
                totales.totalImpuestos3 += impuesto3;
                if (!linea.IsModifier)
                {
                    totales.totalarticulos += linea.Quantity ?? 0;
                }
                var clasificacion = clasificaciones.FirstOrDefault(x => x.Idproducto == linea.ProductSyncIdSr)?.TipoClasificacion ?? 0;
                if (clasificacion == 1)
                {
                    totales.totalalimentos += neto * tasa;
                    totales.totalalimentosSindescuento += subtotal * tasa;
                    totales.totalalimentosSinImpuestos += neto;
                    totales.totaldescuentoalimentos += descuento * tasa;
                }
                else if (clasificacion == 2)
                {
                    totales.totalbebidas += neto * tasa;
                    totales.totalbebidasSindescuento += subtotal * tasa;
                    totales.totalbebidasSinImpuestos += neto;
                    totales.totaldescuentobebidas += descuento * tasa;
                }
                else
                {
                    totales.totalotros += neto * tasa;
                    totales.totalotrosSindescuento += subtotal * tasa;
                    totales.totalotrosSinImpuestos += neto;
                    totales.totaldescuentootros += descuento * tasa;
                }
            }
            return totales;
        }
    }
}
