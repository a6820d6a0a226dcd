/*
 * Holds per-company download state: a download date, a pending flag and an ExecuteQuery number.
 */
using System;

namespace ServiceSRAPP.Entity
{
    public class Info
    {
        public string Company { get; set; }
        public DateTime datedonwload { get; set; }
        public bool Ispending { get; set; }
        public int ExecuteQuery { get; set; }
    }
}
