/*
 * Pairs a CompanyId with an AccountId, both as strings.
 */
namespace Entidades
{
    public class Parametros3
    {
        public virtual string CompanyId { get; set; }
        public virtual string AccountId { get; set; }
    }
}
