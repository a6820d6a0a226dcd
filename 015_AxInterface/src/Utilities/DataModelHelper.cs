/*
 * Prepares customer data for the external service: it splits surnames, assembles dates from text
 * parts and shortens semicolon-separated email lists to a length limit, returning a usable value
 * instead of failing on bad input.
 */
using AxInterface.Models;
using System;
using System.Text;

namespace AxInterface.Utilities
{
    /// <summary>
    /// Clase para manipular datos que se envian a Ax
    /// </summary>
    public static class DataModelHelper
    {
        /// <summary>
        /// Asigna nombre y apellidos a los campos del objeto Name
        /// </summary>
        /// <param name="nombre">Nombre</param>
        /// <param name="segundoNombre">Segundo Nombre</param>
        /// <param name="apellidos">Apellido Paterno y Materno</param>
        /// <returns>Objeto que contiene las propiedades del nombre</returns>
        public static NameModel GetNombre(string nombre, string segundoNombre, string apellidos)
        {
            // string.Join treats a null part as empty and Trim removes the leftover space, so a
            // null segundoNombre gives just the first name.
            NameModel name = new NameModel
            {
                NombreCompleto = string.Join(" ", new string[] { nombre, segundoNombre }).Trim(),
                ApellidoPaterno = string.Empty,
                ApellidoMaterno = string.Empty
            };

            if (!string.IsNullOrEmpty(apellidos))
            {
                bool isMaterno = false;

                // The first word becomes ApellidoPaterno, and everything after the first space
                // that follows it goes to ApellidoMaterno: "Perez Gomez Diaz" gives "Perez" and
                // "Gomez Diaz". Leading spaces are skipped, but a second space between words is
                // kept, so "Perez  Gomez" gives " Gomez".
                foreach (char c in apellidos)
                {
                    if (isMaterno)
                    {
                        name.ApellidoMaterno += c.ToString();
                    }
                    else if (c == ' ')
                    {
                        if (name.ApellidoPaterno.Length > 0)
                        {
                            isMaterno = true;
                        }
                    }
                    else
                    {
                        name.ApellidoPaterno += c.ToString();
                    }
                }
            }

            // Como el apellido paterno no es opcional, AX no permite que se registre como vacío
            if (string.IsNullOrWhiteSpace(name.ApellidoPaterno))
            {
                name.ApellidoPaterno = ".";
            }

            // The maternal surname gets the same dot when it is missing or blank, for example when
            // only one word was given.
            if (string.IsNullOrWhiteSpace(name.ApellidoMaterno))
            {
                name.ApellidoMaterno = ".";
            }

            return name;
        }

        /// <summary>
        /// Construye un objeto DateTime a partir de texto en partes separadas
        /// </summary>
        /// <param name="dia">Número de dia de fecha</param>
        /// <param name="mes">Número de mes de fecha</param>
        /// <param name="annio">Año numérico de 4 dígitos</param>
        /// <param name="valorPorDefecto">Valor de la fecha por defecto</param>
        /// <returns></returns>
        public static DateTime GetFecha(string dia, string mes, string annio, DateTime? valorPorDefecto = null)
        {
            // A part that fails to parse becomes 0, which gives an impossible value such as month
            // 00, so the parse below fails and the default is used.
            int.TryParse(dia, out int d);
            int.TryParse(mes, out int m);
            int.TryParse(annio, out int y);

            // Impossible combinations such as day 31 of month 2 also fail to parse and fall back
            // to the default.
            if (DateTime.TryParse(string.Format("{0:0000}-{1:00}-{2:00}T00:00:00", y, m, d), out DateTime date))
            {
                return date;
            }

            return valorPorDefecto ?? new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Extrae los correos electrónicos que puedan ajustarse a la longitud solicitada. Si no cabe debe validar uno por uno.
        /// </summary>
        /// <param name="correo">Correos separados por ;</param>
        /// <param name="longitud">Longitud máxima aceptable</param>
        /// <returns></returns>
        public static string GetCorreos(string correo, int longitud)
        {
            // A null correo makes the comparison false and is returned as null; a list within the
            // limit is returned unchanged.
            if (correo?.Length > longitud)
            {
                string[] correos = correo.Split(';');
                if (correos.Length > 1)
                {
                    StringBuilder buffer = new StringBuilder();
                    int length = correos[0].Length;
                    buffer.Append(correos[0]);
                    // Addresses are added in order until one would pass the limit, counting its
                    // semicolon: with a limit of 20 and addresses of 10, 10 and 7 characters, the
                    // second needs 10+10+1 = 21, so only the first is kept. The first address is
                    // always kept, even when it is longer than the limit.
                    for (int i = 1; i < correos.Length; i++)
                    {
                        if ((length + correos[i].Length + 1) > longitud) break;
                        buffer.Append(";").Append(correos[i]);
                        length += correos[i].Length + 1;
                    }
                    return buffer.ToString();
                }
                // A single address over the limit is cut with TextHelper.Truncate instead.
                return TextHelper.Truncate(correos[0], longitud);
            }
            return correo;
        }
    }
}
