/*
 * Settings for an API connection: base URI, token, API version and company, plus the last download
 * time, the download interval and an active flag.
 */
using System;

namespace AxInterface.Models
{
    public class AxConfigModel
    {
        public int Id { get; set; }
        public string BaseUri { get; set; }
        public string Token { get; set; }
        public string ApiVersion { get; set; }
        public string Compannia { get; set; }
        public DateTime UltimaDescarga { get; set; }
        public int IntervaloDescarga { get; set; }
        public bool Activo { get; set; }
    }
}
