/*
 * A modal prompt for a 4-digit security code. Typed input is limited to digits, and the box is
 * capped at four characters by its MaxLength. OK stores the code in CvvAmex only when exactly four
 * digits are present. Cancel and Escape go through the same Yes/No confirmation, which on Yes sets
 * CvvAmex to an empty string. The message boxes come from Windows Forms, not WPF.
 */
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Interaction logic for CVVAmex.xaml
    /// </summary>
    public partial class CVVAmex : Window
    {
        public string CvvAmex { get; set; }
        public CVVAmex()
        {
            InitializeComponent();
            // The box is focused at construction so the code can be typed straight away.
            txtCvv.Focus();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (txtCvv.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("Ingrese el código de seguridad de 4 dígitos, para continuar con la venta.\n\nEl código se encuentra en la parte frontal de la tarjeta.", "Información American Express", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // MaxLength already stops longer codes, so short or non-digit entries need checking. Such an
            // entry is cleared and the box is focused again.
            if (txtCvv.Text.Length < 4 || !Regex.IsMatch(txtCvv.Text, @"^[0-9]+\z"))
            {
                txtCvv.Text = "";
                System.Windows.Forms.MessageBox.Show("El código de verificación debe ser de 4 dígitos, ingrese de nuevo y vuelva a intentar.", "Información American Express", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                txtCvv.Focus();
                return;
            }

            CvvAmex = txtCvv.Text;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseForm();
        }

        private void CloseForm()
        {
            
            // Only Yes closes the window. No returns focus to the box, and the prompt stays open.
            if (System.Windows.Forms.MessageBox.Show("Si sale de esta pantalla se cancelará la venta.\n\n¿ Desea continuar ?", "Cancelar venta", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                CvvAmex = "";
                Close();
            }
            else
            {
                txtCvv.Focus();
            }
        }


        private void txtCvv_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Marking the event handled drops any composed text containing a character outside
            // 0–9.
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape is matched by the key's name and runs the same confirmation as Cancel.
            if (e.Key.ToString() == "Escape") {
                CloseForm();
            }
        }
    }
}
