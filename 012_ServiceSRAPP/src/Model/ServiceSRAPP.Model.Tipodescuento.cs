/*
 * Discount type keyed by its string id, with description, discount value and a visibility flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ServiceSRAPP.Model
{
public class Tipodescuento
{
	[Key]
	public string idtipodescuento { get; set;}
	public string desc_tipodescuento { get; set;}
	public decimal descuento { get; set;}
	public bool Visible { get; set;}
}
}
