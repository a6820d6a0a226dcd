/*
 * A person's full name, with the paternal and maternal surnames kept apart.
 */
namespace AxInterface.Models
{
    public class NameModel
    {
        public string NombreCompleto { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
    }
}
