/*
 * Starts the WinForms app: sets visual styles and the text-rendering default, which must happen
 * before any window exists. It then builds MainForm, calls its ConfigureLog4Net before the message
 * loop starts, and runs the loop until that form closes.
 */
using System;
using System.Windows.Forms;

using log4net;
using log4net.Config;

namespace Callerio.CallerioNet.UdpVersand.Gui
{
    internal static class Program
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm f = new MainForm();
            f.ConfigureLog4Net();
            Application.Run(f);
        }
    }
}
