/*
 * Carries an application name, an error message, a CodeResponse status and a type string.
 */
using System;

namespace ServiceSRAPP.Model
{
    public class Message
    {
        public string Application { get; set; }
        public string ErrorMessage { get; set; }
        public ServiceSRAPP.Enum.CodeResponse Status { get; set; }
        public string Type { get; set; }
    }
}
