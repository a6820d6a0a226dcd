/*
 * Pairs a check folio with the workspace it belongs to; workspaceid may be null.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ServiceSRAPP.Model
{
public class VistaAperturaMesas
{
	public long folio { get; set; }
	public Nullable<System.Guid> workspaceid { get; set; }
	}

}
