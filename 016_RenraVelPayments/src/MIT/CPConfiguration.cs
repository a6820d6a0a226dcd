/*
 * Keeps one shared card-payment integration object and static helpers that sign in, copy merchant
 * settings into static properties, and run sales, cancellations, reprints and lookups. Each
 * operation method calls the integration object, reads its response status text, maps it to a
 * TransactionResult, and then copies the object's response getters into a new Transaction through
 * SetValuesTransaction. Lookup works differently: SetValuesTransactionC fills the record from the
 * first transaction element of the returned XML text, and a reprint call for that operation number
 * supplies receipts that SetValuesVoucher merges in. All state is static and shared by every
 * caller, so dbgLoginUser must succeed before settings and Pinpad are filled, and the response
 * getters always describe the most recent call made on the shared object.
 */
using System;
using Microsoft.Win32;
using System.Xml;
using System.Windows.Forms;
using RenraVel.Payments.MIT.Models;




namespace RenraVel.Payments.MIT
{
    /// <summary>
    /// Static facade over the integration object; every public member reads or writes state shared
    /// process-wide, so concurrent callers see each other's settings and last responses.
    /// </summary>
    public static class CPConfiguration
    {
        /// <summary>
        /// Created when the class is first used; every operation and every response getter goes
        /// through this one instance, which is why results must be copied into a Transaction right
        /// after each call.
        /// </summary>
        public static cpIntegracionEMV.clsCpIntegracionEMV CpIntegracionEMV = new cpIntegracionEMV.clsCpIntegracionEMV();
        public static MITEncrypt.cpIntegracionFirmaPanel FirmaTouch = new MITEncrypt.cpIntegracionFirmaPanel();
        /// <summary>
        /// Bussines and User start empty and are filled only by SetValuesConfiguration after a
        /// successful sign-in.
        /// </summary>
        public static CPBusiness Bussines = new CPBusiness();
        public static CPUser User = new CPUser();
        /// <summary>
        /// Stays null until dbgLoginUser succeeds.
        /// </summary>
        public static Payments.MIT.Pinpad.Pinpad Pinpad;
         

        #region propiedades

        public static string Nb_User { get => _Nb_User; set => _Nb_User = value; }        
        public static string Nb_Company { get => _Nb_Company; set => _Nb_Company = value; }
        public static string Nb_companystreet { get => _Nb_companystreet; set => _Nb_companystreet = value; }
        public static string Nb_Branch { get => _Nb_Branch; set => _Nb_Branch = value; }
        /// <summary>
        /// Payment settings are stored exactly as the integration object returns them, as strings,
        /// with no parsing or validation here.
        /// </summary>
        public static string pagomVMC { get => _pagomVMC; set => _pagomVMC = value; }
        public static string pagomAMEX { get => _pagomAMEX; set => _pagomAMEX = value; }
        public static string pagobVMC { get => _pagobVMC; set => _pagobVMC = value; }
        public static string pagobAMEX { get => _pagobAMEX; set => _pagobAMEX = value; }
        public static string pagobSIP { get => _pagobSIP; set => _pagobSIP = value; }
        public static bool FacturaE { get => _FacturaE; set => _FacturaE = value; }
        public static bool Points2 { get => _Points2; set => _Points2 = value; }
        /// <summary>
        /// Set from dbgGetActivaCupones during SetValuesConfiguration.
        /// </summary>
        public static bool PayNoPain { get; set; }
        /// <summary>
        /// SetValuesConfiguration resets this to an empty string on every run, so any value set
        /// earlier is lost after a new sign-in.
        /// </summary>
        public static string CSVAmexenBanda { get => csvAmexenBanda; set => csvAmexenBanda = value; }
        public static string ActivateReverse { get => _ActivateReverse; set => _ActivateReverse = value; }
        public static string resProductos { get => _resProductos; set => _resProductos = value; }
        public static bool imprimeLeyenda { get => _imprimeLeyenda; set => _imprimeLeyenda = value; }
        public static string Version { get => _Version; set => _Version = value; }
        /// <summary>
        /// Starts as "11" and changes only through the OperationType property.
        /// </summary>
        private static string _OperationType = "11";
        /// <summary>
        /// Defaults to 0 until a caller assigns it.
        /// </summary>
        public static int TimeOut { get; set; }
        public static string OperationType { get => _OperationType; set => _OperationType = value; }
        /// <summary>
        /// False by default; SetValuesConfiguration passes the current value to the integration
        /// object, so EnabledLog must be set before sign-in, and later changes reach the object
        /// only when SetValuesConfiguration runs again.
        /// </summary>
        private static bool _EnabledLog = false;
        public static bool EnabledLog { get => _EnabledLog; set => _EnabledLog = value; }
        private static string _pagomVMC;
        private static string _pagomAMEX;
        private static string _pagobVMC;
        private static string _pagobAMEX;
        private static string _pagobSIP;
        private static bool _FacturaE;
        private static bool _Points2;
        private static string _paynopain;
        private static string csvAmexenBanda;
        private static string _ActivateReverse;
        private static string _resProductos;
        private static bool _imprimeLeyenda;
        private static string _Version;

