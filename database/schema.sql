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
-- Runs after the 006 licences block: shared tables created there get single-column ALTERs here.
ALTER TABLE cuentas ADD clavemesero varchar(10) NULL, idmesa varchar(20) NULL, editado bit NULL, imprimir bit NULL, numeropersonas decimal(5,0) NULL, clavearea varchar(10) NULL, procesado int NULL, sistema_envio int NULL, iddispositivo int NULL, idpropiedad bigint NULL, habitacion varchar(20) NULL, apellido nvarchar(60) NULL, foliocuenta decimal(18,0) NULL, total money NULL, descuento money NULL, subtotal money NULL, totalimpuesto1 money NULL, descuentoimporte money NULL, idtipodescuento varchar(10) NULL, propinaincluida money NULL, cargo money NULL, comentariodescuento nvarchar(100) NULL, usuariodescuento varchar(15) NULL, formadepago varchar(10) NULL, cantidad money NULL, cambio money NULL, propina money NULL, efectivo money NULL, tarjeta money NULL, vales money NULL, otros money NULL, propinatarjeta money NULL, usuariopago varchar(15) NULL, numerocuenta varchar(30) NULL, estacion_imprimir varchar(20) NULL, datosimpresion nvarchar(max) NULL, pieimpresion nvarchar(max) NULL, foliokiosco uniqueidentifier NULL, prueba bit NULL, tiposervicio int NULL, impresorabt varchar(50) NULL, tipoventarapido int NULL, salerestaurantid varchar(50) NULL, mesaorigen varchar(20) NULL
GO
ALTER TABLE detallescuentas ADD clavemesa varchar(20) NULL, clave varchar(20) NULL, descripcion nvarchar(100) NULL, estacion varchar(20) NULL, precio money NULL, cantidad decimal(10,4) NULL, comentario nvarchar(250) NULL, modificador bit NULL, movimiento int NULL, tiempo varchar(10) NULL, separador bit NULL, nivel decimal(5,0) NULL, idproductocompuesto varchar(20) NULL, productocompuestoprincipal bit NULL, procesado int NULL, idcomanda int NULL, descuento decimal(10,4) NULL, comentariodescuento nvarchar(100) NULL, idtipodescuento varchar(10) NULL, comanda varchar(20) NULL, mitad int NULL, sistema_envio int NULL, idmesero varchar(10) NULL, id_unico varchar(50) NULL, iddispositivo int NULL, motivocancelado nvarchar(100) NULL, cantidadcancelado decimal(10,4) NULL, usuariodescuento varchar(15) NULL, usuariocancelar varchar(15) NULL, saledetailid varchar(50) NULL, tiposerviciodet int NULL, foliokiosco uniqueidentifier NULL, promovolumen bit NULL
GO
CREATE TABLE tempcheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, seriefolio varchar(10), numcheque bigint, fecha datetime, salidarepartidor datetime, arriborepartidor datetime, cierre datetime, mesa varchar(20), nopersonas int, idmesero varchar(10), pagado bit NOT NULL DEFAULT 0, cancelado bit NOT NULL DEFAULT 0, impreso bit NOT NULL DEFAULT 0, impresiones int, cambio money, descuento money, reabiertas int, razoncancelado nvarchar(100), orden decimal(10,0), facturado bit, idcliente varchar(20), idarearestaurant varchar(10), idempresa varchar(20), tipodeservicio int, idturno bigint, usuariocancelo varchar(15), comentariodescuento nvarchar(100), estacion varchar(20), cambiorepartidor money, usuariodescuento varchar(15), fechacancelado datetime, idtipodescuento varchar(10), numerotarjeta varchar(30), folionotadeconsumo bigint, notadeconsumo bit, propinapagada bit, propinafoliomovtocaja bigint, puntosmonederogenerados money, propinaincluida money, tarjetadescuento varchar(30), porcentajefac money, propinamanual bit, usuariopago varchar(15), idclientefacturacion varchar(20), observaciones nvarchar(250), idclientedomicilio varchar(20), iddireccion varchar(20), telefonousadodomicilio varchar(30), totalarticulos decimal(10,2), subtotal money, subtotalsinimpuestos money, total money, totalconpropina money, totalimpuesto1 money, cargo money, totalconcargo money, totalconpropinacargo money, descuentoimporte money, efectivo money, tarjeta money, vales money, otros money, propina money, propinatarjeta money, campoadicional1 nvarchar(100), idreservacion varchar(20), idcomisionista varchar(20), importecomision money, comisionpagada bit, fechapagocomision datetime, foliopagocomision bigint, tipoventarapida int, callcenter bit, idordencompra varchar(20), totalsindescuento money, totalalimentos money, totalbebidas money, totalotros money, totaldescuentos money, totaldescuentoalimentos money, totaldescuentobebidas money, totaldescuentootros money, totalcortesias money, totalcortesiaalimentos money, totalcortesiabebidas money, totalcortesiaotros money, totaldescuentoycortesia money, totalalimentossindescuentos money, totalbebidassindescuentos money, totalotrossindescuentos money, descuentocriterio money, descuentomonedero money, idmenucomedor varchar(20), subtotalcondescuento money, comisionpax money, procesadointerfaz bit, domicilioprogramado bit, fechadomicilioprogramado datetime, enviado bit, ncf varchar(30), numerocuenta varchar(30), codigo_unico_af varchar(50), estatushub int, idfoliohub varchar(50), EnviadoRW bit, usuarioapertura varchar(15), titulartarjetamonedero nvarchar(100), saldoanteriormonedero money, autorizacionfolio varchar(50), fechalimiteemision datetime, totalimpuestod1 money, totalimpuestod2 money, totalimpuestod3 money, idmotivocancela varchar(10), sistema_envio int, idformadepagoDescuento varchar(10), titulartarjetamonederodescuento nvarchar(100), c_iddispositivo int, salerestaurantid varchar(50), esalestatus int, statusSR int, paymentreference varchar(100), foodorder varchar(50), cashpaymentwith money, paymentmethod_id varchar(50), imprimenotabluetooth bit NULL, datosimpresionnotaconsumo nvarchar(max) NULL)
GO
CREATE TABLE cheques (folio bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, seriefolio varchar(10), numcheque bigint, fecha datetime, salidarepartidor datetime, arriborepartidor datetime, cierre datetime, mesa varchar(20), nopersonas int, idmesero varchar(10), pagado bit NOT NULL DEFAULT 0, cancelado bit NOT NULL DEFAULT 0, impreso bit NOT NULL DEFAULT 0, impresiones int, cambio money, descuento money, reabiertas int, razoncancelado nvarchar(100), orden decimal(10,0), facturado bit, idcliente varchar(20), idarearestaurant varchar(10), idempresa varchar(20), tipodeservicio int, idturno bigint, usuariocancelo varchar(15), comentariodescuento nvarchar(100), estacion varchar(20), cambiorepartidor money, usuariodescuento varchar(15), fechacancelado datetime, idtipodescuento varchar(10), numerotarjeta varchar(30), folionotadeconsumo bigint, notadeconsumo bit, propinapagada bit, propinafoliomovtocaja bigint, puntosmonederogenerados money, propinaincluida money, tarjetadescuento varchar(30), porcentajefac money, propinamanual bit, usuariopago varchar(15), idclientefacturacion varchar(20), observaciones nvarchar(250), idclientedomicilio varchar(20), iddireccion varchar(20), telefonousadodomicilio varchar(30), totalarticulos decimal(10,2), subtotal money, subtotalsinimpuestos money, total money, totalconpropina money, totalimpuesto1 money, cargo money, totalconcargo money, totalconpropinacargo money, descuentoimporte money, efectivo money, tarjeta money, vales money, otros money, propina money, propinatarjeta money, campoadicional1 nvarchar(100), idreservacion varchar(20), idcomisionista varchar(20), importecomision money, comisionpagada bit, fechapagocomision datetime, foliopagocomision bigint, tipoventarapida int, callcenter bit, idordencompra varchar(20), totalsindescuento money, totalalimentos money, totalbebidas money, totalotros money, totaldescuentos money, totaldescuentoalimentos money, totaldescuentobebidas money, totaldescuentootros money, totalcortesias money, totalcortesiaalimentos money, totalcortesiabebidas money, totalcortesiaotros money, totaldescuentoycortesia money, totalalimentossindescuentos money, totalbebidassindescuentos money, totalotrossindescuentos money, descuentocriterio money, descuentomonedero money, idmenucomedor varchar(20), subtotalcondescuento money, comisionpax money, procesadointerfaz bit, domicilioprogramado bit, fechadomicilioprogramado datetime, enviado bit, ncf varchar(30), numerocuenta varchar(30), codigo_unico_af varchar(50), estatushub int, idfoliohub varchar(50), EnviadoRW bit, usuarioapertura varchar(15), titulartarjetamonedero nvarchar(100), saldoanteriormonedero money, autorizacionfolio varchar(50), fechalimiteemision datetime, totalimpuestod1 money, totalimpuestod2 money, totalimpuestod3 money, idmotivocancela varchar(10), sistema_envio int, idformadepagoDescuento varchar(10), titulartarjetamonederodescuento nvarchar(100), c_iddispositivo int, salerestaurantid varchar(50), esalestatus int, statusSR int, paymentreference varchar(100), foodorder varchar(50), cashpaymentwith money, paymentmethod_id varchar(50), foliotempcheques bigint NULL)
GO
CREATE TABLE tempcheqdet (foliodet bigint NOT NULL, movimiento decimal(10,0), comanda varchar(20), cantidad decimal(10,4), idproducto varchar(20), descuento decimal(10,4), precio money, impuesto1 decimal(10,4), impuesto2 decimal(10,4), impuesto3 decimal(10,4), preciosinimpuestos money, tiempo varchar(10), hora datetime, modificador bit, mitad decimal(5,0), comentario nvarchar(250), idestacion varchar(20), usuariodescuento varchar(15), comentariodescuento nvarchar(100), idtipodescuento varchar(10), horaproduccion datetime, idproductocompuesto varchar(20), productocompuestoprincipal bit, preciocatalogo money, marcar bit, idmeseroproducto varchar(10), prioridadproduccion varchar(10), estatuspatin decimal(5,0), idcortesia varchar(10), numerotarjeta varchar(30), estadomonitor decimal(5,0), llavemovto varchar(50), horameserofinalizado datetime, meserofinalizado varchar(10), sistema_envio int, promovolumen bit, iddispositivo int, idmovtobillar varchar(20), folioproduccion smallint, nivel decimal(5,0))
GO
CREATE TABLE cheqdet (foliodet bigint NOT NULL, movimiento decimal(10,0), comanda varchar(20), cantidad decimal(10,4), idproducto varchar(20), descuento decimal(10,4), precio money, impuesto1 decimal(10,4), impuesto2 decimal(10,4), impuesto3 decimal(10,4), preciosinimpuestos money, tiempo varchar(10), hora datetime, modificador bit, mitad decimal(5,0), comentario nvarchar(250), idestacion varchar(20), usuariodescuento varchar(15), comentariodescuento nvarchar(100), idtipodescuento varchar(10), horaproduccion datetime, idproductocompuesto varchar(20), productocompuestoprincipal bit, preciocatalogo money, marcar bit, idmeseroproducto varchar(10), prioridadproduccion varchar(10), estatuspatin decimal(5,0), idcortesia varchar(10), numerotarjeta varchar(30), estadomonitor decimal(5,0), llavemovto varchar(50), horameserofinalizado datetime, meserofinalizado varchar(10), sistema_envio int, promovolumen bit, iddispositivo int, idmovtobillar varchar(20), folioproduccion smallint, nivel decimal(5,0), idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempchequespagos (folio bigint NOT NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL, tipodecambio money NULL, referencia nvarchar(100) NULL, cardBrand varchar(50) NULL, sistema_envio int NULL)
GO
CREATE TABLE chequespagos (folio bigint NOT NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL, tipodecambio money NULL, referencia nvarchar(100) NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempcheqpedidos (foliocheque bigint NOT NULL, idpedido varchar(20) NULL)
GO
CREATE TABLE cheqpedidos (foliocheque bigint NOT NULL, idpedido varchar(20) NULL, idturno_cierre bigint NULL, procesado int NULL)
GO
CREATE TABLE tempcancela (foliocheque bigint NULL)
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
CREATE TABLE tempnumerostarjetas (foliocuenta bigint NULL, idformadepago varchar(10) NULL, numerotarjeta varchar(30) NULL, importe money NULL, titulartarjetamonedero nvarchar(100) NULL, saldoanteriormonedero money NULL, sistema int NULL, foliokiosco uniqueidentifier NULL)
GO
CREATE TABLE productosenproduccion (folio bigint NULL, movimiento decimal(10,0) NULL, idproducto varchar(20) NULL, cancelado bit NULL)
GO
CREATE TABLE cuentaspagos (folio bigint NULL, idformadepago varchar(10) NULL, importe money NULL, propina money NULL, tipodecambio money NULL, referencia nvarchar(100) NULL, foliokiosco uniqueidentifier NULL)
GO
CREATE TABLE cuentas_procesar (id int NOT NULL, idcuenta varchar(20) NULL, idcomanda int NULL, productos nvarchar(max) NULL, contador int NULL)
GO
CREATE TABLE comandas (folio varchar(20) NOT NULL, usado bit NULL, idmesero varchar(10) NULL)
GO
CREATE TABLE mesas (idmesa varchar(20) NOT NULL, idarearestaurant varchar(10) NULL, estatus_ocupacion smallint NULL, personas decimal(5,0) NULL)
GO
CREATE TABLE mesasasignadas (idmesa varchar(20) NULL, folio bigint NULL, activo bit NULL, idmesero varchar(10) NULL)
GO
CREATE TABLE areasrestaurant (idarearestaurant varchar(10) NOT NULL, descripcion nvarchar(50) NULL, idtiposervicio int NULL)
GO
CREATE TABLE folios (serie varchar(10) NOT NULL, ultimaorden int NULL)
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
ALTER TABLE productos ADD CAPTURAR_PENDIENTES bit NULL
GO
ALTER TABLE configuracion_ws ADD configuracion_vigencia int NULL
GO
CREATE TABLE ws_cloud (WSUrl varchar(250) NULL, WSIDSistema int NULL)
GO
CREATE TABLE bitacorasistema (fecha datetime NULL, usuario varchar(15) NULL, evento nvarchar(100) NULL, valores nvarchar(max) NULL, estacion varchar(20) NULL, idempresa varchar(20) NULL)
GO
CREATE TABLE servicecodes (servicecode varchar(10) NOT NULL)
GO
ALTER TABLE formasdepago ADD tipo decimal(5,0) NULL
GO
CREATE TABLE modificadores (idproducto varchar(20) NULL, idmodificador varchar(20) NULL, precio money NULL, idgruposmodificadores varchar(10) NULL)
GO
CREATE TABLE gruposmodificadoresproductos (idproducto varchar(20) NULL, idgruposmodificadores varchar(10) NULL, forzarcaptura bit NULL, maximomodificadores smallint NULL)
GO
CREATE TABLE tempnotificaciones (id_notificacion int IDENTITY(1,1) NOT NULL PRIMARY KEY, foliocuenta bigint NULL, idcuenta varchar(20) NULL, idmesero varchar(10) NULL, mensaje nvarchar(250) NULL, hora datetime NULL, tipo_notificacion int NULL, estatus_notificacion int NOT NULL DEFAULT 0, hora_leido datetime NULL, sistema_leido int NULL)
GO
CREATE TABLE gruposdeproductosvisibles (idestacion varchar(20) NOT NULL, idgrupo varchar(10) NOT NULL, visible bit NULL, visiblesiempre bit NULL, aplicalunes bit NULL, aplicamartes bit NULL, aplicamiercoles bit NULL, aplicajueves bit NULL, aplicaviernes bit NULL, aplicasabado bit NULL, aplicadomingo bit NULL, lunesinicio varchar(10) NULL, lunesfin varchar(10) NULL, lunesdiafin decimal(5,0) NULL, martesinicio varchar(10) NULL, martesfin varchar(10) NULL, martesdiafin decimal(5,0) NULL, miercolesinicio varchar(10) NULL, miercolesfin varchar(10) NULL, miercolesdiafin decimal(5,0) NULL, juevesinicio varchar(10) NULL, juevesfin varchar(10) NULL, juevesdiafin decimal(5,0) NULL, viernesinicio varchar(10) NULL, viernesfin varchar(10) NULL, viernesdiafin decimal(5,0) NULL, sabadoinicio varchar(10) NULL, sabadofin varchar(10) NULL, sabadodiafin decimal(5,0) NULL, domingoinicio varchar(10) NULL, domingofin varchar(10) NULL, domingodiafin decimal(5,0) NULL)
GO
