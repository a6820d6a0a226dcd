/*
 * Turns hotel folio movements and restaurant checks into sale order models with a header, payments
 * and lines, and keeps the queue of ids waiting to be sent. Callers list queued ids with
 * GetPendingSaleOrders or a GetAllPending method, load each one with the matching GetSaleOrder
 * method, and then call the matching Update method. That call removes the queue entry and, for
 * folios, also flags the movements as sent. Restaurant checks are looked up first in the
 * tempcheques tables and, when they are not there, in the cheques tables through their queue
 * entry. Every statement runs through the one injected SqlDbContext, with values bound as
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Models.NSHoteles;

namespace AxInterface.Domain.Repositories
{
    /// <summary>
    /// Holds no state but the context, so one instance can serve successive calls; each method
    /// builds its SQL text fresh.
    /// </summary>
    public class SaleRepository : ISaleRepository
    {
        /// <summary>
        /// Every query and update in the class goes through this context; no method here opens or
        /// disposes it.
        /// </summary>
        private readonly SqlDbContext _dbContext;

        public SaleRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Builds the header from the folio's guest and user, then loads the unsent payments and
        /// the unsent charge lines. It throws when the folio id is unknown, but returns null when
        /// the folio exists and has no unsent lines, so callers must handle both outcomes.
        /// </summary>
        public SaleOrderModel GetSaleOrderNSHoteles(int orderId)
        {
            string sql = "SELECT h.idcliente AS Cliente, CONCAT('NSH-', fh.folio) AS NumeroOrden, u.login AS Usuario " + 
                "FROM foliohuespedes AS fh " +
                "INNER JOIN huespedes AS h ON fh.idhuesped=h.idhuesped " +
                "INNER JOIN usuarios AS u ON fh.usuario=u.idusuario " +
                "WHERE fh.idfoliohuespedes=@Folio";

            // If the joins yield several rows, FirstOrDefault keeps the first.
            SaleOrderModel order = _dbContext.GetWithQuery<SaleOrderModel>(sql, Parameter.Set("Folio", orderId)).FirstOrDefault();

            if (order == null)
            {
                throw new ArgumentException("No se encontró una órden de venta con la clave proporcionada.", "orderId");
            }

            // The configured tip service is read first so the line query can leave tip movements
            // out; UpdateSaleOrderNSHoteles excludes the same service when flagging, which keeps
            // the two in step.
            string ctaPropina = _dbContext.GetScalar<string>("SELECT ctapropina FROM configuracion");

            // Payments are movements with tipocuentacontable=2 that are active, unsent and not
            // reservation deposits, largest first; CuentaPorCobrar becomes 1 only for accounts
            // whose tipoforma is 4.
            sql = "SELECT c.idcuentacontable AS ClaveFormaPago, c.descripcion AS FormaPago, m.precio AS Importe, (CASE c.tipoforma WHEN 4 THEN 1 ELSE 0 END) AS CuentaPorCobrar "+
                "FROM movtoshotel AS m " +
                "INNER JOIN cuentascontables AS c ON m.idcuentacontable=c.idcuentacontable " +
                "WHERE m.idfoliohuespedes=@Folio AND m.tipocuentacontable=2 AND m.abonoreservacion=0 AND m.estatus=1 AND m.Enviado=0 ORDER BY m.precio DESC";

            order.Pagos = _dbContext.GetWithQuery<SalePaymentModel>(sql, Parameter.Set("Folio", orderId));

            // Because ax.Tipo=2 sits in the WHERE clause, a movement with no AxClaves row fails
            // the filter and never becomes a line, despite the LEFT JOIN. Lines are sorted by
            // clavemovi, so the last one carries the highest movement key.
            sql = "SELECT m.clavemovi AS Movimiento, ax.AxId AS Articulo, u.descripcion AS Unidad, m.cantidad AS Cantidad, " +
                "m.precio AS PrecioSinImpuesto, ax.GrupoImpuestos, si.idalmacen AS Almacen " +
                "FROM movtoshotel AS m " +
                "INNER JOIN servicios AS s ON m.idservicio=s.idservicio " +
                "LEFT JOIN AxClaves AS ax ON m.idservicio=ax.NsId " +
                "LEFT JOIN unidadesmedida AS u ON s.unidad=u.clave " +
                "LEFT JOIN stockinsumos AS si ON s.clavearticulo=si.idarticulo " +
                "WHERE m.idfoliohuespedes=@Folio AND m.tipocuentacontable=1 AND m.estatus=1 AND m.idservicio!=@CtaPropina AND m.Enviado=0 AND ax.Tipo=2 " +
                "ORDER BY m.clavemovi";

            order.Lineas = _dbContext.GetWithQuery<SaleLineModel>(sql, Parameter.Set("Folio", orderId), Parameter.Set("CtaPropina", ctaPropina));

            // A folio with nothing left to send yields null instead of an exception.
            if(order.Lineas.Count() < 1)
            {
                return null;
            }

            // Appends the last line's movement key to the number; for example, folio 1520 whose
            // highest unsent movement is 37 gives NSH-1520-37.
            order.NumeroOrden += "-" + order.Lineas.LastOrDefault().Movimiento;

            // Busca si todos los productos tienen el mismo almacén, insertarlo en Order para que Spooler interprete el que corresponde desde el SQL local.
            IEnumerable<string> almacenes = order.Lineas.Select(x => x.Almacen).Distinct();
            // For example, lines with warehouses A1 and A1 set Almacen to A1, while A1 and B2
            // leave it unset.
            if (almacenes.Count() == 1)
            {
                order.Almacen = almacenes.First();
            }

            return order;
        }

        /// <summary>
        /// Loads a paid, non-cancelled restaurant check. With folio above zero, orderId is matched
        /// as the check folio and folio as numcheque; with folio zero or less, orderId alone is
        /// used. Either path falls back to the cheques tables, where orderId is matched against
        /// foliotempcheques through a POS queue entry. It is then replaced by the real check folio
        /// for the payment and line queries.
        /// </summary>
        public SaleOrderModel GetSaleOrderSoftRestaurant(int orderId, int folio)
        {
            // These three names start on the temporary tables and are switched together by the
            // fallbacks, so the payment and line queries read from the same table set that
            // produced the header.
            string tblTempCheques = "tempcheques";
            string tblTempPagos = "tempchequespagos";
            string tblTempCheqdet = "tempcheqdet";
            SaleOrderModel order;

            string sql, sqlpayment, sqlline;

            // In both branches, ORDER BY ea.idalmacen DESC with FirstOrDefault picks one row when
            // a station maps to several warehouses: the highest warehouse id first, with a null
            // warehouse last in SQL Server ordering.
            if (folio > 0)
            {
                // Enviar venta desde AXSender (consulta basada en folio y cheque)
                sql = "SELECT c.idcliente AS Cliente, CONCAT('SR-', c.numcheque) AS NumeroOrden, c.usuariopago AS Usuario, ea.idalmacen AS Almacen " +
                    "FROM " + tblTempCheques + " AS c " +
                    "LEFT JOIN estacionesalmacen AS ea ON c.estacion=ea.idestacion " +
                    "WHERE c.folio=@Folio AND c.numcheque=@Cheque AND c.pagado=1 AND c.cancelado=0 " + 
                    "ORDER BY ea.idalmacen DESC";

                // Obtiene información del encabezado de la orden.
                order = _dbContext.GetWithQuery<SaleOrderModel>(sql,
                    Parameter.Set("Folio", orderId),
                    Parameter.Set("Cheque", folio)).FirstOrDefault();

                if (order == null)
                {
                    // Si no encontró datos, es probable que sea una venta nueva basada en registros de turno (consulta alterna).
                    tblTempCheques = "cheques";
                    tblTempPagos = "chequespagos";
                    tblTempCheqdet = "cheqdet";

                    // The CTE keeps one check. Its queue entry must belong to the POS service and
                    // either carry this check's shift or, having no shift, have been logged
                    // between the shift's opening and closing. ORDER BY ap.idturno DESC puts
                    // entries with a shift ahead of those without.
                    sql = ";WITH cte AS (" +
                        "SELECT TOP(1) c.folio AS ID, c.idcliente AS Cliente, CONCAT('SR-', c.numcheque) AS NumeroOrden, c.usuariopago AS Usuario, c.estacion " +
                        "FROM " + tblTempCheques + " AS c " +
                        "INNER JOIN AxPendientes AS ap ON c.foliotempcheques=CAST(ap.NsId AS int) " +
                        "INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                        "INNER JOIN turnos AS t ON c.idturno=t.idturno " +
                        "WHERE c.foliotempcheques=@Folio AND c.numcheque=@Cheque AND c.pagado=1 AND c.cancelado=0 AND al.Servicio=@Servicio AND " +
                        "((ap.idturno IS NULL AND al.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=ap.idturno) " +
                        "ORDER BY ap.idturno DESC) " +
                        "SELECT ID, Cliente, NumeroOrden, Usuario, ea.idalmacen AS Almacen " +
                        "FROM cte " +
                        "LEFT JOIN estacionesalmacen AS ea ON cte.estacion=ea.idestacion " +
                        "ORDER BY ea.idalmacen DESC";

                    order = _dbContext.GetWithQuery<SaleOrderModel>(sql,
                        Parameter.Set("Servicio", (int)IntegrationService.POS),
                        Parameter.Set("Folio", orderId),
                        Parameter.Set("Cheque", folio)).FirstOrDefault();

                    // Only this fallback selects an ID column, so only here can order.ID replace
                    // orderId; on the first path orderId stays the caller's value.
                    if (order == null)
                    {
                        throw new ArgumentException("No se encontró una orden de venta con la clave proporcionada.", "orderId");
                    }

                    // Reemplazar el Folio de la consulta (TempCheques.foliotempcheques) al folio real de la venta (TempCheques.folio).
                    orderId = order.ID;
                }
            }
            else
            {
                // Enviar venta desde Spooler (sólo consulta basada en folio)
                sql = "SELECT c.idcliente AS Cliente, CONCAT('SR-', c.numcheque) AS NumeroOrden, c.usuariopago AS Usuario, ea.idalmacen AS Almacen " +
                    "FROM " + tblTempCheques + " AS c " +
                    "LEFT JOIN estacionesalmacen AS ea ON c.estacion=ea.idestacion " +
                    "WHERE c.folio=@Folio AND c.pagado=1 AND c.cancelado=0 " +
                    "ORDER BY ea.idalmacen DESC";

                // Obtiene información del encabezado de la orden.
                order = _dbContext.GetWithQuery<SaleOrderModel>(sql,
                    Parameter.Set("Folio", orderId)).FirstOrDefault();

                if (order == null)
                {
                    // Si no encontró datos, es probable que sea una venta nueva basada en registros de turno (consulta alterna).
                    tblTempCheques = "cheques";
                    tblTempPagos = "chequespagos";
                    tblTempCheqdet = "cheqdet";

                    // Same shift-matching CTE as in the branch above, without the numcheque
                    // filter.
                    sql = ";WITH cte AS (" +
                        "SELECT TOP(1) c.folio AS ID, c.idcliente AS Cliente, CONCAT('SR-', c.numcheque) AS NumeroOrden, c.usuariopago AS Usuario, c.estacion " +
                        "FROM " + tblTempCheques + " AS c " +
                        "INNER JOIN AxPendientes AS ap ON c.foliotempcheques=CAST(ap.NsId AS int) " +
                        "INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                        "INNER JOIN turnos AS t ON c.idturno=t.idturno " +
                        "WHERE c.foliotempcheques=@Folio AND c.pagado=1 AND c.cancelado=0 AND al.Servicio=@Servicio AND " +
                        "((ap.idturno IS NULL AND al.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=ap.idturno) " +
                        "ORDER BY ap.idturno DESC) " +
                        "SELECT ID, Cliente, NumeroOrden, Usuario, ea.idalmacen AS Almacen " +
                        "FROM cte " +
                        "LEFT JOIN estacionesalmacen AS ea ON cte.estacion=ea.idestacion " +
                        "ORDER BY ea.idalmacen DESC";

                    order = _dbContext.GetWithQuery<SaleOrderModel>(sql,
                        Parameter.Set("Servicio", (int)IntegrationService.POS),
                        Parameter.Set("Folio", orderId)).FirstOrDefault();

                    if (order == null)
                    {
                        throw new ArgumentException("No se encontró una orden de venta con la clave proporcionada.", "orderId");
                    }

                    // Reemplazar el Folio de la consulta (TempCheques.foliotempcheques) al folio real de la venta (TempCheques.folio).
                    orderId = order.ID;
                }
            }

            // Reads from whichever payment table matches the header's source. Tips come back in
            // their own Propina column, and CuentaPorCobrar is 1 only for payment forms with tipo
            // 4 and subtipo 1.
            sqlpayment = "SELECT fp.idformadepago AS ClaveFormaPago, fp.descripcion AS FormaPago, cp.importe AS Importe, cp.propina AS Propina, " +
                "(CASE WHEN fp.tipo=4 AND fp.subtipo=1 THEN 1 ELSE 0 END) AS CuentaPorCobrar " +
                "FROM " + tblTempPagos + " AS cp " +
                "INNER JOIN formasdepago AS fp ON cp.idformadepago=fp.idformadepago " +
                "WHERE cp.folio=@Folio " +
                "ORDER BY cp.importe DESC, cp.propina DESC";

            order.Pagos = _dbContext.GetWithQuery<SalePaymentModel>(sqlpayment, Parameter.Set("Folio", orderId));

            // The net price takes the discount off the tax-free price, combining the line and
            // check discounts as d+v−d·v. For example, precio 116 with taxes 16, 0 and 0 gives a
            // base of 100; discounts of 10 and 5 combine to 0.145, so 14.5 comes off a
            // preciosinimpuestos of 100, leaving 85.5.
            sqlline = "SELECT ax.AxId AS Articulo, ax.GrupoImpuestos, p.idunidad AS Unidad, d.cantidad AS Cantidad, " +
                "d.preciosinimpuestos-(100*d.precio/(100+d.impuesto1+d.impuesto2+d.impuesto3)*(d.descuento/100+v.descuento/100-(d.descuento/100)*(v.descuento/100))) AS PrecioSinImpuesto " +
                "FROM " + tblTempCheqdet + " AS d " +
                "INNER JOIN " + tblTempCheques + " AS v ON d.foliodet=v.folio " +
                "INNER JOIN productosdetalle AS p ON d.idproducto=p.idproducto " +
                "LEFT JOIN AxClaves AS ax ON d.idproducto=ax.NsId " +
                "WHERE d.foliodet=@Folio " +
                "ORDER BY d.movimiento";

            order.Lineas = _dbContext.GetWithQuery<SaleLineModel>(sqlline, Parameter.Set("Folio", orderId));

            // Unlike the hotel path, an empty check raises NotSupportedException instead of
            // returning null.
            if (order.Lineas.Count() < 1)
            {
                // El detalle de la venta no existe, hacer caso omiso para evitar error.
                throw new NotSupportedException("La consulta no devolvió productos de venta.");
            }

            return order;
        }

        /// <summary>
        /// Returns the ids of every POS-service queue entry, with no date or table filter; NsId is
        /// stored as text and cast to int here.
        /// </summary>
        public IEnumerable<IntegerKeyRow> GetPendingSaleOrders()
        {
            string sql = "SELECT CAST(ap.NsId AS int) AS Id FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio";
            return _dbContext.GetWithQuery<IntegerKeyRow>(sql, Parameter.Set("Servicio", (int)IntegrationService.POS));
        }

        /// <summary>
        /// Lists queued folios whose check-in falls in the range, inclusive at both ends as BETWEEN
        /// is, ordered by check-in then id. Queue entries whose id matches no folio are dropped by
        /// the inner join.
        /// </summary>
        public IEnumerable<SalePendingResponse> GetAllPendingNSHoteles(DateTime fechainicio, DateTime fechaFin)
        {
            string sql = ";WITH cte AS (" +
                "SELECT CAST(ap.NsId AS int) AS Id " +
                "FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                "WHERE al.Servicio=@Servicio) " +
                "SELECT cte.Id, fh.folio AS Folio, fh.checkin AS Fecha, h.idcliente AS Cliente " +
                "FROM foliohuespedes AS fh " +
                "INNER JOIN cte ON fh.idfoliohuespedes=cte.Id " +
                "INNER JOIN huespedes AS h ON fh.idhuesped=h.idhuesped " +
                "WHERE fh.checkin BETWEEN @FechaInicial AND @FechaFinal ORDER BY Fecha, Id";

            return _dbContext.GetWithQuery<SalePendingResponse>(sql, 
                Parameter.Set("Servicio", (int)IntegrationService.POS),
                Parameter.Set("FechaInicial", fechainicio), Parameter.Set("FechaFinal", fechaFin));
        }

        /// <summary>
        /// Gathers queued checks from two sources into one list ordered by Id. From cheques the Id
        /// is foliotempcheques, and from tempcheques it is folio. These are the keys
        /// GetSaleOrderSoftRestaurant matches on its fallback and on its first query when called
        /// with folio zero.
        /// </summary>
        public IEnumerable<SalePendingResponse> GetAllPendingSoftRestaurant(DateTime fechainicio, DateTime fechaFin)
        {
            List<SalePendingResponse> List = new List<SalePendingResponse>();

            // A queue entry matches a check when their shifts are equal, or when the entry has no
            // shift and its log date lies inside the check's shift window. With the LEFT JOIN, a
            // check without a turnos row can match only through equal idturno.
            string sql = ";WITH cte AS (" +
                "SELECT CAST(ap.NsId AS int) AS Id, ap.idturno, al.Fecha " +
                "FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                "WHERE al.Servicio=@Servicio) " +
                "SELECT cte.Id, c.numcheque AS Folio, c.cierre AS Fecha, c.idcliente AS Cliente " +
                "FROM cheques AS c " +
                "INNER JOIN cte ON c.foliotempcheques=cte.Id " +
                "LEFT JOIN turnos AS t ON c.idturno=t.idturno " +
                "WHERE c.cierre BETWEEN @FechaInicial AND @FechaFinal AND c.pagado=1 AND c.cancelado=0 AND " +
                "((cte.idturno IS NULL AND cte.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=cte.idturno)";

            IEnumerable<SalePendingResponse> pendingCheques = _dbContext.GetWithQuery<SalePendingResponse>(sql,
                Parameter.Set("Servicio", (int)IntegrationService.POS),
                Parameter.Set("FechaInicial", fechainicio), Parameter.Set("FechaFinal", fechaFin));

            if (pendingCheques.Any())
            {
                List.AddRange(pendingCheques);
            }

            // The same filter applied to the temporary check table, joined on folio instead of
            // foliotempcheques.
            sql = ";WITH cte AS (" +
                "SELECT CAST(ap.NsId AS int) AS Id, ap.idturno, al.Fecha " +
                "FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                "WHERE al.Servicio=@Servicio) " +
                "SELECT cte.Id, c.numcheque AS Folio, c.cierre AS Fecha, c.idcliente AS Cliente " +
                "FROM tempcheques AS c " +
                "INNER JOIN cte ON c.folio=cte.Id " +
                "LEFT JOIN turnos AS t ON c.idturno=t.idturno " +
                "WHERE c.cierre BETWEEN @FechaInicial AND @FechaFinal AND c.pagado=1 AND c.cancelado=0 AND " +
                "((cte.idturno IS NULL AND cte.Fecha BETWEEN t.apertura AND t.cierre) OR c.idturno=cte.idturno)";

            // Almacena órdenes "Tipo de Cuenta" de las aplicaciones del Restaurante (Mesa, Barra, Servicio a Domicilio, etc.)
            IEnumerable<SalePendingResponse> pendingTmpCheques = _dbContext.GetWithQuery<SalePendingResponse>(sql,
                Parameter.Set("Servicio", (int)IntegrationService.POS),
                Parameter.Set("FechaInicial", fechainicio), Parameter.Set("FechaFinal", fechaFin));

            if (pendingTmpCheques.Any())
            {
                List.AddRange(pendingTmpCheques);
            }

            // Ordering is by Id alone; as a LINQ OrderBy it runs when the caller enumerates the
            // result.
            return List.OrderBy(x => x.Id);
        }

        /// <summary>
        /// Flags every active, unsent movement on the folio as sent, payments and charges alike,
        /// except tip movements. It then removes the folio's POS queue entry; a repeated call just
        /// updates and deletes nothing.
        /// </summary>
        public void UpdateSaleOrderNSHoteles(int orderId)
        {
            string ctaPropina = _dbContext.GetScalar<string>("SELECT ctapropina FROM configuracion");

            string sql = "UPDATE movtoshotel SET Enviado=1 WHERE idfoliohuespedes=@Folio AND idservicio!=@CtaPropina AND estatus=1 AND Enviado=0";

            _dbContext.ExcecuteQuery(sql, Parameter.Set("Folio", orderId), Parameter.Set("CtaPropina", ctaPropina));

            // The queue key is text, so orderId is sent in its string form; the join to AxLog
            // limits the delete to POS entries.
            sql = "DELETE FROM ap FROM AxPendientes As ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                "WHERE al.Servicio=@Servicio AND ap.NsId=@Id";

            _dbContext.ExcecuteQuery(sql, Parameter.Set("Servicio", (int)IntegrationService.POS), Parameter.Set("Id", orderId.ToString()));
        }

        /// <summary>
        /// Only removes the queue entry; no check row is flagged, so
        /// InsertSaleOrderPendingSoftRestaurant can queue the same check again.
        /// </summary>
        public void UpdateSaleOrderSoftRestaurant(int orderId)
        {
            string sql = "DELETE FROM ap FROM AxPendientes As ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id " +
                "WHERE al.Servicio=@Servicio AND ap.NsId=@Id";

            _dbContext.ExcecuteQuery(sql, Parameter.Set("Servicio", (int)IntegrationService.POS), Parameter.Set("Id", orderId.ToString()));
        }

        /// <summary>
        /// Queues a check by its numcheque. The newest tempcheques row is tried first; when that
        /// scalar comes back 0, the cheques row's foliotempcheques and shift are used. An existing
        /// queue entry for the same id, and the same shift when one is known, gets its Intento
        /// raised; otherwise a log row and then a queue row are written. Throws
        /// InvalidOperationException when neither table yields an id above zero.
        /// </summary>
        public void InsertSaleOrderPendingSoftRestaurant(int folio)
        {
            int idturno = 0;
            
            // ORDER BY folio DESC picks the latest temporary row when the same check number
            // appears more than once.
            long id = _dbContext.GetScalar<long>("SELECT TOP(1) folio FROM tempcheques WHERE numcheque=@Folio ORDER BY folio DESC;", 
                Parameter.Set("Folio", folio));
            if (id == 0)
            {
                id = _dbContext.GetScalar<long>("SELECT TOP(1) foliotempcheques FROM cheques WHERE numcheque=@Folio ORDER BY folio DESC;",
                    Parameter.Set("Folio", folio));
                idturno = _dbContext.GetScalar<int>("SELECT TOP(1) CAST(idturno AS int) FROM cheques WHERE numcheque=@Folio ORDER BY folio DESC;", Parameter.Set("Folio", folio));
            }
            else
            {
                idturno = _dbContext.GetScalar<int>("SELECT idturno FROM tempcheques WHERE folio=@Id", Parameter.Set("Id", id));
            }
            
            if (id > 0)
            {
                int pid = 0;

                // With a shift, only an entry for that id and shift counts as a duplicate, so the
                // same id in another shift gets its own entry; without a shift, any entry for the
                // id counts.
                if (idturno > 0)
                {
                    // No guarda registros dobles.
                    pid = _dbContext.GetScalar<int>("SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND ap.idturno=@Turno AND al.Servicio=3", 
                        Parameter.Set("Id", id.ToString()), Parameter.Set("Turno", idturno));
                }
                else
                {
                    // No guarda registros dobles.
                    pid = _dbContext.GetScalar<int>("SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND al.Servicio=3", 
                        Parameter.Set("Id", id.ToString()));
                }

                // pid holds the IdLog found above, and 0 means no matching entry exists.
                if (pid > 0)
                {
                    // Actualizar el número de reintentos en el pendiente ya creado.
                    string sql = "UPDATE AxPendientes SET Intento=Intento + 1 WHERE IdLog=@IdLog";
                    _dbContext.ExcecuteQuery(sql, Parameter.Set("IdLog", pid));
                }
                else
                {
                    // Nuevo registro con pendiente.
                    string sql = "INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Detalles) " +
                            "VALUES(GETDATE(), 3, 3, 'Envío pendiente de orden de venta generado desde SQL.', ''); SELECT SCOPE_IDENTITY();";

                    // The log row must exist first because the queue row stores its identity in
                    // IdLog, and every listing query reaches queue rows only through the join on
                    // AxLog; SCOPE_IDENTITY returns the id created in this same batch.
                    pid = _dbContext.GetScalar<int>(sql);

                    // The queue row stores the shift only when one was found, which is what the
                    // shift tests in the listing and fallback queries rely on.
                    if (idturno > 0)
                    {
                        sql = "INSERT INTO AxPendientes(NsId, IdLog, idturno) VALUES(@Id, @IdLog, @Turno)";

                        _dbContext.ExcecuteQuery(sql, Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", pid), Parameter.Set("Turno", idturno));
                    }
                    else
                    {
                        sql = "INSERT INTO AxPendientes(NsId, IdLog) VALUES(@Id, @IdLog)";

                        _dbContext.ExcecuteQuery(sql, Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", pid));
                    }
                }
            }
            else
            {
                throw new InvalidOperationException($"No se pudo encontrar una venta con el folio '{folio}'.");
            }
        }

        /// <summary>
        /// Writes a charge on the folio for the given tax-included amount, using the service key
        /// CRGAX. Its fields come from an open shift at a station named after this machine, an
        /// active room assignment on the folio and a CRGAX tariff for today's season day, so all
        /// three must exist. An existing active CRGAX movement is overwritten; otherwise a new one
        /// is inserted.
        /// </summary>
        public void InsertCustomChargeNSHoteles(int orderId, decimal amount)
        {
            // Obtener usuario y turno actual.
            string sql = "SELECT t.idturno, t.usuario FROM turnos AS t " +
                "INNER JOIN estaciones AS e ON t.idestacion=e.serie WHERE t.cierre=t.apertura " +
                "AND RTRIM(e.estacion)=@NombreEquipo";

            // A shift counts as open while its closing time still equals its opening time; RTRIM
            // lets a padded station name still match the machine name.
            UsuarioTurno turno = _dbContext.GetWithQuery<UsuarioTurno>(sql,
                Parameter.Set("NombreEquipo", Environment.MachineName)).FirstOrDefault();

            // Obtener datos de la habitación (sólo puede ser una) a la que se le inserta la CS.
            sql = "SELECT TOP(1) ha.idhabitacion, fh.idreservacion " +
                "FROM habitacionesasignadas AS ha " +
                "LEFT JOIN foliohuespedes AS fh ON ha.idfoliohuespedes=fh.idfoliohuespedes " +
                "WHERE ha.idfoliohuespedes=@IdOrden AND ha.status=1 ORDER BY ha.checkin";

            // The earliest active assignment by check-in supplies the room and the reservation.
            HabitacionReserva res = _dbContext.GetWithQuery<HabitacionReserva>(sql,
                Parameter.Set("IdOrden", orderId)).FirstOrDefault();

            // One clock read feeds the month, the day and the movement time, so they cannot fall
            // on different sides of midnight.
            var hora = DateTime.Now;

            int mes = hora.Month;
            int dia = hora.Day;
            string HoraActual = hora.ToString("yyyy-MM-ddTHH:mm:ss");
            
            // Obtener datos extra para registrar el Cargo Personalizado.
            sql = "SELECT s.idservicio, cc.idcuentacontable, t.idtemporada, cc.impuesto1, cc.impuesto2, cc.impuesto3 " +
                "FROM servicios AS s INNER JOIN tarifas AS t ON t.idservicio=s.idservicio " +
                "INNER JOIN diastemporada AS dt ON t.idtemporada=dt.idtemporada " +
                "LEFT JOIN cuentascontables AS cc ON t.idcuentacontable=cc.idcuentacontable " +
                "WHERE s.idservicio=@Servicio ANd dt.mes=@Mes AND dt.dia=@Dia";

            // Season rows are matched on today's month and day. The taxes read here then divide
            // the amount: taxes summing to 0.16 turn 116 into 100.0000, rounded to four places.
            TarifaServicio tarifa = _dbContext.GetWithQuery<TarifaServicio>(sql,
                Parameter.Set("Servicio", "CRGAX"), Parameter.Set("Mes", mes), 
                Parameter.Set("Dia", dia.ToString())).FirstOrDefault();

            // Calcular precio sin impuesto.
            decimal newPrice = Math.Round(amount / (decimal)(1 + tarifa.impuesto1 + tarifa.impuesto2 + tarifa.impuesto3), 4);

            // Obtener la clave de movimiento en HS.
            int key = _dbContext.GetScalar<int>("SELECT ISNULL((SELECT TOP(1) clavemovi FROM movtoshotel WHERE idfoliohuespedes=@IdOrden AND "
                + "idservicio=@Servicio AND estatus=1), 0) AS movimiento", 
                Parameter.Set("IdOrden", orderId), Parameter.Set("Servicio", "CRGAX"));

            // key is the clavemovi of an existing active CRGAX movement on the folio, or 0 through
            // ISNULL when there is none. Both statements share this parameter array, and only the
            // UPDATE's WHERE uses IdMovto.
            Parameter[] param = new Parameter[] {
                new Parameter("IdOrden", orderId),
                new Parameter("IdMovto", key),
                new Parameter("IdReserva", res.idreservacion),
                new Parameter("Cuenta", tarifa.idcuentacontable),
                new Parameter("Imp1", tarifa.impuesto1),
                new Parameter("Imp2", tarifa.impuesto2),
                new Parameter("Imp3", tarifa.impuesto3),
                new Parameter("Turno", turno.idturno),
                new Parameter("Servicio", tarifa.idservicio),
                new Parameter("Temporada", tarifa.idtemporada),
                new Parameter("ImpSinImp", newPrice),
                new Parameter("Habitacion", res.idhabitacion),
                new Parameter("HoraActual", HoraActual),
                new Parameter("Usuario", turno.usuario),
                new Parameter("Nota", "Cargo por saldo pendiente")
            };

            // Overwriting keeps one such charge per folio: repeated calls replace its price,
            // shift, user and time instead of adding rows.
            if (key > 0)
            {
                // Sobrescribir el registro del cargo personalizado si ya existe.
                sql = "UPDATE movtoshotel SET idreservacion=@IdReserva, fecha=CONVERT(date, GETDATE()), idcuentacontable=@Cuenta, impuesto1=@Imp1, impuesto2=@Imp2, impuesto3=@Imp3, " +
                    "idturno=@Turno, idservicio=@Servicio, idtemporada=@Temporada, precio=@ImpSinImp, referenciapago='', idhabitacion=@Habitacion, horamovto=@HoraActual, " +
                    "idusuario=@Usuario, observaciones=@Nota, Enviado=1 WHERE idfoliohuespedes=@IdOrden AND clavemovi=@IdMovto";

                _dbContext.ExcecuteQuery(sql, param);
            }
            else
            {
                // Insertar un nuevo cargo personalizado.
                sql = "INSERT INTO movtoshotel (idfoliohuespedes, idreservacion, fecha, idcuentacontable, cantidad, impuesto1, impuesto2, impuesto3, "
                    + "tipocuentacontable, idturno, idservicio, idtemporada, precio, descuento, tipodecambio, referenciapago, abonoreservacion, "
                    + "idhabitacion, estatus, tipo, horamovto, idhostal, idusuario, observaciones, idcategoriausuario, horamotel, Enviado)  VALUES "
                    + "(@IdOrden, @IdReserva, CONVERT(date, GETDATE()), @Cuenta, 1, @Imp1, @Imp2, @Imp3, 1, @Turno, @Servicio, @Temporada, "
                    + "@ImpSinImp,  0, 0.00, '', 0, @Habitacion, 1, 1, @HoraActual, '', @Usuario, @Nota, '', 0.00, 1)";

                // The new row gets tipocuentacontable 1 and estatus 1 like other charge lines,
                // with quantity 1 and no discount. Enviado=1 keeps it out of GetSaleOrderNSHoteles
                // and out of UpdateSaleOrderNSHoteles' flagging.
                _dbContext.ExcecuteQuery(sql, param);
            }
        }
    }
}
