/*
 * Holds an empty window that callers open and later dismiss through closeWait, which only calls
 * Close.
 */
using System.Windows;
using System.Windows.Controls;


namespace RenraVel.Payments.Aplication
{
    /// <summary>
    /// Lógica de interacción para Wait.xaml
    /// </summary>
    public partial class Wait : Window
    {
        public Wait()
        {
            InitializeComponent();
        }

        public void closeWait()
        {
            this.Close();
        }
    }
}
