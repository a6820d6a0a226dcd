/*
 * Plain result carriers: Message holds error text, a status and a type, and ModelResult pairs any
 * object with a Message and a partial view name.
 */
using System;
using System.Web;
using TaldaRia.Domain.Models.Shared;

namespace WebServiceSRCM.Models
{
    public class Message
    {
        public string Application { get; set; }
        public string ErrorMessage { get; set; }
        public CodeResponse Status { get; set; }
        public string Type { get; set; }
    }

    public class ModelResult
    {
        public object Object { get; set; }
        public Message Message { get; set; }
        public string PartialView { get; set; }
    }
}