        // datos para mostrar comprobante
        private static string _Nb_User;
        private static string _Nb_Company;
        private static string _Nb_companystreet;
        private static string _Nb_Branch;
 

        #endregion

        #region Metodos

        /// <summary>
        /// Copies credentials, company, branch and country ids, receipt display names and feature
        /// flags from the signed-in integration object into static state. Each run overwrites every
        /// value it reads, so the properties always match the latest session. It is meant to run
        /// after dbgLoginUser has succeeded, because the getters describe the current session.
        /// </summary>
        public static void SetValuesConfiguration()
        {
            User.User = CpIntegracionEMV.dbgGetUser();
            User.Pass = CpIntegracionEMV.dbgGetPass();
            Bussines.Company = CpIntegracionEMV.dbgGetId_Company();
            Bussines.Branch = CpIntegracionEMV.dbgGetId_Branch();
            Bussines.Country = CpIntegracionEMV.dbgGetCountry();
            Nb_User = CpIntegracionEMV.dbgGetNb_User();
            Nb_Company = CpIntegracionEMV.dbgGetNb_Company();

            

            //Direccion de compania
            Nb_companystreet = CpIntegracionEMV.dbgGetNb_companystreet();
            Nb_Branch = CpIntegracionEMV.dbgGetNb_Branch();
            ActivateReverse = CpIntegracionEMV.dbgGetActivateReverse();
            resProductos = CpIntegracionEMV.dbgGetResProductos();   //validacion de productos por cada orden      
            Version = CpIntegracionEMV.dbgGetVersion();
            pagomVMC = CpIntegracionEMV.dbgGetpagomVMC();
            pagomAMEX = CpIntegracionEMV.dbgGetpagomAMEX();
            pagobVMC = CpIntegracionEMV.dbgGetpagobVMC();
            pagobSIP = CpIntegracionEMV.dbgGetpagobSIP();
            
           

            FacturaE = CpIntegracionEMV.dbgGetFacturaE();
            Points2 = CpIntegracionEMV.dbgGetPoints2();
            PayNoPain = CpIntegracionEMV.dbgGetActivaCupones();
            // Pushes the log flag in the other direction, from this class to the integration
            // object.
            CpIntegracionEMV.dbgEnabledLog(_EnabledLog);
            CSVAmexenBanda = "";
        }
        /// <summary>
        /// Signs in through the integration object and returns its result unchanged. Settings and
        /// Pinpad are refreshed only on success, so a failed attempt leaves the values of any
        /// earlier successful sign-in in place.
        /// </summary>
        public static bool dbgLoginUser(string strUsr, string strPwd)
        {
            bool SesionIniciada = CpIntegracionEMV.dbgLoginUser(strUsr, strPwd);
            if (SesionIniciada)
            {
                SetValuesConfiguration();
                // Every successful sign-in builds a new Pinpad and replaces the reference held
                // before.
                Pinpad = new Payments.MIT.Pinpad.Pinpad();
            }
            return SesionIniciada;
        }

