/*
 * Builds a paid sale order for the ERP and manages the queue of orders waiting to be sent.
 * GetSaleOrderSoftRestaurant reads the order header from tempcheques. If the order is not there,
 * it falls back to cheques, matched through the AxPendientes and AxLog queue. It then loads
 * payments, line items and per-line taxes from the same table family. The queue is made of
 * AxPendientes rows linked by IdLog to AxLog rows, with NsId holding the internal folio and
 * Servicio separating sales from cancellations. InsertSaleOrderPendingSoftRestaurant adds or
 * retries entries, the two Update methods delete them, and the pending lookups read them back, all
 * through one shared SqlDbContext.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Models.SoftRestaurant;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;



namespace AxInterface.Domain.Repositories
{
    public class SaleRepositoryERP : ISaleRepositoryERP
    {
        private readonly SqlDbContext _dbContext;

        public SaleRepositoryERP(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public saleventasPaymentModel GetSaleOrderSoftRestaurant(int orderId,int folio,int idturno)
        {
            // These three table names are spliced into every later query. Switching them to the
            // cheques family below makes payments, items and taxes come from the same tables as
            // the header.
            string Cheques = "tempcheques";
            string Chequespagos = "tempchequespagos";
            string Cheqdet = "tempcheqdet";
            saleventasPaymentModel response = new saleventasPaymentModel();
            PAventasRequestItem order= new PAventasRequestItem();
            if (folio>0)
            {
                // Looks for a paid order still in tempcheques for this shift. ORDER BY plus
                // FirstOrDefault keeps the row with the highest idalmacen when the station join
                // returns several.
                var query = $@" SELECT LTRIM(RTRIM(c.Estacion))AS Estacion,LTRIM(RTRIM( ea.idalmacen)) AS Almacen ,c.cierre AS FechaVenta ,c.numcheque AS NumeroOrden,LTRIM(RTRIM(c.idcliente)) AS IdCliente,LTRIM(RTRIM( c.usuariopago)) AS IdUsuario,c.Total,c.folio AS ID,c.idarearestaurant AS Idarea,area.descripcion as Area FROM {Cheques} AS c LEFT JOIN estaciones AS ea ON c.estacion=ea.idestacion LEFT JOIN areasrestaurant AS area  ON c.idarearestaurant=area.idarearestaurant WHERE c.folio=@Folio AND c.numcheque=@Cheque AND c.idturno=@Idturno AND c.pagado=1 ORDER BY ea.idalmacen DESC";

                response = _dbContext.GetWithQuery<saleventasPaymentModel>(query, Parameter.Set("Folio", orderId), Parameter.Set("Cheque", folio),
                    Parameter.Set("Idturno", idturno)).FirstOrDefault();

                if (response == null)
                {
                    Cheques = "cheques";
                    Chequespagos = "chequespagos";
                    Cheqdet = "cheqdet";
                    // Fallback for orders found in cheques. The row must be paid and queued in
                    // AxPendientes under Servicio 3. It must also be queued for the same shift,
                    // or, when the queue row has no shift, logged between the shift's apertura and
                    // cierre. The CTE keeps one match, and DESC on ap.idturno puts queue rows with
                    // a shift ahead of null ones before the station join adds the warehouse.
                    query = $@";WITH cte AS (SELECT TOP(1) c.folio AS ID, LTRIM(RTRIM(c.estacion))AS Estacion,c.cierre AS FechaVenta ,c.numcheque AS NumeroOrden,LTRIM(RTRIM(c.idcliente)) AS IdCliente, LTRIM(RTRIM( c.usuariopago)) AS IdUsuario, c.Total, c.idarearestaurant AS Idarea,area.descripcion as Area  FROM {Cheques} AS c INNER JOIN AxPendientes AS ap ON c.foliotempcheques=CAST(ap.NsId AS int) INNER JOIN AxLog AS al ON ap.IdLog=al.Id INNER JOIN turnos AS t ON c.idturno=t.idturno LEFT JOIN areasrestaurant AS area  ON c.idarearestaurant=area.idarearestaurant WHERE c.foliotempcheques=@Folio AND c.numcheque=@Cheque AND c.pagado=1  AND al.Servicio=@Servicio AND ((ap.idturno IS NULL AND al.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=ap.idturno) ORDER BY ap.idturno DESC) SELECT LTRIM(RTRIM(estacion)) AS Estacion, LTRIM(RTRIM(idalmacen)) AS Almacen, FechaVenta,NumeroOrden,IdCliente,IdUsuario,Total,ID,Area FROM cte LEFT JOIN estaciones AS ea ON cte.estacion=ea.idestacion ORDER BY ea.idalmacen DESC";

                    response = _dbContext.GetWithQuery<saleventasPaymentModel>(query,
                        Parameter.Set("Servicio", 3), Parameter.Set("Folio", orderId), Parameter.Set("Cheque", folio)).FirstOrDefault();
                    // The same query is read again as PAventasRequestItem only to take its ID,
                    // which is the cheques folio.
                    order = _dbContext.GetWithQuery<PAventasRequestItem>(query,
                        Parameter.Set("Servicio", 3), Parameter.Set("Folio", orderId), Parameter.Set("Cheque", folio)).FirstOrDefault();

                    if (response == null)
                        throw new ArgumentException($"No se encontró una orden de venta con la clave proporcionada.", nameof(orderId));

                    // From here on orderId holds the cheques folio rather than the key the caller
                    // passed, so the detail queries below look up that folio.
                    orderId = order.ID;
                }
            }
            else
            {
                // Without a check number, the header is found by folio, paid flag and shift alone.
                var query = $@" SELECT LTRIM(RTRIM(c.Estacion))AS Estacion, LTRIM(RTRIM(ea.idalmacen)) AS Almacen ,c.cierre AS FechaVenta ,c.numcheque AS NumeroOrden,LTRIM(RTRIM(c.idcliente)) AS IdCliente,LTRIM(RTRIM( c.usuariopago)) AS IdUsuario,c.Total,c.folio AS ID ,c.idarearestaurant AS Idarea,area.descripcion as Area   FROM {Cheques} AS c LEFT JOIN estaciones AS ea ON c.estacion=ea.idestacion LEFT JOIN areasrestaurant AS area  ON c.idarearestaurant=area.idarearestaurant WHERE c.folio=@Folio AND c.pagado=1  AND idturno=@Idturno ORDER BY ea.idalmacen DESC";

                response = _dbContext.GetWithQuery<saleventasPaymentModel>(query, Parameter.Set("Folio", orderId), Parameter.Set("Idturno", idturno)).FirstOrDefault();

                if (response == null)
                {
                    Cheques = "cheques";
                    Chequespagos = "chequespagos";
                    Cheqdet = "cheqdet";
                    // Same fallback as above, without the numcheque filter.
                    query = $@";WITH cte AS (SELECT TOP(1) c.folio AS ID, LTRIM(RTRIM(c.estacion)) AS Estacion,c.cierre AS FechaVenta, LTRIM(RTRIM(c.numcheque)) AS NumeroOrden,LTRIM(RTRIM(c.idcliente)) AS IdCliente, LTRIM(RTRIM( c.usuariopago)) AS IdUsuario ,c.Total, c.idarearestaurant AS Idarea,area.descripcion as Area   FROM {Cheques} AS c INNER JOIN AxPendientes AS ap ON c.foliotempcheques=CAST(ap.NsId AS int) INNER JOIN AxLog AS al ON ap.IdLog=al.Id INNER JOIN turnos AS t ON c.idturno=t.idturno LEFT JOIN areasrestaurant AS area  ON c.idarearestaurant=area.idarearestaurant WHERE c.foliotempcheques=@Folio AND c.pagado=1  AND al.Servicio=@Servicio AND ((ap.idturno IS NULL AND al.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=ap.idturno) ORDER BY ap.idturno DESC) SELECT LTRIM(RTRIM(estacion)) AS Estacion, LTRIM(RTRIM(idalmacen)) AS Almacen, FechaVenta,NumeroOrden,IdCliente,IdUsuario,Total,ID,Area FROM cte LEFT JOIN estaciones AS ea ON cte.estacion=ea.idestacion ORDER BY ea.idalmacen DESC";

                    response = _dbContext.GetWithQuery<saleventasPaymentModel>(query,
                        Parameter.Set("Servicio", 3), Parameter.Set("Folio", orderId)).FirstOrDefault();

                    order = _dbContext.GetWithQuery<PAventasRequestItem>(query,
                     Parameter.Set("Servicio", 3), Parameter.Set("Folio", orderId)).FirstOrDefault();

                    if (response == null)
                        throw new ArgumentException($"No se encontró una orden de venta con la clave proporcionada.", nameof(orderId));

                    orderId = order.ID;
                }
            }

            

            

            // Payments for the resolved folio and the caller's shift, largest amount first, then
            // largest tip. CuentaPorCobrar is 1 only for forms of payment with tipo 4 and subtipo
            // 1.
            var queryp = $@"SELECT fp.idformadepago AS ClaveFormaPago, LTRIM(RTRIM(fp.equivalencia)) AS FormaPago, cp.importe AS Importe, cp.propina AS Propina, (CASE WHEN fp.tipo=4 AND fp.subtipo=1 THEN 1 ELSE 0 END) AS CuentaPorCobrar FROM {Chequespagos} AS cp INNER JOIN formasdepago AS fp ON cp.idformadepago=fp.idformadepago  INNER JOIN {Cheques} AS v On cp.folio=v.folio WHERE cp.folio=@Folio and v.idturno=@Idturno  ORDER BY cp.importe DESC, cp.propina DESC";

           response.Pagos = _dbContext.GetWithQuery<SalePaymentModelERP>(queryp, Parameter.Set("Folio", orderId), Parameter.Set("Idturno", idturno));
    

            // Prices include the three tax rates, so ImporteSinImpuestos strips them out: 2 units
            // at 116 with impuesto1 16 and the others 0 give 100*2*116/116 = 200. Descuento
            // compounds the line and order discounts as a+b-ab, so 10 and 5 give 14.5% of that
            // 200, which is 29.
            var query_con = $@"SELECT LTRIM(RTRIM(d.idproducto)) AS IdProducto,LTRIM(RTRIM(prod.descripcion)) AS Descripcion ,d.Movimiento, d.cantidad AS Cantidad, d.precio AS PrecioUnitario, cast (100 * d.cantidad * d.precio / (100 + d.impuesto1 + d.impuesto2 + d.impuesto3)AS money) as ImporteSinImpuestos, (100 * d.cantidad * d.precio / (100 + d.impuesto1 + d.impuesto2 + d.impuesto3) * (d.descuento/100 + v.descuento/100 - (d.descuento/100) * (v.descuento/100))) as Descuento FROM {Cheqdet} AS d INNER JOIN {Cheques} AS v ON d.foliodet=v.folio INNER JOIN productosdetalle AS p ON d.idproducto=p.idproducto  INNER JOIN productos AS prod ON d.idproducto=prod.idproducto WHERE d.foliodet=@Folio and v.idturno=@Idturno  ORDER BY d.movimiento";

           response.Conceptos = _dbContext.GetWithQuery<saleConceptosModel>(query_con, Parameter.Set("Folio", orderId), Parameter.Set("Idturno", idturno));
            
            // Tax display names come from the first parametros row with colons removed, and they
            // label each line's tax entries below.
            var queryparametros = $@"SELECT TOP(1) RTRIM(REPLACE(nombreimpuesto1, ':', '')) AS Impuesto1, RTRIM(REPLACE(nombreimpuesto2, ':', '')) AS Impuesto2, RTRIM(REPLACE(nombreimpuesto3, ':', '')) AS Impuesto3 FROM parametros";
            var parametros = _dbContext.GetWithQuery<ParametrosImpuesto>(queryparametros).FirstOrDefault();

            // Each tax amount is the pre-tax base, times the share left after both discounts,
            // times its own rate. With the numbers above, Importe1 = 200 * 0.855 * 0.16 = 27.36.
            // Rows carry product and Movimiento so they can be paired with Conceptos.
            var queryimpuesto = $@"SELECT LTRIM(RTRIM(d.IdProducto)) as Idproducto, d.Movimiento, (impuesto1/100) AS Tasa1, (impuesto2/100) AS Tasa2, (impuesto3/100) AS Tasa3, (100 * d.cantidad * d.precio / (100 + d.impuesto1 + d.impuesto2 + d.impuesto3) * (1 - d.descuento/100 - v.descuento/100 + (d.descuento/100) * (v.descuento/100)) * d.impuesto1/100) AS Importe1, (100 * d.cantidad * d.precio / (100 + d.impuesto1 + d.impuesto2 + d.impuesto3) * (1 - d.descuento/100 - v.descuento/100 + (d.descuento/100) * (v.descuento/100)) * d.impuesto2/100) AS Importe2, (100 * d.cantidad * d.precio / (100 + d.impuesto1 + d.impuesto2 + d.impuesto3) * (1 - d.descuento/100 - v.descuento/100 + (d.descuento/100) * (v.descuento/100)) * d.impuesto3/100) AS Importe3 FROM {Cheqdet} AS d INNER JOIN {Cheques} AS v ON d.foliodet=v.folio WHERE v.folio=@Folio and v.idturno=@Idturno";
            var impuestosOrden = _dbContext.GetWithQuery<InfoImpuestos>(queryimpuesto, Parameter.Set("Folio", orderId), Parameter.Set("Idturno", idturno));

            foreach (var concepto in response.Conceptos)
            {
                // A line is matched on both IdProducto and Movimiento, since one product can sit
                // on several lines. Lines without a match keep no tax list.
                var impuestos = impuestosOrden.Where(x => x.IdProducto == concepto.IdProducto && x.Movimiento == concepto.Movimiento).FirstOrDefault();

                if (impuestos != null)
                {
                    var listImpuestos = new List<saleImpuestosPaymentModel>();
                    // The first tax is always listed, even at zero; the second and third only when
                    // their amount is positive.
                    listImpuestos.Add(new saleImpuestosPaymentModel { Impuesto = parametros.Impuesto1, Tasa = impuestos.Tasa1, Importe = impuestos.Importe1, });
                    if (impuestos.Importe2 > 0)
                        listImpuestos.Add(new saleImpuestosPaymentModel { Impuesto = parametros.Impuesto2, Tasa = impuestos.Tasa2, Importe = impuestos.Importe2, });
                    if (impuestos.Importe3 > 0)
                        listImpuestos.Add(new saleImpuestosPaymentModel { Impuesto = parametros.Impuesto3, Tasa = impuestos.Tasa3, Importe = impuestos.Importe3, });
                    if (listImpuestos.Count > 0)
                        concepto.Impuestos = listImpuestos;
                }
            }            

            // This check comes after the tax loop, so an order with no line items throws here
            // instead of returning an empty list.
            if (response.Conceptos.Count() < 1)
                throw new NotSupportedException("La consulta no devolvió productos de venta.");

            
            return response;
        }

        /// <summary>
        /// Returns the keys of every queued entry with Servicio 3, with NsId cast to int; no shift
        /// or date filter applies.
        /// </summary>
        public IEnumerable<IntegerKeyRow> GetPendingSaleOrders()
        {
            const string query = @"SELECT CAST(ap.NsId AS int) AS Id FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio";
            return _dbContext.GetWithQuery<IntegerKeyRow>(query,
                Parameter.Set("Servicio", 3));
        }

        /// <summary>
        /// Collects queued, paid orders from cheques and tempcheques whose cierre falls within the
        /// range, tags each with its queue Servicio, and sorts the combined list by Id.
        /// </summary>
        public IEnumerable<SalePendingResponseerp> GetAllPendingSoftRestaurant(DateTime fechainicio, DateTime fechaFin)
        {
            const string Cheques = "cheques";
            List<SalePendingResponseerp> response = new List<SalePendingResponseerp>();
            // cheques rows match the queue through foliotempcheques, under the same shift rule as
            // GetSaleOrderSoftRestaurant: the same idturno, or a queue row without a shift whose
            // log date falls inside the shift. No Servicio filter applies, so entries for every
            // service are returned.
            var query = $@";WITH cte AS (SELECT CAST(ap.NsId AS int) AS Id, ap.idturno, al.Fecha,al.Servicio FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id ) SELECT cte.Id, c.numcheque AS Folio, c.cierre AS Fecha, c.idcliente AS Cliente,c.idturno,cte.servicio FROM {Cheques} AS c INNER JOIN cte ON c.foliotempcheques=cte.Id LEFT JOIN turnos AS t ON c.idturno=t.idturno WHERE c.cierre BETWEEN @FechaInicial AND @FechaFinal AND c.pagado=1 AND ((cte.idturno IS NULL AND cte.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=cte.idturno)";

            var result = _dbContext.GetWithQuery<SalePendingResponseerp>(query, Parameter.Set("FechaInicial", fechainicio), Parameter.Set("FechaFinal", fechaFin));
            if (result.Any())
                response.AddRange(result);

            // tempcheques rows match the queue on their own folio; otherwise the filters are the
            // same as in the cheques query.
            query = $@";WITH cte AS (SELECT CAST(ap.NsId AS int) AS Id, ap.idturno, al.Fecha,al.servicio FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id ) SELECT cte.Id, c.numcheque AS Folio, c.cierre AS Fecha, c.idcliente AS Cliente  ,c.idturno,cte.servicio FROM tempcheques AS c INNER JOIN cte ON c.folio=cte.Id LEFT JOIN turnos AS t ON c.idturno=t.idturno WHERE c.cierre BETWEEN @FechaInicial AND @FechaFinal AND c.pagado=1  AND ((cte.idturno IS NULL AND cte.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=cte.idturno)";

            var resul = _dbContext.GetWithQuery<SalePendingResponseerp>(query, Parameter.Set("FechaInicial", fechainicio), Parameter.Set("FechaFinal", fechaFin));
            if (resul.Any())
                response.AddRange(resul);

            return response.OrderBy(x => x.Id);
        }

        /// <summary>
        /// Removes this order's Servicio 3 queue row for the given shift. NsId is compared with the
        /// string form of orderId. Queue rows whose idturno is NULL never satisfy the equality and
        /// remain queued.
        /// </summary>
        public void UpdateSaleOrderSoftRestaurant(int orderId, int idturno)
        {
            const string query = @"DELETE FROM ap FROM AxPendientes As ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio AND ap.NsId=@Id and ap.idturno=@idturno";
            _dbContext.ExcecuteQuery(query,
                Parameter.Set("Servicio", 3),
                Parameter.Set("Id", orderId.ToString()), Parameter.Set("idturno", idturno));
        }
        /// <summary>
        /// Same delete for queue rows with Servicio 9.
        /// </summary>
        public void UpdatecancelSaleOrderSoftRestaurant(int orderId, int idturno)
        {
            const string query = "DELETE FROM ap FROM AxPendientes As ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio AND ap.NsId=@Id and ap.idturno=@idturno";
            _dbContext.ExcecuteQuery(query,
                Parameter.Set("Servicio", 9),
                Parameter.Set("Id", orderId.ToString()), Parameter.Set("idturno", idturno));
        }

        /// <summary>
        /// Queues one order under the given service, or raises its retry count if it is already
        /// queued. folio is the check number; the internal key is looked up in tempcheques first,
        /// then in cheques.foliotempcheques. A result of 0 from both lookups is treated as not
        /// found and throws InvalidOperationException.
        /// </summary>
        public void InsertSaleOrderPendingSoftRestaurant(int folio, int Idturno, int service)
        {
            var orderId = _dbContext.GetScalar<long>($"SELECT TOP(1) folio FROM tempcheques WHERE numcheque=@Folio and idturno=@Idturno ORDER BY folio DESC;", Parameter.Set("Folio", folio), Parameter.Set("Idturno", Idturno));
            if (orderId == 0)
                orderId = _dbContext.GetScalar<long>($"SELECT TOP(1) foliotempcheques FROM cheques WHERE numcheque=@Folio and idturno=@Idturno ORDER BY folio DESC;", Parameter.Set("Folio", folio), Parameter.Set("Idturno", Idturno));

            if (orderId > 0)
            {
                // A log row for this key, shift and service with enviado=1 means the order was
                // already sent, and the method does nothing more.
                var result = _dbContext.GetScalar<int>($@"SELECT id FROM Axlog  WHERE foliointerno=@Id AND idturno=@Turno AND Servicio=@servicio and enviado=1",
                     Parameter.Set("Id", orderId.ToString()), Parameter.Set("Turno", Idturno), Parameter.Set("servicio", service));
                if (result <= 0)
                {
                    int logId = 0;
                    // With a shift, the existing queue entry must match it; with Idturno 0 or
                    // less, any queue entry for the key and service counts.
                    if (Idturno > 0)
                    {
                        logId = _dbContext.GetScalar<int>($"SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND ap.idturno=@Turno AND al.Servicio=@servicio", Parameter.Set("Id", orderId.ToString()), Parameter.Set("Turno", Idturno), Parameter.Set("servicio", service));
                    }
                    else
                    {
                        logId = _dbContext.GetScalar<int>($"SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND al.Servicio=@servicio", Parameter.Set("Id", orderId.ToString()), Parameter.Set("servicio", service));
                    }

                    if (logId > 0)
                    {
                        // When the order is already queued, only Intento grows, so repeated calls
                        // for one order add no new log rows.
                        var query = "UPDATE AxPendientes SET Intento=Intento + 1 WHERE IdLog=@IdLog";


                        _dbContext.ExcecuteQuery(query,
                         Parameter.Set("IdLog", logId)
                         );

                    }
                    else
                    {
                        string sfolio = Convert.ToString(folio);
                        string mdescripcion = "";
                        if (service == 3)
                        {
                            mdescripcion = "Envío pendiente de orden de venta generado desde SQL.";
                        }
                        else
                        {
                            mdescripcion = "Envío pendiente de cancelacion de orden de venta generado desde SQL.";
                        }
                        // Creates the log entry (TipoEvento 3, status 3) with the check number in
                        // folio and the internal key in foliointerno, and returns its new identity
                        // via SCOPE_IDENTITY.
                        var query = @"INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Detalles,Idturno,folio,foliointerno,status) VALUES(GETDATE(), 3, @servicio,  @Descripcion,'',@Idturno,@Folio,@FolioInterno,3); SELECT SCOPE_IDENTITY();";

                        logId = _dbContext.GetScalar<int>(query, Parameter.Set("Idturno", Idturno), Parameter.Set("servicio", service),
                            Parameter.Set("Descripcion", mdescripcion), Parameter.Set("Folio", sfolio), Parameter.Set("FolioInterno", orderId));

                        
                        // The queue row is written only when a shift is known, so with Idturno 0
                        // the call leaves an AxLog row but no AxPendientes entry.
                        if (Idturno > 0)
                        {
                            query = "INSERT INTO AxPendientes(NsId, IdLog, idturno) VALUES(@Id, @IdLog, @Idturno)";

                            _dbContext.ExcecuteQuery(query,
                            Parameter.Set("Id", orderId.ToString()),
                            Parameter.Set("IdLog", logId),
                            Parameter.Set("Idturno", Idturno)
                            );
                        }
                        
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("No se pudo encontrar una venta con el folio '{0}'.", folio));
            }
        }
    }
}
