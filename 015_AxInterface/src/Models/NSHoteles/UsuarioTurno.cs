/*
 * Pairs an integer shift id with a user name.
 */
namespace AxInterface.Models.NSHoteles
{
    public class UsuarioTurno
    {
        public int idturno { get; set; }
        public string usuario { get; set; } 
    }
}
