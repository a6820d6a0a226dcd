/*
 * A pending sale row with an integer Id and Folio, a date and a customer.
 */
using System;

namespace AxInterface.Models
{
    public class SalePendingResponse
    {
        public int Id { get; set; }
        public int Folio { get; set; }
        public DateTime Fecha { get; set; }
        public string Cliente { get; set; }
    }
}
