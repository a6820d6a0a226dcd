/*
 * Carries the loyalty service base address and the application key list that PathService fills.
 */
using System;
using System.Collections.Generic;

namespace WalletRenraVel.Models
{
    public class PathModel
    {
        public string MainPath { get; set; }
        public List<Guid> Key { get; set; }
    }
}
