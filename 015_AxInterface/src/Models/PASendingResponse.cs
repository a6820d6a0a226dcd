/*
 * Reply to a send, holding an error string and a message string.
 */
namespace AxInterface.Models
{ 
        public class PASendingResponse
        {
            public string error { get; set; }
            public string mensaje { get; set; }
        }
}