        /// <summary>
        /// Runs a sale with all arguments passed through unchanged. Cc_AMEXCvvCsc is passed by ref
        /// on both calls, so any value the integration object writes back reaches the caller.
        /// </summary>
        public static Transaction sndVtaDirectaEMV(string Bs_User, string Bs_Pwd, string Bs_UsrTransaction,
                                                   string Bs_Company, string Bs_Branch, string Bs_Country,
                                                   string Cc_Type,
                                                   string Tx_Merchant, string Tx_Reference, string Tx_OperationType,
                                                   string Tx_Currency, ref string Cc_AMEXCvvCsc)
        {
            Transaction trans = new Transaction();
            trans.TransactionType = TransactionType.Sale;
            CpIntegracionEMV.sndVtaDirectaEMV(Bs_User, Bs_Pwd, Bs_UsrTransaction, Bs_Company, Bs_Branch, Bs_Country, Cc_Type, Tx_Merchant, Tx_Reference, Tx_OperationType, Tx_Currency,  ref Cc_AMEXCvvCsc);
            // The status text is compared case-sensitively against three exact words; any other
            // value, such as "Approved" or null, falls to default and becomes Undefined. Each
            // branch sets response before SetValuesTransaction because that method branches on it.
            switch (CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    trans.response = TransactionResult.approved;
                    SetValuesTransaction(ref trans);
                    break;
                case "denied":
                    trans.response = TransactionResult.denied;
                    SetValuesTransaction(ref trans);
                    break;
                case "error":
                    trans.response = TransactionResult.error;
                    SetValuesTransaction(ref trans);
                    break;
                default:
                    trans.response = TransactionResult.Undefined;
                    SetValuesTransaction(ref trans);
                    break;
            }
            return trans;
        }

        /// <summary>
        /// Asks for a receipt reprint and records the result as printCopy. The last argument is
        /// forwarded as the integration call's final parameter, and the call's return value is not
        /// used here; sndConsulta does use it.
        /// </summary>
        public static Transaction sndReimpresion(string Bs_User, string Bs_Pwd,
                                                 string Bs_Company, string Bs_Branch, string Bs_Country,
                                                 string Tx_OperationType)
        {
            Transaction trans = new Transaction();
            trans.TransactionType = TransactionType.printCopy;
            CpIntegracionEMV.sndReimpresion(Bs_User, Bs_Pwd, Bs_Company, Bs_Branch, Bs_Country, Tx_OperationType);
            switch (CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    trans.response = TransactionResult.approved;
                    SetValuesTransaction(ref trans);
                    break;
                case "denied":
                    trans.response = TransactionResult.denied;
                    SetValuesTransaction(ref trans);
                    break;
                case "error":
                    trans.response = TransactionResult.error;
                    SetValuesTransaction(ref trans);
                    break;
                default:
                    trans.response = TransactionResult.Undefined;
                    SetValuesTransaction(ref trans);
                    break;
            }
            return trans;
        }

        /// <summary>
        /// Cancels an earlier operation identified by amount, operation number and authorization,
        /// all passed as strings without checks.
        /// </summary>
        public static Transaction sndCancelacion(string Bs_User, string Bs_Pwd, string Bs_UsrTransaction,
                                                 string Bs_Company, string Bs_Branch, string Bs_Country,
                                                 string Tx_Amount, string Tx_OperationNumber,
                                                 string Tx_Auth)
        {
            Transaction trans = new Transaction();
            trans.TransactionType = TransactionType.Cancel;
            CpIntegracionEMV.sndCancelacion(Bs_User, Bs_Pwd, Bs_UsrTransaction, Bs_Company, Bs_Branch, Bs_Country,
                                                 Tx_Amount, Tx_OperationNumber,
                                                 Tx_Auth);
            switch (CpIntegracionEMV.getRspDsResponse())
            {
                case "approved":
                    trans.response = TransactionResult.approved;
                    SetValuesTransaction(ref trans);
                    break;
                case "denied":
                    trans.response = TransactionResult.denied;
                    SetValuesTransaction(ref trans);
                    break;
                case "error":
                    trans.response = TransactionResult.error;
                    SetValuesTransaction(ref trans);
                    break;
                default:
                    trans.response = TransactionResult.Undefined;
                    SetValuesTransaction(ref trans);
                    break;
            }
            return trans;
        }

