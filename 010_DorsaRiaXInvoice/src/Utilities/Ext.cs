/*
 * Extension helpers. They add code/description pairs to observable collections, test membership by
 * Clave (optionally with Ambito) or by string, test strings for blankness and find the deepest
 * inner exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Web.Script.Serialization;

namespace DorsaRia.XInvoice.Utilities
{
	internal static class Ext
	{
		internal static void Add(this ObservableCollection<ClaveEntidad> target, string key, string desc)
		{
			target.Add(new ClaveEntidad(key, desc));
		}
		internal static bool Contains(this List<Entidad> list, string clave)
		{
			return list.Where(x => x.Clave == clave).Count() > 0;
		}
		internal static bool Contains(this List<Entidad> list, string clave, string ambito)
		{
			return list.Where(x => x.Clave == clave && x.Ambito == ambito).Count() > 0;
		}
		internal static bool Contains(this string[] array, string clave)
		{
			return array.Where(x => x == clave).Count() > 0;
		}
		/// <summary>
		/// True for null, empty or whitespace-only text.
		/// </summary>
		internal static bool IsEmpty(this string str)
		{
			return string.IsNullOrWhiteSpace(str);
		}
		/// <summary>
		/// Follows InnerException recursively and returns the last exception in the chain, or ex
		/// itself when there is none.
		/// </summary>
		internal static Exception InnerestException(this Exception ex)
		{
			if (ex.InnerException == null)
				return ex;
			else
				return InnerestException(ex.InnerException);
		}
	}
}
