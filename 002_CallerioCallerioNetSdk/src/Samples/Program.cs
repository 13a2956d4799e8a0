/*
 * Starts the Samples GUI on a single-threaded apartment thread: enables visual styles, picks GDI
 * text rendering, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace Callerio.CallerioNet.Sdk.Samples
{
    internal static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
