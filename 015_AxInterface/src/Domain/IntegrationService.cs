/*
 * Service numbers of the AxLog/AxPendientes queue that the sale repository uses by name. POS is
 * 3, the number under which sale orders are logged and queued (EServiceType.SaleOrder).
 */
namespace AxInterface.Domain
{
    public enum IntegrationService
    {
        POS = 3
    }
}
