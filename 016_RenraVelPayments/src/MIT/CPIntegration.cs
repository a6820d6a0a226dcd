/*
 * Wraps a static payment configuration so a point-of-sale host can sign in, run card sales,
 * cancellations, receipt reprints and lookups, and open a payment window. The CPIntegration
 * constructor writes the credentials and service address into CPConfiguration, and every later
 * call reads them from there, so all instances share one set of credentials. Each operation calls
 * into CPConfiguration and maps the response text it reports to a TransactionResult.
 * SetValuesTransaction then receives the Transaction, and most operations record the result in a
 * list that is serialized to XML. The Models and Pinpad namespaces hold the data types and a card
 * reader wrapper that read the same shared configuration.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using RenraVel.Payments;
using RenraVel.Payments.Aplication;
using RenraVel.Payments.MIT.Pinpad;
using RenraVel.Payments.MIT.Models;
using RenraVel.Payments.Utilities;

namespace RenraVel.Payments.MIT
{
    /// <summary>
    /// Results of the last operation live on the instance (Transactions, TransactionResultXML,
    /// ErrorLogin, Error). Credentials, business settings and the log switch live in static
    /// CPConfiguration, and whichever instance writes them last wins.
    /// </summary>
    public class CPIntegration
    {
        #region "Propiedades"
        private string _url;
        public string _URL_PublicKey;
        /// <summary>
        /// Copied into CPConfiguration.EnabledLog at the start of most operations, so a change
        /// takes effect at the next call rather than immediately; sndVtaDirectaEMV does not copy
        /// it.
        /// </summary>
        public bool EnabledLog { get; set; }
        public string URL_PublicKey
        {
            get { return _url; }
            set
            {
                _url = value;
            }
        }
        public string Url
        {
            get { return _URL_PublicKey; }
            set { _URL_PublicKey = value; }
        }
        /// <summary>
        /// Result and Balance are reset to false and zero at the start of showForm, and set from the
        /// payment window when it closes: Balance is what is still outstanding, and Result is true
        /// when nothing is.
        /// </summary>
        public bool Result { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Starts as an empty list. Reprint and cancellation append to it and serialize the whole
        /// list, so XML from a cancellation also holds earlier entries unless clearComponent or
        /// showForm ran first.
        /// </summary>
        private List<Transaction> _Transactions = new List<Transaction>();
        /// <summary>
        /// Created only when the RSA public key fetch fails, and the same object is overwritten on
        /// later failures. getCPConfiguration does not clear it, so a value from an earlier failure
        /// remains after a later successful login.
        /// </summary>
        public Error Error { get; set; }
        public List<Transaction> Transactions
        {
            get { return _Transactions; }
            set { _Transactions = value; }
        }
        /// <summary>
        /// Static, so every instance and caller in the process sees the same value, stored in _ini.
        /// </summary>
        public static  int ini
        {
            get { return CPIntegration._ini; }
            set { CPIntegration._ini = value; }
        }
        /// <summary>
        /// After reprint, cancellation and showForm it holds a serialized list, but after
        /// sndConsulta it holds a single serialized Transaction, so callers must not assume one
        /// root shape.
        /// </summary>
        public string TransactionResultXML { get; set; }
        /// <summary>
        /// Emptied at the start of getCPConfiguration; afterwards it holds the validation message,
        /// the login error from the service, or the RSA key error, whichever ended the call.
        /// </summary>
        public string ErrorLogin { get; set; }
        public string ErrorCpIntegracion { get; set; }
        #endregion

        #region "Constructores"
        /// <summary>
        /// Rejects any null or empty argument with an exception before touching shared state, so a
        /// failed construction leaves CPConfiguration as it was. Business company, branch and
        /// country are not set here and must be present in CPConfiguration before
        /// validateConfiguration can pass.
        /// </summary>
        public CPIntegration(string CPUser, string CPPassword, string CurrentAplicationUser, string url, string URL_PublicKey)
        {
            if (string.IsNullOrEmpty(CPUser) || string.IsNullOrEmpty(CPPassword) || string.IsNullOrEmpty(CurrentAplicationUser)
                || string.IsNullOrEmpty(url) || string.IsNullOrEmpty(URL_PublicKey))
            {
                this.ErrorCpIntegracion = "Los parámetros del constructor no pueden estar nulos o vacíos, verifique los parámetros de acceso y configuraciones del servicio.";
                throw new Exception("Los parámetros del constructor no pueden estar nulos o vacíos, verifique los parámetros de acceso y configuraciones del servicio.");
            }

            Url = url;
            this.URL_PublicKey = URL_PublicKey;
            // url goes by reference, but Url was already assigned above, so the property keeps the
            // value passed to the constructor even if dbgSetUrl changes the local variable.
            CPConfiguration.CpIntegracionEMV.dbgSetUrl(ref url);
            CPConfiguration.User.User = CPUser;
            CPConfiguration.User.Pass = CPPassword;
            CPConfiguration.User.UsrTrx = CurrentAplicationUser;
            // A fixed operation type code applies to every instance; sndVtaDirectaEMV and
            // sndReimpresion also take an operation type as a parameter.
            CPConfiguration.OperationType = "11";
        }
        #endregion

        #region "Métodos"

        /// <summary>
        /// Returns false at the first failing group and names that group in ErrorLogin. The user
        /// check runs before the business check, so with both groups empty only the user message is
        /// reported.
        /// </summary>
        private bool validateConfiguration()
        {
            if (string.IsNullOrEmpty(CPConfiguration.User.User) || string.IsNullOrEmpty(CPConfiguration.User.Pass) || string.IsNullOrEmpty(CPConfiguration.User.UsrTrx))
            {
                this.ErrorLogin = "Las propiedades CPUser,CurrentAplicationUser, no puedesn estas vacias o nulas.";
                return false;
            }
            if (string.IsNullOrEmpty(CPConfiguration.Bussines.Company) || string.IsNullOrEmpty(CPConfiguration.Bussines.Branch) || string.IsNullOrEmpty(CPConfiguration.Bussines.Country))
            {
                this.ErrorLogin = "Las configuraciones de compañia no puedenes ser vaciass o nulas.";
                return false;
            }
            return true;
        }

        #region "Clase loginUser"
        /// <summary>
        /// Returns true at once, without contacting the service, when validateConfiguration passes.
        /// Otherwise it shows a Wait window, enables the magnetic reader, logs in with the stored
        /// user and password, then fetches the RSA public key from URL_PublicKey. It returns true
        /// only if login succeeds and the key response is not the text FALSE.
        /// </summary>
        public bool getCPConfiguration()
        {
            ErrorLogin = "";

            if (!validateConfiguration())
            {

                Wait OW = new Wait();
                OW.Show();

                // Para activar la tarjeta magnetica es necesario tener el driver instaldo.
                CPConfiguration.CpIntegracionEMV.dbgSetActivateMagtek(true);
                // Processes pending window messages so the Wait window shown above can draw before
                // the login call runs on this same thread.
                System.Windows.Forms.Application.DoEvents();
                // Copied before the login so the login call already honours the caller's log
                // setting.
                CPConfiguration.EnabledLog = this.EnabledLog;
                if (CPConfiguration.dbgLoginUser(CPConfiguration.User.User, CPConfiguration.User.Pass))
                {
                    // The Wait window is closed as soon as login returns, in both branches, before
                    // the key fetch or error handling.
                    OW.closeWait();
                    // The settings are filled now, so validateConfiguration's message no longer applies.
                    ErrorLogin = "";
                    CPConfiguration.CpIntegracionEMV.dbgSetUrlIpKeyWeb(URL_PublicKey);
                    CPConfiguration.CpIntegracionEMV.ObtieneLlavePublicaRSA();
                    // ToUpper makes the check case-insensitive, so "false", "False" and "FALSE"
                    // all count as failure. Any other text, including an empty string, counts as
                    // success.
                    if (CPConfiguration.CpIntegracionEMV.getRespPublicKeyRSA().ToUpper().Equals("FALSE"))
                    {
                        if (this.Error == null)
                        {
                            this.Error = new Error();
                        }
                        this.Error.Level = 3;
                        this.Error.Type = "ErrorPublicKeyRSA";
                        this.Error.message = CPConfiguration.CpIntegracionEMV.getErrorPublicKeyRSA();
                        ErrorLogin = "Error: ErrorPublicKeyRSA, " + CPConfiguration.CpIntegracionEMV.getErrorPublicKeyRSA();
                        return false;
                    }
                    return true;
                }
                else
                {
                    OW.closeWait();
                    ErrorLogin = CPConfiguration.CpIntegracionEMV.dbgGetRspError();
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region "Clase sndVtaDirectaEMV"
        /// <summary>
        /// Takes credentials and business fields as arguments instead of reading them from
        /// CPConfiguration. It neither adds the result to Transactions nor sets
        /// TransactionResultXML, so the caller gets the result only through the return value. The
        /// security code goes by reference, so the callee can change the caller's variable.
        /// </summary>
        public Transaction sndVtaDirectaEMV(string Bs_User, string Bs_Pwd, string Bs_UsrTransaction, string Bs_Company, string Bs_Branch, string Bs_Country, string Cc_Type, string Tx_Merchant, string Tx_Reference, string Tx_OperationType, string Tx_Currency, ref string Cc_AMEXCvvCsc)
        {
            Transaction Tr = new Transaction();
            Tr.TransactionType = TransactionType.Sale;
            CPConfiguration.sndVtaDirectaEMV(Bs_User, Bs_Pwd, Bs_UsrTransaction, Bs_Company, Bs_Branch, Bs_Country, Cc_Type, Tx_Merchant, Tx_Reference, Tx_OperationType, Tx_Currency, ref Cc_AMEXCvvCsc);
            // Matching is exact and case-sensitive: approved, denied and error map to their
            // results. Anything else, for example "Approved", an empty string or null, falls to
            // default and becomes Undefined. Every branch calls SetValuesTransaction, so it runs
            // whatever the outcome.
            switch (CPConfiguration.CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    Tr.response = TransactionResult.approved;
                    CPConfiguration.SetValuesTransaction(ref Tr);
                    break;
                case "denied":
                    Tr.response = TransactionResult.denied;
                    CPConfiguration.SetValuesTransaction(ref Tr);
                    break;
                case "error":
                    Tr.response = TransactionResult.error;
                    CPConfiguration.SetValuesTransaction(ref Tr);
                    break;
                default:
                    Tr.response = TransactionResult.Undefined; CPConfiguration.SetValuesTransaction(ref Tr); break;
            }
            return Tr;

        }
        #endregion

        #region "sndReimpresion"
        /// <summary>
        /// Se utiliza para solicitar una reimpresion de comprobante
        /// </summary>
        public Transaction sndReimpresion(string Tx_OperationType)
        {
            // Clearing first means Transactions and TransactionResultXML afterwards hold only this
            // reprint.
            clearComponent();
            CPConfiguration.EnabledLog = this.EnabledLog;
            Transaction tr = new Transaction();
            //Para indentificar y agrupar la trasancción en el XML se asigna el valor del enumerador. 
            tr.TransactionType = TransactionType.printCopy;
            tr = CPConfiguration.sndReimpresion(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country, Tx_OperationType);
            switch (CPConfiguration.CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    tr.response = TransactionResult.approved;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                case "denied":
                    tr.response = TransactionResult.denied;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                case "error":
                    tr.response = TransactionResult.error;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                default: tr.response = TransactionResult.Undefined; CPConfiguration.SetValuesTransaction(ref tr); break;
            }
            _Transactions.Add(tr);
            // Emptied before serializing, so if Serialize throws the property does not keep the
            // previous operation's XML.
            TransactionResultXML = "";
            TransactionResultXML = SerializationUtils.Serialize(_Transactions);
            return tr;
        }
        #endregion

        #region "sndCancelacion"
        public Transaction sndCancelacion(string CurrentAplicationUser, decimal Tx_Amount, string Tx_OperationNumber, string Tx_Auth)
        {
            // The amount goes to the service as text with a period for the decimals, whatever the
            // current culture, e.g. 120.50m as "120.50".
            string amount = Tx_Amount.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(",", "");
            CPConfiguration.EnabledLog = this.EnabledLog;
            Transaction tr = new Transaction();
            tr.TransactionType = TransactionType.Cancel;
            // The application user comes from the parameter here, not from the UsrTrx stored by
            // the constructor.
            tr = CPConfiguration.sndCancelacion(CPConfiguration.User.User, CPConfiguration.User.Pass, CurrentAplicationUser, CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country, amount, Tx_OperationNumber, Tx_Auth);
            switch (CPConfiguration.CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    tr.response = TransactionResult.approved;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                case "denied":
                    tr.response = TransactionResult.denied;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                case "error":
                    tr.response = TransactionResult.error;
                    CPConfiguration.SetValuesTransaction(ref tr);
                    break;
                default: tr.response = TransactionResult.Undefined; CPConfiguration.SetValuesTransaction(ref tr); break;
            }
            // Unlike sndReimpresion, nothing is cleared first, so repeated cancellations
            // accumulate in Transactions and in the XML below.
            _Transactions.Add(tr);
            TransactionResultXML = "";
            TransactionResultXML = SerializationUtils.Serialize(_Transactions);
            return tr;
        }
        #endregion

        #region "sndConsulta"
        /// <summary>
        /// Looks up an earlier transaction by date text and reference. It does not map the response
        /// to a TransactionResult, call SetValuesTransaction or add to Transactions.
        /// TransactionResultXML then holds this one Transaction, not a list.
        /// </summary>
        public Transaction sndConsulta(string TxtDate, string Tx_Reference)
        {
            TransactionResultXML = "";
            Transaction transaction = new Transaction();
            //Para indentificar y agrupar la trasancción en el XML se asigna el valor del enumerador. 
            transaction.TransactionType = TransactionType.printCopy;
            transaction = CPConfiguration.sndConsulta(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country, TxtDate, Tx_Reference);
            TransactionResultXML = SerializationUtils.Serialize(transaction);
            return transaction;
        }
        #endregion

        /// <summary>
        /// Form que es llamado desde dll para iniciar el proceso de pago.
        /// </summary>
        /// <param name="Amount">Monto a cobrar</param>
        /// <param name="enableTips">Si permite el ingreso de propinas true, No false</param>
        /// <param name="TransactionReference">El numero de referencia de la transacción.Ej: no_de_factura</param>
        /// <param name="AutoCloseForm">por defecto es false, Habilita el cierre del form cuando la operación sea aprobada</param>
        [STAThreadAttribute]
        public void showForm(decimal Amount, bool enableTips, string TransactionReference, bool AutoCloseForm = false)
        {
            // Resets the instance results, then opens PayCreditCard modally. ShowDialog blocks
            // until the window closes, and only then are the window's transactions read back.
            CPConfiguration.EnabledLog = this.EnabledLog;
            Transactions.Clear();
            this.Result = false;
            this.Balance = 0.0M;
            TransactionResultXML = "";
            RenraVel.Payments.Aplication.PayCreditCard frm = new RenraVel.Payments.Aplication.PayCreditCard(Amount, TransactionReference, AutoCloseForm, enableTips);
            // Lets this WPF window receive keyboard input correctly while the host runs a Windows
            // Forms message loop.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(frm);
            frm.ShowDialog();
            // _Transactions now refers to the window's own list object, so a later
            // Transactions.Clear or clearComponent also empties that list; the separate copy t is
            // what gets serialized.
            this._Transactions = frm.Transactions;
            // Paid when the approved charges left nothing outstanding.
            this.Balance = frm.Balance;
            this.Result = frm.Balance == 0;
            var t = new System.Collections.Generic.List<Transaction>();
            foreach (var item in frm.Transactions)
            {
                t.Add(item);
            }
            TransactionResultXML = Utilities.SerializationUtils.Serialize(t);
            // When the window closed with no transactions, the XML is emptied instead of holding
            // an empty-list document, so callers can test for an empty string.
            if (_Transactions.Count == 0)
            {
                TransactionResultXML = "";
            }
        }
        /// <summary>
        /// Este método es automatico entonces ya no es necesario llamarlo.
        /// </summary>
        public void clearComponent()
        {
            // Clears the list in place, so any other reference to the same list object, such as
            // the one taken from the payment window, empties too.
            Transactions.Clear();
            TransactionResultXML = "";
        }
        #endregion
        /// <summary>
        /// Static, so one value is shared by every instance in the process.
        /// </summary>
        public static bool Cerrar;
        private static int _ini;
    }

    #region "Error"
    /// <summary>
    /// Filled by getCPConfiguration when the RSA key fetch fails, with Type and message describing
    /// that failure.
    /// </summary>
    public class Error
    {
        public Error()
        {
        }
        public int Level { get; set; }
        public String Type { get; set; }
        public String message { get; set; }
    }
    #endregion
}

namespace RenraVel.Payments.MIT.Models
{
    #region "Transaction"
    /// <summary>
    /// Holds one operation's outcome. CPIntegration sets response and TransactionType; card,
    /// amount, voucher and response fields are plain strings with no validation or formatting in
    /// this class.
    /// </summary>
    public class Transaction
    {
        public Transaction()
        {
            IsRecovered = 0;
        }
        public TransactionResult response { get; set; }
        public TransactionType TransactionType { get; set; }
        public string RspDsResponse { get; set; }
        public string Cc_ExpMonth { get; set; }
        public string Cc_ExpYear { get; set; }
        public string Cc_Name { get; set; }
        public string Cc_Number { get; set; }
        public string Cc_Type { get; set; }
        public string RspAuth { get; set; }
        public string RspCdError { get; set; }
        public string RspDate { get; set; }
        public string RspDsAddress { get; set; }
        public string RspDsCompany { get; set; }
        public string RspDsError { get; set; }
        public string RspDsMerchant { get; set; }
        public string RspOperationNumber { get; set; }
        public string RspTime { get; set; }
        public string Voucher { get; set; }
        public string RspVoucherComercio { get; set; }
        public string RspVoucherCliente { get; set; }
        public string RspXML { get; set; }
        public string Tx_Amount { get; set; }
        public string Tx_Reference { get; set; }
        public string FriendlyResponse { get; set; }
        public string RspCdResponse { get; set; }
        public string Arqc { get; set; }
        public string AID { get; set; }
        public string AIDLabel { get; set; }
        public string ErrorFirma { get; set; }

        /// <summary>
        /// El valor default debe ser 0. Esta propiedad solo pertenece y se utiliza en el proceso de recuperacion de transaciiones pendientes.
        /// Si el valor es 0 Quiere decir que la transacción NO Viene de recuperar o haber caido el internet de forma abrupta, Por ejemplo (Corte de energia o terminar el proceso
        /// de forma forzada en Administrador de tareas de Windows.). Si el valor es 1, Quiere decir que la transacción es recuperada y no debe interpretarse como venta normal,
        /// debe validar que sea recuperada y en base a eso guardar el resultado en otra tabla o trabajar su logica convenientemente.
        /// </summary>
        public int IsRecovered { get; set; }
    }
    #endregion

    #region "Configuration"
    /// <summary>
    /// Each value is reachable both through a public field and through a property that reads and
    /// writes that field without checks, so assigning either changes the other.
    /// </summary>
    public class CPUser
    {
        public CPUser()
        {

        }
        public string _user;
        public string _pass;
        public string _usrTrax;
        public string User
        {
            get { return this._user; }
            set
            {
                this._user = value;
            }
        }

        public string Pass
        {
            get { return this._pass; }
            set { this._pass = value; }
        }

        public string UsrTrx
        {
            get { return this._usrTrax; }
            set
            {
                this._usrTrax = value;
            }
        }
    }
    /// <summary>
    /// Holds the company, branch and country that validateConfiguration requires to be non-empty
    /// and that reprint, cancellation and lookup pass to the service.
    /// </summary>
    public class CPBusiness
    {
        public CPBusiness()
        {

        }
        private string _company;
        private string _branch;
        private string _country;
        public string Company
        {
            get { return this._company; }
            set { _company = value; }
        }

        public string Branch
        {
            get { return this._branch; }
            set { this._branch = value; }
        }
        public string Country
        {
            get { return this._country; }
            set { this._country = value; }
        }
    }
    #endregion

    #region "CardInformation"
    /// <summary>
    /// Filled by Pinpad.Read from the values the EMV component reports after a card read.
    /// </summary>
    public class CardInformation
    {
        public CardInformation()
        {

        }
        private string _Card_Number;
        private string _Name;
        private string _ExpirationMonth;
        private string _ExpirationYear;
        private string _Type;
        public string Card_Number
        {
            get { return _Card_Number; }
            set
            {
                _Card_Number = value;
                // American Express card numbers start with 3.
                if (value.Substring(0, 1) == "3")
                {
                    this._Type = "AMEX";
                }
                else
                {
                    this._Type = "V/MC";
                }
            }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string ExpirationMonth
        {
            get { return _ExpirationMonth; }
            set { _ExpirationMonth = value; }
        }
        public string ExpirationYear
        {
            get { return _ExpirationYear; }
            set { this._ExpirationYear = value; }
        }
        /// <summary>
        /// Has no setter: its value comes only from the Card_Number setter, so it stays null
        /// until Card_Number is assigned.
        /// </summary>
        public string Type
        {
            get { return _Type; }
        }
        public string ARQC { get; set; }
        public string AID { get; set; }
        public string AIDLabel { get; set; }
    }
    #endregion

    #region "Enumerador"
    /// <summary>
    /// The numbers are explicit, so reordering members does not change their values; no member has
    /// the value 2.
    /// </summary>
    public enum TransactionResult { approved = 0, denied = 1, error = 3, Undefined = 4 }
    /// <summary>
    /// Values are implicit (Sale 0, Cancel 1, printCopy 2), so inserting a member before printCopy
    /// renumbers it.
    /// </summary>
    public enum TransactionType { Sale, Cancel, printCopy }
    #endregion
}

namespace RenraVel.Payments.MIT.Pinpad
{
    #region "Pinpad"
    /// <summary>
    /// Takes a snapshot of the pinpad's reported details once, in the constructor; the properties
    /// are not refreshed later.
    /// </summary>
    public class Pinpad
    {
        public Pinpad()
        {
            // Only an exactly empty company string skips this; a null company passes the test and
            // the details are still read.
            if (CPConfiguration.Bussines.Company != "")
            {
                // Full EMV support is true only for the exact text "1"; any other value, such as
                // "01" or an empty string, gives false.
                if (CPConfiguration.CpIntegracionEMV.chkPp_EMVFull == "1")
                {
                    this.SupportEMVFull = true;
                }
                else
                {
                    this.SupportEMVFull = false;
                }
                this.Model = CPConfiguration.CpIntegracionEMV.chkPp_Model;
                this.SerialNumber = CPConfiguration.CpIntegracionEMV.chkPp_Serial;
                this.Trademark = CPConfiguration.CpIntegracionEMV.chkPp_Trademark;
                this.SoftwareVersion = CPConfiguration.CpIntegracionEMV.chkPp_Version;
            }
        }
        public bool SupportEMVFull { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public string Trademark { get; set; }
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// Replaced by each Read that reaches the pinpad, where an empty value means that read
        /// succeeded; when the company is empty, Read leaves it unchanged.
        /// </summary>
        public string Error = "";
        public string CurrencyType { get; set; }
        /// <summary>
        /// Set only by a successful Read, so after a failed read it still holds the previous card.
        /// </summary>
        public CardInformation Card { get; set; }

        /// <summary>
        /// Lee la tarjeta en el pinpad para el monto y la moneda indicados.
        /// </summary>
        /// <param name="Amount">monto a cobrar</param>
        /// <param name="CurrencyType">moneda del cobro</param>
        /// <returns>La información de la tarjeta, o null si el pinpad reporta error.</returns>
        public CardInformation Read(decimal Amount, string CurrencyType)
        {
            // With an exactly empty company, Read never calls the pinpad and returns this new,
            // empty CardInformation rather than null, so an empty result does not always mean an
            // error.
            CardInformation c = new CardInformation();
            if (CPConfiguration.Bussines.Company != "")
            {
                // Kept for the sale that follows the read, which sends Pinpad.CurrencyType.
                this.CurrencyType = CurrencyType;
                CPConfiguration.CpIntegracionEMV.dbgSetCurrencyType(CurrencyType);
                // Sent as the decimal's current-culture text; for example, 150.5m becomes "150.5"
                // under a culture that uses a period as decimal separator.
                string iAmount = Amount.ToString();
                CPConfiguration.CpIntegracionEMV.dbgStartTxEMV(iAmount);
                // The error code is read right after the transaction start. Any non-empty text,
                // even whitespace, and also null, fails the check below and makes Read return
                // null.
                this.Error = CPConfiguration.CpIntegracionEMV.chkPp_CdError;
                if (this.Error == "")
                {
                    // Assigning Card_Number also sets Type, and an empty or null number makes
                    // that setter throw, which ends Read with an exception.
                    c.Card_Number = CPConfiguration.CpIntegracionEMV.chkCc_Number;
                    c.Name = CPConfiguration.CpIntegracionEMV.chkCc_Name;
                    c.ExpirationMonth = CPConfiguration.CpIntegracionEMV.chkCc_ExpMonth;
                    c.ExpirationYear = CPConfiguration.CpIntegracionEMV.chkCc_ExpYear;
                    c.ARQC = CPConfiguration.CpIntegracionEMV.chkCc_ARQC;
                    c.AID = CPConfiguration.CpIntegracionEMV.chkCc_AID;
                    c.AIDLabel = CPConfiguration.CpIntegracionEMV.chkCc_AIDLabel;
                    this.Card = c;
                    this.Error = "";
                }
                else
                {
                    c = null;
                }
            }
            return c;
        }
    }
    #endregion
}
