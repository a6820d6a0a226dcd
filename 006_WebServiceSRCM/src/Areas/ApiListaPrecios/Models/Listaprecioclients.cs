/*
 * Row model for one card lookup: the client's identity and card number, plus the enabled price
 * list linked to their client type, when one exists.
 */
using System;
using System.Data.SqlClient;

namespace WebServiceSRCM.Areas.ApiListaPrecios.Models
{
    public class Listaprecioclients
    {
          public Guid FKPriceList { get; set; }
          public string idcliente { get; set; }
          public string nombre { get; set; }
          public string tarjetamonedero { get; set; }
          public string idtipocliente { get; set; }
    }
}
