/*
 * Starts the Windows Forms application with visual styles and GDI text rendering by default,
 * running frmTraitement as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace LEDDA_HAD
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmTraitement());
        }
    }
}
