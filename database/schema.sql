-- Tables that the parts' working jobs read and write (T-SQL, batches split by GO).
-- 002 MonitorAndroid
CREATE TABLE cuentas (
    fecha datetime NULL,
    enviadosr bit NULL
)
GO
CREATE TABLE detallescuentas (
    hora datetime NULL,
    enviadosr bit NULL
)
GO
CREATE TABLE registro_enlacesrm (
    activo bit NULL
)
GO
-- 006 WebServiceSRCM
-- Device gate, licence key and kill switch (Security/ValidacionesBD.cs, RowKey.cs)
CREATE TABLE registro_licencias (nombre varchar(50) NOT NULL, numerocontrol varchar(100) NULL, contraseniacontrol varchar(100) NULL, tipomodulo int NULL)
GO
CREATE TABLE registro_dispositivos (folio int IDENTITY(1,1) NOT NULL PRIMARY KEY, fecha datetime NULL, id_dispositivo varchar(250) NULL, numerocontrol varchar(250) NULL, contraseniacontrol varchar(250) NULL, nombre_dispositivo varchar(250) NULL, sistema_registro int NULL, habilitado bit NULL, vigencia varchar(250) NULL, ultima_actualizacion datetime NULL, aplicacion varchar(100) NULL, actualizarcatalogos bit NULL)
GO
CREATE TABLE tablaaux (aplicacion varchar(100) NULL)
GO
-- Setup page (Inicio.aspx.cs)
CREATE TABLE parametros (multiidiomahabilitado bit NULL)
GO
CREATE TABLE idiomas (ididioma decimal(5,0) NOT NULL, descripcion nvarchar(50) NULL, idiomadefault bit NULL)
GO
-- Stations and shifts (ApiB, ApiCuentas/MetodosGenerales.cs)
CREATE TABLE estaciones (idestacion varchar(20) NOT NULL, bloqueararearestaurant bit NULL, idarearestaurant varchar(10) NULL, idarearestaurantrapido varchar(10) NULL, estacionpocket bit NULL, usarturnoestacion int NULL, cajacomandero varchar(20) NULL, idempresa varchar(20) NULL, idformatomovil varchar(10) NULL)
GO
CREATE TABLE turnos (idturno bigint NOT NULL PRIMARY KEY, apertura datetime NULL, cierre datetime NULL, idestacion varchar(20) NULL, idempresa varchar(20) NULL)
GO
ALTER TABLE cuentas ADD clavemesa varchar(20) NULL, estacion varchar(20) NULL
GO
-- Waiters, users, profiles (ApiC)
CREATE TABLE meseros (idmesero varchar(10) NOT NULL, nombre nvarchar(60) NULL, contraseña nvarchar(50) NULL, tipo int NULL, perfil varchar(10) NULL, visible bit NULL, turnoabierto bit NULL)
GO
CREATE TABLE usuarios (usuario varchar(10) NOT NULL, nombre nvarchar(60) NULL, contraseña nvarchar(100) NULL, administrador bit NULL, perfil varchar(10) NULL)
GO
CREATE TABLE usuariosperfiles (idusuariosperfiles varchar(10) NOT NULL, descripcion nvarchar(50) NULL, autorizacioncancelarproductos bit NULL, reabrir bit NULL, descuentos bit NULL, incluirpropina bit NULL, reimprimir bit NULL, descuentomaximopermitido decimal(10,2) NULL, cambiodemesa bit NULL, juntarmesas bit NULL, seguridaddividircuentas bit NULL, autorizaciongruposcaptura bit NULL, autorizacioncambiarmesero bit NULL, seguridadprecioabierto bit NULL)
GO
CREATE TABLE parametros3 (turnoxmesero bit NULL)
GO
-- Products, groups, subgroups (ApiD, ApiE, ApiF, ApiH, ApiI, ApiJ)
CREATE TABLE productos (idproducto varchar(20) NOT NULL, descripcion nvarchar(100) NULL, idgrupo varchar(10) NULL, nombrecorto nvarchar(30) NULL, usarcomedor bit NULL, extmenu varchar(10) NULL, permitirprodcompenmodif bit NULL, visible_menu bit NULL, calorias decimal(10,2) NULL, descripcion_detalle nvarchar(250) NULL)
GO
CREATE TABLE productosdetalle (idproducto varchar(20) NOT NULL, precio money NULL, favorito bit NULL, impuesto1 decimal(10,4) NULL, impuesto2 decimal(10,4) NULL, impuesto3 decimal(10,4) NULL, bloqueado bit NULL,
 lunesinicio varchar(20) NULL, lunesfin varchar(20) NULL, preciolunes money NULL, aplicalunes bit NULL, lunesdiasalida decimal(5,0) NULL,
 martesinicio varchar(20) NULL, martesfin varchar(20) NULL, preciomartes money NULL, aplicamartes bit NULL, martesdiasalida decimal(5,0) NULL,
 miercolesinicio varchar(20) NULL, miercolesfin varchar(20) NULL, preciomiercoles money NULL, aplicamiercoles bit NULL, miercolesdiasalida decimal(5,0) NULL,
 juevesinicio varchar(20) NULL, juevesfin varchar(20) NULL, preciojueves money NULL, aplicajueves bit NULL, juevesdiasalida decimal(5,0) NULL,
 viernesinicio varchar(20) NULL, viernesfin varchar(20) NULL, precioviernes money NULL, aplicaviernes bit NULL, viernesdiasalida decimal(5,0) NULL,
 sabadoinicio varchar(20) NULL, sabadofin varchar(20) NULL, preciosabado money NULL, aplicasabado bit NULL, sabadodiasalida decimal(5,0) NULL,
 domingoinicio varchar(20) NULL, domingofin varchar(20) NULL, preciodomingo money NULL, aplicadomingo bit NULL, domingodiasalida decimal(5,0) NULL,
 precioabierto decimal(10,2) NULL, secuenciacompuesto bit NULL, finalizarsecuenciacompuesto bit NULL, usarmultiplicadorprodcomp bit NULL, ocultarmitades bit NULL)
