/*
 * One payment on a check: payment form, amount, tip, exchange rate, reference and sending system.
 * IsNew is not mapped and lives only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ServiceSRAPP.Model
{
public class Tempchequespagos
{
[Key]
public Int64 folio { get; set;} 
public string idformadepago { get; set;} 
    public decimal importe { get; set;} 
public decimal propina { get; set;} 
public decimal tipodecambio { get; set;} 
public string referencia { get; set;} 
public int sistema_envio { get; set;} 
[NotMapped]
public virtual bool IsNew { get; set; }
}
}
