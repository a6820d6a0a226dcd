/*
 * Replaces every match of pattern in input, building a new System.Text.RegularExpressions.Regex on
 * each call.
 */
using System;
using System.Text.RegularExpressions;

namespace DorsaRia.XInvoice.Utilities
{
	public class Regex
	{
		public static string Replace(string input, string pattern, string replacement)
		{
			var r = new System.Text.RegularExpressions.Regex(pattern);
			return r.Replace(input, replacement);
		}
	}
}
