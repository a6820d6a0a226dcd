/*
 * The shift-closing report (cash box, sales by product and service type, invoiced amounts, check
 * statistics, payment lists and top waiters and products) as a Telerik report: GenerarPDF sets
 * RutaLogo, CorteResumenTelerik and CorteResumenAbierto fill its parameters, and
 * ExportarH.ExportarAPDFRuta renders it to PDF.
 */
using Telerik.Reporting;

namespace MonitorCorte.Reportes
{
    public class rptUsuarios : Report
    {
        /// <summary>The report's parameters, in layout order.</summary>
        static readonly string[] parametros = new string[] {
            "Empresa", "RazonSocial", "RFC", "Direccion", "Sucursal", "FechaHoraCorte", "Caja", "IDTurno",
            "Cajero", "CajaFondoInicial", "CajaEfectivo", "CajaTarjeta", "CajaVales", "CajaOtros",
            "CajaDepositosEfectivo", "CajaRetirosEfectivo", "CajaPropinasPagadas", "CajaSaldoFinal",
            "CajaEfectivoFinal", "VentaTPAlimentos", "VentaTPAlimentosDos", "VentaTPBebidas",
            "VentaTPBebidasDos", "VentaTPOtros", "VentaTPOtrosDos", "VentaTSComedor", "VentaTSDomicilio",
            "VentaTSRapido", "VentaTSSubtotal", "VentaTSDescuentos", "VentaTSVentaNeta", "VentaTSImpuestoTotal",
            "VentaTSVentaConImpuesto", "Rpventafacturada", "Rppropinafacturada", "Rpfacturado", "RepNormales",
            "RepCanceladas", "RepConDescuento", "RepConCortesia", "RepCuentaPromedio", "RepTicketPromedio",
            "RepNumComensales", "RepPropinas", "RepCargos", "RepDescuentoMonedero", "RepFolioInicial",
            "RepFolioFinal", "RepCortesias", "RepDescuentos", "DTipoRapidoVentas", "DFormasPagoVentas",
            "DFormasPagoPropinas", "DVentasPorArea", "VentaTSVenta", "VentaTSImpuesto", "TopMeseroUno",
            "TopMeseroUnoMonto", "TopMeseroDos", "TopMeseroDosMonto", "TopMeseroTres", "TopMeseroTresMonto",
            "TopP1Cant", "TopP1Prod", "TopP1Monto", "TopP2Cant", "TopP2Prod", "TopP2Monto", "TopP3Cant",
            "TopP3Prod", "TopP3Monto", "TopP4Cant", "TopP4Prod", "TopP4Monto", "TopP5Cant", "TopP5Prod",
            "TopP5Monto", "TopP6Cant", "TopP6Prod", "TopP6Monto", "TopP7Cant", "TopP7Prod", "TopP7Monto",
            "TopP8Cant", "TopP8Prod", "TopP8Monto", "TopP9Cant", "TopP9Prod", "TopP9Monto", "TopP10Cant",
            "TopP10Prod", "TopP10Monto"
        };

        public rptUsuarios()
        {
            foreach (string nombre in parametros)
                ReportParameters.Add(new ReportParameter(nombre));
        }

        /// <summary>Path of the company logo printed in the report header (INI [General] Logocorte).</summary>
        public string RutaLogo { get; set; }
    }
}
