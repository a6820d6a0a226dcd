/*
 * Offers room-occupancy checks, stay details and room charges through a class marked for COM
 * interop with ClassInterfaceType.None, so callers use it through its interface. Each public
 * operation clears the three error fields and hands the work to Restaurante.Integra. On any
 * exception it stores the message, stack trace and inner message through asignaException and
 * returns a failure code instead of throwing. Callers read getError, getInnerError and
 * getStackTraceError after a failed call, and read oHabitacion after obtenerDatosOcupacion returns
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using PelmeLia.elvaZo;

namespace Externos
{
    /// <summary>
    /// Clase Externa a SIHO que permite validar si una habitación está ocupada o no.
    /// </summary>
    /// 
    [ClassInterface(ClassInterfaceType.None)]
    public class enlaceRenvatia : InterFaceEnlaceRenvatia
    {
        /// <summary>
        /// The three getters return what the last failed call stored; each public operation clears
        /// them at its start.
        /// </summary>
        public string getError()
        {
            return Err;
        }

        public string getInnerError()
        {
            return InnerErr;
        }

        public string getStackTraceError()
        {
            return StackTrace;
        }

        /// <summary>
        /// Reports the version of this assembly, not of the calling program.
        /// </summary>
        public string getVersion()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = asm.GetName();
            Version ver = name.Version;
            return ver.ToString();
        }


        /// <summary>
        /// Verifica el estado de ocupación de una habitación en el módulo de clientes SIHO.
        /// </summary>
        /// <param name="numHabitacion">Habitación a validar su ocupación.</param>
        /// <remarks>
        /// Respuestas del método:
        /// 
        /// 0 = Habitación DISPONIBLE
        /// 1 = Habitación OCUPADA
        /// 2 = Habitación INEXISTENTE
        /// 3 = Habitación con estatus desconocido
        /// 500 = Error interno del componente.
        /// 
        /// </remarks>
        /// <returns>
        /// </returns>
        public int consultarEstatusOcupacionHabitacion(string numHabitacion)
        {
            // Resets the result and error fields so values from an earlier call do not carry into
            // this one.
            estatusHabitacion = 0;
            Err = string.Empty;
            InnerErr = string.Empty;
            StackTrace = string.Empty;

            try
            {
                // A null room number makes Trim throw, which is caught below, so both null and
                // blank input end with code 500.
                if (string.IsNullOrWhiteSpace(numHabitacion.Trim()))
                {
                    throw new Exception("Es necesario indicar una habitación para consultar.");
                }

                // Codes 0 to 3 come straight from Restaurante.Integra; this class adds only 500.
                estatusHabitacion = Restaurante.Integra.consultarEstatusOcupacionHabitacion(numHabitacion);
            }
            catch (Exception ex)
            {
                estatusHabitacion = 500;
                asignaException(ex);
            }

            return estatusHabitacion;
        }

        ///<summary>
        ///Método encargado de obtener los datos de ocupación de una habitación en el módulo de clientes SIHO.
        ///</summary>
        ///<param name="numHabitacion">Número de habitación de la que se obtendran los datos.</param>
        ///<remarks>
        /// Respuestas del método:
        /// 
        /// 0 = Error al obtener los datos
        /// 1 = Datos obtenidos
        /// </remarks>
        ///<returns></returns>
        public int obtenerDatosOcupacion(string numHabitacion)
        {
            int resultado = 0;
            Err = string.Empty;
            InnerErr = string.Empty;
            StackTrace = string.Empty;

            try
            {
                System.Collections.Generic.Dictionary<string, string> diccionario;
                // The dictionary must hold the keys Estado, Huesped, Folio, Checkin and Checkout.
                // A missing key throws and the method returns 0; fields already copied stay
                // updated, and the rest keep their earlier values.
                diccionario = Restaurante.Integra.obtenerDatosOcupacion(numHabitacion);
                _oHabitacion.estado = diccionario["Estado"].ToString();
                _oHabitacion.huesped = diccionario["Huesped"].ToString();
                _oHabitacion.folio = diccionario["Folio"].ToString();
                _oHabitacion.checkin = diccionario["Checkin"].ToString();
                _oHabitacion.checkout = diccionario["Checkout"].ToString();
                resultado = 1;
            }
            catch (Exception ex)
            {
                asignaException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Realiza un cargo a cuenta de la estancia de un huésped
        /// </summary>
        /// <param name="numHabitacion">Habitación en la que se realizará el cargo.</param>
        /// <param name="consumoBebidas">Consumo en bebidas.</param>
        /// <param name="consumoComidas">Consumo en comidas.</param>
        /// <param name="moneda">Tipo de moneda con la que se realizará el cargo.</param>
        /// <returns></returns>
        public bool realizarCargo(string numHabitacion, decimal consumoBebidas, decimal consumoComidas, string moneda)
        {
            try
            {
                Err = string.Empty;
                InnerErr = string.Empty;
                StackTrace = string.Empty;
                cargoRealizado = false;
                // The code is trimmed before the checks and before it is sent. For example, ' MXN
                // ' passes as MXN, while PESOS fails the three-character limit. A null code
                // throws, and the method returns false.
                moneda = moneda.Trim();

                if (moneda.Trim().Length == 0)
                {
                    throw new Exception("Es necesario especificar el código de moneda con el que se realizará el cargo.");
                }

                if (moneda.Trim().Length > 3)
                {
                    throw new Exception("Debe proporcionar un código de moneda válido.");
                }

                if (string.IsNullOrWhiteSpace(numHabitacion))
                {
                    throw new Exception("Es necesario indicar la habitación a la que se hará el cargo.");
                }


                string resultado = Restaurante.Integra.realizarCargo(numHabitacion,consumoBebidas,consumoComidas,moneda);

                // An empty or blank reply means success; any other text is rethrown as the
                // exception message, so it ends up in Err.
                if (string.IsNullOrWhiteSpace(resultado.Trim()))
                {
                    //todo salio bien sin problemas!
                    cargoRealizado = true;
                }
                else
                {
                    //hubo un problema al hacer el cargo!
                    throw new Exception(resultado);
                }

            }
            catch (Exception ex)
            {
                asignaException(ex);
            }

            return cargoRealizado;
        }

        /// <summary>
        /// Asigna los datos de la excepción a las variables globales de error.
        /// </summary>
        private void asignaException(Exception ex)
        {
            // InnerErr changes only when there is an inner exception; the public methods clear it
            // beforehand.
            Err = ex.Message;
            StackTrace = ex.StackTrace;
            if (ex.InnerException != null)
                InnerErr = ex.InnerException.Message;
        }

        /// <summary>
        /// Single instance returned by oHabitacion and overwritten by obtenerDatosOcupacion, so
        /// callers share this object rather than a copy.
        /// </summary>
        habitacion _oHabitacion = new habitacion();
        /// <summary>
        /// Variables utilizadas para guardar las respuestas de los métodos, error y mensaje de error de sqlserver y la cadena de stack trace.
        /// </summary>
        string Err = string.Empty;
        string InnerErr = string.Empty;
        string StackTrace = string.Empty;
        /// <summary>
        /// Last results of the status and charge methods, kept in fields and also returned.
        /// </summary>
        int estatusHabitacion = 0;
        bool cargoRealizado = false;

        public habitacion oHabitacion
        {
            get
            {
                return _oHabitacion;
            }
        }

    }
}
