/*
 * One configuration entry: a key string and a value string, tagged with a catalog id and an
 * integer configuration type.
 */
namespace AxInterface.Models
{
    public class ERPparam_headers
    {
        public int Id { get; set; }
        public string Idcatalogo { get; set; }
        public string keyconfig { get; set; }
        public string valueconfig { get; set; }
        public int tipoconfiguracion { get; set; }
    }
}
