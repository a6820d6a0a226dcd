/*
 * Records one cancellation on a check: quantity, reason, user and time, the external sale and line
 * ids, and a processed flag, keyed by foliocheque.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
public class TempCancela
{
[Key]
public Int64 foliocheque { get; set;}
public Nullable<decimal> cantidad { get; set;}
public string razon { get; set;}
public string usuario { get; set;}
public DateTime fecha  { get; set;}
public string saledetailid { get; set;}
public bool procesadosrx { get; set;}
public string salerestaurantid { get; set;}
}
}
