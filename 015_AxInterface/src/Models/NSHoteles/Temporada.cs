/*
 * A season with its string id and description.
 */
namespace AxInterface.Models.NSHoteles
{
    public class Temporada
    {
        public string idtemporada { get; set; }
        public string descripcion { get; set; }        
    }
}
