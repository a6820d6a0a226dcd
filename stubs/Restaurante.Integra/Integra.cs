/*
 * Stand-in for Restaurante.Integra, the link into the hotel system's guest module, which cannot
 * be had here. The hotel's rooms are a text file, habitaciones.txt in the folder named by the
 * environment variable INTEGRA_HOTEL (else the current folder), one room a line, fields split by
 * tabs: number, then for an occupied room guest, stay folio, check-in and check-out. A room with
 * no guest is free; a room not in the file does not exist. Charges are appended to cargos.txt in
 * the same folder (room, drinks, food, currency). Only the members that the project's code calls
 * are here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Restaurante
{
    public static class Integra
    {
        static string Carpeta
        {
            get { return Environment.GetEnvironmentVariable("INTEGRA_HOTEL") ?? Directory.GetCurrentDirectory(); }
        }

        /// <summary>The room's fields, or null when the hotel has no such room.</summary>
        static string[] Habitacion(string numHabitacion)
        {
            string archivo = Path.Combine(Carpeta, "habitaciones.txt");
            if (!File.Exists(archivo))
                throw new InvalidOperationException("No hay sistema hotelero conectado: falta " + archivo);
            foreach (string linea in File.ReadAllLines(archivo))
            {
                string[] campos = linea.Split('\t');
                if (campos[0].Trim() == numHabitacion.Trim())
                    return campos;
            }
            return null;
        }

        static bool Ocupada(string[] habitacion)
        {
            return habitacion.Length > 1 && habitacion[1].Trim().Length > 0;
        }

        /// <summary>0 free, 1 occupied, 2 no such room, 3 unknown status.</summary>
        public static int consultarEstatusOcupacionHabitacion(string numHabitacion)
        {
            string[] habitacion = Habitacion(numHabitacion);
            return habitacion == null ? 2 : Ocupada(habitacion) ? 1 : 0;
        }

        /// <summary>Stay data under the keys Estado, Huesped, Folio, Checkin and Checkout.</summary>
        public static Dictionary<string, string> obtenerDatosOcupacion(string numHabitacion)
        {
            string[] h = Habitacion(numHabitacion);
            if (h == null)
                throw new InvalidOperationException("La habitación " + numHabitacion + " no existe.");
            if (!Ocupada(h))
                return new Dictionary<string, string> { { "Estado", "DISPONIBLE" }, { "Huesped", "" }, { "Folio", "" }, { "Checkin", "" }, { "Checkout", "" } };
            Array.Resize(ref h, 5);
            return new Dictionary<string, string> { { "Estado", "OCUPADA" }, { "Huesped", h[1] }, { "Folio", h[2] ?? "" }, { "Checkin", h[3] ?? "" }, { "Checkout", h[4] ?? "" } };
        }

        /// <summary>An empty reply means the charge was made; any other text is the error.</summary>
        public static string realizarCargo(string numHabitacion, decimal consumoBebidas, decimal consumoComidas, string moneda)
        {
            string[] h = Habitacion(numHabitacion);
            if (h == null)
                return "La habitación " + numHabitacion + " no existe.";
            if (!Ocupada(h))
                return "La habitación " + numHabitacion + " no está ocupada.";
            File.AppendAllText(Path.Combine(Carpeta, "cargos.txt"), string.Join("\t", h[0].Trim(),
                consumoBebidas.ToString(CultureInfo.InvariantCulture), consumoComidas.ToString(CultureInfo.InvariantCulture), moneda) + Environment.NewLine);
            return "";
        }
    }
}
