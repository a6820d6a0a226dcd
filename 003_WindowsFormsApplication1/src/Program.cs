using System;
using System.Windows.Forms;
using WindowsFormsApplication1;

namespace ActualizadorSRM
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada: la ventana Inicio busca las actualizaciones y abre el asistente.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Inicio());
        }
    }
}
