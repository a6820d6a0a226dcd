namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="ECatalog" />
    /// </summary>
    public enum ECatalog
    {
        /// <summary>
        /// Defines the Group
        /// </summary>
        Group = 1,

        /// <summary>
        /// Defines the ModifierGroup
        /// </summary>
        ModifierGroup = 2,

        /// <summary>
        /// Defines the Product
        /// </summary>
        Product = 3,

        /// <summary>
        /// Defines the MeasureUnit
        /// </summary>
        MeasureUnit = 4,

        /// <summary>
        /// Defines the DocumentSerie
        /// </summary>
        DocumentSerie = 5,

        /// <summary>
        /// Defines the Shift
        /// </summary>
        Shift = 6
    }
   
    /// <summary>
    /// Defines the <see cref="EApplication" />
    /// </summary>
    public enum EApplication
    {
        /// <summary>
        /// Defines the SoftRestaurantX
        /// </summary>
        SoftRestaurantX = 1,

        /// <summary>
        /// Defines the Account
        /// </summary>
        Account = 2,

        /// <summary>
        /// Defines the Orchestration
        /// </summary>
        Orchestration = 3
    }
}
