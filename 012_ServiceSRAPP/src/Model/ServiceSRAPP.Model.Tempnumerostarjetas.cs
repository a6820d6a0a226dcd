/*
 * Card number recorded against a check account for one payment form, with amount, authorising
 * user, holder and prior balance. IsNew is kept out of the mapping and lives only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
public class Tempnumerostarjetas
{
[Key]
public Int64 foliocuenta { get; set;}
public string idformadepago { get; set;}
public string numerotarjeta { get; set;}
public Nullable<decimal> importe { get; set;}
public string usuarioautorizo { get; set;}
public string titulartarjetamonedero { get; set;}
public Nullable<decimal> saldoanteriormonedero { get; set;}
public Nullable<Int32> sistema { get; set;}
[NotMapped]
public virtual bool IsNew { get; set;}
}
}
