/*
 * Writes log rows to AxLog and keeps AxPendientes, the list of orders still waiting to be sent,
 * with each call running inside one transaction on the shared context. SaveEvent records
 * successes, while SaveError records failures and pending entries. With an id, SaveError ties the
 * log row to an AxPendientes entry keyed by the id as text, the turn and the service, and on later
 * calls for the same order it only raises the attempt count. Update prepares the column those
 * queries depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxInterface.Core;
using AxInterface.Domain.Contracts;
using AxInterface.Data;
using AxInterface.Utilities;

namespace AxInterface.Domain.Repositories
{
    public class LogRepositoryERP : ILogRepositoryERP
    {
        private const int MaxRowCount = 15000;
        private readonly SqlDbContext _dbContext;

        public LogRepositoryERP(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }
        /// <summary>
        /// TipoEvento is 1 when affectedRows is positive and 2 otherwise. SaleServiceERP always
        /// passes 0, so its events are stored as 2. docNumber fills the Folio column.
        /// </summary>
        public void SaveEvent(EServiceTypeerp service, string message,int affectedRows,int Idturno, bool enviado, int status, int foliointerno, string body, string docNumber = null)
        {

            using (var transaction = _dbContext.CreateTransaction())
            {
                var eventType = affectedRows > 0 ? 1 : 2;

                var param = new List<Parameter>
                {
                    new Parameter("Fecha", DateTime.Now),
                    new Parameter("Evento", eventType),
                    new Parameter("Servicio", (int)service),
                    new Parameter("Descripcion", message.Truncate(200)),
                    new Parameter("Folio", docNumber),
                    new Parameter("Idturno",Idturno),
                    new Parameter("Enviado",enviado),
                    new Parameter("Status",status),
                    new Parameter("Foliointerno",foliointerno),
                     new Parameter("body",body),
                };

                var query = "INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Folio,Idturno,enviado,status,foliointerno,body) VALUES(@Fecha, @Evento, @Servicio, @Descripcion, @Folio,@Idturno,@Enviado,@Status,@foliointerno,@body)";
                _dbContext.ExcecuteQuery(query, param.ToArray());

                transaction.Commit();
            }
        }

        /// <summary>
        /// TipoEvento is always 3 here. Without an id the row is only inserted. With an id, the
        /// pending tracker below decides whether a row is written at all.
        /// </summary>
        public void SaveError(EServiceTypeerp service, string message, Exception error, int Idturno,string folio, int foliointerno, int status, object id = null, EApplication? application = null)
        {
            using (var transaction = _dbContext.CreateTransaction())
            {
                
                var param = new List<Parameter>
                {
                    new Parameter("Fecha", DateTime.Now),
                    new Parameter("Evento", 3),
                    new Parameter("Servicio", (int)service),
                    new Parameter("Descripcion", message.Truncate(200)),
                    new Parameter("Detalles", ErrorHelper.FormatException(error).Truncate(3500)),
                    new Parameter("Idturno",Idturno),
                    new Parameter("Folio",folio),
                    new Parameter("Foliointerno",foliointerno),
                    new Parameter("Status",status)
                };

                var q1 = "INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Detalles,Idturno,folio,foliointerno,status) VALUES" +
                                  "(@Fecha, @Evento, @Servicio, @Descripcion, @Detalles,@Idturno,@Folio,@Foliointerno,@status);";

                if (id != null)
                {
                    var turno = 0;
                    // The turn is read from tempcheques by folio for SoftRestaurant, or from
                    // foliohuespedes for NSHoteles. For any other or missing application, turno
                    // stays 0 and the lookup below ignores the turn.
                    if (application == EApplication.SoftRestaurant)
                        turno = _dbContext.GetScalar<int>("SELECT idturno FROM tempcheques WHERE folio=@Id",
                            Parameter.Set("Id", id));
                    else if (application == EApplication.NSHoteles)
                        turno = _dbContext.GetScalar<int>("SELECT idturno FROM foliohuespedes WHERE idfoliohuespedes=@Id",
                            Parameter.Set("Id", id));

                    var logId = 0;
                    if (turno > 0)
                    {

                        logId = _dbContext.GetScalar<int>(@"SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND ap.idturno=@Turno AND al.Servicio=@Servicio", Parameter.Set("Id", id.ToString()), Parameter.Set("Turno", turno), Parameter.Set("Servicio", (int)service));
                    }
                    else
                    {
                        logId = _dbContext.GetScalar<int>(@"SELECT ap.IdLog FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND al.Servicio=@Servicio", Parameter.Set("Id", id.ToString()), Parameter.Set("Servicio", (int)service));

                    }
                    // An existing pending entry gets its Intento raised. A new AxLog row is added
                    // only for status 4, so a repeated status 3 call changes only the counter.
                    if (logId > 0)
                    {
                        var q4 = "UPDATE AxPendientes SET Intento=Intento + 1 WHERE IdLog=@IdLog";
                        _dbContext.ExcecuteQuery(q4, Parameter.Set("IdLog", logId));

                        if (status == 4) { _dbContext.ExcecuteQuery(q1, param.ToArray()); }


                    }
                    else
                    {
                        // Looks for an earlier log row of this order, turn and service that has
                        // empty Detalles and is joined to a pending entry. When one is found,
                        // nothing at all is written for this call.
                        var v = @" select al.foliointerno from AxLog AS al inner join axpendientes as ap ON ap.IdLog=al.Id  WHERE  al.foliointerno  in(select  ap.NsId from AxPendientes where ap.NsId=@Id and ap.idturno=@Turno)and ap.NsId=@Id  AND al.Servicio=@Servicio and  al.idturno=@turno and NULLIF(al.detalles, '') IS  NULL ";


                        var exist = _dbContext.GetScalar<int>(v, Parameter.Set("Id", id.ToString()), Parameter.Set("Servicio", (int)service), Parameter.Set("IdLog", logId), Parameter.Set("Turno", turno));


                        if (exist <= 0)
                        {
                            // SCOPE_IDENTITY returns the id of the log row just inserted, which
                            // links the new AxPendientes entry to it.
                            q1 = q1 + "SELECT SCOPE_IDENTITY();";
                            logId = _dbContext.GetScalar<int>(q1, param.ToArray());

                            // Both inserts have the same text: the turn comes from the lookup when
                            // it found one and from the caller's Idturno otherwise. Example: a
                            // first status 3 call for order 120 whose tempcheques turn is 7
                            // inserts one AxLog row and AxPendientes(NsId "120", its IdLog, 7). A
                            // later status 4 failure finds that entry, raises Intento and inserts
                            // a second AxLog row.
                            if (turno > 0)
                            {
                                var q2 = "INSERT INTO AxPendientes(NsId, IdLog, idturno) VALUES(@Id, @IdLog, @Turno)";
                                _dbContext.ExcecuteQuery(q2, Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", logId), Parameter.Set("Turno", turno));
                            }
                            else
                            {
                                var q2 = "INSERT INTO AxPendientes(NsId, IdLog,idturno) VALUES(@Id, @IdLog,@Turno)";
                                _dbContext.ExcecuteQuery(q2, Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", logId), Parameter.Set("Turno", Idturno));

                            }
                        }
                    }
                }

                else
                {
                    _dbContext.ExcecuteQuery(q1, param.ToArray());
                }

                transaction.Commit();
            }

        }
        /// <summary>
        /// Adds the nullable idturno column to AxPendientes when it is missing; the SaveError
        /// queries read and write this column. For NSHoteles it also inserts an empty fotos row for
        /// every guest that lacks one.
        /// </summary>
        public void Update(EApplication application)
        {
            _dbContext.ExcecuteQuery("IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'idturno' AND Object_ID = Object_ID(N'AXPendientes')) BEGIN ALTER TABLE AxPendientes ADD idturno int NULL; END");

            if (application == EApplication.NSHoteles)
            {
                _dbContext.ExcecuteQuery("INSERT INTO fotos(idfoto, foto) SELECT idhuesped, '' FROM huespedes AS h WHERE NOT EXISTS (SELECT 1 FROM fotos WHERE idfoto=h.idhuesped);");
            }
        }
        
    }
}
