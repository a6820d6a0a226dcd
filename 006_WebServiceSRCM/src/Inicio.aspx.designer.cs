namespace WebServiceSRCM
{
    public partial class Inicio
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblInicio;
        protected global::System.Web.UI.WebControls.Label lblConfiguracion;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblAcercade;
        protected global::System.Web.UI.WebControls.Label TXTtitulo;
        protected global::System.Web.UI.WebControls.Label TXTmensaje;
        protected global::System.Web.UI.WebControls.Label txtVersionSR;
        protected global::System.Web.UI.WebControls.Label txtVersion;
        protected global::System.Web.UI.WebControls.Label txtAppVersion;
        protected global::System.Web.UI.WebControls.Label txtFechaRevision;
        protected global::System.Web.UI.WebControls.Image imgQRrapido;
        protected global::System.Web.UI.WebControls.Label lblInstruccion1;
        protected global::System.Web.UI.WebControls.Label lblInstruccion2;
        protected global::System.Web.UI.WebControls.Label lblInstruccion3;
        protected global::System.Web.UI.WebControls.Label txtTituloConfig;
        protected global::System.Web.UI.WebControls.Label lblParaConfigurar;
        protected global::System.Web.UI.WebControls.Label txtequipo;
        protected global::System.Web.UI.WebControls.Label lblPuertoConfiguracion;
        protected global::System.Web.UI.WebControls.Image imgPaso1;
        protected global::System.Web.UI.WebControls.Label lblIngresar;
        protected global::System.Web.UI.WebControls.Label lblDireccionIp;
        protected global::System.Web.UI.WebControls.Label txtip;
        protected global::System.Web.UI.WebControls.Label lblPuerto;
        protected global::System.Web.UI.WebControls.Label txtpuerto;
        protected global::System.Web.UI.WebControls.Label lblProbarConexion;
        protected global::System.Web.UI.WebControls.Label lblipnoreal;
        protected global::System.Web.UI.WebControls.Label lblAntesdeactualizar;
        protected global::System.Web.UI.WebControls.Label lblInstruccionesQR;
        protected global::System.Web.UI.WebControls.Image imgPaso2;
        protected global::System.Web.UI.WebControls.Label lblActualizarBD;
        protected global::System.Web.UI.WebControls.Label lblPresioneActualizar;
        protected global::System.Web.UI.WebControls.Label lblParaActualizar;
        protected global::System.Web.UI.WebControls.Image imgPaso3;
        protected global::System.Web.UI.WebControls.Label lblElegirEstacion;
        protected global::System.Web.UI.WebControls.Label lblSeleccioneEstacion;
        protected global::System.Web.UI.WebControls.Label lblPresioneGuardar;
        protected global::System.Web.UI.WebControls.Label lblLaseleccionEstacion;
        protected global::System.Web.UI.WebControls.Label lblLasimpresoras;
        protected global::System.Web.UI.WebControls.Label lblTituloAyuda;
        protected global::System.Web.UI.WebControls.Label LblEnlaceQR;
        protected global::System.Web.UI.WebControls.Label LblConfigurarSR;
    }
}
