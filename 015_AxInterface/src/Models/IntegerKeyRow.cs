/*
 * Holds a single integer Id and nothing else.
 */
namespace AxInterface.Models
{
    public class IntegerKeyRow
    {
        public int Id { get; set; }
    }
}
