/*
 * Links an app by idapp to a restaurant area with a description, keyed by its own id.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Model
{
    public class workspace_settings
    {
        [Key]
        public int id { get; set; }
        public int idapp { get; set; }
        public string idarearestaurant { get; set; }
        public string descripcion { get; set; }
    }
}
