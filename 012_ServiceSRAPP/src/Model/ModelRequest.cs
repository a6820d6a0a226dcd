/*
 * Wraps an untyped payload with a Message and a partial view name.
 */
using System;

namespace ServiceSRAPP.Model
{
    public class ModelRequest
    {
        public Object Object { get; set; }
        public Message Message { get; set; }

        public string PartialView { get; set; }
    }
}
