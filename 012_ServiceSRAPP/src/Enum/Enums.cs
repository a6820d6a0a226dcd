/*
 * The codes the sync service exchanges with the ordering platform and writes into the restaurant
 * database. Values follow the code that reads them: CodeResponse as 014 numbers it (the platform
 * sends it as a number), a cancelled sale is 5 (PDescarga.CancelOrdersApps), table/delivery/
 * take-away service are 1/2/3, a credit payment form is tipo 4 with subtipo 1 for traditional
 * credit, a table is free at 0 and taken at 1 (006's mesas.estatus_ocupacion). The values no
 * caller fixes (InProcess, Paid, ForKitchen, the quick-sale kinds, COMER, Activado, SinDefinir,
 * Abierta/Cerrada) are chosen here.
 */
namespace ServiceSRAPP.Enum
{
    public enum CodeResponse { Ok = 1, Warning = 2, Danger = 3 }

    // Sales.ESaleStatus: 1 = new (PDescarga.AsignarFolioPedidos), 5 = cancelled; Paid is the status
    // reported for a paid table account (PDescarga.EnviarNotificaciones).
    public enum ESaleStatus { InProcess = 2, Paid = 4, Canceled = 5 }

    public enum ESaleDetailStatus { ForKitchen = 1 }

    public enum ETipoDeServicio { RestauranteMesas = 1, Domicilio = 2, Llevar = 3 }

    public enum ETipoVentaRapida { PagarSeRecoge = 1, AbiertosMesas = 2 }

    // tempcheques.descuentocriterio: 1 = amount, 2 = percentage (PDescarga.ProcesarOrderDownload.cs).
    public enum CriterioDescuento { DescuentoEnPorcentaje = 2 }

    public enum TipoFormaPago { CREDITO = 4 }

    public enum SubTipoFormaPago { CREDITOTRADICIONAL = 1 }

    public enum Sistema_Envio { COMER = 1 }

    public enum EnableStatusSRX { Activado = 1 }

    public enum Dispositivos { SinDefinir = 0 }

    // mesasasignadas.activo: 1 while the table's check is open.
    public enum StatusMesaAsignada { Cerrada = 0, Abierta = 1 }

    public enum StatusMesa { Libre = 0, Ocupada = 1 }
}

namespace ServiceSRAPP.Model
{
    // taldariacontrol.EntityType / OperationType (tinyint).
    public enum EEntityType : byte { }

    public enum EOperationType : byte { }
}

namespace ServiceSRAPP.Parameters { }

namespace ServiceSRAPP.Request { }
