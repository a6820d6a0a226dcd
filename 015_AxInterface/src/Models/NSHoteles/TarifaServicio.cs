/*
 * Rate settings for a service: accounting account, season id and three tax values held as doubles.
 */
namespace AxInterface.Models.NSHoteles
{
    public class TarifaServicio
    {
        public string idservicio { get; set; }
        public string idcuentacontable { get; set; }
        public string idtemporada { get; set; }
        public double impuesto1 { get; set; }
        public double impuesto2 { get; set; }
        public double impuesto3 { get; set; }
    }
}
