/*
 * A numeric keypad dialog that builds an amount in tbCantidad as "$" followed by the typed
 * characters. On-screen buttons (wired through the style's EventSetter) and keyboard digit keys
 * both feed setNumber. _FirstClick makes the first key replace the starting amount rather than
 * append to it. OK parses the display into Value, while Cancel, or OK on an empty display, returns
 * the starting value. Callers read Value after ShowDialog returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Interaction logic for Keyboard.xaml
    /// </summary>
    public partial class Keyboard : Window
    {
        /// <summary>
        /// Value is assigned only by CloseForm and btnCancel_Click. It stays 0 if the window closes
        /// any other way.
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Stays false until the first key has wiped the starting amount from the display.
        /// </summary>
        private bool _FirstClick = false;
        /// <summary>
        /// The starting value, returned by Cancel and by OK when the display is empty.
        /// </summary>
        private decimal currentValue = 0.0M;


        public Keyboard(decimal value)
        {
            InitializeComponent();
            _FirstClick = false;
            currentValue = value;
            tbCantidad.Text = value.ToString("C");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // The button's own text ("7", ".") is passed as the character to add.
            setNumber(button.Content.ToString());
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            CloseForm();
        }

        private void CloseForm()
        {
            try
            {
                string valor = tbCantidad.Text.Replace("$", "");

                // An empty display, as left by Borrar, keeps the starting value instead of
                // parsing.
                if (!valor.Equals(""))
                {

                    decimal value = Convert.ToDecimal(valor);

                    // Zero is rejected and the dialog stays open. For example, "$0." parses to 0
                    // and is refused here.
                    if (value.Equals(0))
                    {
                        MessageBox.Show("La cantidad ingresada NO puede ser ingual a 0.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                    this.Value = value;
                    this.Close();
                    return;
                }
                else
                {
                    this.Value = currentValue;
                    this.Close();
                    return;
                }

            }
            catch (FormatException)
            {
                MessageBox.Show("La cantidad ingresada NO tiene el formato correcto. \n Vuelva a ingresar la cantidad.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // The display is reset to "0" without "$". The next digit then goes through the
                // zero-wipe in setNumber, so pressing 5 gives "$5".
                tbCantidad.Text = "0";
            }
            catch (Exception)
            {
                MessageBox.Show("Ocurrió un error al ingresar la información. \n Vuelva a ingresar la cantidad.", "Información", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Worked example from a starting display of "$12.50". Pressing 7 finds _FirstClick false,
        /// clears the display and gives "$7". Pressing 5 appends to "$75", then "." gives "$75.",
        /// and a second "." is ignored. A display that parses to 0 and has no point is also wiped
        /// before a digit is appended, so "0" followed by 5 gives "$5", not "$05".
        /// </summary>
        private void setNumber(string Value)
        {
            try
            {
                string valor = tbCantidad.Text.Replace("$", "");

                //Si es el primer click y llegan de entrada el punto pone el cero adelante del punto
                if (!_FirstClick && Value == ".")
                {
                    // A point as the very first key replaces the starting amount with "$0.".
                    tbCantidad.Text = "$" + "0" + ".";
                    _FirstClick = true;

                    return;
                }

                //si ya existe el punto anteriormente, ya no se pondrá uno nuevo
                if (valor.Contains(".") && Value == ".")
                {
                    // A second decimal point is ignored.
                    return;
                }
                if (valor == "" && Value == ".")
                {
                    // Reached after Borrar once _FirstClick is already true: an empty display plus
                    // "." becomes "$0.".
                    tbCantidad.Text = "$0.";
                    return;
                }

                if (valor == "0.")
                {
                    // After "$0.", keys append directly and skip the zero-wipe below, so "$0."
                    // followed by 5 gives "$0.5".
                    tbCantidad.Text = "$" + tbCantidad.Text.Replace("$", "") + Value;
                    return;
                }


                //verificar si texto es nulo debido a que en la conversión a decimal tiene un valor vacío
                if (!tbCantidad.Text.Replace("$", "").Equals(""))
                {
                    // An empty display skips this block and the key is simply appended.
                    decimal _ConvertAmount = Convert.ToDecimal(valor);
                    //si es el primer click se eliminan todas las propiedades de la caja de texto
                    if (tbCantidad.Text == "Cantidad" || !_FirstClick || (_ConvertAmount.Equals(0) && !valor.Contains(".") && Value != "."))
                    {
                        tbCantidad.Text = "";
                        _FirstClick = true;
                    }
                }

                tbCantidad.Text = "$" + tbCantidad.Text.Replace("$", "") + Value;
            }
            catch (FormatException)
            {
                MessageBox.Show("El formato NO es correcto, intente de nuevo.", "Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                tbCantidad.Text = "0";
            }
            catch (Exception)
            {
                MessageBox.Show("Revise la información ingresada. \n Vuelva a ingresar la cantidad.", "Información", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                tbCantidad.Text = "0";
            }
        }


        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            tbCantidad.Text = "0";
            // Cancel always returns the starting value, whatever is on the display.
            this.Value = currentValue;
            this.Close();
        }

        private void btnErase_Click(object sender, RoutedEventArgs e)
        {
            // Borrar empties the whole display, not just the last character. OK then returns the
            // starting value.
            tbCantidad.Text = "";
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                String inputKey = "0";
                // Only top-row and numeric-pad digits are handled. A decimal point can be entered
                // only with the on-screen button.
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                {
                    if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                    {
                        switch (e.Key)
                        {
                            case Key.NumPad0:
                                inputKey = "0";
                                break;
                            case Key.NumPad1:
                                inputKey = "1";
                                break;
                            case Key.NumPad2:
                                inputKey = "2";
                                break;
                            case Key.NumPad3:
                                inputKey = "3";
                                break;
                            case Key.NumPad4:
                                inputKey = "4";
                                break;
                            case Key.NumPad5:
                                inputKey = "5";
                                break;
                            case Key.NumPad6:
                                inputKey = "6";
                                break;
                            case Key.NumPad7:
                                inputKey = "7";
                                break;
                            case Key.NumPad8:
                                inputKey = "8";
                                break;
                            case Key.NumPad9:
                                inputKey = "9";
                                break;
                            default:
                                inputKey = "0";
                                break;
                        }
                    }
                    else
                    {
                        // Top-row key names are "D0" to "D9", so removing "D" leaves the digit.
                        // For example, "D7" becomes "7".
                        inputKey = e.Key.ToString().Replace("D", "");
                    }
                    // This runs on key release, so holding a key down adds its digit only once.
                    setNumber(inputKey);
                }


            }
            catch (Exception)
            {
            }
        }



    }
}
