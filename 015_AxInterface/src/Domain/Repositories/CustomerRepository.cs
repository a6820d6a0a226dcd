/*
 * Writes batches of incoming client records into two different databases through a shared
 * SqlDbContext. SaveNSHoteles fills the hotel schema (clientes, huespedes, fotos, AxClaves) and
 * SaveSoftRestaurant fills the restaurant schema (clientes, AxClaves, tipoclientes). Each save
 * opens one transaction for the whole batch and checks whether the account already exists. It then
 * builds one parameter list from the cleaned-up fields and runs either the insert or the update
 * statements. GetSRTipoCliente maps a client type description to a restaurant type id, creating
 * missing types and remembering answers in a per-instance dictionary, so a description repeated in
 * a batch costs one query.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace AxInterface.Domain.Repositories
{
    public class CustomerRepository : ICustomerRepository
    {
        /// <summary>
        /// Id of the general client type. It is returned whenever the incoming type is blank, and
        /// its tipoclientes row is created on demand.
        /// </summary>
        private const string GnalTipoCliente = "01";

        private readonly SqlDbContext _dbContext;
        /// <summary>
        /// Cache for GetSRTipoCliente, keyed by type description (or by GnalTipoCliente for the
        /// general type). It is cleared at the start of each SaveSoftRestaurant batch, so a type
        /// found or created once is not queried again within that batch.
        /// </summary>
        private IDictionary<string, string> _cacheClienteTipos;

        public CustomerRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
            _cacheClienteTipos = new Dictionary<string, string>();
        }


        /// <summary>
        /// Inserts or updates each client in the hotel schema and returns how many clients were
        /// processed, counting updates as well as inserts. All statements run inside one
        /// transaction that is committed only after the last client. Any exception, including the
        /// cuenta checks below, leaves it uncommitted, so disposing it rolls back the whole batch.
        /// </summary>
        public int SaveNSHoteles(IEnumerable<ClientModel> clients)
        {
            int insertedRows = 0;
            using (DbTransaction transaction = _dbContext.CreateTransaction())
            {
                foreach (var client in clients)
                {
                    // cuenta becomes idcliente, idhuesped and idfoto, so it must be 1 to 15
                    // characters long; the first bad record aborts the batch.
                    if (string.IsNullOrEmpty(client.cuenta))
                        throw new ArgumentNullException("cuenta", "El valor no puede ser vacío.");
                    if (client.cuenta.Length > 15)
                        throw new ArgumentOutOfRangeException("cuenta", "La longitud del campo debe ser entre 1 y 15.");

                    // Obtener el id de cliente si ya existe
                    string idCliente = _dbContext.GetScalar<string>(
                        "SELECT idcliente FROM clientes WHERE idcliente=@Cuenta", Parameter.Set("Cuenta", client.cuenta));

                    // Obtener el id de nacionalidad con base en el código del país
                    string idNacionalidad = _dbContext.GetScalar<string>(
                        "SELECT TOP(1) idnacionalidad FROM nacionalidades WHERE idnacionalidad=@IdPais;",
                        Parameter.Set("IdPais", client.pais.ToUpper()));

                    // Información adicional del cliente
                    var clientName = DataModelHelper.GetNombre(client.nombre, client.segundoNombre, client.apellidos);
                    var birth = DataModelHelper.GetFecha(
                        client.diaNacimiento, client.mesNacimiento, client.annoNacimiento);
                    // Email is capped at 80 characters here, against 250 in SaveSoftRestaurant.
                    var clientEmail = DataModelHelper.GetCorreos(client.correoE, 80);


                    // One parameter list serves every statement for this client. Nombres feeds
                    // only huespedes, while RazonSocial and NombreComercial repeat the first name.
                    // A null idNacionalidad, meaning no nationality row whose id equals the
                    // upper-cased country code, is sent as NULL by CreateCommand. nombre,
                    // segundoNombre, ciudad, estado, pais and rfc must be non-null, since ToUpper
                    // is called on them directly.
                    IList<Parameter> parameters = new List<Parameter>();
                    // Any type text other than exactly "Organization" maps to 2, so "organization"
                    // or an empty value both give 2.
                    parameters.Add(new Parameter("Tipo", client.tipoCliente == "Organization" ? 1 : 2));
                    parameters.Add(new Parameter("Nombre", client.nombre.ToUpper().Truncate(50)));
                    parameters.Add(new Parameter("SegundoNombre", client.segundoNombre.ToUpper().Truncate(80)));
                    parameters.Add(new Parameter("ApellidoP", clientName.ApellidoPaterno.ToUpper().Truncate(50)));
                    parameters.Add(new Parameter("ApellidoM", clientName.ApellidoMaterno.ToUpper().Truncate(50)));
                    parameters.Add(new Parameter("Nombres", clientName.NombreCompleto.ToUpper().Truncate(60)));
                    parameters.Add(new Parameter("CodigoPostal", client.codigoPostal));
                    // Street and number are joined with a space and then trimmed, so a missing
                    // number leaves just the street: "Reforma" and "" give "Reforma".
                    parameters.Add(new Parameter("Direccion", $"{ client.calle } { client.numeroCalle }".Trim().Truncate(200)));
                    parameters.Add(new Parameter("Ciudad", client.ciudad.ToUpper().Truncate(30)));
                    // Delegacion reuses the city text, truncated to 100 characters rather than 30.
                    parameters.Add(new Parameter("Delegacion", client.ciudad.ToUpper().Truncate(100)));
                    parameters.Add(new Parameter("Estado", client.estado.ToUpper()));
                    parameters.Add(new Parameter("Pais", client.pais.ToUpper()));
                    parameters.Add(new Parameter("Rfc", client.rfc.ToUpper()));
                    parameters.Add(new Parameter("RazonSocial", client.nombre.ToUpper()));
                    parameters.Add(new Parameter("NombreComercial", client.nombre.ToUpper()));
                    parameters.Add(new Parameter("Correo", clientEmail));
                    parameters.Add(new Parameter("Telefono", client.telefono.Truncate(30)));
                    parameters.Add(new Parameter("IdNacion", idNacionalidad));
                    parameters.Add(new Parameter("FechaNacimiento", birth));
                    // Falls back to an empty string whenever Truncate yields null, so this
                    // parameter never sends NULL.
                    parameters.Add(new Parameter("Tratamiento", client.tratamiento.Truncate(30) ?? string.Empty));

                    // Actualizar o insertar
                    if (string.IsNullOrEmpty(idCliente))
                    {
                        // Generar los parámetros para insertar el cliente
                        parameters.Add(new Parameter("IdCliente", client.cuenta));

                        // Insertar cliente
                        var sql = @"INSERT INTO clientes(idcliente, tipocliente, nombre, segundonombre, apellidopaterno, apellidomaterno, codigopostal, callecruzamientos, colonia, delegacionomunicipio, estado, pais, femextipocliente, registrofiscal, razonsocial, nombrecomercial, email, telefono, fax, curp, foto, giro) VALUES (@IdCliente, @Tipo, @Nombre, @SegundoNombre, @ApellidoP, @ApellidoM, @CodigoPostal, @Direccion, '', @Delegacion, @Estado, @Pais, 3, @Rfc, @RazonSocial, @NombreComercial, @Correo, @Telefono, '', '', '', '')";
                        // The insert stores 3 in femextipocliente and blanks colonia, fax, curp,
                        // foto and giro; foto is filled in later by the image step.
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());

                        // Insertar clave de cliente
                        sql = "INSERT INTO AxClaves(AxId, NsId, Tipo) VALUES(@Cuenta, @IdCliente, 1)";
                        // AxClaves links the outside account to the local id with type 1; both ids
                        // are the same cuenta here.
                        _dbContext.ExcecuteQuery(sql, Parameter.Set("Cuenta", client.cuenta), Parameter.Set("IdCliente", client.cuenta));

                        // Insertar el huésped
                        sql = @"INSERT INTO huespedes(idhuesped, apellidopaterno, apellidomaterno, nombres, direccion, ciudad, estado, idnacionalidad, fechadenacimiento, sexo, email, telefono, fax, idcliente, numerodoctoidentidad, tratamientopersonal) VALUES (@IdCliente, @ApellidoP, @ApellidoM, @Nombres, @Direccion, @Ciudad, @Estado, @IdNacion, @FechaNacimiento, 'M', @Correo, @Telefono, '', @IdCliente, '', @Tratamiento)";
                        // The guest row reuses cuenta as both idhuesped and idcliente and always
                        // stores sexo as 'M'.
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());

                        // Imagen
                        if (!string.IsNullOrEmpty(client.foto))
                        {
                            // The photo is reduced and encoded once, then written both to
                            // clientes.foto and to a new fotos row keyed by cuenta.
                            var image = ImageHelper.FoxEncodedImage(ImageHelper.ReduceImage(client.foto));
                            sql = "UPDATE clientes SET foto=@Foto WHERE idcliente=@IdCliente";
                            _dbContext.ExcecuteQuery(sql, Parameter.Set("Foto", image), Parameter.Set("IdCliente", client.cuenta));
                            sql = "INSERT INTO fotos(idfoto, foto) VALUES(@IdHuesped, @Foto)";
                            _dbContext.ExcecuteQuery(sql, Parameter.Set("IdHuesped", client.cuenta), Parameter.Set("Foto", image));
                        }
                        else
                        {
                            // Registrar la foto vacía
                            var sql2 = "INSERT INTO fotos(idfoto, foto) VALUES(@IdHuesped, '')";
                            // Without a photo, a fotos row is still created with an empty value,
                            // so every inserted guest gets a fotos row.
                            _dbContext.ExcecuteQuery(sql2, Parameter.Set("IdHuesped", client.cuenta));
                        }
                    }
                    else
                    {
                        // Generar los parámetros para actualizar el cliente
                        parameters.Add(new Parameter("IdCliente", idCliente));

                        // Actualizar cliente
                        var sql = @"UPDATE clientes SET tipocliente=@Tipo, nombre=@Nombre, segundonombre=@SegundoNombre, apellidopaterno=@ApellidoP, apellidomaterno=@ApellidoM, codigopostal=@CodigoPostal, callecruzamientos=@Direccion, delegacionomunicipio=@Delegacion, estado=@Estado, pais=@Pais, registrofiscal=@Rfc, razonsocial=@RazonSocial, nombrecomercial=@NombreComercial, email=@Correo, telefono=@Telefono, foto='' WHERE idcliente=@IdCliente";
                        // The update also resets foto to empty. It is written again below only
                        // when a photo arrives, so an update without a photo leaves clientes.foto
                        // empty while the fotos row keeps its old value.
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());

                        // Actualizar el huésped
                        sql = @"UPDATE huespedes SET apellidopaterno=@ApellidoP, apellidomaterno=@ApellidoM, nombres=@Nombres, direccion=@Direccion, ciudad=@Ciudad, estado=@Estado, idnacionalidad=@IdNacion, fechadenacimiento=@FechaNacimiento, sexo='M', email=@Correo, telefono=@Telefono, tratamientopersonal=@Tratamiento WHERE idhuesped=@IdCliente";
                        // Unlike the insert, the update leaves fax, numerodoctoidentidad and
                        // idcliente in huespedes as they are.
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());

                        // Imagen
                        if (!string.IsNullOrEmpty(client.foto))
                        {
                            var image = ImageHelper.FoxEncodedImage(ImageHelper.ReduceImage(client.foto));
                            sql = "UPDATE clientes SET foto=@Foto WHERE idcliente=@IdCliente";
                            _dbContext.ExcecuteQuery(sql, Parameter.Set("Foto", image), Parameter.Set("IdCliente", idCliente));
                            sql = "UPDATE fotos SET foto=@Foto WHERE idfoto=@IdCliente";
                            _dbContext.ExcecuteQuery(sql, Parameter.Set("Foto", image), Parameter.Set("IdCliente", idCliente));
                        }
                    }

                    // Counts the client whether it was inserted or updated.
                    insertedRows++;
                }
                // Committing after the loop makes the batch all-or-nothing. An empty clients
                // sequence still opens and commits a transaction and returns 0.
                transaction.Commit();
            }
            return insertedRows;
        }

        /// <summary>
        /// Follows the same batch flow as SaveNSHoteles for the restaurant schema: one transaction,
        /// cuenta validation, an insert or update of clientes, an AxClaves row on insert, and a
        /// count of every processed client. Client types are resolved through GetSRTipoCliente on
        /// the same connection, so a type row it inserts runs inside this transaction too.
        /// </summary>
        public int SaveSoftRestaurant(IEnumerable<ClientModel> clients)
        {
            int insertedRows = 0;
            _cacheClienteTipos.Clear();
            using (DbTransaction transaction = _dbContext.CreateTransaction())
            {
                foreach (var client in clients)
                {
                    if (string.IsNullOrEmpty(client.cuenta))
                        throw new ArgumentNullException("cuenta", "El valor no puede ser vacío.");
                    if (client.cuenta.Length > 15)
                        throw new ArgumentOutOfRangeException("cuenta", "La longitud del campo debe ser entre 1 y 15.");

                    // Obtener el id de cliente si ya existe
                    string idCliente = _dbContext.GetScalar<string>(
                        "SELECT idcliente FROM clientes where idcliente=@Cuenta", Parameter.Set("Cuenta", client.cuenta));

                    // Obtener el nombre del país con base en su código
                    string idPais = _dbContext.GetScalar<string>(
                        "SELECT Name FROM Country WHERE Code=@Pais", Parameter.Set("Pais", client.pais.ToUpper()));

                    // Obtener el TipoCliente
                    string tipoCliente = GetSRTipoCliente(client.tipoCliente);

                    // Validación de campos
                    var birth = DataModelHelper.GetFecha(
                        client.diaNacimiento, client.mesNacimiento, client.annoNacimiento);
                    // Email allowance here is 250 characters.
                    var clientEmail = DataModelHelper.GetCorreos(client.correoE, 250);

                    IList<Parameter> parameters = new List<Parameter>();
                    // The name parts are joined with single spaces before trimming, so an empty
                    // middle name leaves a double space inside: "ana", "" and "ruiz" give "ANA
                    // RUIZ". Truncation runs before ToUpper here, the reverse of the hotel save.
                    parameters.Add(new Parameter("Nombres", string.Join(" ", client.nombre, client.segundoNombre, client.apellidos).Trim().Truncate(250).ToUpper()));
                    parameters.Add(new Parameter("CodigoPostal", client.codigoPostal));
                    // Same street and number join as in the hotel save, capped at 160 characters.
                    parameters.Add(new Parameter("Direccion", $"{ client.calle } { client.numeroCalle }".Trim().Truncate(160)));
                    parameters.Add(new Parameter("Ciudad", client.ciudad.ToUpper().Truncate(60)));
                    parameters.Add(new Parameter("Estado", client.estado.ToUpper().Truncate(25)));
                    // pais takes the country name found by code in Country, not the code itself.
                    // An unknown code leaves idPais null, and the parameter sends NULL.
                    parameters.Add(new Parameter("Pais", idPais != null ? idPais.Truncate(25) : null));
                    parameters.Add(new Parameter("Rfc", client.rfc.ToUpper()));
                    parameters.Add(new Parameter("Correo", clientEmail));
                    parameters.Add(new Parameter("TipoCliente", tipoCliente));
                    parameters.Add(new Parameter("Telefono", client.telefono.Truncate(15)));
                    parameters.Add(new Parameter("FechaNacimiento", birth));
                    // notas is capped at 254 characters; the hotel save does not use this field.
                    parameters.Add(new Parameter("Notas", client.notas.Truncate(254)));
                    parameters.Add(new Parameter("Tratamiento", client.tratamiento.Truncate(30) ?? string.Empty));

                    // Actualizar o insertar cliente
                    if (string.IsNullOrEmpty(idCliente))
                    {
                        // Generar los parámetros para insertar el cliente
                        parameters.Add(new Parameter("IdCliente", client.cuenta));

                        // idpais_SAT is fixed to 'MEX', fechaalta comes from the server clock, and
                        // the Nombres text fills both nombre and contacto.
                        var sql = @"INSERT INTO clientes(idcliente, idtipocliente, nombre, codigopostal, direccion, poblacion, estado, pais, idpais_SAT, rfc, email, contacto, telefono1, cumpleaños, notas, fotografia, fechaalta, tipofacturacion, procesadoweb, nocobrarimpuestos, tratamientopersonal) VALUES (@IdCliente, @TipoCliente, @Nombres, @CodigoPostal, @Direccion, @Ciudad, @Estado, @Pais, 'MEX', @Rfc, @Correo, @Nombres, @Telefono, @FechaNacimiento, @Notas, null, GETDATE(), 0, 0, 0, @Tratamiento)";
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());

                        // Insertar clave de cliente
                        sql = "INSERT INTO AxClaves(AxId, NsId, Tipo) VALUES(@Cuenta, @IdCliente, 1)";
                        // AxClaves links the outside account to the local id with type 1, the same
                        // as in the hotel schema.
                        _dbContext.ExcecuteQuery(sql, Parameter.Set("Cuenta", client.cuenta), Parameter.Set("IdCliente", client.cuenta));
                    }
                    else
                    {
                        // Generar los parámetros para actualizar el cliente
                        parameters.Add(new Parameter("IdCliente", idCliente));

                        // fotografia is reset to empty on update and is filled again only if a
                        // photo arrives below.
                        var sql = @"UPDATE clientes SET idtipocliente=@TipoCliente, nombre=@Nombres, codigopostal=@CodigoPostal, direccion=@Direccion, poblacion=@Ciudad, estado=@Estado, pais=@Pais, rfc=@Rfc, email=@Correo, contacto=@Nombres, telefono1=@Telefono, cumpleaños=@FechaNacimiento, notas=@Notas, fotografia='', tratamientopersonal=@Tratamiento WHERE idcliente=@IdCliente";
                        _dbContext.ExcecuteQuery(sql, parameters.ToArray());
                    }

                    // Imagen
                    if (!string.IsNullOrEmpty(client.foto))
                    {
                        // Runs after both the insert and the update. client.cuenta serves as the
                        // id because idCliente, when found, equals it.
                        var image = ImageHelper.FoxEncodedImage(ImageHelper.ReduceImage(client.foto));
                        var sql = "UPDATE clientes SET fotografia=@Foto WHERE idcliente=@IdCliente";
                        _dbContext.ExcecuteQuery(sql, Parameter.Set("Foto", image), Parameter.Set("IdCliente", client.cuenta));
                    }

                    insertedRows++;
                }
                // The batch commits only after every client; an exception leaves the transaction
                // uncommitted, and disposal rolls it back.
                transaction.Commit();
            }
            return insertedRows;
        }

        /// <summary>
        /// Returns the restaurant client type id for a description. A blank description gives
        /// GnalTipoCliente after making sure that row exists. Otherwise the id is looked up by
        /// description and, when missing, a new row is inserted with the next numeric id. Results
        /// are kept in _cacheClienteTipos, so each description reaches the database once per
        /// batch.
        /// </summary>
        private string GetSRTipoCliente(string tipo)
        {
            string idTipoCliente;

            if (string.IsNullOrWhiteSpace(tipo))
            {
                if (!_cacheClienteTipos.TryGetValue(GnalTipoCliente, out idTipoCliente))
                {
                    idTipoCliente = _dbContext.GetScalar<string>(
                        "SELECT idtipocliente FROM tipoclientes WHERE idtipocliente=@IdTipoCliente",
                        Parameter.Set("@IdTipoCliente", GnalTipoCliente));

                    if (string.IsNullOrEmpty(idTipoCliente))
                    {
                        var sql = "INSERT INTO tipoclientes(idtipocliente, descripcion) VALUES(@IdTipoCliente, 'GENERAL')";
                        _dbContext.ExcecuteQuery(sql, Parameter.Set("IdTipoCliente", GnalTipoCliente));
                    }

                    // The empty string only marks that the general type has been checked; the id
                    // returned is always the constant.
                    _cacheClienteTipos.Add(GnalTipoCliente, string.Empty);
                }

                return GnalTipoCliente;
            }

            // Buscar el id
            if (!_cacheClienteTipos.TryGetValue(tipo, out idTipoCliente))
            {
                // The lookup is by descripcion; if several rows share a description, the first row
                // returned supplies the id.
                idTipoCliente = _dbContext.GetScalar<string>(
                    "SELECT idtipocliente FROM tipoclientes WHERE descripcion=@Descripcion",
                    Parameter.Set("Descripcion", tipo));
                
                if (string.IsNullOrEmpty(idTipoCliente))
                {
                    // En caso de no existir agregarlo
                    long id = _dbContext.GetScalar<long>(
                        "SELECT ISNULL(MAX(CAST(CASE WHEN idtipocliente LIKE '%[^0-9]%' THEN NULL ELSE idtipocliente END AS bigint))+1, 1) FROM tipoclientes");

                    // The new id is one more than the largest purely numeric idtipocliente, and
                    // ids with any non-digit are ignored. With ids "01", "02" and "X1" it is 3;
                    // with no numeric ids it is 1. It is stored as plain text, so 3 becomes "3"
                    // without the zero padding of "01".
                    var sql = "INSERT INTO tipoclientes(idtipocliente, descripcion) VALUES(@IdTipoCliente, @Descripcion)";
                    _dbContext.ExcecuteQuery(
                        sql, Parameter.Set("IdTipoCliente", id.ToString()), Parameter.Set("Descripcion", tipo));

                    idTipoCliente = id.ToString();
                }

                // Caches the found or created id under its description.
                _cacheClienteTipos.Add(tipo, idTipoCliente);
            }

            return idTipoCliente;
        }
    }
}
