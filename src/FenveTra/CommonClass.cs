/*
 * Holds shared program state as public static fields, imports functions from a native device
 * library that each take a device process ID, and reads and writes settings in a config.ini file
 * in the executable's folder. The settings calls go through the Win32 private-profile functions,
 * so the file uses the standard section and key layout.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace FenveTra
{
    public static class CommonClass
    {
        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int createInstanceEVA(Int32 evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int getInstanceEVA(Int32 evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int isConnectedEVA(int evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int releaseEVA(int evaPID);

        /// <summary>
        /// The byte buffer and its length are separate arguments, so the caller has to keep them
        /// consistent; setGet picks the direction of the command.
        /// </summary>
        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int sendExtensionUnitCommandWithID(Int32 code, Int32 setGet, Byte[] param, Int32 length, int evaPID);

        public static int UVC_EVA_SNAP_CONTROL_D = 13;
        public static int UVC_EVA_SNAP_CONTROL_C = 12;

        public static int EX_ISP_EFFECT_CONTROL = 5;

        /// <summary>
        /// Starts at 0 and is changed only by assignment from outside this class.
        /// </summary>
        public static int EvaPID = 0;

        public static int iVideoImageSelect = 0;

        public static int dPointValue = -1;
        public static int dZoomValue = -1;

        /// <summary>
        /// String counterpart of the -1 starting values above, compared as text rather than as a
        /// number.
        /// </summary>
        public static string strTypeValue = "-1";

        /// <summary>
        /// The mode codes are not in magnification order (X250 is 1, X180 is 2, X100 is 4, X40 is
        /// 0), so compare against these fields instead of ordering or computing from the numbers.
        /// </summary>
        public static int G_SCOPE_X40_MODE  = 0;
        public static int G_SCOPE_X100_MODE = 4;
        public static int G_SCOPE_X180_MODE = 2;
        public static int G_SCOPE_X250_MODE = 1;
        public static int G_SCOPE_X100_E_MODE = 7;
        public static int G_SCOPE_X40_E_MODE = 8;
        public static int G_SCOPE_X40_EYE_E_MODE = 9;
        public static int G_SCOPE_X250_M_MODE = 10;

        public static string strDrawText_1 = "";
        public static string strDrawText_2 = "";
        public static string strDrawText_3 = "";
        public static string strDrawText_4 = "";
        public static string strDrawText_5 = "";
        public static string strDrawText_6 = "";
        public static string strDrawText_7 = "";
        public static string strDrawText_8 = "";
        public static string strDrawText_9 = "";
        public static string strDrawText_10 = "";

        public static string strTempTitle = "";

        /// <summary>
        /// Default drawing text settings: 10-point red Arial.
        /// </summary>
        public static int iDrawFontSize = 10;
        public static int iDrawText = 1;
        public static Color cDrawTextColor = Color.Red;
        public static string strDrawFont = "Arial";

        public static bool bSelectAll = false;
        public static bool bTitle = false;
        public static bool bNewDraw = false;
        public static bool bNewMouse = false;

        public static bool bNewDown = false;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Lowercases only the value before storing it, so writing "True" reads back as "true",
        /// while section and key keep their case. The native return value is discarded, so a failed
        /// write raises nothing.
        /// </summary>
        public static void Write(string section, string key, string value)
        {

            string fullPath = Application.StartupPath + "\\\\" + "config.ini";
            WritePrivateProfileString(section, key, value.ToLower(), fullPath);

        }

        /// <summary>
        /// Returns def when the file or key is missing. The 255-character buffer includes the
        /// terminator, so a stored value longer than 254 characters comes back cut short.
        /// </summary>
        public static string Read(string section, string key, string def)
        {
            string fullPath = Application.StartupPath + "\\\\" + "config.ini";
            StringBuilder s = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, s, 255, fullPath);
            return s.ToString();
        }


    }
}
