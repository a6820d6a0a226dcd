/*
 * Holds one setting as a text Field and Value pair, tagged with an AppId.
 */
namespace Entidades
{
    public class AppSettings
    {
        public virtual long Id { get; set; }
        public virtual short AppId { get; set; }
        public virtual string Field { get; set; }
        public virtual string Value { get; set; }
    }
}
