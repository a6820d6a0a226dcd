/*
 * Message shape carrying the application name, an error text, a CodeResponse status and a type
 * string.
 */
namespace TaldaRia.Domain.Models.Shared
{
    public class Message
    {
        public string Application { get; set; }
        
        public string ErrorMessage { get; set; }

        public CodeResponse Status { get; set; }

        public string Type { get; set; }
    }
}
