/*
 * Has the same three members as ModelRequest: an untyped payload, a Message and a partial view
 * name.
 */
using System;

namespace ServiceSRAPP.Model
{
    public class ModelResult
    {

        public Object Object { get; set; }
        public Message Message { get; set; }

        public string PartialView { get; set; }

    }
}
