/*
 * Produces the next code in a sequence from the previous one by incrementing its last run of
 * digits, keeping leading zeros and every other character. NextKey splits a mixed key into
 * alternating letter and digit runs, picks the rightmost digit run and rebuilds the key.
 * NextLeftZero supplies the zeros that the numeric conversion would drop. Item is a separate key
 * and value pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TaldaRia.Domain.Models.Shared
{
    public static class GenerateCode
    {
        /// <summary>
        ///     Genera autoincrementado
        /// </summary>
        /// <param name="key">Código alfa numerico inicial</param>
        /// <returns></returns>
        public static string NextKey(string key)
        {
            var soloNumeros = Regex.IsMatch(key, @"^\d+$");
            var keyFinal = key;

            List<string> list = new List<string>();
            var Numero = string.Empty;
            var Letras = string.Empty;

            if (soloNumeros)
            {
               
                // For an all-digit key, "007" gives the zeros "00" plus 7 + 1, so "008". A value
                // beyond Int64 throws OverflowException.
                keyFinal = NextLeftZero(key) + Convert.ToString(Convert.ToInt64(key) + 1);
            }
            else
            {
                // Each digit pushes the pending letters and each letter pushes the pending digits,
                // so the runs land in order with empty strings between them, which are removed
                // below; "AB12C" becomes AB, 12, C.
                foreach (var item in key)
                {
                    var esNumero = Regex.IsMatch(item.ToString(), @"^\d+$");
                    if (esNumero)
                    {
                        Numero += item.ToString();
                        list.Add(Letras);
                        Letras = string.Empty;
                    }
                    else
                    {
                        Letras += item.ToString();
                        list.Add(Numero);
                        Numero = string.Empty;
                    }
                }
                list.Add(Letras);
                list.Add(Numero);

                var list2 = list.FindAll(x => x != "");
                var count = 0;
                var isNumber = false;
                // Scans from the end for the rightmost digit run. For "AB12C" that run is "12", so
                // the result is "AB13C".
                for (int i = (list2.Count() - 1); i >= 0; i--)
                {
                    isNumber = Regex.IsMatch(list2[i].ToString(), @"^\d+$");
                    if (isNumber)
                    {
                        count = i;
                        break;
                    }
                }
                var final = string.Empty;

                if (isNumber)
                {
                    final = NextLeftZero(list2[count]) + Convert.ToString(Convert.ToInt64(list2[count]) + 1);
                    list2[count] = final;
                }
                else
                {
                    // With no digits, "1" is appended to the letters, so "ABC" becomes "ABC1". An
                    // empty key leaves list2 empty, and this index throws.
                    list2[0] = list2[0] + "1";
                }

                keyFinal = string.Join("", list2);
            }
            return keyFinal;
        }

        /// <summary>
        /// Obtiene el próximo número total de ceros de la izquierda
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static string NextLeftZero(string number)
        {
            // Collects the zeros that the incremented number needs to keep the original width.
            var nextCeroKey = string.Empty;
            var width = Convert.ToString(Convert.ToInt64(number) + 1).Length;
            for (int i = width; i < number.Length; i++)
            {
                nextCeroKey = nextCeroKey + "0";
            }

            return nextCeroKey;
        }
    }

    public class Item
    {
        public string ItemKey { get; set; }

        public string ItemObject { get; set; }
    }
}
