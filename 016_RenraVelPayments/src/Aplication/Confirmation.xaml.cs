/*
 * Shows the outcome of a charge as a receipt. A status banner is coloured by Trans.response, and a
 * grid is filled from the Transaction. For approved charges the grid keeps the transaction's
 * values. For declined or failed charges, the amount, time and card fields are overwritten with
 * the amount and CardInformation given to the constructor, and the authorization is cleared. The
 * constructor stores those two before calling SetValues, because those branches read them.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using RenraVel.Payments.MIT.Models;

namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Interaction logic for Confirmation.xaml
    /// </summary>
    public partial class Confirmation : Window
    {
        private decimal currenAmount;
        private CardInformation _card;

        public Confirmation(Transaction Trans, decimal amount, CardInformation card)
        {
            InitializeComponent();
            currenAmount = amount;
            _card = card;
            SetValues(Trans);
        }

        public void SetValues(Transaction Trans)
        {
            tbTx_Reference.Text = Trans.Tx_Reference;
            tbRspOperationNumber.Text = Trans.RspOperationNumber;
            tbRspAuth.Text = Trans.RspAuth;
            tbCC_type.Text = Trans.Cc_Type;
            tbCC_name.Text = Trans.Cc_Name;
            // The number shown is a fixed run of asterisks followed by whatever Cc_Number holds.
            tbCC_Number.Text = "***********" + Trans.Cc_Number;
            String cc_duedate = "{0}/{1}";
            tbDueDate.Text = String.Format(cc_duedate, Trans.Cc_ExpMonth, Trans.Cc_ExpYear);
            decimal Amount = 0.0M;

            // An empty Tx_Amount shows as "$0.00". Text that is not numeric makes
            // Convert.ToDecimal throw FormatException, which this method does not catch.
            if (!Trans.Tx_Amount.Equals(""))
            {
                Amount = Convert.ToDecimal(Trans.Tx_Amount);
            }

            tbTx_Amount.Text = Amount.ToString("C");

            // When RspDate is empty, the date row stays blank.
            if (!Trans.RspDate.Equals(""))
            {
                tbDateTime.Text = Trans.RspDate + " " + Trans.RspTime;
            }

            switch (Trans.response)
            {
                case TransactionResult.approved:
                    // The text is cleared before the Run is added, so the banner holds only the
                    // one coloured message.
                    tbStatus.Text = "";
                    tbStatus.Inlines.Add(new Run("COBRO APROBADO") { Foreground = Brushes.Green, FontWeight = FontWeights.Bold });
                    break;
                case TransactionResult.denied:
                    {
                        tbStatus.Text = "";
                        tbStatus.Inlines.Add(new Run("COBRO DECLINADO, NO SE REALIZO EL CARGO A LA TARJETA") { Foreground = Brushes.Red, FontWeight = FontWeights.Bold, FontSize = 20 });
                        // The current clock is written as dd/MM/yyyy with a 24-hour "HH", so 15:05
                        // shows as 15:05.
                        tbTx_Amount.Text = currenAmount.ToString("C");
                        tbDateTime.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                        tbCC_name.Text = _card.Name;
                        if (!_card.Card_Number.Equals(""))
                        {
                            // Only the last four characters are kept. For example,
                            // "1234567812345678" becomes "************5678".
                            tbCC_Number.Text = "************" + _card.Card_Number.Substring(_card.Card_Number.Length - 4);
                        }
                        if (!_card.ExpirationMonth.Equals(""))
                        {
                            String mm = "{0}/{1}";
                            tbDueDate.Text = String.Format(mm, _card.ExpirationMonth, _card.ExpirationYear);
                        }
                        tbCC_type.Text = _card.Type;
                        // The authorization is blanked because this branch reports that no charge
                        // was made.
                        tbRspAuth.Text = "";
                    }
                    break;
                // This branch repeats the declined branch. Only the banner text differs, with font
                // size 14 instead of 20.
                case TransactionResult.error:
                    tbStatus.Text = "";
                    tbStatus.Inlines.Add(new Run("OCURRIO UN ERROR EN LA SOLCITUD DE COBRO, NO SE REALIZO EL CARGO A LA TARJETA") { Foreground = Brushes.Red, FontWeight = FontWeights.Bold, FontSize = 14 });
                    tbTx_Amount.Text = currenAmount.ToString("C");
                    tbDateTime.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    tbCC_name.Text = _card.Name;
                    if (!_card.Card_Number.Equals(""))
                    {
                        tbCC_Number.Text = "************" + _card.Card_Number.Substring(_card.Card_Number.Length - 4);
                    }
                    if (!_card.ExpirationMonth.Equals(""))
                    {
                        String mm = "{0}/{1}";
                        tbDueDate.Text = String.Format(mm, _card.ExpirationMonth, _card.ExpirationYear);
                    }
                    tbCC_type.Text = _card.Type;
                    tbRspAuth.Text = "";
                    break;
                // Any other response leaves the banner empty and the grid exactly as filled from
                // Trans.
                default:
                    break;
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