        /// <summary>
        /// Copies every response getter of the integration object into trans, turning null into an
        /// empty string so callers can read the fields without null checks. It must run right after
        /// an operation call and after trans.response is set, since the blocks below choose fields
        /// by that result.
        /// </summary>
        public static void SetValuesTransaction(ref Transaction trans)
        {
            trans.RspDsResponse = CpIntegracionEMV.getRspDsResponse() == null ? "" : CpIntegracionEMV.getRspDsResponse();
            trans.Cc_ExpMonth = CpIntegracionEMV.getCc_ExpMonth() == null ? "" : CpIntegracionEMV.getCc_ExpMonth();
            trans.Cc_ExpYear = CpIntegracionEMV.getCc_ExpYear() == null ? "" : CpIntegracionEMV.getCc_ExpYear() ;
            trans.Cc_Name = CpIntegracionEMV.getCc_Name() == null ? "" : CpIntegracionEMV.getCc_Name();
            trans.Cc_Number = CpIntegracionEMV.getCc_Number() == null ? "" : CpIntegracionEMV.getCc_Number();
            trans.Cc_Type = CpIntegracionEMV.getCc_Type() == null ? "" : CpIntegracionEMV.getCc_Type();
            trans.RspAuth = CpIntegracionEMV.getRspAuth() == null ? "" : CpIntegracionEMV.getRspAuth(); 
            trans.RspCdError = CpIntegracionEMV.getRspCdError() == null ? "" : CpIntegracionEMV.getRspCdError(); 
            trans.RspCdResponse = CpIntegracionEMV.getRspCdResponse() == null ? "" : CpIntegracionEMV.getRspCdResponse(); 
            trans.RspDate = CpIntegracionEMV.getRspDate() == null ? "" : CpIntegracionEMV.getRspDate(); 
            trans.RspDsAddress = CpIntegracionEMV.getRspDsAddress() == null ? "" : CpIntegracionEMV.getRspDsAddress(); 
            trans.RspDsCompany = CpIntegracionEMV.getRspDsCompany() == null ? "" : CpIntegracionEMV.getRspDsCompany(); 
            trans.RspDsError = CpIntegracionEMV.getRspDsError() == null ? "" : CpIntegracionEMV.getRspDsError(); 
            trans.RspDsMerchant = CpIntegracionEMV.getRspDsMerchant() == null ? "" : CpIntegracionEMV.getRspDsMerchant(); 
            trans.RspOperationNumber = CpIntegracionEMV.getRspOperationNumber() == null ? "" : CpIntegracionEMV.getRspOperationNumber(); 
            trans.RspTime = CpIntegracionEMV.getRspTime() == null ? "" : CpIntegracionEMV.getRspTime(); 
            trans.Voucher = CpIntegracionEMV.getRspVoucher() == null ? "" : CpIntegracionEMV.getRspVoucher();
            trans.RspVoucherComercio = CpIntegracionEMV.getRspVoucherComercio() == null ? "" : CpIntegracionEMV.getRspVoucherComercio();
            trans.RspVoucherCliente = CpIntegracionEMV.getRspVoucherCliente() == null ? "" : CpIntegracionEMV.getRspVoucherCliente();
            trans.RspXML = CpIntegracionEMV.getRspXML() == null ? "" : CpIntegracionEMV.getRspXML(); 
            trans.Tx_Amount = CpIntegracionEMV.getTx_Amount() == null ? "" : CpIntegracionEMV.getTx_Amount(); 
            trans.Tx_Reference = CpIntegracionEMV.getTx_Reference() == null ? "" : CpIntegracionEMV.getTx_Reference(); 
            trans.Tx_Reference = CpIntegracionEMV.getTx_Reference() == null ? "" : CpIntegracionEMV.getTx_Reference(); 
            trans.Arqc = CpIntegracionEMV.getRspArqc() == null ? "" : CpIntegracionEMV.getRspArqc();
            trans.AID = CpIntegracionEMV.getRspAppid() == null ? "" : CpIntegracionEMV.getRspAppid();
            trans.AIDLabel = CpIntegracionEMV.getRspAppidlabel() == null ? "" : CpIntegracionEMV.getRspAppidlabel();
            trans.FriendlyResponse = CpIntegracionEMV.getRspFriendlyResponse() == null ? "" : CpIntegracionEMV.getRspFriendlyResponse();

            // For denied and error results the status, XML, reference and friendly text are read
            // again from the same getters. No call to the integration object happens in between,
            // so the values are those already stored above.
            if (trans.response == TransactionResult.denied)
            {
                trans.RspCdResponse = CpIntegracionEMV.getRspCdResponse() == null ? "" : CpIntegracionEMV.getRspCdResponse();
                trans.RspDsResponse = CpIntegracionEMV.getRspDsResponse() == null ? "" : CpIntegracionEMV.getRspDsResponse();
                trans.RspXML = CpIntegracionEMV.getRspXML() == null ? "" : CpIntegracionEMV.getRspXML();
                trans.Tx_Reference = CpIntegracionEMV.getTx_Reference() == null ? "" : CpIntegracionEMV.getTx_Reference();                
                trans.FriendlyResponse = CpIntegracionEMV.getRspFriendlyResponse() == null ? "" : CpIntegracionEMV.getRspFriendlyResponse();
            }
            if (trans.response == TransactionResult.error)
            {
                trans.RspCdError = CpIntegracionEMV.getRspCdError() == null ? "" : CpIntegracionEMV.getRspCdError();
                trans.RspDsError = CpIntegracionEMV.getRspDsError() == null ? "" : CpIntegracionEMV.getRspDsError();
                trans.RspXML = CpIntegracionEMV.getRspXML() == null ? "" : CpIntegracionEMV.getRspXML();
                trans.Tx_Reference = CpIntegracionEMV.getTx_Reference() == null ? "" : CpIntegracionEMV.getTx_Reference();
                trans.RspCdResponse = CpIntegracionEMV.getRspCdResponse() == null ? "" : CpIntegracionEMV.getRspCdResponse();
                trans.RspDsResponse = CpIntegracionEMV.getRspDsResponse() == null ? "" : CpIntegracionEMV.getRspDsResponse();
                trans.FriendlyResponse = CpIntegracionEMV.getRspFriendlyResponse() == null ? "" : CpIntegracionEMV.getRspFriendlyResponse();
            }
            // An Undefined result, such as an unknown status word, reads the error description
            // again so callers can show why the status was not recognized.
            if(trans.response == TransactionResult.Undefined)
            {
                trans.RspDsError = CpIntegracionEMV.getRspDsError() == null ? "" : CpIntegracionEMV.getRspDsError();
            }
            trans.RspXML = CpIntegracionEMV.getRspXML() == null ? "" : CpIntegracionEMV.getRspXML();
        }

