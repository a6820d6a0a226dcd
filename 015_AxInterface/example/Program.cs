/*
 * Example caller of 015 AxInterface: it does the part of the programs that call the library, the
 * hotel system (application 1, INI section [DBSERVIDOR]), the POS (application 2, [DBSOFTRESTAURANT])
 * and the ERP link program: write or take the INI file, new AxProxy() / new AxProxyERP(),
 * SetInitConfiguration(application, iniPath), then one call, and print what comes back. Main runs the
 * job named on the command line (see Uso).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using AxInterface;
using AxInterface.Models;

namespace AxInterfaceExample
{
    /// <summary>
    /// Each job follows the same path: build a proxy with Ax or Erp, configure it with the
    /// application number and INI path, make one call, and print the result through
    /// Console.WriteLine or one of the Mostrar overloads.
    /// </summary>
    public static class Enlace
    {
        /// <summary>Writes the INI file the library reads: the database section of the application.</summary>
        public static void EscribirIni(string ini, int application, string dataSource, string catalog, string user, string password)
        {
            // The section name depends only on the application: 1 writes [DBSERVIDOR] and any
            // other value writes [DBSOFTRESTAURANT]. Pwd holds the UTF-8 bytes of the password in
            // Base64, so "sa" is written as "c2E=". Lines end in CRLF, autenticacion=0 is always
            // written, and WriteAllText replaces any file already at that path.
            File.WriteAllText(ini, $"[{(application == 1 ? "DBSERVIDOR" : "DBSOFTRESTAURANT")}]\r\nDataSource={dataSource}\r\nCatalog={catalog}\r\n"
                + $"User={user}\r\nPwd={Convert.ToBase64String(Encoding.UTF8.GetBytes(password))}\r\nautenticacion=0\r\n");
        }

        /// <summary>
        /// Each call returns a new proxy that has already been given the application and INI path,
        /// so no call in Main reaches an unconfigured AxProxy.
        /// </summary>
        public static AxProxy Ax(int application, string ini)
        {
            var proxy = new AxProxy();
            proxy.SetInitConfiguration(application, ini);
            return proxy;
        }

        /// <summary>
        /// This is the same as Ax but for the ERP link proxy, which Main uses only for the erp-*
        /// jobs apart from erp-inicio.
        /// </summary>
        public static AxProxyERP Erp(int application, string ini)
        {
            var proxy = new AxProxyERP();
            proxy.SetInitConfiguration(application, ini);
            return proxy;
        }

        /// <summary>
        /// Prints the three ServiceResponse fields on one line, for the sale, payment and
        /// cancellation jobs.
        /// </summary>
        static void Mostrar(ServiceResponse r) => Console.WriteLine($"Proceed={r.Proceed} Completed={r.Completed} Message={r.Message}");

        /// <summary>
        /// Prints one tab-separated line per pending sale; a null Cliente prints as empty.
        /// </summary>
        static void Mostrar(IEnumerable<SalePendingResponse> pendientes)
        {
            foreach (var p in pendientes)
                Console.WriteLine($"{p.Id}\t{p.Folio}\t{p.Fecha:yyyy-MM-dd HH:mm}\t{p.Cliente?.Trim()}");
        }

        /// <summary>
        /// A null list prints nothing. Servicio 9 is shown as a cancellation and any other value as
        /// a sale, along with the shift.
        /// </summary>
        static void Mostrar(IEnumerable<SalePendingResponseerp> pendientes)
        {
            foreach (var p in pendientes ?? new SalePendingResponseerp[0])
                Console.WriteLine($"{p.Id}\t{p.Folio}\t{p.Fecha:yyyy-MM-dd HH:mm}\t{p.Cliente?.Trim()}\tturno {p.idturno}\t{(p.Servicio == 9 ? "cancelación" : "venta")}");
        }

        /// <summary>
        /// Placeholders match the positions Main reads: a[0] is the job, a[1] the application, a[2]
        /// the INI path and later ones the job's arguments. erp-inicio is the exception and takes
        /// its path at a[1].
        /// </summary>
        const string Uso = @"AxInterfaceExample <job> <app 1|2> <ini> ...   (app 1 = hotel system, 2 = POS; dates yyyy-MM-ddTHH:mm:ss)
  ini            <app> <ini> <host,port> <catalog> [user password]   writes the INI (sa/sa if not given)
  validar        <app> <ini>                          ValidateConnection
  clientes       <app> <ini> <from> <to>              GetClients
  productos      <app> <ini> <from> <to>              GetProducts
  venta          <app> <ini> <id> [folio]             CreateSaleOrder (id 0 = the queued batch) / CreateSaleOrderWithFolio
  pendiente      <app> <ini> <id>                     SetSaleOrderPending
  pendiente-folio <app> <ini> <folio>                 SetSaleOrderPendingWithFolio (POS)
  pendientes     <app> <ini> <from> <to>              GetAllPendingSaleOrders
  cargo          <app> <ini> <id> <amount>            InsertCustomCharge (hotel system)
  saldo          <app> <ini> <customer>               GetCustomerBalance
  transacciones  <app> <ini> <customer>               GetCustomerTransactions
  anticipo | cobro | propina <app> <ini> <id>         CreateAdvancePayment / CreatePOSPayment / CreateTipPayment
  erp-venta      <app> <ini> <id> <shift> [folio]     CreateSaleOrder (id 0 = the queued batch) / CreateSaleOrderWithFolio
  erp-cancelar   <app> <ini> <id> <shift> <folio>     CancelSaleOrder
  erp-pendiente  <app> <ini> <id> <shift> <folio>     SetSaleOrderPending
  erp-pendiente-folio <app> <ini> <folio> <shift>     SetSaleOrderPendingWithFolio
  erp-cancelacion-pendiente <app> <ini> <folio> <shift>  SetcancelSaleOrderPendingWithFolio
  erp-pendientes <app> <ini> <from> <to>              GetAllPendingSaleOrders
  erp-inicio     <path> <1|0>                         iniciarconwindows: start the link program with Windows, or not";

        /// <summary>
        /// Returns 0 when the job ran, 2 for an unknown job or missing or malformed arguments, and
        /// 1 for any other exception.
        /// </summary>
        public static int Main(string[] a)
        {
            // s gives "" for a missing argument, so optional ones can be tested without throwing.
            // n and d parse with the invariant culture and throw IndexOutOfRangeException or
            // FormatException, which the first catch turns into the usage text.
            string s(int i) => i < a.Length ? a[i] : "";
            int n(int i) => int.Parse(a[i], CultureInfo.InvariantCulture);
            DateTime d(int i) => DateTime.Parse(a[i], CultureInfo.InvariantCulture);
            try
            {
                // With no arguments, s(0) is "", so the switch falls to default and prints usage.
                switch (s(0))
                {
                    // User and password default to "sa" when a[5] or a[6] is absent. The file is
                    // read back and printed so the written section can be checked.
                    case "ini": EscribirIni(a[2], n(1), a[3], a[4], s(5) == "" ? "sa" : a[5], s(6) == "" ? "sa" : a[6]); Console.WriteLine(File.ReadAllText(a[2])); break;
                    case "validar": Console.WriteLine(Ax(n(1), a[2]).ValidateConnection()); break;
                    case "clientes": Console.WriteLine(Ax(n(1), a[2]).GetClients(a[3], a[4])); break;
                    case "productos": Console.WriteLine(Ax(n(1), a[2]).GetProducts(a[3], a[4])); break;
                    // When a folio is given at a[4], CreateSaleOrderWithFolio(id, folio) is
                    // called; otherwise CreateSaleOrder(id) is used.
                    case "venta": Mostrar(s(4) == "" ? Ax(n(1), a[2]).CreateSaleOrder(n(3)) : Ax(n(1), a[2]).CreateSaleOrderWithFolio(n(3), n(4))); break;
                    // These calls return nothing here, so "OK" means only that no exception was
                    // thrown.
                    case "pendiente": Ax(n(1), a[2]).SetSaleOrderPending(n(3)); Console.WriteLine("OK"); break;
                    case "pendiente-folio": Ax(n(1), a[2]).SetSaleOrderPendingWithFolio(n(3)); Console.WriteLine("OK"); break;
                    case "pendientes": Mostrar(Ax(n(1), a[2]).GetAllPendingSaleOrders(d(3), d(4))); break;
                    // The amount is parsed with a dot decimal separator whatever the machine's
                    // culture, e.g. "150.50".
                    case "cargo": Console.WriteLine(Ax(n(1), a[2]).InsertCustomCharge(n(3), decimal.Parse(a[4], CultureInfo.InvariantCulture))); break;
                    case "saldo":
                        var saldo = Ax(n(1), a[2]).GetCustomerBalance(a[3]);
                        Console.WriteLine($"Successful={saldo.Successful} CreditLimit={saldo.CreditLimit} Balance={saldo.Balance} AvailableBalance={saldo.AvailableBalance} Message={saldo.Message}");
                        break;
                    case "transacciones":
                        var movimientos = Ax(n(1), a[2]).GetCustomerTransactions(a[3]);
                        Console.WriteLine($"Successful={movimientos.Successful} Balance={movimientos.Balance} Message={movimientos.Message}");
                        break;
                    case "anticipo": Mostrar(Ax(n(1), a[2]).CreateAdvancePayment(n(3))); break;
                    case "cobro": Mostrar(Ax(n(1), a[2]).CreatePOSPayment(n(3))); break;
                    case "propina": Mostrar(Ax(n(1), a[2]).CreateTipPayment(n(3))); break;
                    // The command line gives the shift before the folio, but
                    // CreateSaleOrderWithFolio takes (id, folio, shift). For example, "erp-venta 2
                    // x.ini 15 3 1200" calls CreateSaleOrderWithFolio(15, 1200, 3).
                    case "erp-venta": Mostrar(s(5) == "" ? Erp(n(1), a[2]).CreateSaleOrder(n(3), n(4)) : Erp(n(1), a[2]).CreateSaleOrderWithFolio(n(3), n(5), n(4))); break;
                    case "erp-cancelar": Mostrar(Erp(n(1), a[2]).CancelSaleOrder(n(3), n(4), n(5))); break;
                    case "erp-pendiente": Erp(n(1), a[2]).SetSaleOrderPending(n(3), n(4), n(5)); Console.WriteLine("OK"); break;
                    case "erp-pendiente-folio": Erp(n(1), a[2]).SetSaleOrderPendingWithFolio(n(3), n(4)); Console.WriteLine("OK"); break;
                    case "erp-cancelacion-pendiente": Erp(n(1), a[2]).SetcancelSaleOrderPendingWithFolio(n(3), n(4)); Console.WriteLine("OK"); break;
                    case "erp-pendientes": Mostrar(Erp(n(1), a[2]).GetAllPendingSaleOrders(d(3), d(4))); break;
                    // No application or INI is read here and the proxy is never configured; a[1]
                    // is the path and a[2] is 1 or 0.
                    case "erp-inicio": new AxProxyERP().iniciarconwindows(a[1], n(2)); Console.WriteLine("OK"); break;
                    default: Console.Error.WriteLine(Uso); return 2;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                // An IndexOutOfRangeException or FormatException raised by any call in the switch
                // also ends up here and shows the usage text.
                Console.Error.WriteLine(Uso);
                return 2;
            }
            catch (Exception e)
            {
                // GetBaseException reports the innermost exception, so the message printed is that
                // of the first failure rather than a wrapper's.
                Console.Error.WriteLine(e.GetBaseException().Message);
                return 1;
            }
            return 0;
        }
    }
}
