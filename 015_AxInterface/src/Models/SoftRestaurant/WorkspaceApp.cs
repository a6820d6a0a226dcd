/*
 * An application entry with an integer id, a name and an integer status.
 */
namespace AxInterface.Models.SoftRestaurant
{
    public class WorkspaceApp
    {
        public int idapp { get; set; }
        public string nombreapp { get; set; }
        public int status { get; set; }
    }
}