        /// <summary>
        /// Looks up one transaction by date and reference. It then reprints it by its operation
        /// number to recover the receipts, and marks the record as recovered whether or not
        /// anything was found. TransactionType starts as printCopy, and SetValuesTransactionC may
        /// change it to Sale or Cancel.
        /// </summary>
        public static Transaction sndConsulta(string Bs_User, string Bs_Pwd,
                                       string Bs_Company, string Bs_Branch, string Bs_Country,
                                       string TxtDate, 
                                       string Tx_Reference)
        {
            string Resp = "";
            string RespV = "";
            string RespXML = "";
            Transaction trans = new Transaction();
            trans.TransactionType = TransactionType.printCopy;
            Resp = CpIntegracionEMV.sndConsulta(Bs_User, Bs_Pwd, Bs_Company, Bs_Branch, TxtDate, Tx_Reference);
            // ExtractString returns "" both when the tag is missing and when it is empty. For
            // example, "<transacciones></transacciones>" yields "", so an empty result set takes
            // the else branch and becomes Undefined.
            if (ExtractString(Resp, "transacciones") != "")
            {
                // The whole response text is parsed here, not only the extracted body.
                SetValuesTransactionC(ref trans, Resp);

                string NumOperation = trans.RspOperationNumber;
                // The reprint call's return text holds the receipt bodies that SetValuesVoucher
                // extracts.
                RespV = CpIntegracionEMV.sndReimpresion(Bs_User, Bs_Pwd, Bs_Company, Bs_Branch, Bs_Country,
                                                         NumOperation);

                // Read right after the reprint, so this is the reprint's XML response and not the
                // lookup's.
                RespXML = CpIntegracionEMV.getRspXML();
                SetValuesVoucher(ref trans, RespV, RespXML);
                trans.IsRecovered = 1;
            }
            else
            {
                trans.IsRecovered = 1;
                trans.response = TransactionResult.Undefined;
            }

            return trans;
        }
        /// <summary>
        /// Fills trans from the first transaction element of a lookup response. An empty response,
        /// or one with no transaction element, yields Undefined and IsRecovered 1 without any other
        /// change. Text that is not well-formed XML makes LoadXml throw XmlException.
        /// </summary>
        public static void SetValuesTransactionC(ref Transaction trans, string Response)
        {
            if (Response == "")
            {
                trans.response = TransactionResult.Undefined;
                trans.IsRecovered = 1;
                return;
            }
            // Only this exact empty element pair is removed, character for character; a variant
            // with spaces or attributes stays in the text.
            Response = Response.Replace("<transaccionesCautM></transaccionesCautM>", "");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Response);

