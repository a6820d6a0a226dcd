/*
 * A WPF dialog where staff set the charge and tip for a card. The constructor shows both values as
 * currency. The "..." buttons open the Keyboard dialog with a starting value and write its Value
 * back into the box as currency. OK strips "$" from the text, parses it, and checks that 0 <
 * amount ≤ Amount. It then stores amount and tip and closes with DialogResult true. Cancel closes
 * with both set to 0. Until OK succeeds, Amount holds the ceiling passed to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Interaction logic for Amounts.xaml
    /// </summary>
    public partial class Amounts : Window
    {
        private string _CardNumber;
        public decimal Amount { get; set; }
        public string CardNumber
        {
            get { return _CardNumber; }
            set { _CardNumber = value;
                // Each assignment appends to whatever the label already shows, so assigning twice
                // leaves both numbers after "Tarjeta:".
                tbNumTarjeta.Text = tbNumTarjeta.Text + " " + value;
            }
        }

        public decimal tip { get; set; }

        public Amounts(decimal Amount, decimal tip)
        {
            InitializeComponent();
            txtPropina.Text = "$0.00";
            txtImporte.Text = "$0.00";
            // A zero argument leaves the property at its default 0 and the box at "$0.00".
            if (!Amount.Equals(0))
            {
                this.Amount = Amount;
                txtImporte.Text = Amount.ToString("C");
            }
            if (!tip.Equals(0))
            {
                this.tip = tip;
                txtPropina.Text = tip.ToString("C");
            }

            // The tip row is collapsed, so txtPropina keeps its constructor text and OK returns
            // the tip that was passed in.
            dckPropina.Visibility = System.Windows.Visibility.Collapsed;

        }


        private void btnImporte_Click(object sender, RoutedEventArgs e)
        {

            decimal _Current = this.Amount;

            // Only "$" is stripped before parsing. Text that does not parse leaves the keypad
            // starting at the stored Amount.
            decimal _Amount;
            if (!decimal.TryParse(txtImporte.Text.Replace("$", ""), out _Amount))
                _Amount = _Current;

            // The keypad opens with what the box shows rather than the stored ceiling. For
            // example, with Amount 100 and the box at "$80.00", the keypad opens at 80.
            if (_Current != _Amount)
            {
                _Current = _Amount;
            }

            Keyboard ventana = new Keyboard(_Current);
            ventana.Owner = Window.GetWindow(this);
            ventana.ShowDialog();
            txtImporte.Text = ventana.Value.ToString("C");
        }


        private void btnPropina_Click(object sender, RoutedEventArgs e)
        {

            decimal _Current = this.Amount;
            Keyboard ventana = new Keyboard(_Current);
            ventana.Owner = Window.GetWindow(this);
            ventana.ShowDialog();
            txtPropina.Text = ventana.Value.ToString("C");

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Amount and tip are zeroed so a caller reading them after a cancel sees 0 for both.
            this.DialogResult = false;
            this.Amount = 0;
            this.tip = 0;
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                decimal amountActual = Convert.ToDecimal(txtImporte.Text.Replace("$", ""));

                // Worked example with a ceiling of 150: typing 0 is rejected here, 200 is rejected
                // by the next check, and 150 or less passes.
                if (amountActual <= 0)
                {
                    MessageBox.Show("El monto no puede ser igual o menor a 0.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // If the constructor received 0, Amount stays 0 and every positive entry is
                // rejected at this check.
                if (amountActual > Amount)
                {
                    MessageBox.Show("NO se puede asignar una cantidad mayor al monto de la cuenta.\n Asigne un monto menor o igual a al de la cuenta.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                this.DialogResult = true;
                // From here on Amount holds the accepted charge and no longer the ceiling.
                this.Amount = Convert.ToDecimal(txtImporte.Text.Replace("$", ""));
                this.tip = Convert.ToDecimal(txtPropina.Text.Replace("$", ""));
                this.Close();
            }
            catch (FormatException)
            {
                MessageBox.Show("La cantidad ingresada NO tiene el formato correcto. \n Vuelva a ingresar la cantidad.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // After a parse failure, the box is reset to the stored Amount as currency and
                // focused again for a new entry.
                txtImporte.Text = Amount.ToString("C");
                txtImporte.Focus();
            }
            catch (OverflowException)
            {
                MessageBox.Show("La cantidad ingresada NO tiene el formato correcto. \n Vuelva a ingresar la cantidad.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                txtImporte.Text = Amount.ToString("C");
                txtImporte.Focus();
            }
            catch (Exception)
            {
            }
        }

        private void txtImporte_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all on focus lets the next typing replace the whole value instead of
            // inserting into it.
            try
            {
                ((TextBox)sender).SelectAll();
            }
            catch (Exception ex)
            {
            }

        }

        private void txtImporte_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double click selects everything again, because an ordinary click after focus
                // would place the caret and drop the selection.
                if (e.ClickCount == 2)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
            catch (Exception ex)
            {
            }
        }


        private void txtPropina_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ((TextBox)sender).SelectAll();
            }
            catch (Exception ex)
            {
            }

        }

        private void txtPropina_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
            catch (Exception ex)
            {
            }
        }


        private void txtImporte_LostFocus(object sender, RoutedEventArgs e)
        {
        }


    }
}
