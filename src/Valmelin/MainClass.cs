using System;
using System.Windows.Forms;

namespace Valmelin
{
    /// <summary>
    /// The recorder's start. RecordingForm reads the arguments from args: none runs it standalone,
    /// otherwise host PID, size string, renderer option, rotation, device path, output path.
    /// </summary>
    public static class MainClass
    {
        public static string[] args;

        [STAThread]
        static void Main(string[] args)
        {
            MainClass.args = args;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RecordingForm());
        }
    }
}
