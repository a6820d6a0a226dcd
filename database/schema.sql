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
CREATE TABLE productos (idproducto varchar(20) NOT NULL, descripcion nvarchar(100) NULL, idgrupo varchar(10) NULL, nombrecorto nvarchar(30) NULL, usarcomedor bit NULL, extmenu varchar(10) NULL, visible_menu bit NOT NULL DEFAULT 0, calorias decimal(10,2) NOT NULL DEFAULT 0, descripcion_detalle nvarchar(250) NULL)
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
-- 006 accounts: orders, accounts, tables and shifts (ApiL, ApiCuentas, ApiG, ApiN, ApiNotificacion, ApiO, ApiQ)
-- Runs after the 006 licences block: shared tables created there get single-column ALTERs here. The check,
-- line, table and folio tables also carry the columns the 012 block maps (its CREATEs of them find them here);
-- detallescuentas.movimiento stays int, as 006 reads it (GetInt32).
ALTER TABLE cuentas ADD clavemesero varchar(10) NULL, idmesa varchar(20) NULL, editado bit NULL, imprimir bit NOT NULL DEFAULT 0, numeropersonas decimal(18,4) NULL, clavearea varchar(10) NULL, procesado int NULL, sistema_envio int NULL, iddispositivo int NULL, idpropiedad bigint NULL, habitacion varchar(20) NULL, apellido nvarchar(60) NULL, foliocuenta decimal(18,4) NOT NULL DEFAULT 0, total money NULL, descuento money NULL, subtotal money NULL, totalimpuesto1 money NULL, descuentoimporte money NULL, idtipodescuento varchar(10) NULL, propinaincluida money NULL, cargo money NULL, comentariodescuento nvarchar(100) NULL, usuariodescuento varchar(15) NULL, formadepago varchar(10) NULL, cantidad money NULL, cambio money NULL, propina money NULL, efectivo money NULL, tarjeta money NULL, vales money NULL, otros money NULL, propinatarjeta money NULL, usuariopago varchar(15) NULL, numerocuenta varchar(30) NULL, estacion_imprimir varchar(20) NULL, datosimpresion nvarchar(max) NULL, pieimpresion nvarchar(max) NULL, foliokiosco uniqueidentifier NULL, prueba bit NULL, tiposervicio decimal(18,0) NOT NULL DEFAULT 0, impresorabt varchar(50) NULL, tipoventarapido int NULL, salerestaurantid varchar(50) NULL, mesaorigen varchar(20) NULL
GO
ALTER TABLE detallescuentas ADD clavemesa varchar(20) NULL, clave varchar(20) NULL, descripcion nvarchar(100) NULL, estacion varchar(20) NULL, precio decimal(18,4) NULL, cantidad decimal(18,4) NULL, comentario nvarchar(250) NULL, modificador bit NOT NULL DEFAULT 0, movimiento int NOT NULL DEFAULT 0, tiempo varchar(10) NULL, separador bit NULL, nivel decimal(18,0) NOT NULL DEFAULT 0, idproductocompuesto varchar(20) NULL, productocompuestoprincipal bit NOT NULL DEFAULT 0, procesado int NULL, idcomanda int NOT NULL DEFAULT 0, descuento decimal(18,4) NULL, comentariodescuento nvarchar(100) NULL, idtipodescuento varchar(10) NULL, comanda varchar(20) NULL, mitad decimal(18,0) NOT NULL DEFAULT 0, sistema_envio int NOT NULL DEFAULT 0, idmesero varchar(10) NULL, id_unico varchar(50) NULL, iddispositivo int NULL, motivocancelado nvarchar(100) NULL, cantidadcancelado decimal(10,4) NULL, usuariodescuento varchar(15) NULL, usuariocancelar varchar(15) NULL, saledetailid varchar(50) NULL, tiposerviciodet bigint NOT NULL DEFAULT 0, foliokiosco uniqueidentifier NULL, promovolumen bit NULL
GO
CREATE TABLE tempcheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, seriefolio nvarchar(250) NULL, numcheque bigint NULL, fecha datetime NULL, salidarepartidor datetime NULL, arriborepartidor datetime NULL, cierre datetime NULL, mesa nvarchar(250) NULL, nopersonas int NULL, idmesero nvarchar(250) NULL, pagado bit NOT NULL DEFAULT 0, cancelado bit NOT NULL DEFAULT 0, impreso bit NOT NULL DEFAULT 0, impresiones int NULL, cambio decimal(18,4) NULL, descuento decimal(18,4) NULL, reabiertas int NULL, razoncancelado nvarchar(250) NULL, orden decimal(18,0) NULL, facturado bit NULL, idcliente nvarchar(250) NULL, idarearestaurant nvarchar(250) NULL, idempresa nvarchar(250) NULL, tipodeservicio int NULL, idturno bigint NULL, usuariocancelo nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL, estacion nvarchar(250) NULL, cambiorepartidor decimal(18,4) NULL, usuariodescuento nvarchar(250) NULL, fechacancelado datetime NULL, idtipodescuento nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL, folionotadeconsumo bigint NULL, notadeconsumo bit NULL, propinapagada bit NULL, propinafoliomovtocaja bigint NULL, puntosmonederogenerados decimal(18,4) NULL, propinaincluida decimal(18,4) NULL, tarjetadescuento nvarchar(250) NULL, porcentajefac decimal(18,4) NULL, propinamanual bit NULL, usuariopago nvarchar(250) NULL, idclientefacturacion nvarchar(250) NULL, cuentaenuso bit NULL, observaciones nvarchar(250) NULL, idclientedomicilio nvarchar(250) NULL, iddireccion nvarchar(250) NULL, telefonousadodomicilio nvarchar(250) NULL, totalarticulos decimal(18,4) NULL, subtotal decimal(18,4) NULL, subtotalsinimpuestos decimal(18,4) NULL, total decimal(18,4) NULL, totalconpropina decimal(18,4) NULL, totalimpuesto1 decimal(18,4) NULL, cargo decimal(18,4) NULL, totalconcargo decimal(18,4) NULL, totalconpropinacargo decimal(18,4) NULL, descuentoimporte decimal(18,4) NULL, efectivo decimal(18,4) NULL, tarjeta decimal(18,4) NULL, vales decimal(18,4) NULL, otros decimal(18,4) NULL, propina decimal(18,4) NULL, propinatarjeta decimal(18,4) NULL, campoadicional1 nvarchar(250) NULL, idreservacion nvarchar(250) NULL, idcomisionista nvarchar(250) NULL, importecomision decimal(18,4) NULL, comisionpagada bit NULL, fechapagocomision datetime NULL, foliopagocomision decimal(18,4) NULL, tipoventarapida decimal(18,4) NULL, callcenter bit NULL, idordencompra bigint NULL, totalsindescuento decimal(18,4) NULL, totalalimentos decimal(18,4) NULL, totalbebidas decimal(18,4) NULL, totalotros decimal(18,4) NULL, totaldescuentos decimal(18,4) NULL, totaldescuentoalimentos decimal(18,4) NULL, totaldescuentobebidas decimal(18,4) NULL, totaldescuentootros decimal(18,4) NULL, totalcortesias decimal(18,4) NULL, totalcortesiaalimentos decimal(18,4) NULL, totalcortesiabebidas decimal(18,4) NULL, totalcortesiaotros decimal(18,4) NULL, totaldescuentoycortesia decimal(18,4) NULL, totalalimentossindescuentos decimal(18,4) NULL, totalbebidassindescuentos decimal(18,4) NULL, totalotrossindescuentos decimal(18,4) NULL, descuentocriterio decimal(18,4) NULL, descuentomonedero decimal(18,4) NULL, idmenucomedor nvarchar(250) NULL, subtotalcondescuento decimal(18,4) NULL, comisionpax decimal(18,4) NULL, procesadointerfaz bit NULL, domicilioprogramado bit NULL, fechadomicilioprogramado datetime NULL, enviado bit NULL, ncf nvarchar(250) NULL, numerocuenta nvarchar(250) NULL, codigo_unico_af nvarchar(250) NULL, estatushub int NULL, idfoliohub decimal(18,4) NULL, EnviadoRW bit NULL, usuarioapertura nvarchar(250) NULL, titulartarjetamonedero nvarchar(250) NULL, saldoanteriormonedero decimal(18,4) NULL, autorizacionfolio nvarchar(250) NULL, fechalimiteemision datetime NULL, totalimpuestod1 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod2 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod3 decimal(18,4) NOT NULL DEFAULT 0, idmotivocancela nvarchar(250) NULL, sistema_envio int NULL, idformadepagoDescuento nvarchar(250) NULL, titulartarjetamonederodescuento nvarchar(250) NULL, c_iddispositivo int NULL, salerestaurantid nvarchar(250) NULL DEFAULT '', timemarktoconfirmed datetime NULL, timemarktodelivery datetime NULL, timemarktodeliveryarrive datetime NULL, esalestatus int NULL, statusSR int NULL, paymentreference nvarchar(250) NULL, deliverycharge decimal(18,4) NULL, comandaimpresa bit NULL, surveycode nvarchar(250) NULL, intentoEnvioAF int NOT NULL DEFAULT 0, foodorder int NULL, cashpaymentwith decimal(18,4) NULL, paymentmethod_id int NULL, pedidovistosrx bit NULL, impresoenbitacorasrm bit NULL, cuentapagadaprocesada bit NULL, TKC_Token nvarchar(250) NULL, TKC_Transaction nvarchar(250) NULL, TKC_Authorization nvarchar(250) NULL, TKC_Cupon nvarchar(250) NULL, TKC_ExpirationDate nvarchar(250) NULL, TKC_Recompensa decimal(18,4) NULL, campoadicional2 nvarchar(250) NULL, campoadicional3 nvarchar(250) NULL, estrateca_CardNumber nvarchar(250) NULL, estrateca_VoucherText nvarchar(250) NULL, campoadicional4 nvarchar(250) NULL, campoadicional5 nvarchar(250) NULL, sacoa_CardNumber nvarchar(250) NULL, sacoa_credits decimal(18,4) NULL, estrateca_TypeDisccount nvarchar(250) NULL, estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL, estrateca_DiscountAmount decimal(18,4) NULL, desc_imp_original decimal(18,4) NULL, donativo decimal(18,4) NULL, totalcondonativo decimal(18,4) NULL, totalconpropinacargodonativo decimal(18,4) NULL, orderreference nvarchar(250) NULL, appname nvarchar(250) NULL, paymentproviderid nvarchar(250) NULL, paymentprovider nvarchar(250) NULL, ChangeStatusSRX bit NULL, DateDownload datetime NULL, comandaimpresacancelada bit NULL, empaquetado datetime NULL, status_domicilio int NOT NULL DEFAULT 0, asignacion datetime NULL, enviopagado bit NOT NULL DEFAULT 0, diet_restrictions nvarchar(250) NULL, imprimenotabluetooth bit NULL, datosimpresionnotaconsumo nvarchar(max) NULL)
GO
CREATE TABLE cheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, seriefolio nvarchar(250) NULL, numcheque decimal(18,0) NULL, fecha datetime NULL, salidarepartidor datetime NULL, arriborepartidor datetime NULL, cierre datetime NULL, mesa nvarchar(255) NULL, nopersonas decimal(18,4) NULL, idmesero nvarchar(7) NULL, pagado bit NULL, cancelado bit NULL, impreso bit NULL, impresiones decimal(18,4) NULL, cambio decimal(18,4) NULL, descuento decimal(18,4) NULL, reabiertas decimal(18,4) NULL, razoncancelado nvarchar(255) NULL, orden decimal(18,0) NULL, facturado bit NULL, idcliente nvarchar(13) NULL, idarearestaurant nvarchar(5) NULL, idempresa nvarchar(5) NULL, tipodeservicio decimal(18,0) NULL, idturno decimal(18,4) NULL, usuariocancelo nvarchar(7) NULL, comentariodescuento nvarchar(255) NULL, estacion nvarchar(30) NULL, cambiorepartidor decimal(18,4) NULL, usuariodescuento nvarchar(7) NULL, fechacancelado datetime NULL, idtipodescuento nvarchar(5) NULL, numerotarjeta nvarchar(20) NULL, folionotadeconsumo decimal(18,4) NULL, notadeconsumo bit NULL, propinapagada bit NULL, propinafoliomovtocaja decimal(18,4) NULL, puntosmonederogenerados decimal(18,4) NULL, propinaincluida decimal(18,4) NULL, tarjetadescuento nvarchar(20) NULL, porcentajefac decimal(18,4) NULL, propinamanual bit NULL, usuariopago nvarchar(7) NULL, idclientefacturacion nvarchar(13) NULL, observaciones nvarchar(255) NULL, idclientedomicilio nvarchar(13) NULL, iddireccion nvarchar(13) NULL, telefonousadodomicilio nvarchar(20) NULL, totalarticulos decimal(18,4) NULL, subtotal decimal(18,4) NULL, subtotalsinimpuestos decimal(18,4) NULL, total decimal(18,4) NULL, totalconpropina decimal(18,4) NULL, totalimpuesto1 decimal(18,4) NULL, foliotempcheques bigint NOT NULL DEFAULT 0, cargo decimal(18,4) NULL, totalconcargo decimal(18,4) NULL, totalconpropinacargo decimal(18,4) NULL, descuentoimporte decimal(18,4) NULL, efectivo decimal(18,4) NULL, tarjeta decimal(18,4) NULL, vales decimal(18,4) NULL, otros decimal(18,4) NULL, propina decimal(18,4) NULL, propinatarjeta decimal(18,4) NULL, campoadicional1 nvarchar(255) NULL, idreservacion nvarchar(50) NULL, idcomisionista nvarchar(13) NULL, importecomision decimal(18,4) NULL, comisionpagada bit NULL, fechapagocomision datetime NULL, foliopagocomision decimal(18,4) NULL, tipoventarapida decimal(18,4) NULL, callcenter bit NULL, idordencompra bigint NULL, totalsindescuento decimal(18,4) NULL, totalalimentos decimal(18,4) NULL, totalbebidas decimal(18,4) NULL, totalotros decimal(18,4) NULL, totaldescuentos decimal(18,4) NULL, totaldescuentoalimentos decimal(18,4) NULL, totaldescuentobebidas decimal(18,4) NULL, totaldescuentootros decimal(18,4) NULL, totalcortesias decimal(18,4) NULL, totalcortesiaalimentos decimal(18,4) NULL, totalcortesiabebidas decimal(18,4) NULL, totalcortesiaotros decimal(18,4) NULL, totaldescuentoycortesia decimal(18,4) NULL, totalalimentossindescuentos decimal(18,4) NULL, totalbebidassindescuentos decimal(18,4) NULL, totalotrossindescuentos decimal(18,4) NULL, descuentocriterio decimal(18,4) NULL, descuentomonedero decimal(18,4) NULL, idmenucomedor nvarchar(8) NULL, subtotalcondescuento decimal(18,4) NULL, comisionpax decimal(18,4) NULL, procesadointerfaz bit NULL, domicilioprogramado bit NULL, fechadomicilioprogramado datetime NULL, enviado bit NULL, ncf nvarchar(40) NULL, numerocuenta nvarchar(80) NULL, codigo_unico_af nvarchar(80) NULL, estatushub int NULL, idfoliohub decimal(18,4) NULL, EnviadoRW bit NULL, usuarioapertura nvarchar(5) NULL, titulartarjetamonedero nvarchar(20) NULL, saldoanteriormonedero decimal(18,4) NULL, autorizacionfolio nvarchar(20) NULL, fechalimiteemision datetime NULL, totalimpuestod1 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod2 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod3 decimal(18,4) NOT NULL DEFAULT 0, idmotivocancela nvarchar(5) NULL, sistema_envio int NULL, idformadepagoDescuento nvarchar(5) NULL, titulartarjetamonederodescuento nvarchar(20) NULL, c_iddispositivo int NULL, salerestaurantid nvarchar(50) NULL, timemarktoconfirmed datetime NULL, timemarktodelivery datetime NULL, timemarktodeliveryarrive datetime NULL, esalestatus int NULL, statusSR int NULL, paymentreference nvarchar(50) NULL, deliverycharge decimal(18,4) NULL, comandaimpresa bit NULL, surveycode nvarchar(8) NULL, intentoEnvioAF int NOT NULL DEFAULT 0, foodorder int NULL, cashpaymentwith decimal(18,4) NULL, paymentmethod_id int NULL, TKC_Token nvarchar(250) NULL, TKC_Transaction nvarchar(250) NULL, TKC_Authorization nvarchar(250) NULL, TKC_Cupon nvarchar(250) NULL, TKC_ExpirationDate nvarchar(250) NULL, TKC_Recompensa decimal(18,4) NULL, campoadicional2 nvarchar(100) NULL, campoadicional3 nvarchar(100) NULL, estrateca_CardNumber nvarchar(250) NULL, estrateca_VoucherText nvarchar(250) NULL, campoadicional4 nvarchar(100) NULL, campoadicional5 nvarchar(100) NULL, sacoa_CardNumber nvarchar(250) NULL, sacoa_credits decimal(18,4) NULL, estrateca_TypeDisccount nvarchar(250) NULL, estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL, estrateca_DiscountAmount decimal(18,4) NULL, desc_imp_original decimal(18,4) NULL, donativo decimal(18,4) NULL, totalcondonativo decimal(18,4) NULL, totalconpropinacargodonativo decimal(18,4) NULL, orderreference nvarchar(250) NULL, appname nvarchar(250) NULL, paymentproviderid nvarchar(250) NULL, paymentprovider nvarchar(250) NULL, ChangeStatusSRX bit NULL, DateDownload datetime NULL, comandaimpresacancelada bit NULL, empaquetado datetime NULL, status_domicilio int NOT NULL DEFAULT 0, asignacion datetime NULL, enviopagado bit NOT NULL DEFAULT 0, diet_restrictions nvarchar(250) NULL)
GO
CREATE TABLE tempcheqdet (foliodet bigint NOT NULL, movimiento decimal(18,0) NOT NULL DEFAULT 0, comanda nvarchar(250) NULL, cantidad decimal(18,4) NULL, idproducto nvarchar(250) NULL, descuento decimal(18,4) NOT NULL DEFAULT 0, precio decimal(18,4) NULL, impuesto1 decimal(18,4) NOT NULL DEFAULT 0, impuesto2 decimal(18,4) NOT NULL DEFAULT 0, impuesto3 decimal(18,4) NOT NULL DEFAULT 0, preciosinimpuestos decimal(18,4) NULL, tiempo nvarchar(250) NULL, hora datetime NULL, modificador bit NOT NULL DEFAULT 0, mitad decimal(18,0) NOT NULL DEFAULT 0, comentario nvarchar(250) NULL, idestacion nvarchar(250) NULL, usuariodescuento nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL, idtipodescuento nvarchar(250) NULL, horaproduccion datetime NULL, idproductocompuesto nvarchar(250) NULL, productocompuestoprincipal bit NOT NULL DEFAULT 0, preciocatalogo decimal(18,4) NULL, marcar bit NOT NULL DEFAULT 0, idmeseroproducto nvarchar(250) NULL, prioridadproduccion nvarchar(250) NULL, comanda_impresa bit NOT NULL DEFAULT 0, idcortesia nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL, estadomonitor decimal(18,0) NOT NULL DEFAULT 0, llavemovto nvarchar(250) NULL, horameserofinalizado datetime NULL, meserofinalizado nvarchar(250) NULL, folioproduccion smallint NULL DEFAULT 0, nivel decimal(18,0) NOT NULL DEFAULT 0, sistema_envio int NOT NULL DEFAULT 0, promovolumen bit NOT NULL DEFAULT 0, iddispositivo int NOT NULL DEFAULT 0, productsyncidsr int NOT NULL DEFAULT 0, subtotalsrx decimal(18,4) NOT NULL DEFAULT 0, totalsrx decimal(18,4) NOT NULL DEFAULT 0, idlistaprecio int NULL, tipocambio decimal(18,4) NULL, idmovtobillar bigint NOT NULL DEFAULT 0, impuestoimporte3 decimal(18,4) NOT NULL DEFAULT 0, estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL, estrateca_DiscountAmount decimal(18,4) NOT NULL DEFAULT 0, saledetailid nvarchar(250) NULL, procesadosrx bit NOT NULL DEFAULT 0, estatuspatin decimal(5,0) DEFAULT 0)
GO
CREATE TABLE cheqdet (foliodet bigint NOT NULL, movimiento decimal(18,0) NOT NULL DEFAULT 0, comanda nvarchar(250) NULL, cantidad decimal(18,4) NULL, idproducto nvarchar(250) NULL, descuento decimal(18,4) NOT NULL DEFAULT 0, precio decimal(18,4) NULL, impuesto1 decimal(18,4) NOT NULL DEFAULT 0, impuesto2 decimal(18,4) NOT NULL DEFAULT 0, impuesto3 decimal(18,4) NOT NULL DEFAULT 0, preciosinimpuestos decimal(18,4) NULL, tiempo nvarchar(250) NULL, hora datetime NULL, modificador bit NOT NULL DEFAULT 0, mitad decimal(18,0) NOT NULL DEFAULT 0, comentario nvarchar(250) NULL, idestacion nvarchar(250) NULL, usuariodescuento nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL, idtipodescuento nvarchar(250) NULL, horaproduccion datetime NULL, idproductocompuesto nvarchar(250) NULL, productocompuestoprincipal bit NOT NULL DEFAULT 0, preciocatalogo decimal(18,4) NULL, marcar bit NOT NULL DEFAULT 0, idmeseroproducto nvarchar(250) NULL, prioridadproduccion nvarchar(250) NULL, comanda_impresa bit NOT NULL DEFAULT 0, idcortesia nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL, estadomonitor decimal(18,0) NOT NULL DEFAULT 0, llavemovto nvarchar(250) NULL, horameserofinalizado datetime NULL, meserofinalizado nvarchar(250) NULL, folioproduccion smallint NULL, nivel decimal(18,0) NOT NULL DEFAULT 0, sistema_envio int NOT NULL DEFAULT 0, promovolumen bit NOT NULL DEFAULT 0, iddispositivo int NOT NULL DEFAULT 0, productsyncidsr int NOT NULL DEFAULT 0, subtotalsrx decimal(18,4) NOT NULL DEFAULT 0, totalsrx decimal(18,4) NOT NULL DEFAULT 0, idlistaprecio int NULL, tipocambio decimal(18,4) NULL, idmovtobillar bigint NOT NULL DEFAULT 0, impuestoimporte3 decimal(18,4) NOT NULL DEFAULT 0, estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL, estrateca_DiscountAmount decimal(18,4) NOT NULL DEFAULT 0, saledetailid nvarchar(250) NULL, procesadosrx bit NOT NULL DEFAULT 0, estatuspatin decimal(5,0), idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempchequespagos (folio bigint NOT NULL, idformadepago nvarchar(250) NULL, importe decimal(18,4) NOT NULL DEFAULT 0, propina decimal(18,4) NOT NULL DEFAULT 0, tipodecambio decimal(18,4) NOT NULL DEFAULT 0, referencia nvarchar(250) NULL, sistema_envio int NOT NULL DEFAULT 0, cardBrand varchar(50) NULL)
GO
CREATE TABLE chequespagos (folio bigint NOT NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL, tipodecambio money NULL, referencia nvarchar(100) NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempcheqpedidos (foliocheque bigint NOT NULL, idpedido varchar(20) NULL)
GO
CREATE TABLE cheqpedidos (foliocheque bigint NOT NULL, idpedido varchar(20) NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempcancela (foliocheque bigint NOT NULL, cantidad decimal(18,4) NULL, razon nvarchar(250) NULL, usuario nvarchar(250) NULL, fecha datetime NULL, saledetailid nvarchar(250) NULL, procesadosrx bit NOT NULL DEFAULT 0, idproducto nvarchar(20) NULL)
GO
CREATE TABLE cancela (foliocheque bigint NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempbitacoratarjetacredito (folio bigint NULL)
GO
CREATE TABLE tempbitacoraeasygoband (folio bigint NULL)
GO
CREATE TABLE bitacoraeasygoband (folio bigint NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE numerostarjetas (foliocuenta bigint NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempfoliosfacturados (folio bigint NULL)
GO
CREATE TABLE foliosfacturados (folio bigint NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE bitacoratarjetacredito (folio bigint NULL, idturno_cierre bigint NULL, procesado int NULL, tempnumcheque bigint NULL, approvalcode varchar(50) NULL)
GO
CREATE TABLE tempnumerostarjetas (foliocuenta bigint NOT NULL, idformadepago nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL, importe decimal(18,4) NULL, usuarioautorizo nvarchar(250) NULL, titulartarjetamonedero nvarchar(250) NULL, saldoanteriormonedero decimal(18,4) NULL, sistema int NULL, foliokiosco uniqueidentifier NULL)
GO
CREATE TABLE productosenproduccion (folio decimal(18,0) NOT NULL, idproducto nvarchar(250) NULL, idmonitor nvarchar(250) NULL, movimiento decimal(18,0) NULL, cantidad decimal(18,4) NULL, comentario nvarchar(250) NULL, tiempo nvarchar(250) NULL, hora datetime NULL, modificador bit NOT NULL DEFAULT 0, estadomonitor decimal(18,0) NULL, idproductocompuesto nvarchar(250) NULL, productocompuestoprincipal bit NOT NULL DEFAULT 0, minutospreparacion decimal(18,4) NULL, minutosalerta decimal(18,4) NULL, horaproduccion datetime NULL, cancelado bit NULL, prioridad nvarchar(250) NULL, enviadomonitor bit NULL)
GO
CREATE TABLE cuentaspagos (folio bigint NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL, tipodecambio money NULL, referencia nvarchar(100) NULL, foliokiosco uniqueidentifier NULL)
GO
CREATE TABLE cuentas_procesar (id int NOT NULL, idcuenta varchar(20) NULL, idcomanda int NULL, productos nvarchar(max) NULL, contador int NULL)
GO
CREATE TABLE comandas (folio varchar(20) NOT NULL, usado bit NULL, idmesero varchar(10) NULL)
GO
CREATE TABLE mesas (idmesa nvarchar(20) NOT NULL, estatus_ocupacion smallint NOT NULL DEFAULT 0, idarearestaurant nvarchar(10) NULL, personas decimal(5,0) NULL)
GO
CREATE TABLE mesasasignadas (idmesaasignada int IDENTITY(1,1) NOT NULL PRIMARY KEY, idmesa nvarchar(20) NULL, folio bigint NULL, activo smallint NULL, idmesero nvarchar(250) NULL)
GO
CREATE TABLE areasrestaurant (idarearestaurant nvarchar(5) NULL, descripcion nvarchar(30) NULL, idtiposervicio decimal(18,0) NOT NULL DEFAULT 0, WorkspaceId uniqueidentifier NULL)
GO
CREATE TABLE folios (serie nvarchar(3) NOT NULL, ultimofolio decimal(18,0) NULL, ultimaorden decimal(18,0) NULL, ultimofolionotadeconsumo decimal(18,0) NULL, ultimofolioproduccion decimal(18,0) NULL, autorizacion nvarchar(20) NULL, fechalimite datetime NULL, rangoautinicio decimal(18,4) NULL, rangoautfin decimal(18,4) NULL, sincronizar_autofactura bit NULL)
GO
ALTER TABLE configuracion ADD propinaincluida bit NULL
GO
ALTER TABLE configuracion ADD nopermitircerrarturnocuentasabiertas bit NULL
GO
ALTER TABLE parametros2 ADD tipocuentabierta int NULL
GO
ALTER TABLE parametros ADD ultimoturno bigint NULL
GO
ALTER TABLE parametros ADD tipocalcularpropina int NULL
GO
ALTER TABLE meseros ADD capturarestringidamesas bit NULL
GO
ALTER TABLE estaciones ADD seriefolio varchar(10) NULL
GO
ALTER TABLE productos ADD CAPTURAR_PENDIENTES bit NOT NULL DEFAULT 0
GO
ALTER TABLE configuracion_ws ADD configuracion_vigencia int NULL
GO
CREATE TABLE ws_cloud (WSUrl varchar(250) NULL, WSIDSistema int NULL)
GO
CREATE TABLE bitacorasistema (seriefolio nvarchar(5) NULL, fecha datetime NULL, usuario nvarchar(10) NULL, evento nvarchar(100) NULL, valores nvarchar(250) NULL, estacion nvarchar(30) NULL, idempresa nvarchar(5) NULL, numcheque bigint NULL, usuariosolicita nvarchar(10) NULL, tipoalerta int NOT NULL DEFAULT 0)
GO
CREATE TABLE servicecodes (servicecode varchar(10) NOT NULL)
GO
CREATE TABLE modificadores (idproducto varchar(20) NULL, idmodificador varchar(20) NULL, precio money NULL, idgruposmodificadores varchar(10) NULL)
GO
CREATE TABLE gruposmodificadoresproductos (idproducto varchar(20) NULL, idgruposmodificadores varchar(10) NULL, forzarcaptura bit NULL, maximomodificadores smallint NULL)
GO
CREATE TABLE tempnotificaciones (id_notificacion int IDENTITY(1,1) NOT NULL PRIMARY KEY, foliocuenta bigint NULL, idcuenta varchar(20) NULL, idmesero varchar(10) NULL, mensaje nvarchar(250) NULL, hora datetime NULL, tipo_notificacion int NULL, estatus_notificacion int NOT NULL DEFAULT 0, hora_leido datetime NULL, sistema_leido int NULL)
GO
CREATE TABLE gruposdeproductosvisibles (idestacion varchar(20) NOT NULL, idgrupo varchar(10) NOT NULL, visible bit NULL, visiblesiempre bit NULL, aplicalunes bit NULL, aplicamartes bit NULL, aplicamiercoles bit NULL, aplicajueves bit NULL, aplicaviernes bit NULL, aplicasabado bit NULL, aplicadomingo bit NULL, lunesinicio varchar(10) NULL, lunesfin varchar(10) NULL, lunesdiafin decimal(5,0) NULL, martesinicio varchar(10) NULL, martesfin varchar(10) NULL, martesdiafin decimal(5,0) NULL, miercolesinicio varchar(10) NULL, miercolesfin varchar(10) NULL, miercolesdiafin decimal(5,0) NULL, juevesinicio varchar(10) NULL, juevesfin varchar(10) NULL, juevesdiafin decimal(5,0) NULL, viernesinicio varchar(10) NULL, viernesfin varchar(10) NULL, viernesdiafin decimal(5,0) NULL, sabadoinicio varchar(10) NULL, sabadofin varchar(10) NULL, sabadodiafin decimal(5,0) NULL, domingoinicio varchar(10) NULL, domingofin varchar(10) NULL, domingodiafin decimal(5,0) NULL)
-- 019 MenuElectronico (004 DominioDatos maps these; NHibernate's SchemaUpdate may add what it misses).
-- The tables stand in the 006 blocks above; these are the columns 019 adds, one ALTER a batch.
-- Company menu data (Empresa), menu groups and products (Grupo, Producto)
ALTER TABLE empresas ADD nombre nvarchar(max) NULL
GO
ALTER TABLE empresas ADD imagen_logo_menu nvarchar(max) NULL
GO
ALTER TABLE empresas ADD imagen_portada_menu nvarchar(max) NULL
GO
ALTER TABLE empresas ADD reportes_grafica_kpi nvarchar(255) NULL
GO
ALTER TABLE grupos ADD imagen_menu nvarchar(max) NULL
GO
ALTER TABLE grupos ADD imagenmenuelectronico varbinary(max) NULL
GO
ALTER TABLE productos ADD imagen_menu nvarchar(max) NULL
GO
ALTER TABLE productos ADD capturar_pendientes bit NOT NULL DEFAULT 0
GO
ALTER TABLE productos ADD imagenmenuelectronico varbinary(max) NULL
GO
-- Kiosk options, payment methods, settings (Kiosko/Configuracion); app 19 also holds require_sync (SyncUtil)
ALTER TABLE formasdepago ADD tipo decimal(5,0) NULL
GO
ALTER TABLE ConfiguracionKiosco ADD ImprimirComandaPagarCaja bit NULL
GO
ALTER TABLE parametros3 ADD accountid nvarchar(255) NULL
GO
ALTER TABLE app_settings ADD id bigint NULL
GO
-- Kiosk images (start, promotional, backgrounds) and food-court connections
ALTER TABLE ImagenesKiosco ADD IdImagen uniqueidentifier NULL
GO
ALTER TABLE ImagenesKiosco ADD IdEmpresa nvarchar(255) NULL
GO
ALTER TABLE ImagenesKiosco ADD Imagen nvarchar(max) NULL
GO
ALTER TABLE ConexionKiosko ADD Imagen nvarchar(max) NULL
GO
-- 012 ServiceSRAPP (online-orders sync; 001 SRLicense reads registro_licencias, empresas, parametros3, SyncronizationControl)
-- Tables of its EF model (Contexto/ContextDB.cs): every mapped column, since it reads them with select *
CREATE TABLE Tempcheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, seriefolio nvarchar(250) NULL,
 numcheque bigint NULL, fecha datetime NULL, salidarepartidor datetime NULL, arriborepartidor datetime NULL,
 cierre datetime NULL, mesa nvarchar(250) NULL, nopersonas int NULL, idmesero nvarchar(250) NULL,
 pagado bit NULL, cancelado bit NULL, impreso bit NULL, impresiones int NULL, cambio decimal(18,4) NULL,
 descuento decimal(18,4) NULL, reabiertas int NULL, razoncancelado nvarchar(250) NULL,
 orden decimal(18,0) NULL, facturado bit NULL, idcliente nvarchar(250) NULL,
 idarearestaurant nvarchar(250) NULL, idempresa nvarchar(250) NULL, tipodeservicio int NULL,
 idturno bigint NULL, usuariocancelo nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL,
 estacion nvarchar(250) NULL, cambiorepartidor decimal(18,4) NULL, usuariodescuento nvarchar(250) NULL,
 fechacancelado datetime NULL, idtipodescuento nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL,
 folionotadeconsumo bigint NULL, notadeconsumo bit NULL, propinapagada bit NULL,
 propinafoliomovtocaja bigint NULL, puntosmonederogenerados decimal(18,4) NULL,
 propinaincluida decimal(18,4) NULL, tarjetadescuento nvarchar(250) NULL, porcentajefac decimal(18,4) NULL,
 propinamanual bit NULL, usuariopago nvarchar(250) NULL, idclientefacturacion nvarchar(250) NULL,
 cuentaenuso bit NULL, observaciones nvarchar(250) NULL, idclientedomicilio nvarchar(250) NULL,
 iddireccion nvarchar(250) NULL, telefonousadodomicilio nvarchar(250) NULL,
 totalarticulos decimal(18,4) NULL, subtotal decimal(18,4) NULL, subtotalsinimpuestos decimal(18,4) NULL,
 total decimal(18,4) NULL, totalconpropina decimal(18,4) NULL, totalimpuesto1 decimal(18,4) NULL,
 cargo decimal(18,4) NULL, totalconcargo decimal(18,4) NULL, totalconpropinacargo decimal(18,4) NULL,
 descuentoimporte decimal(18,4) NULL, efectivo decimal(18,4) NULL, tarjeta decimal(18,4) NULL,
 vales decimal(18,4) NULL, otros decimal(18,4) NULL, propina decimal(18,4) NULL,
 propinatarjeta decimal(18,4) NULL, campoadicional1 nvarchar(250) NULL, idreservacion nvarchar(250) NULL,
 idcomisionista nvarchar(250) NULL, importecomision decimal(18,4) NULL, comisionpagada bit NULL,
 fechapagocomision datetime NULL, foliopagocomision decimal(18,4) NULL, tipoventarapida decimal(18,4) NULL,
 callcenter bit NULL, idordencompra bigint NULL, totalsindescuento decimal(18,4) NULL,
 totalalimentos decimal(18,4) NULL, totalbebidas decimal(18,4) NULL, totalotros decimal(18,4) NULL,
 totaldescuentos decimal(18,4) NULL, totaldescuentoalimentos decimal(18,4) NULL,
 totaldescuentobebidas decimal(18,4) NULL, totaldescuentootros decimal(18,4) NULL,
 totalcortesias decimal(18,4) NULL, totalcortesiaalimentos decimal(18,4) NULL,
 totalcortesiabebidas decimal(18,4) NULL, totalcortesiaotros decimal(18,4) NULL,
 totaldescuentoycortesia decimal(18,4) NULL, totalalimentossindescuentos decimal(18,4) NULL,
 totalbebidassindescuentos decimal(18,4) NULL, totalotrossindescuentos decimal(18,4) NULL,
 descuentocriterio decimal(18,4) NULL, descuentomonedero decimal(18,4) NULL,
 idmenucomedor nvarchar(250) NULL, subtotalcondescuento decimal(18,4) NULL, comisionpax decimal(18,4) NULL,
 procesadointerfaz bit NULL, domicilioprogramado bit NULL, fechadomicilioprogramado datetime NULL,
 enviado bit NULL, ncf nvarchar(250) NULL, numerocuenta nvarchar(250) NULL,
 codigo_unico_af nvarchar(250) NULL, estatushub int NULL, idfoliohub decimal(18,4) NULL, EnviadoRW bit NULL,
 usuarioapertura nvarchar(250) NULL, titulartarjetamonedero nvarchar(250) NULL,
 saldoanteriormonedero decimal(18,4) NULL, autorizacionfolio nvarchar(250) NULL,
 fechalimiteemision datetime NULL, totalimpuestod1 decimal(18,4) NOT NULL DEFAULT 0,
 totalimpuestod2 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod3 decimal(18,4) NOT NULL DEFAULT 0,
 idmotivocancela nvarchar(250) NULL, sistema_envio int NULL, idformadepagoDescuento nvarchar(250) NULL,
 titulartarjetamonederodescuento nvarchar(250) NULL, c_iddispositivo int NULL,
 salerestaurantid nvarchar(250) NULL, timemarktoconfirmed datetime NULL, timemarktodelivery datetime NULL,
 timemarktodeliveryarrive datetime NULL, esalestatus int NULL, statusSR int NULL,
 paymentreference nvarchar(250) NULL, deliverycharge decimal(18,4) NULL, comandaimpresa bit NULL,
 surveycode nvarchar(250) NULL, intentoEnvioAF int NOT NULL DEFAULT 0, foodorder int NULL,
 cashpaymentwith decimal(18,4) NULL, paymentmethod_id int NULL, pedidovistosrx bit NULL,
 impresoenbitacorasrm bit NULL, cuentapagadaprocesada bit NULL, TKC_Token nvarchar(250) NULL,
 TKC_Transaction nvarchar(250) NULL, TKC_Authorization nvarchar(250) NULL, TKC_Cupon nvarchar(250) NULL,
 TKC_ExpirationDate nvarchar(250) NULL, TKC_Recompensa decimal(18,4) NULL,
 campoadicional2 nvarchar(250) NULL, campoadicional3 nvarchar(250) NULL,
 estrateca_CardNumber nvarchar(250) NULL, estrateca_VoucherText nvarchar(250) NULL,
 campoadicional4 nvarchar(250) NULL, campoadicional5 nvarchar(250) NULL, sacoa_CardNumber nvarchar(250) NULL,
 sacoa_credits decimal(18,4) NULL, estrateca_TypeDisccount nvarchar(250) NULL,
 estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL,
 estrateca_DiscountAmount decimal(18,4) NULL, desc_imp_original decimal(18,4) NULL,
 donativo decimal(18,4) NULL, totalcondonativo decimal(18,4) NULL,
 totalconpropinacargodonativo decimal(18,4) NULL, orderreference nvarchar(250) NULL,
 appname nvarchar(250) NULL, paymentproviderid nvarchar(250) NULL, paymentprovider nvarchar(250) NULL,
 ChangeStatusSRX bit NULL, DateDownload datetime NULL, comandaimpresacancelada bit NULL,
 empaquetado datetime NULL, status_domicilio int NOT NULL DEFAULT 0, asignacion datetime NULL,
 enviopagado bit NOT NULL DEFAULT 0, diet_restrictions nvarchar(250) NULL)
GO
CREATE TABLE cheques (folio bigint NOT NULL, seriefolio nvarchar(250) NULL, numcheque decimal(18,0) NULL,
 fecha datetime NULL, salidarepartidor datetime NULL, arriborepartidor datetime NULL, cierre datetime NULL,
 mesa nvarchar(255) NULL, nopersonas decimal(18,4) NULL, idmesero nvarchar(7) NULL, pagado bit NULL,
 cancelado bit NULL, impreso bit NULL, impresiones decimal(18,4) NULL, cambio decimal(18,4) NULL,
 descuento decimal(18,4) NULL, reabiertas decimal(18,4) NULL, razoncancelado nvarchar(255) NULL,
 orden decimal(18,0) NULL, facturado bit NULL, idcliente nvarchar(13) NULL,
 idarearestaurant nvarchar(5) NULL, idempresa nvarchar(5) NULL, tipodeservicio decimal(18,0) NULL,
 idturno decimal(18,4) NULL, usuariocancelo nvarchar(7) NULL, comentariodescuento nvarchar(255) NULL,
 estacion nvarchar(30) NULL, cambiorepartidor decimal(18,4) NULL, usuariodescuento nvarchar(7) NULL,
 fechacancelado datetime NULL, idtipodescuento nvarchar(5) NULL, numerotarjeta nvarchar(20) NULL,
 folionotadeconsumo decimal(18,4) NULL, notadeconsumo bit NULL, propinapagada bit NULL,
 propinafoliomovtocaja decimal(18,4) NULL, puntosmonederogenerados decimal(18,4) NULL,
 propinaincluida decimal(18,4) NULL, tarjetadescuento nvarchar(20) NULL, porcentajefac decimal(18,4) NULL,
 propinamanual bit NULL, usuariopago nvarchar(7) NULL, idclientefacturacion nvarchar(13) NULL,
 observaciones nvarchar(255) NULL, idclientedomicilio nvarchar(13) NULL, iddireccion nvarchar(13) NULL,
 telefonousadodomicilio nvarchar(20) NULL, totalarticulos decimal(18,4) NULL, subtotal decimal(18,4) NULL,
 subtotalsinimpuestos decimal(18,4) NULL, total decimal(18,4) NULL, totalconpropina decimal(18,4) NULL,
 totalimpuesto1 decimal(18,4) NULL, foliotempcheques bigint NOT NULL DEFAULT 0, cargo decimal(18,4) NULL,
 totalconcargo decimal(18,4) NULL, totalconpropinacargo decimal(18,4) NULL,
 descuentoimporte decimal(18,4) NULL, efectivo decimal(18,4) NULL, tarjeta decimal(18,4) NULL,
 vales decimal(18,4) NULL, otros decimal(18,4) NULL, propina decimal(18,4) NULL,
 propinatarjeta decimal(18,4) NULL, campoadicional1 nvarchar(255) NULL, idreservacion nvarchar(50) NULL,
 idcomisionista nvarchar(13) NULL, importecomision decimal(18,4) NULL, comisionpagada bit NULL,
 fechapagocomision datetime NULL, foliopagocomision decimal(18,4) NULL, tipoventarapida decimal(18,4) NULL,
 callcenter bit NULL, idordencompra bigint NULL, totalsindescuento decimal(18,4) NULL,
 totalalimentos decimal(18,4) NULL, totalbebidas decimal(18,4) NULL, totalotros decimal(18,4) NULL,
 totaldescuentos decimal(18,4) NULL, totaldescuentoalimentos decimal(18,4) NULL,
 totaldescuentobebidas decimal(18,4) NULL, totaldescuentootros decimal(18,4) NULL,
 totalcortesias decimal(18,4) NULL, totalcortesiaalimentos decimal(18,4) NULL,
 totalcortesiabebidas decimal(18,4) NULL, totalcortesiaotros decimal(18,4) NULL,
 totaldescuentoycortesia decimal(18,4) NULL, totalalimentossindescuentos decimal(18,4) NULL,
 totalbebidassindescuentos decimal(18,4) NULL, totalotrossindescuentos decimal(18,4) NULL,
 descuentocriterio decimal(18,4) NULL, descuentomonedero decimal(18,4) NULL, idmenucomedor nvarchar(8) NULL,
 subtotalcondescuento decimal(18,4) NULL, comisionpax decimal(18,4) NULL, procesadointerfaz bit NULL,
 domicilioprogramado bit NULL, fechadomicilioprogramado datetime NULL, enviado bit NULL,
 ncf nvarchar(40) NULL, numerocuenta nvarchar(80) NULL, codigo_unico_af nvarchar(80) NULL,
 estatushub int NULL, idfoliohub decimal(18,4) NULL, EnviadoRW bit NULL, usuarioapertura nvarchar(5) NULL,
 titulartarjetamonedero nvarchar(20) NULL, saldoanteriormonedero decimal(18,4) NULL,
 autorizacionfolio nvarchar(20) NULL, fechalimiteemision datetime NULL,
 totalimpuestod1 decimal(18,4) NOT NULL DEFAULT 0, totalimpuestod2 decimal(18,4) NOT NULL DEFAULT 0,
 totalimpuestod3 decimal(18,4) NOT NULL DEFAULT 0, idmotivocancela nvarchar(5) NULL, sistema_envio int NULL,
 idformadepagoDescuento nvarchar(5) NULL, titulartarjetamonederodescuento nvarchar(20) NULL,
 c_iddispositivo int NULL, salerestaurantid nvarchar(50) NULL, timemarktoconfirmed datetime NULL,
 timemarktodelivery datetime NULL, timemarktodeliveryarrive datetime NULL, esalestatus int NULL,
 statusSR int NULL, paymentreference nvarchar(50) NULL, deliverycharge decimal(18,4) NULL,
 comandaimpresa bit NULL, surveycode nvarchar(8) NULL, intentoEnvioAF int NOT NULL DEFAULT 0,
 foodorder int NULL, cashpaymentwith decimal(18,4) NULL, paymentmethod_id int NULL,
 TKC_Token nvarchar(250) NULL, TKC_Transaction nvarchar(250) NULL, TKC_Authorization nvarchar(250) NULL,
 TKC_Cupon nvarchar(250) NULL, TKC_ExpirationDate nvarchar(250) NULL, TKC_Recompensa decimal(18,4) NULL,
 campoadicional2 nvarchar(100) NULL, campoadicional3 nvarchar(100) NULL,
 estrateca_CardNumber nvarchar(250) NULL, estrateca_VoucherText nvarchar(250) NULL,
 campoadicional4 nvarchar(100) NULL, campoadicional5 nvarchar(100) NULL, sacoa_CardNumber nvarchar(250) NULL,
 sacoa_credits decimal(18,4) NULL, estrateca_TypeDisccount nvarchar(250) NULL,
 estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL,
 estrateca_DiscountAmount decimal(18,4) NULL, desc_imp_original decimal(18,4) NULL,
 donativo decimal(18,4) NULL, totalcondonativo decimal(18,4) NULL,
 totalconpropinacargodonativo decimal(18,4) NULL, orderreference nvarchar(250) NULL,
 appname nvarchar(250) NULL, paymentproviderid nvarchar(250) NULL, paymentprovider nvarchar(250) NULL,
 ChangeStatusSRX bit NULL, DateDownload datetime NULL, comandaimpresacancelada bit NULL,
 empaquetado datetime NULL, status_domicilio int NOT NULL DEFAULT 0, asignacion datetime NULL,
 enviopagado bit NOT NULL DEFAULT 0, diet_restrictions nvarchar(250) NULL)
GO
CREATE TABLE Tempcheqdet (foliodet bigint NOT NULL, movimiento decimal(18,0) NOT NULL DEFAULT 0,
 comanda nvarchar(250) NULL, cantidad decimal(18,4) NULL, idproducto nvarchar(250) NULL,
 descuento decimal(18,4) NOT NULL DEFAULT 0, precio decimal(18,4) NULL,
 impuesto1 decimal(18,4) NOT NULL DEFAULT 0, impuesto2 decimal(18,4) NOT NULL DEFAULT 0,
 impuesto3 decimal(18,4) NOT NULL DEFAULT 0, preciosinimpuestos decimal(18,4) NULL,
 tiempo nvarchar(250) NULL, hora datetime NULL, modificador bit NOT NULL DEFAULT 0,
 mitad decimal(18,0) NOT NULL DEFAULT 0, comentario nvarchar(250) NULL, idestacion nvarchar(250) NULL,
 usuariodescuento nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL,
 idtipodescuento nvarchar(250) NULL, horaproduccion datetime NULL, idproductocompuesto nvarchar(250) NULL,
 productocompuestoprincipal bit NOT NULL DEFAULT 0, preciocatalogo decimal(18,4) NULL,
 marcar bit NOT NULL DEFAULT 0, idmeseroproducto nvarchar(250) NULL, prioridadproduccion nvarchar(250) NULL,
 comanda_impresa bit NOT NULL DEFAULT 0, idcortesia nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL,
 estadomonitor decimal(18,0) NOT NULL DEFAULT 0, llavemovto nvarchar(250) NULL,
 horameserofinalizado datetime NULL, meserofinalizado nvarchar(250) NULL, folioproduccion smallint NULL,
 nivel decimal(18,0) NOT NULL DEFAULT 0, sistema_envio int NOT NULL DEFAULT 0,
 promovolumen bit NOT NULL DEFAULT 0, iddispositivo int NOT NULL DEFAULT 0,
 productsyncidsr int NOT NULL DEFAULT 0, subtotalsrx decimal(18,4) NOT NULL DEFAULT 0,
 totalsrx decimal(18,4) NOT NULL DEFAULT 0, idlistaprecio int NULL, tipocambio decimal(18,4) NULL,
 idmovtobillar bigint NOT NULL DEFAULT 0, impuestoimporte3 decimal(18,4) NOT NULL DEFAULT 0,
 estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL,
 estrateca_DiscountAmount decimal(18,4) NOT NULL DEFAULT 0, saledetailid nvarchar(250) NULL,
 procesadosrx bit NOT NULL DEFAULT 0)
GO
-- closed checks' lines, read by the QR-menu paid-accounts upload
CREATE TABLE cheqdet (foliodet bigint NOT NULL, movimiento decimal(18,0) NOT NULL DEFAULT 0,
 comanda nvarchar(250) NULL, cantidad decimal(18,4) NULL, idproducto nvarchar(250) NULL,
 descuento decimal(18,4) NOT NULL DEFAULT 0, precio decimal(18,4) NULL,
 impuesto1 decimal(18,4) NOT NULL DEFAULT 0, impuesto2 decimal(18,4) NOT NULL DEFAULT 0,
 impuesto3 decimal(18,4) NOT NULL DEFAULT 0, preciosinimpuestos decimal(18,4) NULL,
 tiempo nvarchar(250) NULL, hora datetime NULL, modificador bit NOT NULL DEFAULT 0,
 mitad decimal(18,0) NOT NULL DEFAULT 0, comentario nvarchar(250) NULL, idestacion nvarchar(250) NULL,
 usuariodescuento nvarchar(250) NULL, comentariodescuento nvarchar(250) NULL,
 idtipodescuento nvarchar(250) NULL, horaproduccion datetime NULL, idproductocompuesto nvarchar(250) NULL,
 productocompuestoprincipal bit NOT NULL DEFAULT 0, preciocatalogo decimal(18,4) NULL,
 marcar bit NOT NULL DEFAULT 0, idmeseroproducto nvarchar(250) NULL, prioridadproduccion nvarchar(250) NULL,
 comanda_impresa bit NOT NULL DEFAULT 0, idcortesia nvarchar(250) NULL, numerotarjeta nvarchar(250) NULL,
 estadomonitor decimal(18,0) NOT NULL DEFAULT 0, llavemovto nvarchar(250) NULL,
 horameserofinalizado datetime NULL, meserofinalizado nvarchar(250) NULL, folioproduccion smallint NULL,
 nivel decimal(18,0) NOT NULL DEFAULT 0, sistema_envio int NOT NULL DEFAULT 0,
 promovolumen bit NOT NULL DEFAULT 0, iddispositivo int NOT NULL DEFAULT 0,
 productsyncidsr int NOT NULL DEFAULT 0, subtotalsrx decimal(18,4) NOT NULL DEFAULT 0,
 totalsrx decimal(18,4) NOT NULL DEFAULT 0, idlistaprecio int NULL, tipocambio decimal(18,4) NULL,
 idmovtobillar bigint NOT NULL DEFAULT 0, impuestoimporte3 decimal(18,4) NOT NULL DEFAULT 0,
 estrateca_DiscountCode nvarchar(250) NULL, estrateca_DiscountID nvarchar(250) NULL,
 estrateca_DiscountAmount decimal(18,4) NOT NULL DEFAULT 0, saledetailid nvarchar(250) NULL,
 procesadosrx bit NOT NULL DEFAULT 0)
GO
CREATE TABLE TempcheqdetAuthSrx (foliodet bigint NOT NULL, movimiento decimal(18,0) NOT NULL DEFAULT 0,
 cantidad decimal(18,4) NULL, idproducto nvarchar(250) NULL, modificador bit NULL,
 comentario nvarchar(250) NULL, idproductocompuesto nvarchar(250) NULL, productocompuestoprincipal bit NULL,
 nivel decimal(18,0) NULL, saledetailid nvarchar(250) NULL)
GO
CREATE TABLE Tempchequespagos (folio bigint NOT NULL, idformadepago nvarchar(250) NULL,
 importe decimal(18,4) NOT NULL DEFAULT 0, propina decimal(18,4) NOT NULL DEFAULT 0,
 tipodecambio decimal(18,4) NOT NULL DEFAULT 0, referencia nvarchar(250) NULL,
 sistema_envio int NOT NULL DEFAULT 0)
GO
CREATE TABLE Tempnumerostarjetas (foliocuenta bigint NOT NULL, idformadepago nvarchar(250) NULL,
 numerotarjeta nvarchar(250) NULL, importe decimal(18,4) NULL, usuarioautorizo nvarchar(250) NULL,
 titulartarjetamonedero nvarchar(250) NULL, saldoanteriormonedero decimal(18,4) NULL, sistema int NULL)
GO
CREATE TABLE Productosenproduccion (folio decimal(18,0) NOT NULL, idproducto nvarchar(250) NULL,
 idmonitor nvarchar(250) NULL, movimiento decimal(18,0) NULL, cantidad decimal(18,4) NULL,
 comentario nvarchar(250) NULL, tiempo nvarchar(250) NULL, hora datetime NULL,
 modificador bit NOT NULL DEFAULT 0, estadomonitor decimal(18,0) NULL,
 idproductocompuesto nvarchar(250) NULL, productocompuestoprincipal bit NOT NULL DEFAULT 0,
 minutospreparacion decimal(18,4) NULL, minutosalerta decimal(18,4) NULL, horaproduccion datetime NULL,
 cancelado bit NULL, prioridad nvarchar(250) NULL, enviadomonitor bit NULL)
GO
CREATE TABLE bitacorasistema (seriefolio nvarchar(5) NULL, fecha datetime NULL,
 usuario nvarchar(10) NULL, evento nvarchar(100) NULL, valores nvarchar(250) NULL,
 estacion nvarchar(30) NULL, idempresa nvarchar(5) NULL, numcheque bigint NULL,
 usuariosolicita nvarchar(10) NULL, tipoalerta int NOT NULL DEFAULT 0)
GO
CREATE TABLE Folios (serie nvarchar(3) NOT NULL, ultimofolio decimal(18,0) NULL,
 ultimaorden decimal(18,0) NULL, ultimofolionotadeconsumo decimal(18,0) NULL,
 ultimofolioproduccion decimal(18,0) NULL, autorizacion nvarchar(20) NULL, fechalimite datetime NULL,
 rangoautinicio decimal(18,4) NULL, rangoautfin decimal(18,4) NULL, sincronizar_autofactura bit NULL)
GO
CREATE TABLE clientes (idcliente nvarchar(13) NOT NULL, nombre nvarchar(50) NULL,
 direccion nvarchar(50) NULL, codigopostal nvarchar(6) NULL, poblacion nvarchar(25) NULL,
 estado nvarchar(25) NULL, pais nvarchar(25) NULL, email nvarchar(50) NULL, rfc nvarchar(20) NULL,
 curp nvarchar(20) NULL, cumpleaños datetime NULL, limitedecredito decimal(18,4) NULL,
 limitecreditodiario decimal(18,4) NULL, descuento decimal(18,4) NULL, notas nvarchar(255) NULL,
 foliofiscal nvarchar(50) NULL, idtipodescuento nvarchar(5) NULL, tipofacturacion int NULL,
 procesadoweb bit NULL, nocobrarimpuestos bit NULL, contacto nvarchar(255) NULL,
 tarjetamonedero nvarchar(20) NULL, telefono1 nvarchar(20) NULL, telefono2 nvarchar(20) NULL,
 telefono3 nvarchar(20) NULL, telefono4 nvarchar(20) NULL, telefono5 nvarchar(20) NULL,
 femextipocliente decimal(18,4) NULL, giro nvarchar(20) NULL, tipocredito decimal(18,4) NULL,
 idtipocliente nvarchar(8) NULL, idtipomenu nvarchar(8) NULL, fechaalta datetime NULL,
 retenerimpuesto bit NOT NULL DEFAULT 0, tipocuenta decimal(18,4) NOT NULL DEFAULT 0,
 tipoclientencf decimal(18,4) NULL, dinerid nvarchar(50) NULL,
 descuentoprimeraventacomedoremp decimal(18,4) NOT NULL DEFAULT 0, idpais_SAT nvarchar(3) NULL,
 contemplarpropina bit NOT NULL DEFAULT 0, oblig_tributarias nvarchar(10) NULL)
GO
CREATE TABLE colonias (idcolonia nvarchar(20) NOT NULL, descripcion nvarchar(50) NULL,
 idzona nvarchar(5) NULL, tipo decimal(18,0) NOT NULL DEFAULT 0)
GO
CREATE TABLE direccionesdomicilio (dineraddressid nvarchar(50) NOT NULL, iddireccion nvarchar(13) NULL,
 idcliente nvarchar(13) NULL, idcolonia nvarchar(20) NULL, delegacion nvarchar(30) NULL,
 calle nvarchar(255) NULL, cruzamiento1 nvarchar(255) NULL, cruzamiento2 nvarchar(255) NULL,
 numeroexterior nvarchar(30) NULL, numerointerior nvarchar(30) NULL, codigopostal nvarchar(6) NULL,
 ciudad nvarchar(25) NULL, estado nvarchar(25) NULL, pais nvarchar(25) NULL, referencia nvarchar(255) NULL,
 latitude decimal(18,4) NULL, longitude decimal(18,4) NULL, district nvarchar(50) NULL)
GO
CREATE TABLE mesas (idmesa nvarchar(20) NOT NULL, estatus_ocupacion smallint NOT NULL DEFAULT 0,
 idarearestaurant nvarchar(10) NULL)
GO
CREATE TABLE mesasasignadas (idmesaasignada int IDENTITY(1,1) NOT NULL PRIMARY KEY, idmesa nvarchar(20) NULL,
 folio bigint NULL, activo smallint NULL, idmesero nvarchar(250) NULL)
GO
CREATE TABLE Tipodescuento (idtipodescuento nvarchar(250) NOT NULL, desc_tipodescuento nvarchar(250) NULL,
 descuento decimal(18,4) NOT NULL DEFAULT 0, Visible bit NOT NULL DEFAULT 0)
GO
CREATE TABLE PaymentMethodSRAPP (id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 PaymentMethodId int NOT NULL DEFAULT 0, Name nvarchar(250) NULL, StatusPayment bit NOT NULL DEFAULT 0,
 idformadepago nvarchar(250) NULL)
GO
ALTER TABLE Parametros2 ADD modificaent bit NOT NULL DEFAULT 0
GO
ALTER TABLE Parametros2 ADD foliocxc int NOT NULL DEFAULT 0
GO
CREATE TABLE Cuentasporcobrar (folio int NOT NULL, foliocxc int NOT NULL DEFAULT 0, fecha datetime NULL,
 idturno int NOT NULL DEFAULT 0, idcliente nvarchar(250) NULL, importe decimal(18,4) NULL,
 foliocuenta nvarchar(250) NULL, nota nvarchar(250) NULL, cancelado bit NULL,
 usuariocancelo nvarchar(250) NULL, pagada bit NULL, idempresa nvarchar(250) NULL,
 propina decimal(18,4) NULL, idsecundario nvarchar(250) NULL)
GO
CREATE TABLE SyncronizationControl (SyncronizationControlId nvarchar(250) NOT NULL,
 AccountId nvarchar(250) NULL, CompanyId nvarchar(250) NULL, Email nvarchar(250) NULL)
GO
CREATE TABLE workspace_settings (id int NOT NULL, idapp int NOT NULL DEFAULT 0,
 idarearestaurant nvarchar(250) NULL, descripcion nvarchar(250) NULL)
GO
CREATE TABLE Workspace_Apps (idapp int NOT NULL, nombreapp nvarchar(250) NULL, status int NOT NULL DEFAULT 0,
 ApplicationId uniqueidentifier NULL, ApplicationKey nvarchar(250) NULL)
GO
CREATE TABLE TaldaRiaControl (id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
 WorkspaceId uniqueidentifier NULL, EntityType tinyint NOT NULL DEFAULT 0,
 OperationType tinyint NOT NULL DEFAULT 0, IsSync bit NOT NULL DEFAULT 0, Attempts int NOT NULL DEFAULT 0,
 CreateDate datetime NULL, SyncDate datetime NULL)
GO
ALTER TABLE parametros3 ADD AuthorizedApp nvarchar(250) NULL
GO
ALTER TABLE parametros3 ADD estacionsrx nvarchar(250) NULL
GO
ALTER TABLE parametros3 ADD ventasOnline bit NOT NULL DEFAULT 0
GO
ALTER TABLE parametros3 ADD idformadepagosrx nvarchar(250) NULL
GO
ALTER TABLE parametros3 ADD AccountId nvarchar(250) NULL
GO
ALTER TABLE parametros3 ADD idpagoefectivosrx nvarchar(250) NULL
GO
ALTER TABLE formasdepago ADD tipo decimal(18,0) NOT NULL DEFAULT 0
GO
ALTER TABLE formasdepago ADD subtipo tinyint NOT NULL DEFAULT 0
GO
ALTER TABLE formasdepago ADD tipodecambio decimal(18,4) NOT NULL DEFAULT 0
GO
ALTER TABLE cuentas ADD clavemesero nvarchar(7) NULL
GO
ALTER TABLE cuentas ADD numeropersonas decimal(18,4) NULL
GO
ALTER TABLE cuentas ADD clavearea nvarchar(5) NULL
GO
ALTER TABLE cuentas ADD imprimir bit NOT NULL DEFAULT 0
GO
ALTER TABLE cuentas ADD tiposervicio decimal(18,0) NOT NULL DEFAULT 0
GO
ALTER TABLE cuentas ADD foliocuenta decimal(18,4) NOT NULL DEFAULT 0
GO
ALTER TABLE cuentas ADD idmesa nvarchar(20) NULL
GO
ALTER TABLE detallescuentas ADD clavemesa nvarchar(255) NULL
GO
ALTER TABLE detallescuentas ADD clave nvarchar(15) NULL
GO
ALTER TABLE detallescuentas ADD descripcion nvarchar(60) NULL
GO
ALTER TABLE detallescuentas ADD precio decimal(18,4) NULL
GO
ALTER TABLE detallescuentas ADD cantidad decimal(18,4) NULL
GO
ALTER TABLE detallescuentas ADD comentario nvarchar(255) NULL
GO
ALTER TABLE detallescuentas ADD tiempo nvarchar(50) NULL
GO
ALTER TABLE detallescuentas ADD modificador bit NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD estacion nvarchar(30) NULL
GO
ALTER TABLE detallescuentas ADD mitad decimal(18,0) NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD tiposerviciodet bigint NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD descuento decimal(18,4) NULL
GO
ALTER TABLE detallescuentas ADD movimiento decimal(18,0) NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD idproductocompuesto nvarchar(15) NULL
GO
ALTER TABLE detallescuentas ADD productocompuestoprincipal bit NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD nivel decimal(18,0) NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD idcomanda int NOT NULL DEFAULT 0
GO
ALTER TABLE detallescuentas ADD comanda nvarchar(50) NULL
GO
ALTER TABLE detallescuentas ADD sistema_envio int NOT NULL DEFAULT 0
GO

-- Tables its raw SQL and its settings' SQL read
ALTER TABLE empresas ADD nombre nvarchar(35) NULL
GO
ALTER TABLE empresas ADD razonsocial nvarchar(255) NULL
GO
ALTER TABLE empresas ADD direccion nvarchar(80) NULL
GO
ALTER TABLE empresas ADD sucursal nvarchar(30) NULL
GO
ALTER TABLE empresas ADD rfc nvarchar(20) NULL
GO
ALTER TABLE empresas ADD curp nvarchar(20) NULL
GO
ALTER TABLE empresas ADD telefono nvarchar(20) NULL
GO
ALTER TABLE empresas ADD giro nvarchar(20) NULL
GO
ALTER TABLE empresas ADD contacto nvarchar(20) NULL
GO
ALTER TABLE empresas ADD fax nvarchar(20) NULL
GO
ALTER TABLE empresas ADD email nvarchar(30) NULL
GO
ALTER TABLE estaciones ADD descripcion nvarchar(30) NULL
GO
ALTER TABLE estaciones ADD serie nvarchar(25) NULL
GO
ALTER TABLE estaciones ADD ip nvarchar(25) NULL
GO
ALTER TABLE estaciones ADD estado nvarchar(20) NULL
GO
ALTER TABLE estaciones ADD seriefolio nvarchar(5) NULL
GO
ALTER TABLE productosdetalle ADD heredarmonitormodificadores bit NULL
GO
ALTER TABLE parametros ADD impuesto1 decimal(10,4) NULL
GO
ALTER TABLE parametros ADD impuesto2 decimal(10,4) NULL
GO
ALTER TABLE parametros ADD impuesto3 decimal(10,4) NULL
GO
ALTER TABLE registro_licencias ADD fecha_vencimiento varchar(250) NULL
GO
CREATE TABLE areasrestaurant (idarearestaurant nvarchar(5) NULL, descripcion nvarchar(30) NULL,
 idtiposervicio decimal(18,0) NOT NULL DEFAULT 0, WorkspaceId uniqueidentifier NULL)
GO
CREATE TABLE Workspace_platform_settings (idapp int NULL, platform nvarchar(50) NULL,
 idarearestaurant nvarchar(10) NULL, descripcion nvarchar(100) NULL)
GO
CREATE TABLE productosmonitores (idproducto nvarchar(250) NULL, idmonitor nvarchar(250) NULL,
 minutosalerta decimal(18,4) NOT NULL DEFAULT 0, minutospreparacion decimal(18,4) NOT NULL DEFAULT 0)
GO
CREATE TABLE tempcancela (foliocheque bigint NOT NULL, cantidad decimal(18,4) NULL, razon nvarchar(250) NULL,
 usuario nvarchar(250) NULL, fecha datetime NULL, saledetailid nvarchar(250) NULL,
 procesadosrx bit NOT NULL DEFAULT 0, idproducto nvarchar(20) NULL)
GO
CREATE TABLE WorkspaceControl (WorkspaceId uniqueidentifier NULL, idsoftrestaurant nvarchar(20) NULL,
 type nvarchar(50) NULL)
GO
CREATE TABLE formasdepago_app_area (FKidformadepago nvarchar(10) NULL, FKidarearestaurant nvarchar(10) NULL,
 FKapp_id decimal(5,0) NULL)
GO
-- 017 PelmeLia (shift-closing report and mail: corte_correo; images in rows: ImagenesDB on productos)
-- Several parts share these tables: each is created only where no part before made it, and each column
-- is added only where it is missing, so this block stays after the blocks of 006, 012 and 019.
-- Closed shifts read cheques/cheqdet/chequespagos, open ones tempcheques/tempcheqdet/tempchequespagos.
IF OBJECT_ID('parametros') IS NULL CREATE TABLE parametros (mostrarventafacturadacorte bit NULL)
GO
IF COL_LENGTH('parametros','mostrarventafacturadacorte') IS NULL ALTER TABLE parametros ADD mostrarventafacturadacorte bit NULL
IF COL_LENGTH('parametros','descuentosinivaencorte') IS NULL ALTER TABLE parametros ADD descuentosinivaencorte bit NULL
IF COL_LENGTH('parametros','campoadicionalcortez') IS NULL ALTER TABLE parametros ADD campoadicionalcortez nvarchar(50) NULL
IF COL_LENGTH('parametros','decimalespdv') IS NULL ALTER TABLE parametros ADD decimalespdv int NULL
IF COL_LENGTH('parametros','descontarcomisionpropinas') IS NULL ALTER TABLE parametros ADD descontarcomisionpropinas bit NULL
IF COL_LENGTH('parametros','ccespecialidcliente') IS NULL ALTER TABLE parametros ADD ccespecialidcliente nvarchar(20) NULL
IF COL_LENGTH('parametros','impuesto1') IS NULL ALTER TABLE parametros ADD impuesto1 decimal(10,4) NULL
IF COL_LENGTH('parametros','impuesto2') IS NULL ALTER TABLE parametros ADD impuesto2 decimal(10,4) NULL
IF COL_LENGTH('parametros','impuesto3') IS NULL ALTER TABLE parametros ADD impuesto3 decimal(10,4) NULL
IF COL_LENGTH('parametros','nombreconsumiraqui') IS NULL ALTER TABLE parametros ADD nombreconsumiraqui nvarchar(30) NULL
IF COL_LENGTH('parametros','nombredrivethru') IS NULL ALTER TABLE parametros ADD nombredrivethru nvarchar(30) NULL
IF COL_LENGTH('parametros','nombreparallevar') IS NULL ALTER TABLE parametros ADD nombreparallevar nvarchar(30) NULL
GO
IF OBJECT_ID('configuracion') IS NULL CREATE TABLE configuracion (registrocontribuyente nvarchar(20) NULL)
GO
IF COL_LENGTH('configuracion','registrocontribuyente') IS NULL ALTER TABLE configuracion ADD registrocontribuyente nvarchar(20) NULL
IF COL_LENGTH('configuracion','cortezinicio') IS NULL ALTER TABLE configuracion ADD cortezinicio int NULL
IF COL_LENGTH('configuracion','cortezfin') IS NULL ALTER TABLE configuracion ADD cortezfin int NULL
IF COL_LENGTH('configuracion','cortezfindiasiguiente') IS NULL ALTER TABLE configuracion ADD cortezfindiasiguiente bit NULL
IF COL_LENGTH('configuracion','vercambioclavemonex') IS NULL ALTER TABLE configuracion ADD vercambioclavemonex nvarchar(10) NULL
IF COL_LENGTH('configuracion','vercambiomonex') IS NULL ALTER TABLE configuracion ADD vercambiomonex bit NULL
GO
IF OBJECT_ID('parametros2') IS NULL CREATE TABLE parametros2 (enviarcorreocorte bit NULL)
GO
IF COL_LENGTH('parametros2','enviarcorreocorte') IS NULL ALTER TABLE parametros2 ADD enviarcorreocorte bit NULL
IF COL_LENGTH('parametros2','opcionenviocorte') IS NULL ALTER TABLE parametros2 ADD opcionenviocorte int NULL
IF COL_LENGTH('parametros2','cifradosslcortecorreo') IS NULL ALTER TABLE parametros2 ADD cifradosslcortecorreo bit NULL
IF COL_LENGTH('parametros2','nombredesplegadoCorte') IS NULL ALTER TABLE parametros2 ADD nombredesplegadoCorte nvarchar(100) NULL
IF COL_LENGTH('parametros2','asuntoCorte') IS NULL ALTER TABLE parametros2 ADD asuntoCorte nvarchar(200) NULL
IF COL_LENGTH('parametros2','servidormailCorte') IS NULL ALTER TABLE parametros2 ADD servidormailCorte nvarchar(100) NULL
IF COL_LENGTH('parametros2','puertoCorte') IS NULL ALTER TABLE parametros2 ADD puertoCorte int NULL
IF COL_LENGTH('parametros2','autentificacionCorte') IS NULL ALTER TABLE parametros2 ADD autentificacionCorte bit NULL
IF COL_LENGTH('parametros2','emailCorte') IS NULL ALTER TABLE parametros2 ADD emailCorte nvarchar(100) NULL
IF COL_LENGTH('parametros2','passwordemailCorte') IS NULL ALTER TABLE parametros2 ADD passwordemailCorte nvarchar(100) NULL
IF COL_LENGTH('parametros2','tipodoctoenviocorte') IS NULL ALTER TABLE parametros2 ADD tipodoctoenviocorte int NULL
GO
IF OBJECT_ID('destinatariocorte') IS NULL CREATE TABLE destinatariocorte (destinatario nvarchar(100) NOT NULL)
GO
IF COL_LENGTH('destinatariocorte','tipocorreo') IS NULL ALTER TABLE destinatariocorte ADD tipocorreo int NULL
GO
IF OBJECT_ID('empresas') IS NULL CREATE TABLE empresas (idempresa varchar(20) NOT NULL)
GO
IF COL_LENGTH('empresas','nombre') IS NULL ALTER TABLE empresas ADD nombre nvarchar(max) NULL
IF COL_LENGTH('empresas','razonsocial') IS NULL ALTER TABLE empresas ADD razonsocial nvarchar(255) NULL
IF COL_LENGTH('empresas','direccion') IS NULL ALTER TABLE empresas ADD direccion nvarchar(80) NULL
IF COL_LENGTH('empresas','sucursal') IS NULL ALTER TABLE empresas ADD sucursal nvarchar(30) NULL
IF COL_LENGTH('empresas','rfc') IS NULL ALTER TABLE empresas ADD rfc nvarchar(20) NULL
GO
IF OBJECT_ID('turnos') IS NULL CREATE TABLE turnos (idturno bigint NOT NULL PRIMARY KEY)
GO
IF COL_LENGTH('turnos','apertura') IS NULL ALTER TABLE turnos ADD apertura datetime NULL
IF COL_LENGTH('turnos','cierre') IS NULL ALTER TABLE turnos ADD cierre datetime NULL
IF COL_LENGTH('turnos','idestacion') IS NULL ALTER TABLE turnos ADD idestacion varchar(20) NULL
IF COL_LENGTH('turnos','idempresa') IS NULL ALTER TABLE turnos ADD idempresa varchar(20) NULL
IF COL_LENGTH('turnos','cajero') IS NULL ALTER TABLE turnos ADD cajero nvarchar(10) NULL
IF COL_LENGTH('turnos','fondo') IS NULL ALTER TABLE turnos ADD fondo money NULL
IF COL_LENGTH('turnos','efectivo') IS NULL ALTER TABLE turnos ADD efectivo money NULL
IF COL_LENGTH('turnos','tarjeta') IS NULL ALTER TABLE turnos ADD tarjeta money NULL
IF COL_LENGTH('turnos','vales') IS NULL ALTER TABLE turnos ADD vales money NULL
IF COL_LENGTH('turnos','credito') IS NULL ALTER TABLE turnos ADD credito money NULL
GO
IF OBJECT_ID('movtoscaja') IS NULL CREATE TABLE movtoscaja (folio int IDENTITY(1,1) NOT NULL PRIMARY KEY)
GO
IF COL_LENGTH('movtoscaja','idempresa') IS NULL ALTER TABLE movtoscaja ADD idempresa varchar(20) NULL
IF COL_LENGTH('movtoscaja','idturno') IS NULL ALTER TABLE movtoscaja ADD idturno bigint NULL
IF COL_LENGTH('movtoscaja','tipo') IS NULL ALTER TABLE movtoscaja ADD tipo int NULL
IF COL_LENGTH('movtoscaja','importe') IS NULL ALTER TABLE movtoscaja ADD importe money NULL
IF COL_LENGTH('movtoscaja','cancelado') IS NULL ALTER TABLE movtoscaja ADD cancelado bit NULL
IF COL_LENGTH('movtoscaja','pagodepropina') IS NULL ALTER TABLE movtoscaja ADD pagodepropina bit NULL
GO
IF OBJECT_ID('formasdepago') IS NULL CREATE TABLE formasdepago (idformadepago varchar(10) NOT NULL PRIMARY KEY)
GO
IF COL_LENGTH('formasdepago','descripcion') IS NULL ALTER TABLE formasdepago ADD descripcion nvarchar(50) NULL
IF COL_LENGTH('formasdepago','tipo') IS NULL ALTER TABLE formasdepago ADD tipo int NULL
IF COL_LENGTH('formasdepago','tipodecambio') IS NULL ALTER TABLE formasdepago ADD tipodecambio decimal(18,4) NULL
IF COL_LENGTH('formasdepago','prioridadboton') IS NULL ALTER TABLE formasdepago ADD prioridadboton int NULL
GO
IF OBJECT_ID('productos') IS NULL CREATE TABLE productos (idproducto varchar(20) NOT NULL)
GO
IF COL_LENGTH('productos','descripcion') IS NULL ALTER TABLE productos ADD descripcion nvarchar(100) NULL
IF COL_LENGTH('productos','idgrupo') IS NULL ALTER TABLE productos ADD idgrupo varchar(10) NULL
IF COL_LENGTH('productos','extmenu') IS NULL ALTER TABLE productos ADD extmenu varchar(10) NULL
IF COL_LENGTH('productos','imagenmenuelectronico') IS NULL ALTER TABLE productos ADD imagenmenuelectronico varbinary(max) NULL
GO
IF OBJECT_ID('grupos') IS NULL CREATE TABLE grupos (idgrupo varchar(10) NOT NULL)
GO
IF COL_LENGTH('grupos','descripcion') IS NULL ALTER TABLE grupos ADD descripcion nvarchar(50) NULL
IF COL_LENGTH('grupos','clasificacion') IS NULL ALTER TABLE grupos ADD clasificacion decimal(5,0) NULL
GO
IF OBJECT_ID('meseros') IS NULL CREATE TABLE meseros (idmesero varchar(10) NOT NULL)
GO
IF COL_LENGTH('meseros','nombre') IS NULL ALTER TABLE meseros ADD nombre nvarchar(60) NULL
GO
IF OBJECT_ID('areasrestaurant') IS NULL CREATE TABLE areasrestaurant (idarearestaurant nvarchar(5) NULL)
GO
IF COL_LENGTH('areasrestaurant','descripcion') IS NULL ALTER TABLE areasrestaurant ADD descripcion nvarchar(30) NULL
GO
IF OBJECT_ID('facturas') IS NULL CREATE TABLE facturas (idfactura int IDENTITY(1,1) NOT NULL PRIMARY KEY)
GO
IF COL_LENGTH('facturas','serie') IS NULL ALTER TABLE facturas ADD serie nvarchar(10) NULL
IF COL_LENGTH('facturas','folio') IS NULL ALTER TABLE facturas ADD folio bigint NULL
IF COL_LENGTH('facturas','idturno') IS NULL ALTER TABLE facturas ADD idturno bigint NULL
IF COL_LENGTH('facturas','idempresa') IS NULL ALTER TABLE facturas ADD idempresa varchar(20) NULL
IF COL_LENGTH('facturas','total') IS NULL ALTER TABLE facturas ADD total money NULL
IF COL_LENGTH('facturas','propina') IS NULL ALTER TABLE facturas ADD propina money NULL
IF COL_LENGTH('facturas','cancelada') IS NULL ALTER TABLE facturas ADD cancelada bit NULL
IF COL_LENGTH('facturas','propinafacturada') IS NULL ALTER TABLE facturas ADD propinafacturada bit NULL
GO
IF OBJECT_ID('cheques') IS NULL CREATE TABLE cheques (folio bigint NOT NULL)
GO
IF COL_LENGTH('cheques','seriefolio') IS NULL ALTER TABLE cheques ADD seriefolio nvarchar(250) NULL
IF COL_LENGTH('cheques','numcheque') IS NULL ALTER TABLE cheques ADD numcheque decimal(18,0) NULL
IF COL_LENGTH('cheques','nopersonas') IS NULL ALTER TABLE cheques ADD nopersonas decimal(18,4) NULL
IF COL_LENGTH('cheques','idmesero') IS NULL ALTER TABLE cheques ADD idmesero nvarchar(7) NULL
IF COL_LENGTH('cheques','pagado') IS NULL ALTER TABLE cheques ADD pagado bit NULL
IF COL_LENGTH('cheques','cancelado') IS NULL ALTER TABLE cheques ADD cancelado bit NULL
IF COL_LENGTH('cheques','impresiones') IS NULL ALTER TABLE cheques ADD impresiones decimal(18,4) NULL
IF COL_LENGTH('cheques','cambio') IS NULL ALTER TABLE cheques ADD cambio decimal(18,4) NULL
IF COL_LENGTH('cheques','descuento') IS NULL ALTER TABLE cheques ADD descuento decimal(18,4) NULL
IF COL_LENGTH('cheques','reabiertas') IS NULL ALTER TABLE cheques ADD reabiertas decimal(18,4) NULL
IF COL_LENGTH('cheques','idcliente') IS NULL ALTER TABLE cheques ADD idcliente nvarchar(13) NULL
IF COL_LENGTH('cheques','idarearestaurant') IS NULL ALTER TABLE cheques ADD idarearestaurant nvarchar(5) NULL
IF COL_LENGTH('cheques','idempresa') IS NULL ALTER TABLE cheques ADD idempresa nvarchar(5) NULL
IF COL_LENGTH('cheques','tipodeservicio') IS NULL ALTER TABLE cheques ADD tipodeservicio decimal(18,0) NULL
IF COL_LENGTH('cheques','idturno') IS NULL ALTER TABLE cheques ADD idturno decimal(18,4) NULL
IF COL_LENGTH('cheques','subtotal') IS NULL ALTER TABLE cheques ADD subtotal decimal(18,4) NULL
IF COL_LENGTH('cheques','total') IS NULL ALTER TABLE cheques ADD total decimal(18,4) NULL
IF COL_LENGTH('cheques','totalimpuesto1') IS NULL ALTER TABLE cheques ADD totalimpuesto1 decimal(18,4) NULL
IF COL_LENGTH('cheques','cargo') IS NULL ALTER TABLE cheques ADD cargo decimal(18,4) NULL
IF COL_LENGTH('cheques','descuentoimporte') IS NULL ALTER TABLE cheques ADD descuentoimporte decimal(18,4) NULL
IF COL_LENGTH('cheques','efectivo') IS NULL ALTER TABLE cheques ADD efectivo decimal(18,4) NULL
IF COL_LENGTH('cheques','tarjeta') IS NULL ALTER TABLE cheques ADD tarjeta decimal(18,4) NULL
IF COL_LENGTH('cheques','vales') IS NULL ALTER TABLE cheques ADD vales decimal(18,4) NULL
IF COL_LENGTH('cheques','otros') IS NULL ALTER TABLE cheques ADD otros decimal(18,4) NULL
IF COL_LENGTH('cheques','propina') IS NULL ALTER TABLE cheques ADD propina decimal(18,4) NULL
IF COL_LENGTH('cheques','tipoventarapida') IS NULL ALTER TABLE cheques ADD tipoventarapida decimal(18,4) NULL
IF COL_LENGTH('cheques','totalsindescuento') IS NULL ALTER TABLE cheques ADD totalsindescuento decimal(18,4) NULL
IF COL_LENGTH('cheques','totaldescuentoalimentos') IS NULL ALTER TABLE cheques ADD totaldescuentoalimentos decimal(18,4) NULL
IF COL_LENGTH('cheques','totaldescuentobebidas') IS NULL ALTER TABLE cheques ADD totaldescuentobebidas decimal(18,4) NULL
IF COL_LENGTH('cheques','totaldescuentootros') IS NULL ALTER TABLE cheques ADD totaldescuentootros decimal(18,4) NULL
IF COL_LENGTH('cheques','totalcortesiaalimentos') IS NULL ALTER TABLE cheques ADD totalcortesiaalimentos decimal(18,4) NULL
IF COL_LENGTH('cheques','totalcortesiabebidas') IS NULL ALTER TABLE cheques ADD totalcortesiabebidas decimal(18,4) NULL
IF COL_LENGTH('cheques','totalcortesiaotros') IS NULL ALTER TABLE cheques ADD totalcortesiaotros decimal(18,4) NULL
IF COL_LENGTH('cheques','totaldescuentoycortesia') IS NULL ALTER TABLE cheques ADD totaldescuentoycortesia decimal(18,4) NULL
IF COL_LENGTH('cheques','totalalimentossindescuentos') IS NULL ALTER TABLE cheques ADD totalalimentossindescuentos decimal(18,4) NULL
IF COL_LENGTH('cheques','totalbebidassindescuentos') IS NULL ALTER TABLE cheques ADD totalbebidassindescuentos decimal(18,4) NULL
IF COL_LENGTH('cheques','totalotrossindescuentos') IS NULL ALTER TABLE cheques ADD totalotrossindescuentos decimal(18,4) NULL
IF COL_LENGTH('cheques','descuentomonedero') IS NULL ALTER TABLE cheques ADD descuentomonedero decimal(18,4) NULL
IF COL_LENGTH('cheques','subtotalcondescuento') IS NULL ALTER TABLE cheques ADD subtotalcondescuento decimal(18,4) NULL
GO
IF OBJECT_ID('cheqdet') IS NULL CREATE TABLE cheqdet (foliodet bigint NOT NULL)
GO
IF COL_LENGTH('cheqdet','idproducto') IS NULL ALTER TABLE cheqdet ADD idproducto nvarchar(250) NULL
IF COL_LENGTH('cheqdet','cantidad') IS NULL ALTER TABLE cheqdet ADD cantidad decimal(18,4) NULL
IF COL_LENGTH('cheqdet','precio') IS NULL ALTER TABLE cheqdet ADD precio decimal(18,4) NULL
IF COL_LENGTH('cheqdet','descuento') IS NULL ALTER TABLE cheqdet ADD descuento decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('cheqdet','impuesto1') IS NULL ALTER TABLE cheqdet ADD impuesto1 decimal(18,4) NOT NULL DEFAULT 0
GO
IF OBJECT_ID('chequespagos') IS NULL CREATE TABLE chequespagos (folio bigint NOT NULL)
GO
IF COL_LENGTH('chequespagos','idformadepago') IS NULL ALTER TABLE chequespagos ADD idformadepago nvarchar(250) NULL
IF COL_LENGTH('chequespagos','importe') IS NULL ALTER TABLE chequespagos ADD importe decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('chequespagos','propina') IS NULL ALTER TABLE chequespagos ADD propina decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('chequespagos','tipodecambio') IS NULL ALTER TABLE chequespagos ADD tipodecambio decimal(18,4) NOT NULL DEFAULT 0
GO
IF OBJECT_ID('tempcheques') IS NULL CREATE TABLE tempcheques (folio bigint NOT NULL)
GO
IF COL_LENGTH('tempcheques','seriefolio') IS NULL ALTER TABLE tempcheques ADD seriefolio nvarchar(250) NULL
IF COL_LENGTH('tempcheques','numcheque') IS NULL ALTER TABLE tempcheques ADD numcheque decimal(18,0) NULL
IF COL_LENGTH('tempcheques','nopersonas') IS NULL ALTER TABLE tempcheques ADD nopersonas decimal(18,4) NULL
IF COL_LENGTH('tempcheques','idmesero') IS NULL ALTER TABLE tempcheques ADD idmesero nvarchar(7) NULL
IF COL_LENGTH('tempcheques','pagado') IS NULL ALTER TABLE tempcheques ADD pagado bit NULL
IF COL_LENGTH('tempcheques','cancelado') IS NULL ALTER TABLE tempcheques ADD cancelado bit NULL
IF COL_LENGTH('tempcheques','impresiones') IS NULL ALTER TABLE tempcheques ADD impresiones decimal(18,4) NULL
IF COL_LENGTH('tempcheques','cambio') IS NULL ALTER TABLE tempcheques ADD cambio decimal(18,4) NULL
IF COL_LENGTH('tempcheques','descuento') IS NULL ALTER TABLE tempcheques ADD descuento decimal(18,4) NULL
IF COL_LENGTH('tempcheques','reabiertas') IS NULL ALTER TABLE tempcheques ADD reabiertas decimal(18,4) NULL
IF COL_LENGTH('tempcheques','idcliente') IS NULL ALTER TABLE tempcheques ADD idcliente nvarchar(13) NULL
IF COL_LENGTH('tempcheques','idarearestaurant') IS NULL ALTER TABLE tempcheques ADD idarearestaurant nvarchar(5) NULL
IF COL_LENGTH('tempcheques','idempresa') IS NULL ALTER TABLE tempcheques ADD idempresa nvarchar(5) NULL
IF COL_LENGTH('tempcheques','tipodeservicio') IS NULL ALTER TABLE tempcheques ADD tipodeservicio decimal(18,0) NULL
IF COL_LENGTH('tempcheques','idturno') IS NULL ALTER TABLE tempcheques ADD idturno decimal(18,4) NULL
IF COL_LENGTH('tempcheques','subtotal') IS NULL ALTER TABLE tempcheques ADD subtotal decimal(18,4) NULL
IF COL_LENGTH('tempcheques','total') IS NULL ALTER TABLE tempcheques ADD total decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalimpuesto1') IS NULL ALTER TABLE tempcheques ADD totalimpuesto1 decimal(18,4) NULL
IF COL_LENGTH('tempcheques','cargo') IS NULL ALTER TABLE tempcheques ADD cargo decimal(18,4) NULL
IF COL_LENGTH('tempcheques','descuentoimporte') IS NULL ALTER TABLE tempcheques ADD descuentoimporte decimal(18,4) NULL
IF COL_LENGTH('tempcheques','efectivo') IS NULL ALTER TABLE tempcheques ADD efectivo decimal(18,4) NULL
IF COL_LENGTH('tempcheques','tarjeta') IS NULL ALTER TABLE tempcheques ADD tarjeta decimal(18,4) NULL
IF COL_LENGTH('tempcheques','vales') IS NULL ALTER TABLE tempcheques ADD vales decimal(18,4) NULL
IF COL_LENGTH('tempcheques','otros') IS NULL ALTER TABLE tempcheques ADD otros decimal(18,4) NULL
IF COL_LENGTH('tempcheques','propina') IS NULL ALTER TABLE tempcheques ADD propina decimal(18,4) NULL
IF COL_LENGTH('tempcheques','tipoventarapida') IS NULL ALTER TABLE tempcheques ADD tipoventarapida decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalsindescuento') IS NULL ALTER TABLE tempcheques ADD totalsindescuento decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totaldescuentoalimentos') IS NULL ALTER TABLE tempcheques ADD totaldescuentoalimentos decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totaldescuentobebidas') IS NULL ALTER TABLE tempcheques ADD totaldescuentobebidas decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totaldescuentootros') IS NULL ALTER TABLE tempcheques ADD totaldescuentootros decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalcortesiaalimentos') IS NULL ALTER TABLE tempcheques ADD totalcortesiaalimentos decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalcortesiabebidas') IS NULL ALTER TABLE tempcheques ADD totalcortesiabebidas decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalcortesiaotros') IS NULL ALTER TABLE tempcheques ADD totalcortesiaotros decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totaldescuentoycortesia') IS NULL ALTER TABLE tempcheques ADD totaldescuentoycortesia decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalalimentossindescuentos') IS NULL ALTER TABLE tempcheques ADD totalalimentossindescuentos decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalbebidassindescuentos') IS NULL ALTER TABLE tempcheques ADD totalbebidassindescuentos decimal(18,4) NULL
IF COL_LENGTH('tempcheques','totalotrossindescuentos') IS NULL ALTER TABLE tempcheques ADD totalotrossindescuentos decimal(18,4) NULL
IF COL_LENGTH('tempcheques','descuentomonedero') IS NULL ALTER TABLE tempcheques ADD descuentomonedero decimal(18,4) NULL
IF COL_LENGTH('tempcheques','subtotalcondescuento') IS NULL ALTER TABLE tempcheques ADD subtotalcondescuento decimal(18,4) NULL
GO
IF OBJECT_ID('tempcheqdet') IS NULL CREATE TABLE tempcheqdet (foliodet bigint NOT NULL)
GO
IF COL_LENGTH('tempcheqdet','idproducto') IS NULL ALTER TABLE tempcheqdet ADD idproducto nvarchar(250) NULL
IF COL_LENGTH('tempcheqdet','cantidad') IS NULL ALTER TABLE tempcheqdet ADD cantidad decimal(18,4) NULL
IF COL_LENGTH('tempcheqdet','precio') IS NULL ALTER TABLE tempcheqdet ADD precio decimal(18,4) NULL
IF COL_LENGTH('tempcheqdet','descuento') IS NULL ALTER TABLE tempcheqdet ADD descuento decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('tempcheqdet','impuesto1') IS NULL ALTER TABLE tempcheqdet ADD impuesto1 decimal(18,4) NOT NULL DEFAULT 0
GO
IF OBJECT_ID('tempchequespagos') IS NULL CREATE TABLE tempchequespagos (folio bigint NOT NULL)
GO
IF COL_LENGTH('tempchequespagos','idformadepago') IS NULL ALTER TABLE tempchequespagos ADD idformadepago nvarchar(250) NULL
IF COL_LENGTH('tempchequespagos','importe') IS NULL ALTER TABLE tempchequespagos ADD importe decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('tempchequespagos','propina') IS NULL ALTER TABLE tempchequespagos ADD propina decimal(18,4) NOT NULL DEFAULT 0
IF COL_LENGTH('tempchequespagos','tipodecambio') IS NULL ALTER TABLE tempchequespagos ADD tipodecambio decimal(18,4) NOT NULL DEFAULT 0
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
CREATE TABLE clientes (idcliente varchar(20) NOT NULL)
GO
ALTER TABLE clientes ADD nombre nvarchar(100) NULL
GO
ALTER TABLE clientes ADD tarjetamonedero varchar(30) NULL
GO
ALTER TABLE clientes ADD idtipocliente varchar(10) NULL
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
CREATE TABLE formasdepago_app_area (FKidformadepago varchar(10) NULL)
GO
ALTER TABLE formasdepago_app_area ADD id int NULL
GO
ALTER TABLE formasdepago_app_area ADD FKidarearestaurant varchar(10) NULL
GO
ALTER TABLE formasdepago_app_area ADD FKapp_id decimal(5,0) NULL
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
CREATE TABLE cheques (folio bigint NOT NULL)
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
-- 015 AxInterface
-- Tables the AX/ERP integration library reads and writes in the restaurant's database (INI section
-- DBSOFTRESTAURANT): its own tables (AxConfig, ERPConfig, ERP_settings, AxLog, AxPendientes, AxClaves),
-- which the hotel system's database (DBSERVIDOR, database/hotel.sql) holds too, then the restaurant's;
-- tables that an earlier block creates get the columns 015 reads added where they are missing.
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
IF COL_LENGTH('clientes','fotografia') IS NULL ALTER TABLE clientes ADD fotografia text NULL
GO
IF COL_LENGTH('clientes','tratamientopersonal') IS NULL ALTER TABLE clientes ADD tratamientopersonal nvarchar(30) NULL
GO
IF COL_LENGTH('estaciones','idalmacen') IS NULL ALTER TABLE estaciones ADD idalmacen varchar(10) NULL
GO
CREATE TABLE Country (Code varchar(3) NOT NULL, Name nvarchar(50) NULL)
GO
CREATE TABLE tipoclientes (idtipocliente varchar(10) NOT NULL, descripcion nvarchar(50) NULL)
GO
IF OBJECT_ID('chequespagos') IS NULL CREATE TABLE chequespagos (folio int NOT NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL)
GO
IF COL_LENGTH('formasdepago','equivalencia') IS NULL ALTER TABLE formasdepago ADD equivalencia varchar(20) NULL
GO
IF COL_LENGTH('productosdetalle','idunidad') IS NULL ALTER TABLE productosdetalle ADD idunidad varchar(10) NULL
GO
CREATE TABLE estacionesalmacen (idestacion varchar(20) NOT NULL, idalmacen varchar(10) NULL)
GO
IF COL_LENGTH('parametros','nombreimpuesto1') IS NULL ALTER TABLE parametros ADD nombreimpuesto1 nvarchar(20) NULL
GO
IF COL_LENGTH('parametros','nombreimpuesto2') IS NULL ALTER TABLE parametros ADD nombreimpuesto2 nvarchar(20) NULL
GO
IF COL_LENGTH('parametros','nombreimpuesto3') IS NULL ALTER TABLE parametros ADD nombreimpuesto3 nvarchar(20) NULL
GO
