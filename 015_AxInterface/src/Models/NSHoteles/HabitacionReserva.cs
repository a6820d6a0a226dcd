/*
 * Links a room id string to an integer reservation id.
 */
namespace AxInterface.Models.NSHoteles
{
    public class HabitacionReserva
    {
        public string idhabitacion { get; set; }
        public int idreservacion { get; set; }
    }
}
