/*
 * Example of the point-of-sale program's part for 016: configure, sign in, charge a card, then look
 * the charge up as a host does to recover one after a crash. On Windows it signs in with
 * getCPConfiguration and charges through the payment window (showForm). WPF cannot run under Mono,
 * so there it takes the window's steps without it: the login inside getCPConfiguration, a pinpad
 * read and a direct sale.
 *   RenraVel.Payments.Example USER PASSWORD CASHIER SERVICE_URL PUBLIC_KEY_URL AMOUNT REFERENCE [AMEX_CODE]
 */
using System;
using System.Globalization;
using RenraVel.Payments.MIT;
using RenraVel.Payments.MIT.Models;

namespace RenraVel.Payments.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 7)
            {
                Console.Error.WriteLine("usage: RenraVel.Payments.Example USER PASSWORD CASHIER SERVICE_URL PUBLIC_KEY_URL AMOUNT REFERENCE [AMEX_CODE]");
                return 2;
            }
            decimal amount = decimal.Parse(args[5], CultureInfo.InvariantCulture);
            string reference = args[6];
            var cp = new CPIntegration(args[0], args[1], args[2], args[3], args[4]);

            if (Type.GetType("Mono.Runtime") == null)
            {
                if (!cp.getCPConfiguration())
                {
                    Console.Error.WriteLine("Sign-in failed: " + cp.ErrorLogin);
                    return 1;
                }
                cp.showForm(amount, false, reference);
                foreach (Transaction t in cp.Transactions)
                    Print("Charge", t);
                Console.WriteLine("Paid: " + cp.Result + "  outstanding: " + cp.Balance);
            }
            else
            {
                if (!CPConfiguration.dbgLoginUser(CPConfiguration.User.User, CPConfiguration.User.Pass))
                {
                    Console.Error.WriteLine("Sign-in failed: " + CPConfiguration.CpIntegracionEMV.dbgGetRspError());
                    return 1;
                }
                CardInformation card = CPConfiguration.Pinpad.Read(amount, "MXN");
                if (card == null)
                {
                    Console.Error.WriteLine("Card read failed: " + CPConfiguration.CpIntegracionEMV.chkPp_DsError);
                    return 1;
                }
                Console.WriteLine("Card " + card.Card_Number + " " + card.Name + " (" + card.Type + ")");
                string merchant = CPConfiguration.OperationType, code = args.Length > 7 ? args[7] : "";
                string serie = CPConfiguration.CpIntegracionEMV.dbgGetMerchantBanda(ref merchant);
                Transaction sale = cp.sndVtaDirectaEMV(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.User.UsrTrx,
                    CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country,
                    card.Type, serie, reference, CPConfiguration.OperationType, CPConfiguration.Pinpad.CurrencyType, ref code);
                CPConfiguration.CpIntegracionEMV.dbgEndOperation();
                CPConfiguration.CpIntegracionEMV.dbgClearDLL();
                Print("Charge", sale);
                Console.WriteLine(sale.RspVoucherCliente);
            }

            Transaction found = cp.sndConsulta(DateTime.Now.ToString("dd/MM/yyyy"), reference);
            Print("Look-up", found);
            return 0;
        }

        static void Print(string what, Transaction t)
        {
            Console.WriteLine(what + ": " + t.response + "  operation " + t.RspOperationNumber + "  authorization " + t.RspAuth
                + "  " + (t.response == TransactionResult.error ? t.RspDsError : t.FriendlyResponse));
        }
    }
}
