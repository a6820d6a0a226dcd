/*
 * Stand-in for Restaurante.Integra, the link into the hotel system's guest module, which cannot
 * be had here. With no hotel system connected there are no rooms: every room is reported as not
 * existing (2), has no stay data, and takes no charge. Only the members that the project's code
 * calls are here.
 */
using System;
using System.Collections.Generic;

namespace Restaurante
{
    public static class Integra
    {
        /// <summary>0 free, 1 occupied, 2 no such room, 3 unknown status.</summary>
        public static int consultarEstatusOcupacionHabitacion(string numHabitacion)
        {
            return 2;
        }

        /// <summary>Stay data under the keys Estado, Huesped, Folio, Checkin and Checkout.</summary>
        public static Dictionary<string, string> obtenerDatosOcupacion(string numHabitacion)
        {
            throw new InvalidOperationException("La habitación " + numHabitacion + " no existe: no hay sistema hotelero conectado.");
        }

        /// <summary>An empty reply means the charge was made; any other text is the error.</summary>
        public static string realizarCargo(string numHabitacion, decimal consumoBebidas, decimal consumoComidas, string moneda)
        {
            return "La habitación " + numHabitacion + " no existe: no hay sistema hotelero conectado.";
        }
    }
}
