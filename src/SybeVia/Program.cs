using System;
using System.Windows.Forms;

namespace SybeVia
{
    static class Program
    {
        /// <summary>
        /// Starts the main window. STA is needed for the drag and drop the previews and the
        /// thumbnail list register.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
