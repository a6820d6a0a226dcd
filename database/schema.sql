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
CREATE TABLE productos (idproducto varchar(20) NOT NULL, descripcion nvarchar(100) NULL, idgrupo varchar(10) NULL, nombrecorto nvarchar(30) NULL, usarcomedor bit NULL, extmenu varchar(10) NULL, visible_menu bit NULL, calorias decimal(10,2) NULL, descripcion_detalle nvarchar(250) NULL)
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
-- 006 licences and configuration
-- Device licences (ApiLicencia), verification (ApiM), device configuration (ApiW). Columns that other
-- 006 blocks may also add to a shared table stand one ALTER a batch, so a duplicate fails alone.
ALTER TABLE registro_licencias ADD tipolicencia decimal(10,2) NULL, licencia varchar(100) NULL
GO
CREATE TABLE log_registro_dispositivos (id_dispositivo varchar(250) NULL, numerocontrol varchar(250) NULL, fecha datetime NULL, vigencia_old varchar(500) NULL, vigencia_new varchar(500) NULL)
GO
CREATE TABLE DeviceLicenseStore (LicenseId uniqueidentifier NOT NULL, StartDate varchar(500) NULL, EndDate varchar(500) NULL, LicenseCode uniqueidentifier NULL, Application uniqueidentifier NULL, CompanyId uniqueidentifier NULL, ExpirationLicenseDate varchar(500) NULL, Days int NULL, FolioRegistro int NULL)
GO
ALTER TABLE parametros3 ADD companyid varchar(50) NULL
GO
ALTER TABLE parametros3 ADD workspace_user varchar(250) NULL
GO
ALTER TABLE parametros3 ADD service_palace bit NULL
GO
ALTER TABLE parametros3 ADD srpago bit NULL
GO
ALTER TABLE parametros3 ADD emailsrpago varchar(100) NULL
GO
ALTER TABLE parametros3 ADD idformadepagosrpago varchar(10) NULL
GO
ALTER TABLE parametros3 ADD dev_brazalete_solicitahuesped bit NULL
GO
ALTER TABLE parametros3 ADD master_account varchar(50) NULL
GO
ALTER TABLE parametros3 ADD dev_brazalete bit NULL
GO
ALTER TABLE estaciones ADD rev varchar(10) NULL
GO
CREATE TABLE mp_propiedades (idpropiedad bigint NOT NULL, descripcion nvarchar(100) NULL, status bit NULL, predeterminado bit NULL)
GO
CREATE TABLE configuracion (reabrir bit NULL, descuentos bit NULL, incluirpropina bit NULL, reimprimir bit NULL, comanderoimprimir bit NULL, comanderopagar bit NULL, pagarsinimprimir bit NULL, porcentajepropina decimal(10,2) NULL, comanderoverventa bit NULL, cambiovales bit NULL, forzarmotivocancela bit NULL, simbolomoneda varchar(5) NULL, usarcomandas bit NULL, solicitarcomanda bit NULL, seguridadprecioabierto bit NULL, juntarmesas bit NULL, seguridaddividircuentas bit NULL, cambiodemesa bit NULL, autorizacioncambiarmesero bit NULL, mitadesusarpreciomasalto bit NULL, nombrepropina varchar(30) NULL, vercambiomonex bit NULL, vercambioclavemonex varchar(10) NULL, solicitarnotadeconsumo bit NULL, autocapturarformadepago bit NULL, autocapturaridformadepago varchar(10) NULL, comanderopuedevermesas bit NULL, nocantidaddecimalventa bit NULL, MonedaNacional varchar(10) NULL, fondofijocaja money NULL)
GO
ALTER TABLE parametros ADD reimpresionemaximas int NULL
GO
ALTER TABLE parametros ADD cencelacionprodmax int NULL
GO
ALTER TABLE parametros ADD reaperturactamax int NULL
GO
ALTER TABLE parametros ADD descuentomax decimal(10,2) NULL
GO
ALTER TABLE parametros ADD descuentoprodmax decimal(10,2) NULL
GO
ALTER TABLE parametros ADD juntarmesasmismomesero bit NULL
GO
CREATE TABLE parametros2 (autorizacioncancelarproductos bit NULL, abrircuentamapamesas bit NULL, tipomanejoturno int NULL)
GO
CREATE TABLE app_settings (app_id int NOT NULL, field varchar(100) NOT NULL, field_value varchar(500) NULL)
GO
CREATE TABLE MercadoPagoSettings (idempresa varchar(20) NULL, UseMercadoPagoQRKiosco bit NULL, UseMercadoPagoQRComandero bit NULL, MercadoPagoStoreId varchar(50) NULL, DefaultSRPaymentMethod varchar(10) NULL)
GO
ALTER TABLE ConfiguracionKiosco ADD UsarComerAqui bit NULL, UsarParaLlevar bit NULL, UsarNumeroMesa bit NULL, UsarPagarEnCaja bit NULL, UsarPagarAqui bit NULL, SegundosTransicionInicio int NULL, SegundosTransicionPromocional int NULL, TipoFondoPantalla int NULL, ColorFondo varchar(10) NULL, ColorTexto varchar(10) NULL, DesglosarProductosTicketPagarCaja bit NULL, UsarNumeroOrden bit NULL, TipoTecladoNumeroMesa int NULL, TipoTecladoNumeroOrden int NULL, idempresa varchar(20) NULL, UsarFoodCourt bit NULL, FoodCourtTipoFondoPantalla int NULL, FoodCourtColorFondo varchar(10) NULL, FoodCourtColorTexto varchar(10) NULL
GO
CREATE TABLE ImagenesKiosco (AccionImagen int NULL, PriorityOrder int NULL, AccionIdRelacionado varchar(50) NULL, TipoImagen int NULL, TipoVisibilidad int NULL, AplicaLunes bit NULL, AplicaMartes bit NULL, AplicaMiercoles bit NULL, AplicaJueves bit NULL, AplicaViernes bit NULL, AplicaSabado bit NULL, AplicaDomingo bit NULL, LunesInicio varchar(5) NULL, LunesFin varchar(5) NULL, MartesInicio varchar(5) NULL, MartesFin varchar(5) NULL, MiercolesInicio varchar(5) NULL, MiercolesFin varchar(5) NULL, JuevesInicio varchar(5) NULL, JuevesFin varchar(5) NULL, ViernesInicio varchar(5) NULL, ViernesFin varchar(5) NULL, SabadoInicio varchar(5) NULL, SabadoFin varchar(5) NULL, DomingoInicio varchar(5) NULL, DomingoFin varchar(5) NULL)
GO
CREATE TABLE ConexionKiosko (IdConexion uniqueidentifier NOT NULL, PriorityOrder int NULL, Nombre nvarchar(50) NULL, Servidor varchar(100) NULL, Puerto varchar(10) NULL, AplicaLunes bit NULL, AplicaMartes bit NULL, AplicaMiercoles bit NULL, AplicaJueves bit NULL, AplicaViernes bit NULL, AplicaSabado bit NULL, AplicaDomingo bit NULL, LunesInicio varchar(5) NULL, LunesFin varchar(5) NULL, MartesInicio varchar(5) NULL, MartesFin varchar(5) NULL, MiercolesInicio varchar(5) NULL, MiercolesFin varchar(5) NULL, JuevesInicio varchar(5) NULL, JuevesFin varchar(5) NULL, ViernesInicio varchar(5) NULL, ViernesFin varchar(5) NULL, SabadoInicio varchar(5) NULL, SabadoFin varchar(5) NULL, DomingoInicio varchar(5) NULL, DomingoFin varchar(5) NULL)
GO
CREATE TABLE formasdepago (idformadepago varchar(10) NOT NULL, descripcion nvarchar(50) NULL, prioridadboton decimal(5,0) NULL, visible bit NULL, visible_kiosco bit NULL)
GO
ALTER TABLE turnos ADD idturnointerno bigint NULL
GO
ALTER TABLE turnos ADD fondo money NULL
GO
ALTER TABLE turnos ADD cajero varchar(10) NULL
GO
ALTER TABLE turnos ADD efectivo money NULL
GO
ALTER TABLE turnos ADD tarjeta money NULL
GO
ALTER TABLE turnos ADD vales money NULL
GO
ALTER TABLE turnos ADD credito money NULL
GO
ALTER TABLE turnos ADD procesadoweb bit NULL
GO
ALTER TABLE turnos ADD enviadoacentral bit NULL
GO
ALTER TABLE turnos ADD fechaenviado datetime NULL
GO
ALTER TABLE turnos ADD usuarioenvio varchar(10) NULL
GO
ALTER TABLE turnos ADD offline bit NULL
GO
ALTER TABLE turnos ADD enviadoaf bit NULL
GO
ALTER TABLE turnos ADD corte_enviado bit NULL
GO
ALTER TABLE turnos ADD eliminartemporalesencierre bit NULL
GO
ALTER TABLE turnos ADD idmesero varchar(10) NULL
GO
ALTER TABLE cuentas ADD idturno bigint NULL
GO
-- 006 prices, images, payments
-- Price lists, modifiers and discounts (ApiListaPrecios, ApiR, ApiS, ApiU), image bundles (ApiT, 018), payments (ApiV),
-- Restcard (ApiRescard) and the tablet monitor (ApiMonitor). Tables that other 006 blocks also create start with one
-- column and get the others one ALTER a batch, so a duplicate fails alone. SalesAreaPriceList, ProductPriceLists and
-- ModifiersPriceLists are read with SA.*/PPL.*/MPL.*: their column order matters.
CREATE TABLE areasrestaurant (idarearestaurant varchar(10) NOT NULL)
GO
ALTER TABLE areasrestaurant ADD descripcion nvarchar(50) NULL
GO
ALTER TABLE areasrestaurant ADD idtiposervicio decimal(5,0) NULL
GO
CREATE TABLE PriceLists (PriceListId uniqueidentifier NOT NULL, Name nvarchar(50) NULL, IsEnabled bit NULL)
GO
CREATE TABLE SalesAreaPriceList (SalesAreaPriceListId uniqueidentifier NOT NULL, FKIdarearestaurant varchar(10) NULL, FKPriceList uniqueidentifier NULL)
GO
CREATE TABLE ProductPriceLists (ProductPriceListId uniqueidentifier NOT NULL, Price money NULL, IsOpenPrice bit NULL, isUse bit NULL, idproducto varchar(20) NULL, FKPriceList uniqueidentifier NULL)
GO
CREATE TABLE ModifiersPriceLists (ModifierPriceListId uniqueidentifier NOT NULL, FKidmodificador varchar(20) NULL, precio money NULL, FKPriceList uniqueidentifier NULL, FKidgrupomodificadoresproductos uniqueidentifier NULL)
GO
CREATE TABLE clientes (idcliente varchar(20) NOT NULL, nombre nvarchar(100) NULL, tarjetamonedero varchar(30) NULL, idtipocliente varchar(10) NULL)
GO
CREATE TABLE tipoclientesPriceList (FKPriceList uniqueidentifier NULL, FKidtipocliente varchar(10) NULL)
GO
CREATE TABLE gruposmodificadores (idgruposmodificadores varchar(10) NOT NULL, descripcion nvarchar(50) NULL)
GO
CREATE TABLE gruposmodificadoresproductos (idproducto varchar(20) NULL)
GO
ALTER TABLE gruposmodificadoresproductos ADD id uniqueidentifier NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD idgruposmodificadores varchar(10) NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD incluidos decimal(5,0) NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD prioridad decimal(5,0) NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD forzarcaptura bit NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD maximomodificadores smallint NULL
GO
ALTER TABLE gruposmodificadoresproductos ADD captura_incluido bit NULL
GO
CREATE TABLE modificadores (idproducto varchar(20) NULL)
GO
ALTER TABLE modificadores ADD idmodificador varchar(20) NULL
GO
ALTER TABLE modificadores ADD precio money NULL
GO
ALTER TABLE modificadores ADD idgruposmodificadores varchar(10) NULL
GO
ALTER TABLE productosdetalle ADD permitirprodcompenmodif bit NULL
GO
CREATE TABLE tipodescuento (idtipodescuento varchar(10) NOT NULL, desc_tipodescuento nvarchar(50) NULL, descuento decimal(10,2) NULL, visible bit NULL)
GO
ALTER TABLE productos ADD imagen_menu varchar(max) NULL
GO
ALTER TABLE productos ADD imagenmenuelectronico varbinary(max) NULL
GO
ALTER TABLE grupos ADD imagen_menu varchar(max) NULL
GO
ALTER TABLE grupos ADD imagenmenuelectronico varbinary(max) NULL
GO
ALTER TABLE empresas ADD imagen_logo_menu varchar(max) NULL
GO
ALTER TABLE empresas ADD imagen_portada_menu varchar(max) NULL
GO
ALTER TABLE ImagenesKiosco ADD Imagen varchar(max) NULL
GO
ALTER TABLE ConexionKiosko ADD Imagen varchar(max) NULL
GO
ALTER TABLE formasdepago ADD imagen varbinary(max) NULL
GO
ALTER TABLE formasdepago ADD tipo decimal(5,0) NULL
GO
ALTER TABLE formasdepago ADD tipodecambio money NULL
GO
ALTER TABLE formasdepago ADD subtipo decimal(5,0) NULL
GO
ALTER TABLE formasdepago ADD aceptapropina bit NULL
GO
ALTER TABLE formasdepago ADD solicitareferencia bit NULL
GO
ALTER TABLE formasdepago ADD leerbrazalete bit NULL
GO
ALTER TABLE formasdepago ADD cargohabitacion_eg bit NULL
GO
ALTER TABLE formasdepago ADD servicecode varchar(10) NULL
GO
CREATE TABLE formasdepago_app_area (id int NOT NULL, FKidformadepago varchar(10) NULL, FKidarearestaurant varchar(10) NULL, FKapp_id decimal(5,0) NULL)
GO
CREATE TABLE tempbitacoratarjetacredito (folio bigint NULL)
GO
ALTER TABLE tempbitacoratarjetacredito ADD autorizacion varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD cuenta varchar(30) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD vencimiento varchar(10) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD importe money NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD fecha datetime NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD procedimiento varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD afiliacion varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD statustransaccion decimal(5,0) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD idtransaccion varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD informaciontarjeta varchar(100) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD arqc varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD approvalcode varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD cardholderverificationmethod decimal(5,0) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD reimpresiones decimal(5,0) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD mensajederespuesta varchar(100) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD numerooperacion varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD tipotarjeta decimal(5,0) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD apn varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD apnlabel varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD banco varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD marcatarjeta varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD propina money NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD terminal varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD impresomovil bit NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD impresomovilcopia bit NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD entrymethod varchar(20) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD nombretitular nvarchar(100) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD formatomovil varchar(10) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD referenciacomercio varchar(50) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD datosimpresion nvarchar(max) NULL
GO
ALTER TABLE tempbitacoratarjetacredito ADD datosimpresioncopia nvarchar(max) NULL
GO
CREATE TABLE tempbitacoraeasygoband (folio bigint NULL)
GO
ALTER TABLE tempbitacoraeasygoband ADD fecha datetime NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD idformadepago varchar(10) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD servicecode varchar(10) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD amount money NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD type varchar(20) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD accountid varchar(50) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD transactionid varchar(50) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD guestid varchar(50) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD tipodecambio money NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD exchange_currency_id varchar(10) NULL
GO
ALTER TABLE tempbitacoraeasygoband ADD transactionid_cancelled varchar(50) NULL
GO
CREATE TABLE bitacorasistema (fecha datetime NULL)
GO
ALTER TABLE bitacorasistema ADD usuario varchar(15) NULL
GO
ALTER TABLE bitacorasistema ADD evento nvarchar(100) NULL
GO
ALTER TABLE bitacorasistema ADD valores nvarchar(max) NULL
GO
ALTER TABLE bitacorasistema ADD estacion varchar(20) NULL
GO
ALTER TABLE bitacorasistema ADD idempresa varchar(20) NULL
GO
CREATE TABLE tempcheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY)
GO
ALTER TABLE tempcheques ADD numcheque bigint NULL
GO
ALTER TABLE tempcheques ADD mesa varchar(20) NULL
GO
ALTER TABLE tempcheques ADD pagado bit NULL
GO
CREATE TABLE tempchequespagos (folio bigint NOT NULL)
GO
ALTER TABLE tempchequespagos ADD idformadepago varchar(10) NULL
GO
ALTER TABLE tempchequespagos ADD importe money NULL
GO
ALTER TABLE tempchequespagos ADD propina money NULL
GO
ALTER TABLE tempchequespagos ADD tipodecambio money NULL
GO
ALTER TABLE tempchequespagos ADD referencia nvarchar(100) NULL
GO
ALTER TABLE tempchequespagos ADD cardBrand varchar(50) NULL
GO
ALTER TABLE tempchequespagos ADD sistema_envio int NULL
GO
CREATE TABLE tempcheqdet (foliodet bigint NOT NULL)
GO
ALTER TABLE tempcheqdet ADD idproducto varchar(20) NULL
GO
ALTER TABLE tempcheqdet ADD hora datetime NULL
GO
ALTER TABLE tempcheqdet ADD iddispositivo int NULL
GO
ALTER TABLE tempcheqdet ADD idmeseroproducto varchar(10) NULL
GO
CREATE TABLE cheqdet (foliodet bigint NOT NULL)
GO
ALTER TABLE cheqdet ADD idproducto varchar(20) NULL
GO
ALTER TABLE cheqdet ADD hora datetime NULL
GO
ALTER TABLE cheqdet ADD iddispositivo int NULL
GO
ALTER TABLE cheqdet ADD idmeseroproducto varchar(10) NULL
GO
CREATE TABLE cheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY)
GO
ALTER TABLE cheques ADD mesa varchar(20) NULL
GO
ALTER TABLE parametros3 ADD dev_monitor_tabletas bit NOT NULL DEFAULT 0
GO
ALTER TABLE parametros3 ADD dev_monitor_tabletas_tiempo int NOT NULL DEFAULT 0
GO
ALTER TABLE configuracion ADD tipopuntoselectronicos decimal(5,0) NULL
GO
ALTER TABLE configuracion ADD ipmonedero varchar(50) NULL
GO
ALTER TABLE configuracion ADD bdmonedero varchar(50) NULL
GO
ALTER TABLE configuracion ADD contrasenamonedero varchar(50) NULL
GO
ALTER TABLE configuracion ADD usuariomonedero varchar(50) NULL
GO
ALTER TABLE configuracion ADD clavemonederocliente varchar(20) NULL
GO
ALTER TABLE configuracion ADD idsucursalmonedero varchar(20) NULL
GO
-- The Restcard stand-in's card table (stubs/Restcard): the loyalty server's database, named by the RC routes
CREATE TABLE restcard_tarjetas (clavecliente varchar(20) NOT NULL, numerotarjeta varchar(30) NOT NULL, estado int NULL, mensaje nvarchar(100) NULL, monedero money NULL, puntos int NULL, clasificacion varchar(10) NULL, nombres nvarchar(60) NULL, apaterno nvarchar(60) NULL, amaterno nvarchar(60) NULL, pin varchar(10) NULL)
GO
