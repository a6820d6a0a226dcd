/*
 * Shared enumerations for the contracts: applications, catalog and service kinds, bank accounts
 * and payment methods with text labels, event outcomes, environments and log levels. Where no
 * number is given, C# numbers members from zero in declaration order.
 */
using System.ComponentModel;

namespace AxInterface.Core
{
    /// <summary>
    /// This enum starts at 1, so default(EApplication), which is 0, matches no named member.
    /// </summary>
    public enum EApplication
    {
        NSHoteles = 1,
        SoftRestaurant = 2
    }

    public enum ECatalogType
    {
        Customers = 1,
        Products = 2,
        Suppliers = 3
    }

    /// <summary>
    /// These members have no explicit numbers, so they run from 0 to 4 in order. The Description
    /// string is a separate label that is read through the attribute, not the member name.
    /// </summary>
    public enum EBankAccount
    {
        [Description("BB9342ING")]
        Bbva9342,

        [Description("AMEX")]
        Amex,

        [Description("Visa")]
        Visa,

        [Description("C Efectivo")]
        Efectivo,

        [Description("Dolares")]
        Dolares
    }

    public enum EEventType
    {
        Success = 1,
        SuccessWithoutData = 2,
        Error = 3
    }

    public enum EEnvironment
    {
        /// <summary>
        /// Development is 0, so an unset EEnvironment field reads as Development.
        /// </summary>
        Development = 0,
        Sandbox = 1,
        Production = 2,
        QA = 3
    }

    public enum EPaymentType
    {
        PUE = 0,
        PPD = 1
    }

    public enum EPaymentMethod
    {
        [Description("CHEQUE")]
        Cheque = 0,

        [Description("EFECTIVO")]
        Efectivo = 1,

        [Description("TCREDITO")]
        TCredito = 2,

        [Description("TDEBITO")]
        TDebito = 3,

        [Description("TEF")]
        Tef = 4,

        [Description("POR DEFINI")]
        PorDefinir = 5,

        [Description("NO IDENTIF")]
        NoIdentificado = 6
    }

    public enum EServiceType
    {
        GetCustomers = 1,
        GetProducts = 2,
        SaleOrder = 3,
        AdvancePayment = 4,
        GetCustomerBalance = 5,
        GetCustomerTransactions = 6,
        POSPayment = 7,
        TipPayment = 8
    }

    /// <summary>
    /// Members 1 to 8 have the same numbers as in EServiceType, so a cast by value keeps their
    /// meaning. CancelOrder = 9 exists only here.
    /// </summary>
    public enum EServiceTypeerp
    {
        GetCustomers = 1,
        GetProducts = 2,
        SaleOrder = 3,
        AdvancePayment = 4,
        GetCustomerBalance = 5,
        GetCustomerTransactions = 6,
        POSPayment = 7,
        TipPayment = 8,
        CancelOrder = 9
    }

    public enum ELogLevel
    {
        Trace = 0,

        Debug = 1,

        Information = 2,

        Warning = 3,

        Error = 4,

        Critical = 5,

        None = 6
    }
}
