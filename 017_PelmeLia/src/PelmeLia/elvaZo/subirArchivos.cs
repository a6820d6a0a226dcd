namespace PelmeLia.elvaZo {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="subirArchivosSoap", Namespace="http://www.liquidaciones.example/wsLiquidaciones/")]
    public partial class subirArchivos : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback UploadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFilePruebaOperationCompleted;
        
        private System.Threading.SendOrPostCallback cargaTipoPagoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFacturaEOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargaDepositosOperationCompleted;
        
        private System.Threading.SendOrPostCallback cargaCreditosExcelOperationCompleted;
        
        private System.Threading.SendOrPostCallback cargaVentasExcelOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargaInventariosExcelOperationCompleted;
        
        private System.Threading.SendOrPostCallback creaLoteComprasOperationCompleted;
        
        private System.Threading.SendOrPostCallback generaCxPOperationCompleted;
        
        private System.Threading.SendOrPostCallback cierraLoteComprasOperationCompleted;
        
        private System.Threading.SendOrPostCallback creaLoteCompras2012OperationCompleted;
        
        private System.Threading.SendOrPostCallback generaCxP2012OperationCompleted;
        
        private System.Threading.SendOrPostCallback cierraLoteCompras2012OperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadCxCOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargaMovimientosOperationCompleted;
        
        private System.Threading.SendOrPostCallback creaLoteComprasFranqOperationCompleted;
        
        private System.Threading.SendOrPostCallback generaCxPFranqTGOperationCompleted;
        
        private System.Threading.SendOrPostCallback generaCxPFranqOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public subirArchivos() {
            this.Url = global::PelmeLia.Properties.Settings.Default.PelmeLia_elvaZo_subirArchivos;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event UploadFileCompletedEventHandler UploadFileCompleted;
        
        public event UploadFilePruebaCompletedEventHandler UploadFilePruebaCompleted;
        
        public event cargaTipoPagoCompletedEventHandler cargaTipoPagoCompleted;
        
        public event UploadFacturaECompletedEventHandler UploadFacturaECompleted;
        
        public event CargaDepositosCompletedEventHandler CargaDepositosCompleted;
        
        public event cargaCreditosExcelCompletedEventHandler cargaCreditosExcelCompleted;
        
        public event cargaVentasExcelCompletedEventHandler cargaVentasExcelCompleted;
        
        public event CargaInventariosExcelCompletedEventHandler CargaInventariosExcelCompleted;
        
        public event creaLoteComprasCompletedEventHandler creaLoteComprasCompleted;
        
        public event generaCxPCompletedEventHandler generaCxPCompleted;
        
        public event cierraLoteComprasCompletedEventHandler cierraLoteComprasCompleted;
        
        public event creaLoteCompras2012CompletedEventHandler creaLoteCompras2012Completed;
        
        public event generaCxP2012CompletedEventHandler generaCxP2012Completed;
        
        public event cierraLoteCompras2012CompletedEventHandler cierraLoteCompras2012Completed;
        
        public event UploadCxCCompletedEventHandler UploadCxCCompleted;
        
        public event CargaMovimientosCompletedEventHandler CargaMovimientosCompleted;
        
        public event creaLoteComprasFranqCompletedEventHandler creaLoteComprasFranqCompleted;
        
        public event generaCxPFranqTGCompletedEventHandler generaCxPFranqTGCompleted;
        
        public event generaCxPFranqCompletedEventHandler generaCxPFranqCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/UploadFile", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadFile([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] f, string fileName, string Tipo) {
            object[] results = this.Invoke("UploadFile", new object[] {
                        f,
                        fileName,
                        Tipo});
            return ((string)(results[0]));
        }
        
        public void UploadFileAsync(byte[] f, string fileName, string Tipo) {
            this.UploadFileAsync(f, fileName, Tipo, null);
        }
        
        public void UploadFileAsync(byte[] f, string fileName, string Tipo, object userState) {
            if ((this.UploadFileOperationCompleted == null)) {
                this.UploadFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadFileOperationCompleted);
            }
            this.InvokeAsync("UploadFile", new object[] {
                        f,
                        fileName,
                        Tipo}, this.UploadFileOperationCompleted, userState);
        }
        
        private void OnUploadFileOperationCompleted(object arg) {
            if ((this.UploadFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadFileCompleted(this, new UploadFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/UploadFilePrueba", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadFilePrueba([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] f, string fileName, string Tipo) {
            object[] results = this.Invoke("UploadFilePrueba", new object[] {
                        f,
                        fileName,
                        Tipo});
            return ((string)(results[0]));
        }
        
        public void UploadFilePruebaAsync(byte[] f, string fileName, string Tipo) {
            this.UploadFilePruebaAsync(f, fileName, Tipo, null);
        }
        
        public void UploadFilePruebaAsync(byte[] f, string fileName, string Tipo, object userState) {
            if ((this.UploadFilePruebaOperationCompleted == null)) {
                this.UploadFilePruebaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadFilePruebaOperationCompleted);
            }
            this.InvokeAsync("UploadFilePrueba", new object[] {
                        f,
                        fileName,
                        Tipo}, this.UploadFilePruebaOperationCompleted, userState);
        }
        
        private void OnUploadFilePruebaOperationCompleted(object arg) {
            if ((this.UploadFilePruebaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadFilePruebaCompleted(this, new UploadFilePruebaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/cargaTipoPago", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string cargaTipoPago(string sucursal, System.DateTime TranDate, string idProducto, double precio, double litros, double importe, string codigo) {
            object[] results = this.Invoke("cargaTipoPago", new object[] {
                        sucursal,
                        TranDate,
                        idProducto,
                        precio,
                        litros,
                        importe,
                        codigo});
            return ((string)(results[0]));
        }
        
        public void cargaTipoPagoAsync(string sucursal, System.DateTime TranDate, string idProducto, double precio, double litros, double importe, string codigo) {
            this.cargaTipoPagoAsync(sucursal, TranDate, idProducto, precio, litros, importe, codigo, null);
        }
        
        public void cargaTipoPagoAsync(string sucursal, System.DateTime TranDate, string idProducto, double precio, double litros, double importe, string codigo, object userState) {
            if ((this.cargaTipoPagoOperationCompleted == null)) {
                this.cargaTipoPagoOperationCompleted = new System.Threading.SendOrPostCallback(this.OncargaTipoPagoOperationCompleted);
            }
            this.InvokeAsync("cargaTipoPago", new object[] {
                        sucursal,
                        TranDate,
                        idProducto,
                        precio,
                        litros,
                        importe,
                        codigo}, this.cargaTipoPagoOperationCompleted, userState);
        }
        
        private void OncargaTipoPagoOperationCompleted(object arg) {
            if ((this.cargaTipoPagoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cargaTipoPagoCompleted(this, new cargaTipoPagoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/UploadFacturaE", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadFacturaE([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] f, string fileName, string Tipo) {
            object[] results = this.Invoke("UploadFacturaE", new object[] {
                        f,
                        fileName,
                        Tipo});
            return ((string)(results[0]));
        }
        
        public void UploadFacturaEAsync(byte[] f, string fileName, string Tipo) {
            this.UploadFacturaEAsync(f, fileName, Tipo, null);
        }
        
        public void UploadFacturaEAsync(byte[] f, string fileName, string Tipo, object userState) {
            if ((this.UploadFacturaEOperationCompleted == null)) {
                this.UploadFacturaEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadFacturaEOperationCompleted);
            }
            this.InvokeAsync("UploadFacturaE", new object[] {
                        f,
                        fileName,
                        Tipo}, this.UploadFacturaEOperationCompleted, userState);
        }
        
        private void OnUploadFacturaEOperationCompleted(object arg) {
            if ((this.UploadFacturaECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadFacturaECompleted(this, new UploadFacturaECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/CargaDepositos", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargaDepositos(string Sucursal, double importeES, double importeTienda, double importeTM, double importeBR, double importeAW, System.DateTime fechaMovimiento) {
            object[] results = this.Invoke("CargaDepositos", new object[] {
                        Sucursal,
                        importeES,
                        importeTienda,
                        importeTM,
                        importeBR,
                        importeAW,
                        fechaMovimiento});
            return ((string)(results[0]));
        }
        
        public void CargaDepositosAsync(string Sucursal, double importeES, double importeTienda, double importeTM, double importeBR, double importeAW, System.DateTime fechaMovimiento) {
            this.CargaDepositosAsync(Sucursal, importeES, importeTienda, importeTM, importeBR, importeAW, fechaMovimiento, null);
        }
        
        public void CargaDepositosAsync(string Sucursal, double importeES, double importeTienda, double importeTM, double importeBR, double importeAW, System.DateTime fechaMovimiento, object userState) {
            if ((this.CargaDepositosOperationCompleted == null)) {
                this.CargaDepositosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargaDepositosOperationCompleted);
            }
            this.InvokeAsync("CargaDepositos", new object[] {
                        Sucursal,
                        importeES,
                        importeTienda,
                        importeTM,
                        importeBR,
                        importeAW,
                        fechaMovimiento}, this.CargaDepositosOperationCompleted, userState);
        }
        
        private void OnCargaDepositosOperationCompleted(object arg) {
            if ((this.CargaDepositosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargaDepositosCompleted(this, new CargaDepositosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/cargaCreditosExcel", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string cargaCreditosExcel([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] f, string fileName) {
            object[] results = this.Invoke("cargaCreditosExcel", new object[] {
                        f,
                        fileName});
            return ((string)(results[0]));
        }
        
        public void cargaCreditosExcelAsync(byte[] f, string fileName) {
            this.cargaCreditosExcelAsync(f, fileName, null);
        }
        
        public void cargaCreditosExcelAsync(byte[] f, string fileName, object userState) {
            if ((this.cargaCreditosExcelOperationCompleted == null)) {
                this.cargaCreditosExcelOperationCompleted = new System.Threading.SendOrPostCallback(this.OncargaCreditosExcelOperationCompleted);
            }
            this.InvokeAsync("cargaCreditosExcel", new object[] {
                        f,
                        fileName}, this.cargaCreditosExcelOperationCompleted, userState);
        }
        
        private void OncargaCreditosExcelOperationCompleted(object arg) {
            if ((this.cargaCreditosExcelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cargaCreditosExcelCompleted(this, new cargaCreditosExcelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/cargaVentasExcel", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string cargaVentasExcel(string NroES, string NroSucursal, System.DateTime fchCorte, string idProducto, double precio, double litros, double importe) {
            object[] results = this.Invoke("cargaVentasExcel", new object[] {
                        NroES,
                        NroSucursal,
                        fchCorte,
                        idProducto,
                        precio,
                        litros,
                        importe});
            return ((string)(results[0]));
        }
        
        public void cargaVentasExcelAsync(string NroES, string NroSucursal, System.DateTime fchCorte, string idProducto, double precio, double litros, double importe) {
            this.cargaVentasExcelAsync(NroES, NroSucursal, fchCorte, idProducto, precio, litros, importe, null);
        }
        
        public void cargaVentasExcelAsync(string NroES, string NroSucursal, System.DateTime fchCorte, string idProducto, double precio, double litros, double importe, object userState) {
            if ((this.cargaVentasExcelOperationCompleted == null)) {
                this.cargaVentasExcelOperationCompleted = new System.Threading.SendOrPostCallback(this.OncargaVentasExcelOperationCompleted);
            }
            this.InvokeAsync("cargaVentasExcel", new object[] {
                        NroES,
                        NroSucursal,
                        fchCorte,
                        idProducto,
                        precio,
                        litros,
                        importe}, this.cargaVentasExcelOperationCompleted, userState);
        }
        
        private void OncargaVentasExcelOperationCompleted(object arg) {
            if ((this.cargaVentasExcelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cargaVentasExcelCompleted(this, new cargaVentasExcelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/CargaInventariosExcel", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargaInventariosExcel(string NroES, string NroSucursal, string idProducto, double capacidad, System.DateTime fechaCorte) {
            object[] results = this.Invoke("CargaInventariosExcel", new object[] {
                        NroES,
                        NroSucursal,
                        idProducto,
                        capacidad,
                        fechaCorte});
            return ((string)(results[0]));
        }
        
        public void CargaInventariosExcelAsync(string NroES, string NroSucursal, string idProducto, double capacidad, System.DateTime fechaCorte) {
            this.CargaInventariosExcelAsync(NroES, NroSucursal, idProducto, capacidad, fechaCorte, null);
        }
        
        public void CargaInventariosExcelAsync(string NroES, string NroSucursal, string idProducto, double capacidad, System.DateTime fechaCorte, object userState) {
            if ((this.CargaInventariosExcelOperationCompleted == null)) {
                this.CargaInventariosExcelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargaInventariosExcelOperationCompleted);
            }
            this.InvokeAsync("CargaInventariosExcel", new object[] {
                        NroES,
                        NroSucursal,
                        idProducto,
                        capacidad,
                        fechaCorte}, this.CargaInventariosExcelOperationCompleted, userState);
        }
        
        private void OnCargaInventariosExcelOperationCompleted(object arg) {
            if ((this.CargaInventariosExcelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargaInventariosExcelCompleted(this, new CargaInventariosExcelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/creaLoteCompras", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string creaLoteCompras(string sucursal) {
            object[] results = this.Invoke("creaLoteCompras", new object[] {
                        sucursal});
            return ((string)(results[0]));
        }
        
        public void creaLoteComprasAsync(string sucursal) {
            this.creaLoteComprasAsync(sucursal, null);
        }
        
        public void creaLoteComprasAsync(string sucursal, object userState) {
            if ((this.creaLoteComprasOperationCompleted == null)) {
                this.creaLoteComprasOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreaLoteComprasOperationCompleted);
            }
            this.InvokeAsync("creaLoteCompras", new object[] {
                        sucursal}, this.creaLoteComprasOperationCompleted, userState);
        }
        
        private void OncreaLoteComprasOperationCompleted(object arg) {
            if ((this.creaLoteComprasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.creaLoteComprasCompleted(this, new creaLoteComprasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/generaCxP", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string generaCxP(string lote, string sucursal, System.DateTime fechaTran, string producto, string folioFactura, double litros, double importeProducto, double ivaProducto, double importeFlete, double ivaFlete, double retencionFlete, double merma, string rfcProveedor) {
            object[] results = this.Invoke("generaCxP", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        producto,
                        folioFactura,
                        litros,
                        importeProducto,
                        ivaProducto,
                        importeFlete,
                        ivaFlete,
                        retencionFlete,
                        merma,
                        rfcProveedor});
            return ((string)(results[0]));
        }
        
        public void generaCxPAsync(string lote, string sucursal, System.DateTime fechaTran, string producto, string folioFactura, double litros, double importeProducto, double ivaProducto, double importeFlete, double ivaFlete, double retencionFlete, double merma, string rfcProveedor) {
            this.generaCxPAsync(lote, sucursal, fechaTran, producto, folioFactura, litros, importeProducto, ivaProducto, importeFlete, ivaFlete, retencionFlete, merma, rfcProveedor, null);
        }
        
        public void generaCxPAsync(string lote, string sucursal, System.DateTime fechaTran, string producto, string folioFactura, double litros, double importeProducto, double ivaProducto, double importeFlete, double ivaFlete, double retencionFlete, double merma, string rfcProveedor, object userState) {
            if ((this.generaCxPOperationCompleted == null)) {
                this.generaCxPOperationCompleted = new System.Threading.SendOrPostCallback(this.OngeneraCxPOperationCompleted);
            }
            this.InvokeAsync("generaCxP", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        producto,
                        folioFactura,
                        litros,
                        importeProducto,
                        ivaProducto,
                        importeFlete,
                        ivaFlete,
                        retencionFlete,
                        merma,
                        rfcProveedor}, this.generaCxPOperationCompleted, userState);
        }
        
        private void OngeneraCxPOperationCompleted(object arg) {
            if ((this.generaCxPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.generaCxPCompleted(this, new generaCxPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/cierraLoteCompras", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string cierraLoteCompras(string lote) {
            object[] results = this.Invoke("cierraLoteCompras", new object[] {
                        lote});
            return ((string)(results[0]));
        }
        
        public void cierraLoteComprasAsync(string lote) {
            this.cierraLoteComprasAsync(lote, null);
        }
        
        public void cierraLoteComprasAsync(string lote, object userState) {
            if ((this.cierraLoteComprasOperationCompleted == null)) {
                this.cierraLoteComprasOperationCompleted = new System.Threading.SendOrPostCallback(this.OncierraLoteComprasOperationCompleted);
            }
            this.InvokeAsync("cierraLoteCompras", new object[] {
                        lote}, this.cierraLoteComprasOperationCompleted, userState);
        }
        
        private void OncierraLoteComprasOperationCompleted(object arg) {
            if ((this.cierraLoteComprasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cierraLoteComprasCompleted(this, new cierraLoteComprasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/creaLoteCompras2012", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string creaLoteCompras2012(string cpnyid) {
            object[] results = this.Invoke("creaLoteCompras2012", new object[] {
                        cpnyid});
            return ((string)(results[0]));
        }
        
        public void creaLoteCompras2012Async(string cpnyid) {
            this.creaLoteCompras2012Async(cpnyid, null);
        }
        
        public void creaLoteCompras2012Async(string cpnyid, object userState) {
            if ((this.creaLoteCompras2012OperationCompleted == null)) {
                this.creaLoteCompras2012OperationCompleted = new System.Threading.SendOrPostCallback(this.OncreaLoteCompras2012OperationCompleted);
            }
            this.InvokeAsync("creaLoteCompras2012", new object[] {
                        cpnyid}, this.creaLoteCompras2012OperationCompleted, userState);
        }
        
        private void OncreaLoteCompras2012OperationCompleted(object arg) {
            if ((this.creaLoteCompras2012Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.creaLoteCompras2012Completed(this, new creaLoteCompras2012CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/generaCxP2012", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string generaCxP2012(string lote, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string proveedor, string cpnyid, int iva, string entidad, string descripcion, string cuentaAbono, string cuentaCargo) {
            object[] results = this.Invoke("generaCxP2012", new object[] {
                        lote,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion,
                        cuentaAbono,
                        cuentaCargo});
            return ((string)(results[0]));
        }
        
        public void generaCxP2012Async(string lote, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string proveedor, string cpnyid, int iva, string entidad, string descripcion, string cuentaAbono, string cuentaCargo) {
            this.generaCxP2012Async(lote, fechaTran, folioFactura, importeProducto, ivaProducto, proveedor, cpnyid, iva, entidad, descripcion, cuentaAbono, cuentaCargo, null);
        }
        
        public void generaCxP2012Async(string lote, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string proveedor, string cpnyid, int iva, string entidad, string descripcion, string cuentaAbono, string cuentaCargo, object userState) {
            if ((this.generaCxP2012OperationCompleted == null)) {
                this.generaCxP2012OperationCompleted = new System.Threading.SendOrPostCallback(this.OngeneraCxP2012OperationCompleted);
            }
            this.InvokeAsync("generaCxP2012", new object[] {
                        lote,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion,
                        cuentaAbono,
                        cuentaCargo}, this.generaCxP2012OperationCompleted, userState);
        }
        
        private void OngeneraCxP2012OperationCompleted(object arg) {
            if ((this.generaCxP2012Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.generaCxP2012Completed(this, new generaCxP2012CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/cierraLoteCompras2012", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string cierraLoteCompras2012(string lote) {
            object[] results = this.Invoke("cierraLoteCompras2012", new object[] {
                        lote});
            return ((string)(results[0]));
        }
        
        public void cierraLoteCompras2012Async(string lote) {
            this.cierraLoteCompras2012Async(lote, null);
        }
        
        public void cierraLoteCompras2012Async(string lote, object userState) {
            if ((this.cierraLoteCompras2012OperationCompleted == null)) {
                this.cierraLoteCompras2012OperationCompleted = new System.Threading.SendOrPostCallback(this.OncierraLoteCompras2012OperationCompleted);
            }
            this.InvokeAsync("cierraLoteCompras2012", new object[] {
                        lote}, this.cierraLoteCompras2012OperationCompleted, userState);
        }
        
        private void OncierraLoteCompras2012OperationCompleted(object arg) {
            if ((this.cierraLoteCompras2012Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cierraLoteCompras2012Completed(this, new cierraLoteCompras2012CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/UploadCxC", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadCxC([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] f) {
            object[] results = this.Invoke("UploadCxC", new object[] {
                        f});
            return ((string)(results[0]));
        }
        
        public void UploadCxCAsync(byte[] f) {
            this.UploadCxCAsync(f, null);
        }
        
        public void UploadCxCAsync(byte[] f, object userState) {
            if ((this.UploadCxCOperationCompleted == null)) {
                this.UploadCxCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadCxCOperationCompleted);
            }
            this.InvokeAsync("UploadCxC", new object[] {
                        f}, this.UploadCxCOperationCompleted, userState);
        }
        
        private void OnUploadCxCOperationCompleted(object arg) {
            if ((this.UploadCxCCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadCxCCompleted(this, new UploadCxCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/CargaMovimientos", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CargaMovimientos(string idES, string nroCorte, string tipoMovimiento, string idProducto, double precio, double litros, double importe, System.DateTime fechaCorte, out string detalle) {
            object[] results = this.Invoke("CargaMovimientos", new object[] {
                        idES,
                        nroCorte,
                        tipoMovimiento,
                        idProducto,
                        precio,
                        litros,
                        importe,
                        fechaCorte});
            detalle = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void CargaMovimientosAsync(string idES, string nroCorte, string tipoMovimiento, string idProducto, double precio, double litros, double importe, System.DateTime fechaCorte) {
            this.CargaMovimientosAsync(idES, nroCorte, tipoMovimiento, idProducto, precio, litros, importe, fechaCorte, null);
        }
        
        public void CargaMovimientosAsync(string idES, string nroCorte, string tipoMovimiento, string idProducto, double precio, double litros, double importe, System.DateTime fechaCorte, object userState) {
            if ((this.CargaMovimientosOperationCompleted == null)) {
                this.CargaMovimientosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargaMovimientosOperationCompleted);
            }
            this.InvokeAsync("CargaMovimientos", new object[] {
                        idES,
                        nroCorte,
                        tipoMovimiento,
                        idProducto,
                        precio,
                        litros,
                        importe,
                        fechaCorte}, this.CargaMovimientosOperationCompleted, userState);
        }
        
        private void OnCargaMovimientosOperationCompleted(object arg) {
            if ((this.CargaMovimientosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargaMovimientosCompleted(this, new CargaMovimientosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/creaLoteComprasFranq", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string creaLoteComprasFranq(string sucursal, string cpnyid) {
            object[] results = this.Invoke("creaLoteComprasFranq", new object[] {
                        sucursal,
                        cpnyid});
            return ((string)(results[0]));
        }
        
        public void creaLoteComprasFranqAsync(string sucursal, string cpnyid) {
            this.creaLoteComprasFranqAsync(sucursal, cpnyid, null);
        }
        
        public void creaLoteComprasFranqAsync(string sucursal, string cpnyid, object userState) {
            if ((this.creaLoteComprasFranqOperationCompleted == null)) {
                this.creaLoteComprasFranqOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreaLoteComprasFranqOperationCompleted);
            }
            this.InvokeAsync("creaLoteComprasFranq", new object[] {
                        sucursal,
                        cpnyid}, this.creaLoteComprasFranqOperationCompleted, userState);
        }
        
        private void OncreaLoteComprasFranqOperationCompleted(object arg) {
            if ((this.creaLoteComprasFranqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.creaLoteComprasFranqCompleted(this, new creaLoteComprasFranqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/generaCxPFranqTG", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string generaCxPFranqTG(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion) {
            object[] results = this.Invoke("generaCxPFranqTG", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        tipoNegocio,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion});
            return ((string)(results[0]));
        }
        
        public void generaCxPFranqTGAsync(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion) {
            this.generaCxPFranqTGAsync(lote, sucursal, fechaTran, folioFactura, importeProducto, ivaProducto, tipoNegocio, proveedor, cpnyid, iva, entidad, descripcion, null);
        }
        
        public void generaCxPFranqTGAsync(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion, object userState) {
            if ((this.generaCxPFranqTGOperationCompleted == null)) {
                this.generaCxPFranqTGOperationCompleted = new System.Threading.SendOrPostCallback(this.OngeneraCxPFranqTGOperationCompleted);
            }
            this.InvokeAsync("generaCxPFranqTG", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        tipoNegocio,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion}, this.generaCxPFranqTGOperationCompleted, userState);
        }
        
        private void OngeneraCxPFranqTGOperationCompleted(object arg) {
            if ((this.generaCxPFranqTGCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.generaCxPFranqTGCompleted(this, new generaCxPFranqTGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.liquidaciones.example/wsLiquidaciones/generaCxPFranq", RequestNamespace="http://www.liquidaciones.example/wsLiquidaciones/", ResponseNamespace="http://www.liquidaciones.example/wsLiquidaciones/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string generaCxPFranq(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion) {
            object[] results = this.Invoke("generaCxPFranq", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        tipoNegocio,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion});
            return ((string)(results[0]));
        }
        
        public void generaCxPFranqAsync(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion) {
            this.generaCxPFranqAsync(lote, sucursal, fechaTran, folioFactura, importeProducto, ivaProducto, tipoNegocio, proveedor, cpnyid, iva, entidad, descripcion, null);
        }
        
        public void generaCxPFranqAsync(string lote, string sucursal, System.DateTime fechaTran, string folioFactura, double importeProducto, double ivaProducto, string tipoNegocio, string proveedor, string cpnyid, int iva, string entidad, string descripcion, object userState) {
            if ((this.generaCxPFranqOperationCompleted == null)) {
                this.generaCxPFranqOperationCompleted = new System.Threading.SendOrPostCallback(this.OngeneraCxPFranqOperationCompleted);
            }
            this.InvokeAsync("generaCxPFranq", new object[] {
                        lote,
                        sucursal,
                        fechaTran,
                        folioFactura,
                        importeProducto,
                        ivaProducto,
                        tipoNegocio,
                        proveedor,
                        cpnyid,
                        iva,
                        entidad,
                        descripcion}, this.generaCxPFranqOperationCompleted, userState);
        }
        
        private void OngeneraCxPFranqOperationCompleted(object arg) {
            if ((this.generaCxPFranqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.generaCxPFranqCompleted(this, new generaCxPFranqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UploadFileCompletedEventHandler(object sender, UploadFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UploadFilePruebaCompletedEventHandler(object sender, UploadFilePruebaCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadFilePruebaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadFilePruebaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void cargaTipoPagoCompletedEventHandler(object sender, cargaTipoPagoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class cargaTipoPagoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal cargaTipoPagoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UploadFacturaECompletedEventHandler(object sender, UploadFacturaECompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadFacturaECompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadFacturaECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CargaDepositosCompletedEventHandler(object sender, CargaDepositosCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CargaDepositosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CargaDepositosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void cargaCreditosExcelCompletedEventHandler(object sender, cargaCreditosExcelCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class cargaCreditosExcelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal cargaCreditosExcelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void cargaVentasExcelCompletedEventHandler(object sender, cargaVentasExcelCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class cargaVentasExcelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal cargaVentasExcelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CargaInventariosExcelCompletedEventHandler(object sender, CargaInventariosExcelCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CargaInventariosExcelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CargaInventariosExcelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void creaLoteComprasCompletedEventHandler(object sender, creaLoteComprasCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class creaLoteComprasCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal creaLoteComprasCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void generaCxPCompletedEventHandler(object sender, generaCxPCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class generaCxPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal generaCxPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void cierraLoteComprasCompletedEventHandler(object sender, cierraLoteComprasCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class cierraLoteComprasCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal cierraLoteComprasCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void creaLoteCompras2012CompletedEventHandler(object sender, creaLoteCompras2012CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class creaLoteCompras2012CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal creaLoteCompras2012CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void generaCxP2012CompletedEventHandler(object sender, generaCxP2012CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class generaCxP2012CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal generaCxP2012CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void cierraLoteCompras2012CompletedEventHandler(object sender, cierraLoteCompras2012CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class cierraLoteCompras2012CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal cierraLoteCompras2012CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UploadCxCCompletedEventHandler(object sender, UploadCxCCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadCxCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadCxCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CargaMovimientosCompletedEventHandler(object sender, CargaMovimientosCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CargaMovimientosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CargaMovimientosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string detalle {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void creaLoteComprasFranqCompletedEventHandler(object sender, creaLoteComprasFranqCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class creaLoteComprasFranqCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal creaLoteComprasFranqCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void generaCxPFranqTGCompletedEventHandler(object sender, generaCxPFranqTGCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class generaCxPFranqTGCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal generaCxPFranqTGCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void generaCxPFranqCompletedEventHandler(object sender, generaCxPFranqCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class generaCxPFranqCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal generaCxPFranqCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
