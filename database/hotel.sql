-- 015 AxInterface: the hotel system's database (INI section DBSERVIDOR, application 1), on its own server.
-- The restaurant's database (DBSOFTRESTAURANT) is database/schema.sql; the library's own tables (AxConfig to
-- AxClaves) stand in both, the rest only here. Load: SQL Server stand-in --script database/hotel.sql.
CREATE TABLE AxConfig (Id int NOT NULL PRIMARY KEY, BaseUri nvarchar(250) NULL, Token nvarchar(250) NULL, ApiVersion nvarchar(50) NULL, Compannia nvarchar(50) NULL, UltimaDescarga datetime NULL, IntervaloDescarga int NULL, Activo bit NULL)
GO
CREATE TABLE ERPConfig (id int NOT NULL PRIMARY KEY, Baseuri nvarchar(250) NULL, Compania nvarchar(50) NULL, Tiposervicio int NULL, _resource nvarchar(250) NULL, Content_Type nvarchar(100) NULL)
GO
CREATE TABLE ERP_settings (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, Idcatalogo int NULL, descripcion nvarchar(100) NULL, keyconfig nvarchar(100) NULL, valueconfig nvarchar(250) NULL, tipoconfiguracion int NULL)
GO
CREATE TABLE AxLog (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, Fecha datetime NULL, TipoEvento int NULL, Servicio int NULL, Descripcion nvarchar(200) NULL, Detalles nvarchar(3500) NULL, Folio nvarchar(50) NULL, Idturno int NULL, enviado bit NULL, status int NULL, foliointerno int NULL, body ntext NULL)
GO
CREATE TABLE AxPendientes (NsId varchar(20) NOT NULL, IdLog int NOT NULL, Intento int NOT NULL DEFAULT 0, idturno int NULL)
GO
CREATE TABLE AxClaves (AxId varchar(30) NULL, NsId varchar(30) NULL, Tipo int NULL, GrupoImpuestos varchar(30) NULL)
GO
CREATE TABLE clientes (idcliente varchar(15) NOT NULL PRIMARY KEY, tipocliente int NULL, nombre nvarchar(60) NULL, segundonombre nvarchar(80) NULL, apellidopaterno nvarchar(50) NULL, apellidomaterno nvarchar(50) NULL, codigopostal nvarchar(10) NULL, callecruzamientos nvarchar(200) NULL, colonia nvarchar(100) NULL, delegacionomunicipio nvarchar(100) NULL, estado nvarchar(50) NULL, pais nvarchar(50) NULL, femextipocliente int NULL, registrofiscal nvarchar(20) NULL, razonsocial nvarchar(250) NULL, nombrecomercial nvarchar(250) NULL, email nvarchar(80) NULL, telefono nvarchar(30) NULL, fax nvarchar(30) NULL, curp nvarchar(20) NULL, foto text NULL, giro nvarchar(50) NULL)
GO
CREATE TABLE usuarios (idusuario varchar(10) NOT NULL PRIMARY KEY, login nvarchar(30) NULL)
GO
CREATE TABLE configuracion (ctapropina varchar(30) NULL)
GO
CREATE TABLE turnos (idturno int NOT NULL PRIMARY KEY, usuario varchar(10) NULL, idestacion varchar(20) NULL, apertura datetime NULL, cierre datetime NULL)
GO
CREATE TABLE estaciones (serie nvarchar(25) NOT NULL, estacion varchar(30) NULL)
GO
CREATE TABLE huespedes (idhuesped varchar(15) NOT NULL PRIMARY KEY, apellidopaterno nvarchar(50) NULL, apellidomaterno nvarchar(50) NULL, nombres nvarchar(60) NULL, direccion nvarchar(200) NULL, ciudad nvarchar(30) NULL, estado nvarchar(50) NULL, idnacionalidad varchar(10) NULL, fechadenacimiento datetime NULL, sexo char(1) NULL, email nvarchar(80) NULL, telefono nvarchar(30) NULL, fax nvarchar(30) NULL, idcliente varchar(15) NULL, numerodoctoidentidad nvarchar(30) NULL, tratamientopersonal nvarchar(30) NULL)
GO
CREATE TABLE fotos (idfoto varchar(15) NOT NULL, foto text NULL)
GO
CREATE TABLE nacionalidades (idnacionalidad varchar(10) NOT NULL, descripcion nvarchar(50) NULL)
GO
CREATE TABLE foliohuespedes (idfoliohuespedes int NOT NULL PRIMARY KEY, folio int NULL, idhuesped varchar(15) NULL, usuario varchar(10) NULL, checkin datetime NULL, idturno int NULL, idreservacion int NULL)
GO
CREATE TABLE movtoshotel (clavemovi int IDENTITY(1,1) NOT NULL PRIMARY KEY, idfoliohuespedes int NULL, idreservacion int NULL, fecha datetime NULL, idcuentacontable varchar(10) NULL, cantidad decimal(12,4) NULL, impuesto1 float NULL, impuesto2 float NULL, impuesto3 float NULL, tipocuentacontable int NULL, idturno int NULL, idservicio varchar(30) NULL, idtemporada varchar(10) NULL, precio money NULL, descuento money NULL, tipodecambio money NULL, referenciapago nvarchar(50) NULL, abonoreservacion bit NULL, idhabitacion varchar(10) NULL, estatus int NULL, tipo int NULL, horamovto varchar(20) NULL, idhostal varchar(10) NULL, idusuario varchar(10) NULL, observaciones nvarchar(100) NULL, idcategoriausuario varchar(10) NULL, horamotel decimal(10,2) NULL, Enviado bit NOT NULL DEFAULT 0, IdAxAnticipos int NULL)
GO
CREATE TABLE cuentascontables (idcuentacontable varchar(10) NOT NULL, descripcion nvarchar(50) NULL, tipoforma int NULL, impuesto1 float NULL, impuesto2 float NULL, impuesto3 float NULL)
GO
CREATE TABLE servicios (idservicio varchar(30) NOT NULL, descripcion nvarchar(100) NULL, unidad varchar(10) NULL, clavearticulo varchar(30) NULL)
GO
CREATE TABLE unidadesmedida (clave varchar(10) NOT NULL, descripcion nvarchar(30) NULL)
GO
CREATE TABLE stockinsumos (idarticulo varchar(30) NOT NULL, idalmacen varchar(10) NULL)
GO
CREATE TABLE AxAnticipos (Id int NOT NULL PRIMARY KEY, Descripcion nvarchar(100) NULL, Documento nvarchar(50) NULL)
GO
CREATE TABLE reservacionesabonos (IdAxAnticipos int NULL, idusuario varchar(10) NULL, idreservacion int NULL, referenciaabono nvarchar(50) NULL, importe money NULL, idcuentacontable varchar(10) NULL)
GO
CREATE TABLE reservaciones (idreservacion int NOT NULL PRIMARY KEY, idhuesped varchar(15) NULL)
GO
CREATE TABLE habitacionesasignadas (idhabitacion varchar(10) NOT NULL, idfoliohuespedes int NULL, status int NULL, checkin datetime NULL)
GO
CREATE TABLE tarifas (idservicio varchar(30) NOT NULL, idtemporada varchar(10) NULL, idcuentacontable varchar(10) NULL)
GO
CREATE TABLE diastemporada (idtemporada varchar(10) NOT NULL, mes int NULL, dia varchar(2) NULL)
GO
