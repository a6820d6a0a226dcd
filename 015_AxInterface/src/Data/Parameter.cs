/*
 * Immutable name and value pair that the repositories build and SqlDbConnection.CreateCommand
 * turns into a DbParameter, sending a null Value as DBNull. Set is shorthand for the constructor,
 * for use inline in calls.
 */
namespace AxInterface.Data
{
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Obtiene el nombre del parámetro.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Obtiene el valor asociado al parámetro.
        /// </summary>
        public object Value { get; private set; }

        public static Parameter Set(string name, object value)
        {
            return new Parameter(name, value);
        }
    }
}
