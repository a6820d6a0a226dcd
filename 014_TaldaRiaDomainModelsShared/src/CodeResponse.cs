namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="CodeResponse" />
    /// </summary>
    public enum CodeResponse
    {
        /// <summary>
        /// Flujo correcto
        /// </summary>
        Ok = 1,

        /// <summary>
        /// Otro nombre de <see cref="Ok"/>, el que usan los clientes de lealtad
        /// </summary>
        OK = Ok,

        /// <summary>
        /// Posible error dento de la funcion pero se deja flujo continuar
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Error interno o posible indica que hay un error dentro de la ejecucion en el servicio que pudo provocar la interrupcion del proceso
        /// </summary>
        Danger = 3,
    }
}
