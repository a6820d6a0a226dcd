using System;
using cpIntegracionEMV;
using RenraVel.Payments.MIT;
using RenraVel.Payments.MIT.Models;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 016 card payments through CPIntegration against the processor stand-in (stubs/MITCentroPagos).
    /// One class, so the tests never share CPConfiguration's static state at the same time.
    /// </summary>
    public class RenraVelPaymentsTests : IDisposable
    {
        const string Visa = "4152313412345678";
        readonly CPIntegration cp;

        public RenraVelPaymentsTests()
        {
            clsCpIntegracionEMV.CardAtReader = new Card { Number = Visa, Name = "ANA LOPEZ", ExpMonth = "08", ExpYear = "30" };
            cp = new CPIntegration("cajero01", "secreto", "mesero 7", "http://localhost/pagos", "http://localhost/llave");
            // getCPConfiguration signs in behind a WPF Wait window, which Mono cannot show; this is its login step.
            Assert.True(CPConfiguration.dbgLoginUser(CPConfiguration.User.User, CPConfiguration.User.Pass));
        }

        public void Dispose()
        {
            clsCpIntegracionEMV.Authorizer = (number, amount, reference) => null;
        }

        // The gateway stand-in declines unless told otherwise; only the tests approve.
        static void GatewayApproves()
        {
            clsCpIntegracionEMV.Authorizer = (number, amount, reference) => "654321";
        }

        // What the payment window does for one card: read it, then sell with the pinpad's currency.
        Transaction Sale(decimal amount, string reference)
        {
            CardInformation card = CPConfiguration.Pinpad.Read(amount, "MXN");
            string merchant = "11", cvv = "";
            string serie = CPConfiguration.CpIntegracionEMV.dbgGetMerchantBanda(ref merchant);
            return cp.sndVtaDirectaEMV(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.User.UsrTrx,
                CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country,
                card.Type, serie, reference, CPConfiguration.OperationType, CPConfiguration.Pinpad.CurrencyType, ref cvv);
        }

        [Fact]
        public void Sign_in_copies_the_merchant_settings_and_the_pinpad()
        {
            Assert.Equal("cajero01", CPConfiguration.User.User);
            Assert.Equal(clsCpIntegracionEMV.Account.Company, CPConfiguration.Bussines.Company);
            Assert.Equal(clsCpIntegracionEMV.Account.Country, CPConfiguration.Bussines.Country);
            Assert.Equal(clsCpIntegracionEMV.Account.Nb_companystreet, CPConfiguration.Nb_companystreet);
            Assert.Equal(clsCpIntegracionEMV.Account.pagomAMEX, CPConfiguration.pagomAMEX);
            Assert.True(CPConfiguration.Pinpad.SupportEMVFull);
            Assert.Equal(CPConfiguration.CpIntegracionEMV.chkPp_Serial, CPConfiguration.Pinpad.SerialNumber);
        }

        [Fact]
        public void Direct_sale_is_declined_by_default_and_approved_when_the_gateway_authorizes()
        {
            Transaction declined = Sale(150.00m, "F-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(TransactionResult.denied, declined.response);
            Assert.Equal("", declined.RspAuth);

            GatewayApproves();
            Transaction approved = Sale(150.00m, "F-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(TransactionResult.approved, approved.response);
            Assert.Equal("654321", approved.RspAuth);
            Assert.Equal("150.00", approved.Tx_Amount);
            Assert.Contains("COPIA CLIENTE", approved.RspVoucherCliente);
            Assert.Empty(cp.Transactions);
        }

        [Fact]
        public void Card_type_is_told_by_the_card_number_not_the_expiry_year()
        {
            clsCpIntegracionEMV.CardAtReader = new Card { Number = "371449635398431", Name = "LUIS PEREZ", ExpMonth = "01", ExpYear = "27" };
            Assert.Equal("AMEX", CPConfiguration.Pinpad.Read(80m, "MXN").Type);
            clsCpIntegracionEMV.CardAtReader = new Card { Number = Visa, Name = "ANA LOPEZ", ExpMonth = "08", ExpYear = "30" };
            Assert.Equal("V/MC", CPConfiguration.Pinpad.Read(80m, "MXN").Type);
        }

        [Fact]
        public void Reprint_gives_the_vouchers_of_an_operation()
        {
            GatewayApproves();
            Transaction sale = Sale(99.50m, "F-" + Guid.NewGuid().ToString("N"));
            Transaction copy = cp.sndReimpresion(sale.RspOperationNumber);
            Assert.Equal(TransactionType.printCopy, copy.TransactionType);
            Assert.Equal(sale.RspAuth, copy.RspAuth);
            Assert.Contains("COPIA COMERCIO", copy.RspVoucherComercio);
            Assert.Single(cp.Transactions);
            Assert.Contains(sale.RspOperationNumber, cp.TransactionResultXML);
        }

        [Fact]
        public void Cancel_reverses_an_approved_sale_once()
        {
            GatewayApproves();
            Transaction sale = Sale(120.00m, "F-" + Guid.NewGuid().ToString("N"));
            Transaction cancel = cp.sndCancelacion("mesero 7", 120.00m, sale.RspOperationNumber, sale.RspAuth);
            Assert.Equal(TransactionType.Cancel, cancel.TransactionType);
            Assert.Equal(TransactionResult.approved, cancel.response);
            Assert.Equal(TransactionResult.denied, cp.sndCancelacion("mesero 7", 120.00m, sale.RspOperationNumber, sale.RspAuth).response);
            Assert.Equal(2, cp.Transactions.Count);

            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");   // decimal comma
            try
            {
                sale = Sale(35.50m, "F-" + Guid.NewGuid().ToString("N"));
                Assert.Equal(TransactionResult.approved, cp.sndCancelacion("mesero 7", 35.50m, sale.RspOperationNumber, sale.RspAuth).response);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void Look_up_recovers_a_sale_by_date_and_reference()
        {
            GatewayApproves();
            string reference = "F-" + Guid.NewGuid().ToString("N");
            Transaction sale = Sale(75.25m, reference);
            string today = DateTime.Now.ToString("dd/MM/yyyy");

            Transaction found = cp.sndConsulta(today, reference);
            Assert.Equal(1, found.IsRecovered);
            Assert.Equal(TransactionType.Sale, found.TransactionType);
            Assert.Equal(TransactionResult.approved, found.response);
            Assert.Equal(sale.RspOperationNumber, found.RspOperationNumber);
            Assert.Equal("75.25", found.Tx_Amount);
            Assert.Contains("COPIA CLIENTE", found.RspVoucherCliente);
            Assert.Contains("<IsRecovered>1</IsRecovered>", cp.TransactionResultXML);

            Assert.Equal(TransactionResult.Undefined, cp.sndConsulta(today, reference + "X").response);
        }

        [Fact]
        public void Reset_empties_the_results()
        {
            cp.sndCancelacion("mesero 7", 10m, "1", "000000");
            Assert.NotEmpty(cp.Transactions);
            cp.clearComponent();
            Assert.Empty(cp.Transactions);
            Assert.Equal("", cp.TransactionResultXML);
        }
    }
}