GO
CREATE TABLE productosdelivery (idproducto varchar(20) NOT NULL, descripcion nvarchar(100) NULL, idapp int NULL)
GO
CREATE TABLE ConfiguracionKiosco (UsarDescripcionDelivery bit NULL)
GO
CREATE TABLE grupos (idgrupo varchar(10) NOT NULL, descripcion nvarchar(50) NULL, clasificacion decimal(5,0) NULL, extmenu varchar(10) NULL, solicitaautorizacion bit NULL, color decimal(10,0) NULL, colorletra decimal(10,0) NULL, prioridad decimal(5,0) NULL, servicecode varchar(10) NULL)
GO
CREATE TABLE subgrupos (idsubgrupo varchar(10) NOT NULL, descripcion nvarchar(50) NULL)
GO
CREATE TABLE grupossubgrupos (idgrupo varchar(10) NOT NULL, idsubgrupo varchar(10) NOT NULL)
GO
CREATE TABLE subgruposproductos (idsubgrupo varchar(10) NOT NULL, idproducto varchar(20) NOT NULL)
GO
CREATE TABLE gruposiclasificacion (idgruposiclasificacion varchar(10) NOT NULL, descripcion nvarchar(50) NULL)
GO
-- Company, logos (ApiK)
CREATE TABLE empresas (idempresa varchar(20) NOT NULL, nombre_menu nvarchar(100) NULL, claveunicaempresa varchar(50) NULL, eslogan nvarchar(200) NULL, logoempresa varchar(max) NULL, logoempresaext varchar(10) NULL, a86ed5f9d02ec5b3 varchar(250) NULL)
GO
CREATE TABLE configuracion_ws (configuracion_url_personalizada varchar(250) NULL, autofactura_enabled bit NULL)
GO
CREATE TABLE formatos (idformato varchar(10) NOT NULL, logo varchar(max) NULL, rutalogo varchar(250) NULL, archivologo varchar(100) NULL, imagenpie varchar(max) NULL, rutapie varchar(250) NULL, archivoimagenpie varchar(100) NULL, copiasticketmovil decimal(5,0) NULL, imprimirlogo decimal(1,0) NULL, imprimirimagenpie decimal(1,0) NULL, AF_imprimirQR bit NULL)
GO
-- Languages (ApiIdiomas)
CREATE TABLE idiomas_menu (id_idioma int NOT NULL, nombre nvarchar(50) NULL, traduccion nvarchar(50) NULL, prioridad int NULL, principal bit NULL, habilitado bit NULL, bandera varchar(250) NULL)
GO
CREATE TABLE idiomas_etiquetas (id int NOT NULL, id_etiqueta varchar(50) NULL, id_idioma int NULL, tipo int NULL, traduccion nvarchar(250) NULL)
GO
-- 019 MenuElectronico (004 DominioDatos maps these; NHibernate's SchemaUpdate may add what it misses)
-- Company menu data (Empresa), menu groups and products (Grupo, Producto)
ALTER TABLE empresas ADD nombre nvarchar(max) NULL, imagen_logo_menu nvarchar(max) NULL, imagen_portada_menu nvarchar(max) NULL, reportes_grafica_kpi nvarchar(255) NULL
GO
ALTER TABLE grupos ADD imagen_menu nvarchar(max) NULL, imagenmenuelectronico varbinary(max) NULL
GO
ALTER TABLE productos ADD imagen_menu nvarchar(max) NULL, capturar_pendientes bit NULL, imagenmenuelectronico varbinary(max) NULL
GO
-- Kiosk options, payment methods, settings (Kiosko/Configuracion); app 19 also holds require_sync (SyncUtil)
CREATE TABLE formasdepago (idformadepago varchar(10) NOT NULL PRIMARY KEY, descripcion nvarchar(50) NULL, tipo int NULL, visible_kiosco bit NOT NULL DEFAULT 0)
GO
ALTER TABLE ConfiguracionKiosco ADD IdEmpresa nvarchar(255) NULL, UsarComerAqui bit NULL, UsarParaLlevar bit NULL, UsarNumeroMesa bit NULL, TipoTecladoNumeroMesa int NOT NULL DEFAULT 1, UsarNumeroOrden bit NULL, TipoTecladoNumeroOrden int NOT NULL DEFAULT 1, UsarPagarEnCaja bit NULL, UsarPagarAqui bit NULL, DesglosarProductosTicketPagarCaja bit NULL, ImprimirComandaPagarCaja bit NULL, SegundosTransicionInicio int NOT NULL DEFAULT 5, SegundosTransicionPromocional int NOT NULL DEFAULT 5, TipoFondoPantalla int NOT NULL DEFAULT 1, ColorFondo nvarchar(255) NULL, ColorTexto nvarchar(255) NULL, UsarFoodCourt bit NULL, FoodCourtTipoFondoPantalla int NOT NULL DEFAULT 1, FoodCourtColorFondo nvarchar(255) NULL, FoodCourtColorTexto nvarchar(255) NULL
GO
ALTER TABLE parametros3 ADD companyid nvarchar(255) NULL, accountid nvarchar(255) NULL
GO
CREATE TABLE app_settings (id bigint NOT NULL PRIMARY KEY, app_id smallint NULL, field nvarchar(255) NULL, field_value nvarchar(255) NULL)
GO
-- Kiosk images (start, promotional, backgrounds) and food-court connections
CREATE TABLE ImagenesKiosco (IdImagen uniqueidentifier NOT NULL PRIMARY KEY, IdEmpresa nvarchar(255) NULL, Imagen nvarchar(max) NULL, TipoImagen int NULL, AccionImagen int NULL, AccionIdRelacionado nvarchar(255) NULL, PriorityOrder int NULL, TipoVisibilidad int NULL,
 AplicaLunes bit NULL DEFAULT 0, AplicaMartes bit NULL DEFAULT 0, AplicaMiercoles bit NULL DEFAULT 0, AplicaJueves bit NULL DEFAULT 0, AplicaViernes bit NULL DEFAULT 0, AplicaSabado bit NULL DEFAULT 0, AplicaDomingo bit NULL DEFAULT 0,
 LunesInicio nvarchar(255) NULL, LunesFin nvarchar(255) NULL, MartesInicio nvarchar(255) NULL, MartesFin nvarchar(255) NULL, MiercolesInicio nvarchar(255) NULL, MiercolesFin nvarchar(255) NULL, JuevesInicio nvarchar(255) NULL, JuevesFin nvarchar(255) NULL,
 ViernesInicio nvarchar(255) NULL, ViernesFin nvarchar(255) NULL, SabadoInicio nvarchar(255) NULL, SabadoFin nvarchar(255) NULL, DomingoInicio nvarchar(255) NULL, DomingoFin nvarchar(255) NULL)
GO
CREATE TABLE ConexionKiosko (IdConexion uniqueidentifier NOT NULL PRIMARY KEY, PriorityOrder int NULL, Nombre nvarchar(255) NULL, Servidor nvarchar(255) NULL, Puerto nvarchar(255) NULL, Imagen nvarchar(max) NULL,
 AplicaLunes bit NULL DEFAULT 0, AplicaMartes bit NULL DEFAULT 0, AplicaMiercoles bit NULL DEFAULT 0, AplicaJueves bit NULL DEFAULT 0, AplicaViernes bit NULL DEFAULT 0, AplicaSabado bit NULL DEFAULT 0, AplicaDomingo bit NULL DEFAULT 0,
 LunesInicio nvarchar(255) NULL, LunesFin nvarchar(255) NULL, MartesInicio nvarchar(255) NULL, MartesFin nvarchar(255) NULL, MiercolesInicio nvarchar(255) NULL, MiercolesFin nvarchar(255) NULL, JuevesInicio nvarchar(255) NULL, JuevesFin nvarchar(255) NULL,
 ViernesInicio nvarchar(255) NULL, ViernesFin nvarchar(255) NULL, SabadoInicio nvarchar(255) NULL, SabadoFin nvarchar(255) NULL, DomingoInicio nvarchar(255) NULL, DomingoFin nvarchar(255) NULL)
GO
