/*
 * Example of the point-of-sale program's part for 016, one command per call of the job: sign in, then
 * charge a card (cobrar), reprint an operation's vouchers (reimprimir), cancel a charge (cancelar),
 * look a charge up as a host does to recover one after a crash (consultar), or reset the results
 * (limpiar). On Windows it signs in with getCPConfiguration and charges through the payment window
 * (showForm). WPF cannot run under Mono, so there it takes getCPConfiguration's steps without its Wait
 * window (login, then the public-key fetch) and charges with the window's steps (pinpad read, direct sale).
 *   RenraVel.Payments.Example COMMAND USER PASSWORD CASHIER SERVICE_URL PUBLIC_KEY_URL ARGS
 *     cobrar AMOUNT REFERENCE [AMEX_CODE] | reimprimir OPERATION | cancelar AMOUNT OPERATION AUTHORIZATION
 *     consultar REFERENCE [dd/MM/yyyy] | limpiar
 */
using System;
using System.Globalization;
using RenraVel.Payments.MIT;
using RenraVel.Payments.MIT.Models;

namespace RenraVel.Payments.Example
{
    static class Program
    {
        static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

        [STAThread]
        static int Main(string[] args)
        {
            string[] commands = { "limpiar", "reimprimir", "consultar", "cobrar", "cancelar" };
            int[] arguments = { 0, 1, 1, 2, 3 };
            int command = args.Length == 0 ? -1 : Array.IndexOf(commands, args[0]);
            if (command < 0 || args.Length < 6 + arguments[command])
            {
                Console.Error.WriteLine("usage: RenraVel.Payments.Example COMMAND USER PASSWORD CASHIER SERVICE_URL PUBLIC_KEY_URL ARGS\n"
                    + "  cobrar AMOUNT REFERENCE [AMEX_CODE] | reimprimir OPERATION | cancelar AMOUNT OPERATION AUTHORIZATION\n"
                    + "  consultar REFERENCE [dd/MM/yyyy] | limpiar");
                return 2;
            }
            try
            {
                var cp = new CPIntegration(args[1], args[2], args[3], args[4], args[5]);
                if (!SignIn(cp))
                {
                    Console.Error.WriteLine("Sign-in failed: " + cp.ErrorLogin);
                    return 1;
                }
                return Run(cp, args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e.Message);
                return 1;
            }
        }

        static int Run(CPIntegration cp, string[] args)
        {
            switch (args[0])
            {
                case "cobrar":
                    return Charge(cp, decimal.Parse(args[6], CultureInfo.InvariantCulture), args[7], args.Length > 8 ? args[8] : "");
                case "reimprimir":
                    Transaction copy = cp.sndReimpresion(args[6]);
                    Print("Reprint", copy);
                    Console.WriteLine(copy.RspVoucherComercio);
                    break;
                case "cancelar":
                    Print("Cancel", cp.sndCancelacion(args[3], decimal.Parse(args[6], CultureInfo.InvariantCulture), args[7], args[8]));
                    break;
                case "consultar":
                    Transaction found = cp.sndConsulta(args.Length > 7 ? args[7] : DateTime.Now.ToString("dd/MM/yyyy"), args[6]);
                    Print("Look-up", found);
                    Console.WriteLine(found.RspVoucherCliente);
                    break;
                default:
                    cp.clearComponent();
                    Console.WriteLine("Results: " + cp.Transactions.Count + " transactions, XML \"" + cp.TransactionResultXML + "\"");
                    break;
            }
            return 0;
        }

        /// <summary>getCPConfiguration, or under Mono its steps without the Wait window.</summary>
        static bool SignIn(CPIntegration cp)
        {
            if (!OnMono)
                return cp.getCPConfiguration();
            if (!CPConfiguration.dbgLoginUser(CPConfiguration.User.User, CPConfiguration.User.Pass))
            {
                cp.ErrorLogin = CPConfiguration.CpIntegracionEMV.dbgGetRspError();
                return false;
            }
            CPConfiguration.CpIntegracionEMV.dbgSetUrlIpKeyWeb(cp.URL_PublicKey);
            CPConfiguration.CpIntegracionEMV.ObtieneLlavePublicaRSA();
            if (CPConfiguration.CpIntegracionEMV.getRespPublicKeyRSA().ToUpper().Equals("FALSE"))
            {
                cp.ErrorLogin = "Error: ErrorPublicKeyRSA, " + CPConfiguration.CpIntegracionEMV.getErrorPublicKeyRSA();
                return false;
            }
            return true;
        }

        static int Charge(CPIntegration cp, decimal amount, string reference, string code)
        {
            if (!OnMono)
            {
                cp.showForm(amount, false, reference);
                foreach (Transaction t in cp.Transactions)
                    Print("Charge", t);
                Console.WriteLine("Paid: " + cp.Result + "  outstanding: " + cp.Balance);
                return 0;
            }
            CardInformation card = CPConfiguration.Pinpad.Read(amount, "MXN");
            if (card == null)
            {
                Console.Error.WriteLine("Card read failed: " + CPConfiguration.CpIntegracionEMV.chkPp_DsError);
                return 1;
            }
            Console.WriteLine("Card " + card.Card_Number + " " + card.Name + " (" + card.Type + ")");
            string merchant = CPConfiguration.OperationType;
            string serie = CPConfiguration.CpIntegracionEMV.dbgGetMerchantBanda(ref merchant);
            Transaction sale = cp.sndVtaDirectaEMV(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.User.UsrTrx,
                CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country,
                card.Type, serie, reference, CPConfiguration.OperationType, CPConfiguration.Pinpad.CurrencyType, ref code);
            CPConfiguration.CpIntegracionEMV.dbgEndOperation();
            CPConfiguration.CpIntegracionEMV.dbgClearDLL();
            Print("Charge", sale);
            Console.WriteLine(sale.RspVoucherCliente);
            return 0;
        }

        static void Print(string what, Transaction t)
        {
            Console.WriteLine(what + ": " + t.response + "  operation " + t.RspOperationNumber + "  authorization " + t.RspAuth
                + "  " + (t.response == TransactionResult.error ? t.RspDsError : t.FriendlyResponse));
        }
    }
}
