/*
 * Runs a card sale inside a modal window and lets the cashier split the amount over several cards.
 * Each attempt, started on load or from the read button, goes through initializeTransacction: an
 * amount dialog sets this card's charge, the pinpad reads the card, ProcessTransacction sends the
 * sale and queries its status by reference when the reply is undefined or the call throws, and
 * ProcessResponse captures the signature, lowers the outstanding amount and shows a receipt. The
 * fields _AmountSale and _AmountTransaction carry the outstanding and current amounts between
 * these steps. Every attempt that reaches the gateway is appended to Transactions. Closing is
 * refused while an approved charge exists and an amount is still outstanding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RenraVel.Payments.MIT;
using RenraVel.Payments.MIT.Models;
using System.Windows.Forms;
using System.Threading;
using RenraVel.Payments.Utilities;


namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Lógica de interacción para PayCreditCard.xaml
    /// </summary>
    public partial class PayCreditCard : Window
    {
        #region Variables
        /// <summary>
        /// When true, ProcessResponse closes the window as soon as the outstanding amount reaches
        /// zero.
        /// </summary>
        bool _AutomaticCloseForm;
        /// <summary>
        /// Amount still to be charged; it starts at the sale total and drops by each approved
        /// amount in calcularSaldo.
        /// </summary>
        decimal _AmountSale;
        /// <summary>
        /// Amount for the card being processed, taken from the amount dialog and sent to the pinpad
        /// read; after an approval it is set to the new outstanding amount.
        /// </summary>
        decimal _AmountTransaction;
        /// <summary>
        /// Starts at the sale total and is only rewritten in ReadAmountsTranssacction with a
        /// positive difference; besides the first display, ProcessTransacction reads it to decide
        /// whether the reference gets a per-card suffix.
        /// </summary>
        decimal _Balance;
        bool _Tips;
        /// <summary>
        /// Base reference sent to the gateway, reused for status queries and log file names.
        /// </summary>
        private string _TransactionReference = "";
        /// <summary>
        /// Gateway results in the order they arrived; its count numbers the next card and builds
        /// the reference suffix.
        /// </summary>
        private List<Transaction> _Transactions = new List<Transaction>();
        CardInformation _CurrentCard;
        /// <summary>
        /// Reset to true at each attempt and set to false when the American Express security code
        /// dialog returns empty, which stops the attempt before the gateway is called.
        /// </summary>
        public bool isCVVAmexCorrect;
        #endregion

        public bool AutomaticCloseForm { get => _AutomaticCloseForm; set => _AutomaticCloseForm = value; }

        public List<Transaction> Transactions { get => _Transactions; set => _Transactions = value; }

        /// <summary>
        /// Amount still outstanding; zero once the approved charges cover the sale.
        /// </summary>
        public decimal Balance { get => _AmountSale; }

        /// <summary>
        /// Controls must exist before setValues writes to them, so InitializeComponent runs first;
        /// the window binds to the transaction list and starts with the whole amount outstanding.
        /// </summary>
        public PayCreditCard(decimal Amount, string TransactionReference, bool autoCloseForm,bool enableTips = false)
        {
            this.InitializeComponent();
            this.AutomaticCloseForm = autoCloseForm;
            this.DataContext = Transactions;
            this._AmountSale = Amount;
            this._Balance = Amount;
            _Tips = enableTips;
            this._TransactionReference = TransactionReference;
            setValues();
        }

        #region Click
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closeForm();
        }

        /// <summary>
        /// Lets the cashier retry, or charge the next card of a split sale, after the automatic
        /// attempt made on load.
        /// </summary>
        private void btnReadCard_Click(object sender, RoutedEventArgs e)
        {
            initializeTransacction();
        }
        #endregion

        /// <summary>
        /// Secuencia que inicializa la lectura del tarjetero y envio de transacciones.
        /// </summary>
        private void initializeTransacction()
        {
            // Disabled for the whole sequence so a click while one of its modal dialogs is open
            // cannot start an overlapping attempt.
            this.btnReadCard.IsEnabled = false;
            // A zero sale or a dialog that does not confirm returns false, and no card is read.
            if(ReadAmountsTranssacction())
            {
                isCVVAmexCorrect = true;
                CardInformation CurrentCard = new CardInformation();
                // ReadPinpad replaces the card through ref, so null here means the read failed or
                // timed out and its error is already on screen.
                ReadPinpad(ref CurrentCard);
                if(CurrentCard != null)
                {
                    _CurrentCard = CurrentCard;
                    Transaction CurrentTransaction = new Transaction();
                    
                    // The first new Transaction is replaced; ProcessTransacction always returns
                    // the object to use.
                    CurrentTransaction = ProcessTransacction(ref CurrentCard);

                    // An American Express card with no security code gets no gateway call; the
                    // pinpad operation is still ended and the library state cleared before
                    // leaving.
                    if (CPConfiguration.CpIntegracionEMV.dbgGetisAmex() && (!isCVVAmexCorrect))
                    {
                        System.Windows.Forms.MessageBox.Show("Para cobrar con American Express\n\nINGRESE EL CODIGO DE SEGURIDAD IMPRESO EN LA TARJETA\n\nSeleccione leer tarjeta para volver a intentar.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lblInformacion.Text = "";
                        lblInformacion.Inlines.Add(new Run("Para cobrar con American Express\n"));
                        lblInformacion.Inlines.Add(new Run("INGRESE EL CODIGO DE SEGURIDAD IMPRESO EN LA TARJETA") { Foreground = Brushes.Red, FontWeight = FontWeights.Bold });
                        lblInformacion.Inlines.Add(new Run("\nSeleccione de el botón leer tarjeta para continuar."));
                        CPConfiguration.CpIntegracionEMV.dbgEndOperation();
                        CPConfiguration.CpIntegracionEMV.dbgClearDLL();
                        this.btnReadCard.IsEnabled = true;
                        return;
                    }

                    // ProcessResponse reads the last response through CpIntegracionEMV getters
                    // during the signature step, and only after it is the operation ended and the
                    // library cleared.
                    ProcessResponse(ref CurrentTransaction);
                    CPConfiguration.CpIntegracionEMV.dbgEndOperation();
                    CPConfiguration.CpIntegracionEMV.dbgClearDLL();

                }

                // A plain List raises no change notifications, so the source is cleared and
                // reassigned to make the ListView show the new entry.
                lvtransacctions.ItemsSource = null;
                lvtransacctions.ItemsSource = Transactions;
            }
            this.btnReadCard.IsEnabled = true;
        }

        /// <summary>
        /// Inicializa los controles necesarios para mostrar el monto a pagar.
        /// </summary>
        private void setValues()
        {
            // Shows raw decimals; at construction the total and the balance are the same amount.
            lblTotal.Content = _AmountSale;
            lblSaldo.Content = _Balance;
            if (_Tips)
            {
                lblPropina.Visibility = System.Windows.Visibility.Visible;
                lblPropinaTitle.Visibility = System.Windows.Visibility.Visible;
                dckPropina.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                lblPropina.Visibility = System.Windows.Visibility.Hidden;
                lblPropinaTitle.Visibility = System.Windows.Visibility.Hidden;
                dckPropina.Visibility = System.Windows.Visibility.Collapsed;
            }

            lblInformacion.Text = "Seleccione Leer Tarjeta, para iniciar el proceso.";
            lblCardnumber.Content = "****-****-****-****";
        }

        /// <summary>
        /// Se encarga del procesamiento de ls respuestas obtenidas.
        /// </summary>
        /// <param name="CurrentTransaction"></param>
        private void ProcessResponse(ref Transaction CurrentTransaction)
        {
            TransactionResult response;
            response = CurrentTransaction.response;
            // Each branch replaces the information text; denied and error also open the receipt
            // window with the attempted amount, while any other result only shows the error text.
            switch (response)
            {
                case TransactionResult.approved:
                    // The pinpad signature path sets this label to bold, so the previous weight is
                    // saved here and restored afterward.
                    System.Windows.FontWeight temp1 = lblInformacion.FontWeight;
                    lblInformacion.FontWeight = System.Windows.FontWeights.Bold;

                    // A signature failure is recorded in the transaction's ErrorFirma text and
                    // does not stop the approval.
                    procesaFirmaElectronica(ref CurrentTransaction);

                    lblInformacion.FontWeight = temp1;
                    lblInformacion.Text = "";
                    lblInformacion.Inlines.Add(new Run("PAGO APROBADO.") { Foreground = Brushes.Green, FontWeight = FontWeights.Bold, TextDecorations = TextDecorations.Underline });
                    lblInformacion.Inlines.Add(new Run("  Autorización: " + CurrentTransaction.RspAuth ?? ""));
                    // Tx_Amount is gateway text, trimmed and parsed with the current culture; the
                    // approved amount, not the amount typed, lowers the outstanding total.
                    decimal AmountTransaction = Convert.ToDecimal(CurrentTransaction.Tx_Amount.Trim());
                    // Example: 500.00 outstanding with 200.00 approved leaves 300.00, which both
                    // labels show and the next amount dialog offers.
                    calcularSaldo(true, AmountTransaction);

                    Confirmation printFirstRec;

                    // The approved receipt gets 0 as its amount argument, while the denied and
                    // error receipts get _AmountTransaction.
                    printFirstRec = new Confirmation(CurrentTransaction, 0, _CurrentCard);

                    printFirstRec.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                    printFirstRec.ShowDialog();

                    break;
                case TransactionResult.denied:
                    Confirmation printRec;

                    printRec = new Confirmation(CurrentTransaction, _AmountTransaction, _CurrentCard);

                    printRec.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    lblInformacion.Text = "";
                    lblInformacion.Inlines.Add("Pago Declinado.\n");
                    lblInformacion.Inlines.Add(new Run("Motivo: " + CurrentTransaction.RspDsResponse + " Numero de operación: " + CurrentTransaction.RspOperationNumber + "\n") { FontWeight = FontWeights.Bold, Foreground = Brushes.Red });
                    lblInformacion.Inlines.Add("Codigo de respuesta: " + CurrentTransaction.RspCdResponse + ".  ");
                    lblInformacion.Inlines.Add(new Run(CurrentTransaction.FriendlyResponse) { Foreground = Brushes.Blue, TextDecorations = TextDecorations.Underline });
                    printRec.ShowDialog();
                    break;
                case TransactionResult.error:
                    Confirmation printErr;

                    printErr = new Confirmation(CurrentTransaction, _AmountTransaction, _CurrentCard);

                    printErr.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    lblInformacion.Text = "";
                    lblInformacion.Inlines.Add("Ocurro un error al realizar la transacción.\n");
                    lblInformacion.Inlines.Add(new Run("Motivo: " + CurrentTransaction.RspDsError + "\n") { FontWeight = FontWeights.Bold, Foreground = Brushes.Red });
                    lblInformacion.Inlines.Add("Codigo de error: " + CurrentTransaction.RspCdError + ".");
                    printErr.ShowDialog();
                    break;
                default:
                    lblInformacion.Text = "";
                    lblInformacion.Inlines.Add("Ocurro un error, no definido. Intente de nuevo\n");
                    lblInformacion.Inlines.Add(new Run("Motivo: " + CurrentTransaction.RspDsError + "\n") { FontWeight = FontWeights.Bold, Foreground = Brushes.Red });
                    lblInformacion.Inlines.Add("Codigo de error: " + CurrentTransaction.RspCdError+".");
                    break;
            }

            // _AmountSale reaches zero only through approvals in calcularSaldo, so auto-close
            // fires once the last card covers the rest.
            if (_AutomaticCloseForm == true && _AmountSale == 0)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Procesa la información del cliente pagando con tarjeta en MITCP.
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private Transaction ProcessTransacction(ref CardInformation card)
        {
            // Returned as is, without a gateway result, when the Amex code is not entered; that
            // early return also skips adding it to Transactions.
            Transaction CurrentTransaction = new Transaction();
            string OperationReference = "";
            string merchant="11";
            string serie;
           
            // The returned serie is sent with the sale; merchant goes by ref, so the library may
            // rewrite it.
            serie = CPConfiguration.CpIntegracionEMV.dbgGetMerchantBanda(ref merchant);

            System.Threading.Thread.Sleep(50);

            string inputCVvAmex = "";
            // For American Express the cashier types the security code in a modal dialog; an empty
            // entry sets isCVVAmexCorrect false and ends the attempt here.
            if (CPConfiguration.CpIntegracionEMV.dbgGetisAmex())
            {
                CVVAmex amex = new CVVAmex();
                
                amex.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                amex.ShowDialog();

                inputCVvAmex = amex.CvvAmex;

                if (inputCVvAmex == "")
                {
                    this.isCVVAmexCorrect = false;
                    return CurrentTransaction;
                }
            }

            // Example: base reference ABC with one earlier attempt in Transactions gives ABCT2, so
            // each card of a split sale has its own reference for the sale and any status query;
            // the bare reference is used only when _Balance is not above zero.
            if (_Balance > 0)
            {
                OperationReference = _TransactionReference + "T"+(Transactions.Count + 1);
            }
            else
            {
                OperationReference = _TransactionReference;
            }


            try
            {
                // The Amex code goes by ref, so the call receives it and may rewrite it.
                CurrentTransaction = CPConfiguration.sndVtaDirectaEMV(CPConfiguration.User.User,
                                                                        CPConfiguration.User.Pass, 
                                                                        CPConfiguration.User.UsrTrx,
                                                                        CPConfiguration.Bussines.Company, 
                                                                        CPConfiguration.Bussines.Branch, 
                                                                        CPConfiguration.Bussines.Country,
                                                                        card.Type, 
                                                                        serie,
                                                                        OperationReference, 
                                                                        CPConfiguration.OperationType, 
                                                                        CPConfiguration.Pinpad.CurrencyType,
                                                                        ref inputCVvAmex);

                System.Threading.Thread.Sleep(30);

                try
                {
                    // Undefined means no usable answer came back, so the outcome is looked up by
                    // the same reference and today's date in dd/MM/yyyy form, and the query result
                    // replaces the transaction.
                    if(CurrentTransaction.response == TransactionResult.Undefined)
                    {
                        lblInformacion.Text = "";
                        string dateConsultation = System.DateTime.Now.ToString("dd/MM/yyyy");
                        lblInformacion.Inlines.Add(new Run("Ocurrió una falla de comunicación, consultando estatus de la transacción. Espere un momento") { FontWeight = FontWeights.Bold, Foreground = System.Windows.Media.Brushes.Black });
                        CurrentTransaction = CPConfiguration.sndConsulta(CPConfiguration.User.User,
                                                                             CPConfiguration.User.Pass,
                                                                             CPConfiguration.Bussines.Company,
                                                                             CPConfiguration.Bussines.Branch,
                                                                             CPConfiguration.Bussines.Country, 
                                                                             dateConsultation, 
                                                                             OperationReference);
                    }
                }
                catch (Exception ex)
                {
                    // A failing status query leaves CurrentTransaction as the undefined result;
                    // the exception text is not shown.
                    string mensaje = ex.Message;
                }
            }
            catch (Exception)
            {
                // When the sale call itself throws, the same status query is tried; if that throws
                // too, the empty Transaction created at the start is recorded and returned.
                try
                {
                    lblInformacion.Text = "";
                    string dateConsultation = System.DateTime.Now.ToString("dd/MM/yyyy");
                    lblInformacion.Inlines.Add(new Run("Ocurrió un corte de comunicación,Consultando estatus de la transacción ") { FontWeight = FontWeights.Bold, Foreground = System.Windows.Media.Brushes.Black });
                    CurrentTransaction = CPConfiguration.sndConsulta(CPConfiguration.User.User, CPConfiguration.User.Pass, CPConfiguration.Bussines.Company, CPConfiguration.Bussines.Branch, CPConfiguration.Bussines.Country, dateConsultation, OperationReference);
                }
                catch (Exception ex1)
                {
                    string mensaje = ex1.Message;
                }

            }

            // Added whatever the outcome, so declined and failed attempts also count toward the
            // next card number and reference suffix.
            Transactions.Add(CurrentTransaction);

            if (CPConfiguration.EnabledLog)
            {
                // With logging on, each result is written as XML to a file named after the
                // operation reference, so a later result with the same reference overwrites it.
                SerializationUtils.serializationClass<Transaction>(CurrentTransaction, "C:\\renravel\\" + OperationReference + ".xml");
            }
            System.Threading.Thread.Sleep(50);

            return CurrentTransaction;
        }

        /// <summary>
        /// Valida los montos para poder realizar un cobro con tarjeta.
        /// </summary>
        /// <returns></returns>
        private bool ReadAmountsTranssacction()
        {
            // Stays false when the sale is zero, so the caller reads no card.
            bool answer = false;
            

            if ( _AmountSale != 0)
            {
                decimal tips = 0;
                if (_Tips == false)
                {
                    tips = 0;
                }

                // The dialog offers the whole outstanding amount and shows the count of earlier
                // attempts plus one as the card number; the cashier may lower the amount to split
                // the payment.
                Amounts TransactionForm = new Amounts(_AmountSale, tips);
                TransactionForm.Owner = this;
                TransactionForm.ShowInTaskbar = false;
                TransactionForm.CardNumber = (Transactions.Count + 1).ToString();
                TransactionForm.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                TransactionForm.ShowDialog();
                answer = (bool)TransactionForm.DialogResult;

                // Example: with 500.00 outstanding and 200.00 entered, _Balance becomes 300.00 and
                // the pinpad is asked for 200.00; entering the full amount leaves _Balance
                // unchanged.
                if (TransactionForm.Amount < _AmountSale)
                {
                    this._Balance = _AmountSale - TransactionForm.Amount;
                }

                _AmountTransaction = TransactionForm.Amount;
            }
            else
            {
                System.Windows.MessageBox.Show("No se puede realizar una transaccion en 0 Pesos.", "Información", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            return answer;
        }

        /// <summary>
        /// Lee la información de la tarjeta desde el pinpad, buscando error si se presenta.
        /// </summary>
        /// <param name="card"></param>
        private void ReadPinpad(ref CardInformation card)
        {
            lblInformacion.Text = "";
            lblInformacion.Inlines.Add(new Run("Inserte/Deslice la tarjeta y verifique las instrucciones en el dispositivo.") { FontWeight = FontWeights.Bold, Foreground = Brushes.Black }); 
            // The pinpad is asked for the current card's amount in pesos; null means no card was
            // read.
            card = CPConfiguration.Pinpad.Read(_AmountTransaction, "MXN");

            if (card != null)
            {
                ShowInformationCard(ref card);
            }
            else
            {
                // The library's error text is shown with its code, and its timeout text is
                // replaced by a message saying no card was inserted or swiped.
                string message = CPConfiguration.CpIntegracionEMV.chkPp_DsError;

                if(message.Contains("Proceso cancelado por timeout."))
                {
                    message = "Operación cancelada. No se Insertó/Deslizó una tarjeta.";
                }
                lblInformacion.Text = "";
                lblInformacion.Inlines.Add(new Run(message + " Intente de nuevo\n") { FontWeight = FontWeights.Bold, Foreground = Brushes.Black });
                lblInformacion.Inlines.Add("Codigo de error: " + CPConfiguration.CpIntegracionEMV.chkPp_CdError);
            }

        }

        /// <summary>
        /// Cierra la ventana, comprobando el estado de las fucturas.
        /// </summary>
        private void closeForm()
        {
            // Nothing outstanding means the sale is settled or was zero, so the window closes at
            // once.
            if(_AmountSale == 0)
            {
                this.Close();
            }
            else
            {
                bool message = false;

                // With an amount still outstanding, closing is blocked only if some card was
                // already approved, so a partly paid sale cannot be left; with no approvals the
                // window closes.
                foreach(Transaction item in Transactions)
                {
                    if(item.response == TransactionResult.approved)
                    {
                        message = true;
                    }
                }

                if(message)
                {
                    System.Windows.MessageBox.Show("Para poder continuar con el cierre de la cuenta. El saldo debe ser igual a 0.", "Información", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    this.Close();
                }
            } 
        }

        /// <summary>
        /// Muestra la información del tarjetero.
        /// </summary>
        /// <param name="CurrentCard"></param>
        private void ShowInformationCard(ref CardInformation CurrentCard)
        {
            // Shows the card number and holder name exactly as the pinpad returned them.
            lblCardnumber.Content = CurrentCard.Card_Number + " Titular " + CurrentCard.Name;
            lblInformacion.Text = "";
            lblInformacion.Inlines.Add("Procesando transacción, ");
            lblInformacion.Inlines.Add(new Run("NO RETIRE LA TARJETA.") { FontWeight = FontWeights.Bold, Foreground = Brushes.Black });
        }

        /// <summary>
        /// Procesa la firma electronica en el pinpad.
        /// </summary>
        /// <param name="CurrentTransaction"></param>
        /// <returns></returns>
        bool procesaFirmaElectronica(ref Transaction CurrentTransaction)
        {
            // Builds the text shown beside the signature from the last gateway response, captures
            // the signature on a touch panel if one is configured or otherwise on the pinpad when
            // it supports it, and uploads the hex image with the library URL, operation number and
            // pinpad serial. Returns true when the signature is saved or the pinpad has no
            // signature panel, and false otherwise, writing failures to ErrorFirma.
            lblInformacion.Text = "Procesando firma electronica, Espere un momento...";
            
            StringBuilder vc_Texto = new StringBuilder();
            vc_Texto.Append("Folio: " + CPConfiguration.CpIntegracionEMV.getRspOperationNumber());
            vc_Texto.Append("\nAuth: " + CPConfiguration.CpIntegracionEMV.getRspAuth());
            vc_Texto.Append("\nImporte: " + CPConfiguration.CpIntegracionEMV.getTx_Amount());
            vc_Texto.Append("\nFecha: " + CPConfiguration.CpIntegracionEMV.getRspDate());
            vc_Texto.Append("\nMerchant: " + CPConfiguration.CpIntegracionEMV.getRspDsMerchant());
            vc_Texto.Append("\n ");
            vc_Texto.Append("\n___________________");
            vc_Texto.Append("\nFIRMA DIGITALIZADA:");

            bool vc_isPin = false;
            bool vc_sinFirma = false;
            string l_TextoHex = string.Empty;

            // vc_isPin is set when chkCc_IsPin equals 01, and vc_sinFirma needs the voucher marker
            // with vc_isPin false; both flags are used only by sndObtieneFirmaPanel.
            if (CPConfiguration.CpIntegracionEMV.chkCc_IsPin.Equals("01"))
            {
                vc_isPin = true;
            }

            if (CPConfiguration.CpIntegracionEMV.getRspVoucher().Contains("@cnn Autorizado sin Firma ") && !vc_isPin)
            {
                vc_sinFirma = true;
            }
            // The touch path uploads only when FirmaTouch.Error is empty after capture.
            if (CPConfiguration.FirmaTouch.EsTouch())
            {
                string l_TextoB64;
                l_TextoB64 = "";
                    l_TextoB64 =CPConfiguration.FirmaTouch.ObtieneFirmaPanel(vc_Texto.ToString());

                    if (string.IsNullOrEmpty(CPConfiguration.FirmaTouch.Error))
                    {
                        l_TextoHex = CPConfiguration.FirmaTouch.TextoHEXFirmaPanel;
                        var vc_URI = CPConfiguration.CpIntegracionEMV.dbgGetUrl();
                        var vc_Folio = CPConfiguration.CpIntegracionEMV.getRspOperationNumber();
                        if (CPConfiguration.CpIntegracionEMV.sndGuardaFirmaPanel(l_TextoHex, vc_URI, vc_Folio, CPConfiguration.CpIntegracionEMV.chkPp_Serial))
                        {
                            CurrentTransaction.ErrorFirma = "Firma guardada correctamente";
                            return true;
                        }
                        else
                        {
                            CurrentTransaction.ErrorFirma = "No se pudo guardar la firma correctamente.";
                            return false;
                        }
                    }
                    else
                    {
                        CurrentTransaction.ErrorFirma = CPConfiguration.FirmaTouch.Error;
                        return false;
                    }

            }
            else
            {
                if (CPConfiguration.CpIntegracionEMV.getRspSoportaFirmaPanel())
                {
                    l_TextoHex = CPConfiguration.CpIntegracionEMV.sndObtieneFirmaPanel(false, vc_Texto.ToString(),CPConfiguration.CpIntegracionEMV.getRspVoucher(), vc_isPin,
                                                                                        CPConfiguration.CpIntegracionEMV.chkPp_Trademark, 1, vc_sinFirma);

                    
                    // The pinpad path treats any result containing the word Error as a failed
                    // capture.
                    if (!l_TextoHex.Contains("Error"))
                    {
                        var vc_URI= CPConfiguration.CpIntegracionEMV.dbgGetUrl();
                        var vc_Folio = CPConfiguration.CpIntegracionEMV.getRspOperationNumber();
                        lblInformacion.Text = "Guardando firma electronica, Espere un momento..";
                        lblInformacion.FontWeight = System.Windows.FontWeights.Bold;
                        if (CPConfiguration.CpIntegracionEMV.sndGuardaFirmaPanel(l_TextoHex, vc_URI, vc_Folio, CPConfiguration.CpIntegracionEMV.chkPp_Serial))
                        {
                            lblInformacion.Text = "Firma guardada correctamente....";
                            return true;
                        }
                        else
                        {
                            CurrentTransaction.ErrorFirma = "No se pudo guardar la firma correctamente.";
                            return false;
                        }

                    }
                    else
                    {
                        CurrentTransaction.ErrorFirma = "No se pudo obtener la firma desde el dispositivo.\n" + l_TextoHex;
                        return false;
                    }
                }
                else
                {
                    // A pinpad without a signature panel is not a failure: the note is recorded
                    // and true is returned.
                    CurrentTransaction.ErrorFirma = "El dispositivo NO soporta firma en panel";
                    return true;
                }
            }
             
        }

        /// <summary>
        /// Calcula la diferencia del importe y el monto a pagar.
        /// </summary>
        /// <param name="isApproved"></param>
        /// <param name="AmountTransaction"></param>
        void calcularSaldo(bool isApproved, decimal AmountTransaction)
        {
            // Only approvals change the amounts; the Total and Saldo labels and _AmountTransaction
            // all take the new outstanding amount, so Total no longer shows the original sale.
            if(isApproved == true)
            {
                decimal difference = _AmountSale - AmountTransaction;
                _AmountTransaction = difference;
                _AmountSale = difference;
                lblTotal.Content = difference;
                lblSaldo.Content = difference;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the first card attempt as soon as the window appears, without waiting for a
            // click.
            initializeTransacction();
        }
    }
}
