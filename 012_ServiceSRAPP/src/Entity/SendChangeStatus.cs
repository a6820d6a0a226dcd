/*
 * Builds the status update sent back for one account, where Orders lists each sale id with its new
 * int status and the time of the change.
 */
using System;
using System.Collections.Generic;
namespace ServiceSRAPP.Entity
{
    public class SendChangeStatus
    {

        public string AccountId { get; set; }

        public List<RestaurantChange> Orders{ get; set; }

    }
    public class RestaurantChange
    {
        public string SaleId { get; set; }

        public int Status { get; set; }
        public DateTime Date { get; set; }

    }
}
