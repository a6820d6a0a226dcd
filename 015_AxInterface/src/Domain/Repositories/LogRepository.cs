/*
 * Writes event and error rows to the AxLog table and keeps AxPendientes entries for errors tied to
 * a service document id. When the same document fails again, it increments a retry counter instead
 * of adding a new log row. Each write runs in a transaction opened from the shared SqlDbContext,
 * trims old rows through Clear and commits last. Update adds the idturno column that SaveError's
 * pending queries use, so it must have run before errors carrying a shift are saved.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxInterface.Domain.Repositories
{
    public class LogRepository : ILogRepository
    {
        /// <summary>
        /// Number of newest AxLog rows always kept; older rows are deleted only when they have no
        /// pending entry.
        /// </summary>
        private const int MaxRowCount = 15000;

        private readonly SqlDbContext _dbContext;

        /// <summary>
        /// Repositorio de registros
        /// </summary>
        /// <param name="dbContext">Contexto de la base de datos SQL Server</param>
        public LogRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Inserts one row and then trims the log within the same transaction; docNumber may be
        /// null.
        /// </summary>
        public void SaveEvent(EServiceType service, string message,
            int affectedRows, string docNumber = null)
        {
            using (var transaction = _dbContext.CreateTransaction())
            {
                const string sql = @"INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Folio) 
                    VALUES(@Fecha, @Evento, @Servicio, @Descripcion, @Folio)";

                // Event type 1 when rows were affected, 2 when affectedRows is zero or negative.
                int eventType = (affectedRows > 0) ? 1 : 2;

                var parameters = new List<Parameter>
                {
                    new Parameter("Fecha", DateTime.Now),
                    new Parameter("Evento", eventType),
                    new Parameter("Servicio", (int)service),
                    new Parameter("Descripcion", message.Truncate(200)),
                    new Parameter("Folio", docNumber),
                };

                _dbContext.ExcecuteQuery(sql, parameters.ToArray());
                // Trimming before Commit keeps the insert and the delete in one unit; if either
                // throws, Commit is not reached.
                Clear();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Error rows use event type 3 and store the formatted exception in Detalles. Without an
        /// id, only a plain log row is written.
        /// </summary>
        public void SaveError(EServiceType service, string message,
            Exception error, object id = null, EApplication? application = null)
        {
            using (var transaction = _dbContext.CreateTransaction())
            {
                var parameters = new List<Parameter>
                {
                    new Parameter("Fecha", DateTime.Now),
                    new Parameter("Evento", 3),
                    new Parameter("Servicio", (int)service),
                    new Parameter("Descripcion", message.Truncate(200)),
                    new Parameter("Detalles",
                        ErrorHelper.FormatException(error).Truncate(3500))
                };

                string sql = "INSERT INTO AxLog(Fecha, TipoEvento, Servicio, Descripcion, Detalles) " +
                    "VALUES(@Fecha, @Evento, @Servicio, @Descripcion, @Detalles);";

                // id identifies the document in the external application and is stored as text in
                // NsId.
                if (id != null)
                {
                    int turno = 0;

                    // Only the two listed applications look up a shift; any other value, including
                    // null, leaves turno at 0.
                    if(application == EApplication.SoftRestaurant)
                    {
                        turno = _dbContext.GetScalar<int>("SELECT idturno FROM tempcheques WHERE folio=@Id",
                            Parameter.Set("Id", id));
                    }
                    else if (application == EApplication.NSHoteles)
                    {
                        turno = _dbContext.GetScalar<int>("SELECT idturno FROM foliohuespedes WHERE idfoliohuespedes=@Id",
                            Parameter.Set("Id", id));
                    }

                    int logid = 0;

                    // With a shift, the pending match also requires the same idturno, so the same
                    // document in a new shift gets its own pending row.
                    if(turno > 0)
                    {
                        logid = _dbContext.GetScalar<int>(@"SELECT ap.IdLog FROM AxPendientes AS ap 
                        INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND ap.idturno=@Turno AND al.Servicio=@Servicio",
                        Parameter.Set("Id", id.ToString()), Parameter.Set("Turno", turno), Parameter.Set("Servicio", (int)service));
                    }
                    else
                    {
                        logid = _dbContext.GetScalar<int>(@"SELECT ap.IdLog FROM AxPendientes AS ap 
                        INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE ap.NsId=@Id AND al.Servicio=@Servicio",
                        Parameter.Set("Id", id.ToString()),  Parameter.Set("Servicio", (int)service));
                    }
                    
                    // An existing pending entry for this document and service only has Intento
                    // incremented. No new AxLog row is written, so this error's message and
                    // details are not stored.
                    if (logid > 0)
                    {
                        // Incrementa el conteo de intentos con errores
                        const string updateSql = "UPDATE AxPendientes SET Intento=Intento + 1 WHERE IdLog=@IdLog";

                        _dbContext.ExcecuteQuery(updateSql,
                            Parameter.Set("IdLog", logid));
                    }
                    else
                    {
                        // Appending SCOPE_IDENTITY returns the Id of the log row just inserted in
                        // the same batch, which links the new pending entry to it.
                        sql += "SELECT SCOPE_IDENTITY();";
                        logid = _dbContext.GetScalar<int>(sql, parameters.ToArray());

                        // A turno of 0 means no shift was found, so idturno is left NULL.
                        if(turno > 0)
                        {
                            const string insertSql = "INSERT INTO AxPendientes(NsId, IdLog, idturno) VALUES(@Id, @IdLog, @Turno)";

                            _dbContext.ExcecuteQuery(insertSql,
                                Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", logid), Parameter.Set("Turno", turno));
                        }
                        else
                        {
                            const string insertSql = "INSERT INTO AxPendientes(NsId, IdLog) VALUES(@Id, @IdLog)";

                            _dbContext.ExcecuteQuery(insertSql,
                                Parameter.Set("Id", id.ToString()), Parameter.Set("IdLog", logid));
                        }
                    }
                }
                else
                {
                    // El log no tiene id del servicio
                    _dbContext.ExcecuteQuery(sql, parameters.ToArray());
                }

                Clear();
                transaction.Commit();
            }
        }

        public void Update(EApplication application)
        {
            // The column is added only when sys.columns lacks it, so running this on every start
            // changes nothing after the first time.
            const string addTurno = @"IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'idturno' AND Object_ID = Object_ID(N'AXPendientes')) BEGIN ALTER TABLE AxPendientes ADD idturno int NULL; END";
            _dbContext.ExcecuteQuery(addTurno);

            if (application == EApplication.NSHoteles)
            {
                // Gives every guest without a fotos row one with an empty foto; guests that
                // already have a row are skipped.
                const string addFoto = "INSERT INTO fotos(idfoto, foto) SELECT idhuesped, '' FROM huespedes AS h WHERE NOT EXISTS (SELECT 1 FROM fotos WHERE idfoto=h.idhuesped);";
                _dbContext.ExcecuteQuery(addFoto);
            }
        }

        /// <summary>
        /// Elimina los registros antiguos
        /// </summary>
        private void Clear()
        {
            // Takes the Id at position MaxRowCount in descending order, which is the newest row
            // outside the kept window. For example, ids 1 to 15500 give 500. With 15000 rows or
            // fewer, no row comes back and nothing is deleted.
            int? minId = _dbContext.GetScalar<int?>(
                "SELECT Id FROM AxLog ORDER BY Id DESC OFFSET (@Count) ROWS FETCH NEXT (1) ROWS ONLY",
                Parameter.Set("Count", MaxRowCount));

            if (minId != null)
            {
                int rows;

                // Deletes in batches of 1000 until a batch removes nothing. Rows still referenced
                // by AxPendientes are excluded, so the loop ends even though those rows remain.
                do
                {
                    // Elimina sólo los registros que no están pendientes
                    rows = _dbContext.ExcecuteQuery(
                        @"DELETE TOP(1000) l FROM AxLog AS l 
                        LEFT JOIN AxPendientes AS p ON l.Id=p.IdLog 
                        WHERE l.Id <= @MinId AND p.IdLog IS NULL",
                        Parameter.Set("MinId", minId.Value));

                } while (rows > 0);
            }
        }
    }
}
