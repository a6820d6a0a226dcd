/*
 * Holds the person who placed an order, with one delivery Address; Birthday and IsFemale are
 * nullable so unknown values stay null, while IsEnabled defaults to false.
 */
namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Usuario de la cuenta
    /// </summary>
    public class Diner
    {
        public string DinerId { get; set; }
        public System.Nullable<System.DateTime> Birthday { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public bool IsEnabled { get; set; }
        public System.Nullable<bool> IsFemale { get; set; }
        public string LastName { get; set; }
        public string Mobile { get; set; }
        public Address Address { get; set; }
    }
}