            // The relative path "transaccion" matches only direct children of the root element.
            XmlNodeList transacciones = doc.DocumentElement.SelectNodes("transaccion");
            if (transacciones.Count == 0)
            {
                trans.response = TransactionResult.Undefined;
                trans.IsRecovered = 1;
                return;
            }
            // When several transactions match, only the first is used and the rest are ignored.
            XmlNodeList nodes = transacciones.Item(0).ChildNodes;
            for (int iNode = 0; iNode < nodes.Count; iNode++)
            {
                var node = nodes[iNode];
                // Element names are matched case-sensitively. Unknown names are skipped, and
                // fields with no element keep whatever value trans already had.
                switch (node.Name)
                {
                    case "nu_operaion":
                        trans.RspOperationNumber = node.InnerText;
                        break;
                    case "nb_referencia":
                        trans.Tx_Reference = node.InnerText;
                        break;
                    case "cc_nombre":
                        trans.Cc_Name = node.InnerText;
                        break;
                    case "cc_num":
                        trans.Cc_Number = node.InnerText;
                        break;
                    // Card type is built from two elements: cc_tp "A" followed by cd_instrumento
                    // "B" gives "A/B". This depends on cc_tp coming first, because a later cc_tp
                    // replaces the whole value.
                    case "cc_tp":
                        trans.Cc_Type = node.InnerText + "/";
                        break;
                    case "nu_importe":
                        trans.Tx_Amount = node.InnerText;
                        break;
                    case "cd_instrumento":
                        trans.Cc_Type += node.InnerText;
                        break;
                    // Sets both the raw status text and the mapped result, using the same three
                    // exact words as the operation methods.
                    case "nb_response":
                        trans.RspDsResponse = node.InnerText;
                        switch (node.InnerText)
                        {
                            case "approved":
                                trans.response = TransactionResult.approved;
                                break;
                            case "denied":
                                trans.response = TransactionResult.denied;
                                break;
                            case "error":
                                trans.response = TransactionResult.error;
                                break;
                            default:
                                trans.response = TransactionResult.Undefined;
                                break;
                        }
                        break;
                    case "nu_auth":
                        trans.RspAuth = node.InnerText;
                        break;
                    // Takes the first 10 characters as the date and the 5 characters from index 11
                    // as the time, skipping the separator at index 10. Text shorter than 16
                    // characters makes Substring throw ArgumentOutOfRangeException.
                    case "fh_registro":
                        trans.RspDate = node.InnerText.Substring(0, 10);
                        trans.RspTime = node.InnerText.Substring(11, 5);
                        break;
                    // Only the exact text "VENTA" gives Sale; any other value, including empty or
                    // differently cased text, gives Cancel.
                    case "tp_operacion":
                        if (node.InnerText == "VENTA")
                            trans.TransactionType = TransactionType.Sale;
                        else
                            trans.TransactionType = TransactionType.Cancel;
                        break;
                    case "cd_resp":
                        trans.RspCdResponse = node.InnerText;
                        break;
                    case "nb_resp":
                        trans.FriendlyResponse = node.InnerText;
                        break;
                }
            }

        }
        /// <summary>
        /// Merges reprint data into a record already filled by SetValuesTransactionC. Merchant and
        /// client receipt bodies are cut from the reprint text, the full text is kept as Voucher,
        /// and then card, merchant, time and chip fields are overwritten from the reprint XML.
        /// Empty or malformed XML text makes LoadXml throw.
        /// </summary>
        public static void SetValuesVoucher(ref Transaction trans, string ResponseVoucher, string ResponseXXMLVoucher)
        {
            string RspVoucherComercio;
            string RspVoucherCliente;

            // A missing tag gives an empty receipt, not an error.
            RspVoucherComercio = ExtractString(ResponseVoucher, "voucher_comercio");
            RspVoucherCliente = ExtractString(ResponseVoucher, "voucher_cliente");
            trans.RspVoucherCliente = RspVoucherCliente;
            trans.RspVoucherComercio = RspVoucherComercio;
            trans.Voucher = ResponseVoucher;
            
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ResponseXXMLVoucher);
            // Only direct children of the root element are read; nested elements are not searched.
            XmlNodeList nodes = doc.DocumentElement.ChildNodes;
            for (int iNode = 0; iNode < nodes.Count; iNode++)
            {
                var node = nodes[iNode];
                switch (node.Name)
                {
                    // These names have empty cases, so the status, authorization, codes and
                    // reference taken from the lookup are never replaced by the reprint's values.
                    case "reference":
                        break;
                    case "response":
                        break;
                    case "foliocpagos":
                        break;
                    case "auth":
                        break;
                    case "cd_response":
                        break;
                    case "cd_error":
                        break;
                    // Time and date replace the values cut from the lookup's fh_registro, so the
                    // record ends with the reprint's format.
                    case "time":
                        trans.RspTime = node.InnerText;
                        break;
                    case "date":
                        trans.RspDate = node.InnerText;
                        break;
                    case "nb_company":
                        trans.RspDsCompany = node.InnerText;
                        break;
                    case "nb_merchant":
                        trans.RspDsMerchant = node.InnerText;
                        break;
                    case "nb_street":
                        trans.RspDsAddress = node.InnerText;
                        break;
                    // This replaces the combined "type/instrument" value built by
                    // SetValuesTransactionC with the reprint's card type.
                    case "cc_type":
                        trans.Cc_Type = node.InnerText;
                        break;
                    case "cc_name":
                        trans.Cc_Name = node.InnerText;
                        break;
                    case "cc_number":
                        trans.Cc_Number = node.InnerText;
                        break;
                    case "cc_expmonth":
                        trans.Cc_ExpMonth = node.InnerText;
                        break;
                    case "cc_expyear":
                        trans.Cc_ExpYear = node.InnerText;
                        break;
                    case "arqc":
                        trans.Arqc = node.InnerText;
                        break;
                    case "appid":
                        trans.AID = node.InnerText;
                        break;
                    case "appidlabel":
                        trans.AIDLabel = node.InnerText;
                        break;

                }
            }

        }
        /// <summary>
        /// Returns the text between the first opening tag and the first closing tag after it, or ""
        /// when either is missing. For example, with s =
        /// "&lt;a&gt;&lt;voucher_cliente&gt;X&lt;/voucher_cliente&gt;" the opening tag is found at
        /// 3, and adding its 17 characters gives 20. The closing tag is at 21, so Substring(20, 1)
        /// returns "X". Tags with attributes are not matched, and a null s throws.
        /// </summary>
        public static string ExtractString(string s, string tag)
        {
            var startTag = "<" + tag + ">";
            int startIndex = s.IndexOf(startTag);
            if (startIndex < 0)
                return "";
            startIndex += startTag.Length;
            // The search starts after the opening tag, so a closing tag that appears earlier is
            // ignored; with nested tags of the same name the result ends at the inner closing tag.
            int endIndex = s.IndexOf("</" + tag + ">", startIndex);
            if (endIndex < 0)
                return "";
            return s.Substring(startIndex, endIndex - startIndex);
        }
        #endregion
    }
}
