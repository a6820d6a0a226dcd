/*
 * STAND-IN, not the card processor's code. Replaces the processor's closed cpIntegracionEMV.dll
 * (an EMV pinpad driver plus the client of the processor's payment web service) for
 * 016_RenraVelPayments, with only the members that part calls (MIT/CPConfiguration.cs,
 * MIT/CPIntegration.cs and the screens in Aplication/). No device and no network: the pinpad reads
 * the card held in CardAtReader (set from the environment variable STANDIN_PINPAD_CARD,
 * "number;name;MM;YY"), and the gateway is a ledger kept in this process (and in the file that
 * STANDIN_GATEWAY_LEDGER names, if set, so that separate runs share it as the processor's records
 * are shared), so sales, reprints, cancellations and look-ups answer from what was recorded before. Like a gateway that is not paid
 * for, it declines every charge: Authorizer returns no authorization code unless a test hands in
 * one that does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace cpIntegracionEMV
{
    /// <summary>A card as the stand-in's reader sees it.</summary>
    public class Card
    {
        public string Number = "", Name = "", ExpMonth = "", ExpYear = "";
        public bool Debit;
        public string Brand => Number.StartsWith("3") ? "AMEX" : Number.StartsWith("5") ? "MASTERCARD" : "VISA";
        public string Masked => Number.Length < 10 ? Number : Number.Substring(0, 6) + new string('*', Number.Length - 10) + Number.Substring(Number.Length - 4);
    }

    /// <summary>The merchant account the sign-in hands back.</summary>
    public class MerchantAccount
    {
        public string Company = "0099", Branch = "001", Country = "MEX", Nb_Company = "RESTAURANTE DE PRUEBA",
            Nb_companystreet = "AV. JUAREZ 100, CENTRO", Nb_Branch = "MATRIZ", pagomVMC = "1234567", pagomAMEX = "9876543",
            pagobVMC = "1234568", pagobSIP = "0", ActivateReverse = "1", ResProductos = "0", Version = "STAND-IN 1.0";
        public bool FacturaE, Points2, ActivaCupones;
    }

    /// <summary>One operation in the gateway's records.</summary>
    public class Operation
    {
        public string Number, Reference, Kind, Response, Auth, Merchant, Currency, Signature;
        public decimal Amount;
        public Card Card;
        public DateTime When;
        public bool Cancelled;
    }

    public class clsCpIntegracionEMV
    {
        public static MerchantAccount Account = new MerchantAccount();
        public static Card CardAtReader = FromSetting(Environment.GetEnvironmentVariable("STANDIN_PINPAD_CARD"));
        /// <summary>Card number, amount, reference → authorization code; null or "" declines.</summary>
        public static Func<string, decimal, string, string> Authorizer = (number, amount, reference) => null;
        static readonly string LedgerFile = Environment.GetEnvironmentVariable("STANDIN_GATEWAY_LEDGER");
        public static readonly List<Operation> Ledger = LoadLedger();

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        string _url = "", _urlKey = "", _user, _pass, _publicKey = "", _keyError = "", _loginError = "", _currency;
        bool _log, _magtek;
        Card _card;
        decimal _amount;
        XElement _rsp;

        static Card FromSetting(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            var p = s.Split(';');
            return new Card { Number = p[0], Name = p.Length > 1 ? p[1] : "", ExpMonth = p.Length > 2 ? p[2] : "", ExpYear = p.Length > 3 ? p[3] : "" };
        }

        static List<Operation> LoadLedger()
        {
            if (string.IsNullOrEmpty(LedgerFile) || !System.IO.File.Exists(LedgerFile)) return new List<Operation>();
            return XElement.Load(LedgerFile).Elements("op").Select(e => new Operation
            {
                Number = (string)e.Attribute("number"), Reference = (string)e.Attribute("reference"), Kind = (string)e.Attribute("kind"),
                Response = (string)e.Attribute("response"), Auth = (string)e.Attribute("auth"), Merchant = (string)e.Attribute("merchant"),
                Currency = (string)e.Attribute("currency"), Amount = (decimal)e.Attribute("amount"), When = (DateTime)e.Attribute("when"),
                Cancelled = (bool)e.Attribute("cancelled"), Card = FromSetting((string)e.Attribute("card")) ?? new Card()
            }).ToList();
        }

        static void SaveLedger()
        {
            if (string.IsNullOrEmpty(LedgerFile)) return;
            new XElement("ledger", Ledger.Select(o => new XElement("op", new XAttribute("number", o.Number), new XAttribute("reference", o.Reference ?? ""),
                new XAttribute("kind", o.Kind), new XAttribute("response", o.Response), new XAttribute("auth", o.Auth), new XAttribute("merchant", o.Merchant ?? ""),
                new XAttribute("currency", o.Currency ?? ""), new XAttribute("amount", o.Amount), new XAttribute("when", o.When),
                new XAttribute("cancelled", o.Cancelled), new XAttribute("card", string.Join(";", o.Card.Number, o.Card.Name, o.Card.ExpMonth, o.Card.ExpYear)))))
                .Save(LedgerFile);
        }

        #region sign-in and settings
        public void dbgSetUrl(ref string url) { _url = url ?? ""; }
        public string dbgGetUrl() { return _url; }
        public void dbgSetActivateMagtek(bool activate) { _magtek = activate; }
        public void dbgEnabledLog(bool enabled) { _log = enabled; }

        public bool dbgLoginUser(string user, string pass)
        {
            _user = _pass = null;
            if (_url == "") { _loginError = "No se ha indicado la URL del servicio."; return false; }
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass)) { _loginError = "Usuario o contraseña incorrectos."; return false; }
            _user = user; _pass = pass; _loginError = "";
            return true;
        }
        public string dbgGetRspError() { return _loginError; }

        public void dbgSetUrlIpKeyWeb(string url) { _urlKey = url ?? ""; }
        public void ObtieneLlavePublicaRSA()
        {
            if (_urlKey == "") { _publicKey = "FALSE"; _keyError = "No se ha indicado la URL de la llave pública."; return; }
            using (var rsa = new RSACryptoServiceProvider(1024)) _publicKey = rsa.ToXmlString(false);
            _keyError = "";
        }
        public string getRespPublicKeyRSA() { return _publicKey; }
        public string getErrorPublicKeyRSA() { return _keyError; }

        public string dbgGetUser() { return _user; }
        public string dbgGetPass() { return _pass; }
        public string dbgGetNb_User() { return _user; }
        public string dbgGetId_Company() { return _user == null ? "" : Account.Company; }
        public string dbgGetId_Branch() { return _user == null ? "" : Account.Branch; }
        public string dbgGetCountry() { return _user == null ? "" : Account.Country; }
        public string dbgGetNb_Company() { return Account.Nb_Company; }
        public string dbgGetNb_companystreet() { return Account.Nb_companystreet; }
        public string dbgGetNb_Branch() { return Account.Nb_Branch; }
        public string dbgGetActivateReverse() { return Account.ActivateReverse; }
        public string dbgGetResProductos() { return Account.ResProductos; }
        public string dbgGetVersion() { return Account.Version; }
        public string dbgGetpagomVMC() { return Account.pagomVMC; }
        public string dbgGetpagomAMEX() { return Account.pagomAMEX; }
        public string dbgGetpagobVMC() { return Account.pagobVMC; }
        public string dbgGetpagobSIP() { return Account.pagobSIP; }
        public bool dbgGetFacturaE() { return Account.FacturaE; }
        public bool dbgGetPoints2() { return Account.Points2; }
        public bool dbgGetActivaCupones() { return Account.ActivaCupones; }
        #endregion

        #region pinpad
        public string chkPp_EMVFull = "1", chkPp_Model = "STAND-IN EMV", chkPp_Serial = "SI-000001", chkPp_Trademark = "STAND-IN", chkPp_Version = "1.0";
        public string chkPp_CdError = "", chkPp_DsError = "";
        public string chkCc_Number = "", chkCc_Name = "", chkCc_ExpMonth = "", chkCc_ExpYear = "", chkCc_ARQC = "", chkCc_AID = "", chkCc_AIDLabel = "", chkCc_IsPin = "";

        public void dbgSetCurrencyType(string currency) { _currency = currency; }

        /// <summary>Reads the card at the reader for the amount; with none there the read times out.</summary>
        public void dbgStartTxEMV(string amount)
        {
            _card = null;
            chkCc_Number = chkCc_Name = chkCc_ExpMonth = chkCc_ExpYear = chkCc_ARQC = chkCc_AID = chkCc_AIDLabel = chkCc_IsPin = "";
            if (CardAtReader == null) { chkPp_CdError = "TO"; chkPp_DsError = "Proceso cancelado por timeout."; return; }
            // The caller formats the amount in the current culture (016 Pinpad.Read).
            if (!decimal.TryParse(amount, NumberStyles.Number, CultureInfo.CurrentCulture, out _amount) || _amount <= 0)
            { chkPp_CdError = "IM"; chkPp_DsError = "Importe no válido."; return; }
            _card = CardAtReader;
            chkPp_CdError = chkPp_DsError = "";
            chkCc_Number = _card.Masked; chkCc_Name = _card.Name; chkCc_ExpMonth = _card.ExpMonth; chkCc_ExpYear = _card.ExpYear;
            var arqc = new byte[8];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(arqc);
            chkCc_ARQC = BitConverter.ToString(arqc).Replace("-", "");
            chkCc_AID = _card.Brand == "AMEX" ? "A00000002501" : _card.Brand == "MASTERCARD" ? "A0000000041010" : "A0000000031010";
            chkCc_AIDLabel = _card.Brand;
            chkCc_IsPin = "00";
        }
        public bool dbgGetisAmex() { return _card != null && _card.Brand == "AMEX"; }
        /// <summary>The merchant number of the card's band (American Express or Visa/MasterCard).</summary>
        public string dbgGetMerchantBanda(ref string merchant) { return dbgGetisAmex() ? Account.pagomAMEX : Account.pagomVMC; }
        public void dbgEndOperation() { _card = null; }
        public void dbgClearDLL()
        {
            _rsp = null;
            chkPp_CdError = chkPp_DsError = "";
            chkCc_Number = chkCc_Name = chkCc_ExpMonth = chkCc_ExpYear = chkCc_ARQC = chkCc_AID = chkCc_AIDLabel = chkCc_IsPin = "";
        }
        #endregion

        #region gateway
        string Session(string user, string pwd, string company, string branch)
        {
            return _user == null || user != _user || pwd != _pass || company != Account.Company || branch != Account.Branch
                ? "Sesión no iniciada o datos del comercio incorrectos." : null;
        }

        void Fail(string message, string reference, string amount)
        {
            _rsp = new XElement("response", new XElement("reference", reference), new XElement("response", "error"),
                new XElement("cd_error", "99"), new XElement("nb_error", message), new XElement("amount", amount));
        }

        Operation Record(string kind, Card card, decimal amount, string reference, string merchant, string auth)
        {
            var op = new Operation
            {
                Number = (100001 + Ledger.Count).ToString(), Kind = kind, Card = card, Amount = amount, Reference = reference,
                Merchant = merchant, Currency = _currency, Auth = auth ?? "", Response = string.IsNullOrEmpty(auth) ? "denied" : "approved", When = DateTime.Now
            };
            Ledger.Add(op);
            SaveLedger();
            return op;
        }

        string Voucher(Operation op, string copy)
        {
            return string.Join("\n", Account.Nb_Company, Account.Nb_companystreet, Account.Nb_Branch + "  AFIL. " + op.Merchant,
                op.Kind + "  " + op.Card.Brand + " " + op.Card.Masked, "IMPORTE $" + op.Amount.ToString("0.00", Inv) + " " + op.Currency,
                "OPER. " + op.Number + "  AUT. " + op.Auth, op.When.ToString("dd/MM/yyyy HH:mm:ss", Inv),
                op.Response == "approved" ? "APROBADA" : "DECLINADA", copy);
        }

        XElement Answer(Operation op)
        {
            bool ok = op.Response == "approved";
            return new XElement("response",
                new XElement("reference", op.Reference), new XElement("response", op.Response), new XElement("foliocpagos", op.Number),
                new XElement("auth", op.Auth), new XElement("cd_response", ok ? "00" : "05"),
                new XElement("friendly_response", ok ? "Transacción aprobada" : "Transacción declinada por el banco emisor"),
                new XElement("time", op.When.ToString("HH:mm:ss", Inv)), new XElement("date", op.When.ToString("dd/MM/yyyy", Inv)),
                new XElement("nb_company", Account.Nb_Company), new XElement("nb_merchant", op.Merchant), new XElement("nb_street", Account.Nb_companystreet),
                new XElement("cc_type", op.Card.Brand), new XElement("cc_name", op.Card.Name), new XElement("cc_number", op.Card.Masked),
                new XElement("cc_expmonth", op.Card.ExpMonth), new XElement("cc_expyear", op.Card.ExpYear), new XElement("amount", op.Amount.ToString("0.00", Inv)),
                new XElement("arqc", chkCc_ARQC), new XElement("appid", chkCc_AID), new XElement("appidlabel", chkCc_AIDLabel),
                new XElement("voucher_comercio", Voucher(op, "COPIA COMERCIO")), new XElement("voucher_cliente", Voucher(op, "COPIA CLIENTE")));
        }

        /// <summary>Charges the card read last; the Authorizer decides, and the security code is not kept.</summary>
        public void sndVtaDirectaEMV(string user, string pwd, string usrTrx, string company, string branch, string country, string ccType,
            string merchant, string reference, string operationType, string currency, ref string cvv)
        {
            string code = cvv ?? "";
            cvv = "";
            string error = Session(user, pwd, company, branch)
                ?? (_card == null ? "No hay una tarjeta leída en el pinpad." : null)
                ?? (string.IsNullOrEmpty(currency) ? "No se indicó la moneda del cobro." : null)
                ?? (ccType != (dbgGetisAmex() ? "AMEX" : "V/MC") ? "El tipo de tarjeta no corresponde a la tarjeta leída." : null)
                ?? (merchant != dbgGetMerchantBanda(ref operationType) ? "Afiliación no válida para la tarjeta." : null)
                ?? (dbgGetisAmex() && (code.Length != 4 || !code.All(char.IsDigit)) ? "Código de seguridad no válido." : null);
            if (error != null) { Fail(error, reference, _amount.ToString("0.00", Inv)); return; }
            _currency = currency;
            _rsp = Answer(Record("VENTA", _card, _amount, reference, merchant, Authorizer(_card.Number, _amount, reference)));
        }

        /// <summary>Reprints the vouchers of an operation by its number; returns the response text.</summary>
        public string sndReimpresion(string user, string pwd, string company, string branch, string country, string operationNumber)
        {
            string error = Session(user, pwd, company, branch);
            var op = Ledger.FirstOrDefault(o => o.Number == operationNumber);
            if (error != null || op == null) { Fail(error ?? "No existe la operación " + operationNumber + ".", "", ""); return ""; }
            _rsp = Answer(op);
            return _rsp.ToString();
        }

        /// <summary>Cancels an approved sale when its amount and authorization match.</summary>
        public void sndCancelacion(string user, string pwd, string usrTrx, string company, string branch, string country,
            string amount, string operationNumber, string auth)
        {
            string error = Session(user, pwd, company, branch);
            var sale = Ledger.FirstOrDefault(o => o.Number == operationNumber && o.Kind == "VENTA");
            if (error != null || sale == null) { Fail(error ?? "No existe la operación " + operationNumber + ".", "", amount); return; }
            decimal value;
            bool matches = sale.Response == "approved" && !sale.Cancelled && sale.Auth == auth
                && decimal.TryParse(amount, NumberStyles.Number, Inv, out value) && value == sale.Amount;
            sale.Cancelled |= matches;
            _currency = sale.Currency;
            _rsp = Answer(Record("CANCELACION", sale.Card, sale.Amount, sale.Reference, sale.Merchant, matches ? sale.Auth : null));
        }

        /// <summary>Looks up the operations of a day (dd/MM/yyyy) with a reference.</summary>
        public string sndConsulta(string user, string pwd, string company, string branch, string date, string reference)
        {
            string error = Session(user, pwd, company, branch);
            if (error != null) { Fail(error, reference, ""); return ""; }
            return new XElement("transacciones", Ledger.Where(o => o.Reference == reference && o.When.ToString("dd/MM/yyyy", Inv) == date)
                .Select(o => new XElement("transaccion",
                    new XElement("nu_operaion", o.Number), new XElement("nb_referencia", o.Reference), new XElement("cc_nombre", o.Card.Name),
                    new XElement("cc_num", o.Card.Masked), new XElement("cc_tp", o.Card.Debit ? "DEBITO" : "CREDITO"),
                    new XElement("nu_importe", o.Amount.ToString("0.00", Inv)), new XElement("cd_instrumento", o.Card.Brand),
                    new XElement("nb_response", o.Response), new XElement("nu_auth", o.Auth),
                    new XElement("fh_registro", o.When.ToString("dd/MM/yyyy HH:mm:ss", Inv)), new XElement("tp_operacion", o.Kind),
                    new XElement("cd_resp", o.Response == "approved" ? "00" : "05"),
                    new XElement("nb_resp", o.Response == "approved" ? "Transacción aprobada" : "Transacción declinada por el banco emisor"))))
                .ToString(SaveOptions.DisableFormatting);
        }
        #endregion

        #region last response
        string R(string name) { return (string)_rsp?.Element(name); }
        public string getRspXML() { return _rsp?.ToString(); }
        public string getRspDsResponse() { return R("response"); }
        public string getRspOperationNumber() { return R("foliocpagos"); }
        public string getRspAuth() { return R("auth"); }
        public string getRspCdResponse() { return R("cd_response"); }
        public string getRspFriendlyResponse() { return R("friendly_response"); }
        public string getRspCdError() { return R("cd_error"); }
        public string getRspDsError() { return R("nb_error"); }
        public string getRspDate() { return R("date"); }
        public string getRspTime() { return R("time"); }
        public string getRspDsCompany() { return R("nb_company"); }
        public string getRspDsMerchant() { return R("nb_merchant"); }
        public string getRspDsAddress() { return R("nb_street"); }
        public string getCc_Type() { return R("cc_type"); }
        public string getCc_Name() { return R("cc_name"); }
        public string getCc_Number() { return R("cc_number"); }
        public string getCc_ExpMonth() { return R("cc_expmonth"); }
        public string getCc_ExpYear() { return R("cc_expyear"); }
        public string getTx_Amount() { return R("amount"); }
        public string getTx_Reference() { return R("reference"); }
        public string getRspArqc() { return R("arqc"); }
        public string getRspAppid() { return R("appid"); }
        public string getRspAppidlabel() { return R("appidlabel"); }
        public string getRspVoucherComercio() { return R("voucher_comercio"); }
        public string getRspVoucherCliente() { return R("voucher_cliente"); }
        public string getRspVoucher() { return _rsp == null ? "" : R("voucher_comercio") + "\n\n" + R("voucher_cliente"); }
        #endregion

        #region signature
        /// <summary>The stand-in pinpad has no signature screen.</summary>
        public bool getRspSoportaFirmaPanel() { return false; }
        public string sndObtieneFirmaPanel(bool capture, string text, string voucher, bool isPin, string trademark, int copies, bool noSignature)
        {
            return "Error: el pinpad " + chkPp_Model + " no tiene pantalla de firma.";
        }
        /// <summary>Keeps the signature image (hex) with the operation whose number is folio.</summary>
        public bool sndGuardaFirmaPanel(string hex, string url, string folio, string serial)
        {
            var op = Ledger.FirstOrDefault(o => o.Number == folio);
            if (op == null || string.IsNullOrEmpty(hex) || url != _url) return false;
            op.Signature = hex;
            return true;
        }
        #endregion
    }
}

namespace MITEncrypt
{
    /// <summary>STAND-IN for MITEncrypt.dll's touch signature panel: none is connected here.</summary>
    public class cpIntegracionFirmaPanel
    {
        public string Error = "";
        public string TextoHEXFirmaPanel = "";
        public bool EsTouch() { return false; }
        public string ObtieneFirmaPanel(string text)
        {
            TextoHEXFirmaPanel = "";
            Error = "No hay un panel de firma táctil conectado.";
            return "";
        }
    }
}
