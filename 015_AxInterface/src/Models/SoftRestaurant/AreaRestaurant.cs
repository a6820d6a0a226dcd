/*
 * A restaurant area with a string id, a description and a service type id held as a decimal.
 */
namespace AxInterface.Models.SoftRestaurant
{
    public class AreaRestaurant
    {
        public string idarearestaurant { get; set; }
        public string descripcion { get; set; }
        public decimal idtiposervicio { get; set; }
    }
}
