/*
 * Holds shared program state as static members: output size, device ids, per-device settings and
 * the selected image path. It also wraps native calls for a camera extension DLL and for kernel32
 * INI access. fOutputSize turns a resolution index into width and height. fSendUVCDate and
 * fSendUVCTime pack the current clock into 4-byte packets and send them through
 * sendExtensionUnitCommandWithID to the device id they are given. Read and Write keep settings in
 * config.ini in the startup folder, and fProcessExe checks for a running process by name.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DranoLor
{
    public static class CommonClass
    {
        public static int COutputSizeHeight { get; set; }
        public static int COutputSizeWidth { get; set; }

        /// <summary>
        /// Only fOutputSize in the shown code sets the two size properties. It does not touch this
        /// index.
        /// </summary>
        public static int CResolutionIndex { get; set; }

        /// <summary>
        /// Maps index 0 to 1280x720, 1 to 640x480, 2 to 720x480 and 3 to 1920x1080. For example, an
        /// index of 2 gives width 720 and height 480. Any other index leaves both sizes as they
        /// were.
        /// </summary>
        public static void fOutputSize(int iIndex)
        {
            if (iIndex == 3)        //1080P
            {
                COutputSizeWidth = 1920;
                COutputSizeHeight = 1080;
            }
            else if (iIndex == 1) //VGA
            {
                COutputSizeWidth = 640;
                COutputSizeHeight = 480;
            }
            else if (iIndex == 2) //480P
            {
                COutputSizeWidth = 720;
                COutputSizeHeight = 480;
            }
            else if (iIndex == 0) //720P
            {
                COutputSizeWidth = 1280;
                COutputSizeHeight = 720;
            }
        }

        //------------------------------------------------------------------------
        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int createInstanceEVA(int evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int getInstanceEVA(int evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int isConnectedEVA(int evaPID);

        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int releaseEVA(int evaPID);

        /// <summary>
        /// Sends a 4-byte packet to the device that matches the id passed as the last argument.
        /// Both fSendUVCDate and fSendUVCTime call it with code UVC_EVA_SNAP_CONTROL_D and setGet
        /// 1.
        /// </summary>
        [DllImport("UExProcMulti.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int sendExtensionUnitCommandWithID(
           int code,  // unsigned long
           int setGet, // unsigned char
           byte[] param,   // Value to write
           int length, // Length of param in byte
           int evaPID
           );

        //******************************************************************************
        public static int UVC_EVA_SNAP_CONTROL_D = 0x0d;
        public static int UVC_EVA_SNAP_CONTROL_C = 0x0c;
        public static int UVC_EVA_SNAP_CONTROL_8 = 0x08;
        //******************************************************************************
        //Mode Set
        public static int G_SCOPE_X40_MODE = 0;
        /// <summary>
        /// Mode numbers are not in order of magnification: X250 is 1 and X180 is 2. Compare against
        /// these fields, not against the order they appear in.
        /// </summary>
        public static int G_SCOPE_X100_MODE = 4;
        public static int G_SCOPE_TEMP_MODE = 5;
        public static int G_SCOPE_X180_MODE = 2;
        public static int G_SCOPE_X250_MODE = 1;

        public static int G_SCOPE_X100_E_MODE = 7;
        public static int G_SCOPE_X40_E_MODE = 8;
        public static int G_SCOPE_X40_EYE_E_MODE = 9;
        public static int G_SCOPE_X250_M_MODE = 10;
        //******************************************************************************
        //Connect Status
        public static int EvaPID_1 = 0;
        /// <summary>
        /// Both device ids start at 0, and the date and time senders pass them to the DLL as given.
        /// </summary>
        public static int EvaPID_2 = 0;
        //**********************************************************************************************
        //SW definition
        public static string G_SCOPE_DEVICE_NAME_1 = "";                 //Device 1 Name
        public static string G_SCOPE_DEVICE_NAME_2 = "";                 //Device 2 Name
        /// <summary>
        /// The version strings start at "-1", while the point, type and zoom strings start at "0".
        /// </summary>
        public static string G_SCOPE_Ver_1 = "-1";                //Version
        public static string G_SCOPE_Ver_2 = "-1";                //Version

        public static string G_SCOPE_Point_1 = "0";               //Point Mode
        public static string G_SCOPE_Point_2 = "0";               //Point Mode
        public static string G_SCOPE_Type_1 = "0";                //White/Hot
        public static string G_SCOPE_Type_2 = "0";                //White/Hot
        public static string G_SCOPE_Zoom_1 = "0";                //Zoom Value
        public static string G_SCOPE_Zoom_2 = "0";                //Zoom Value

        /// <summary>
        /// ImageForm compares this to each full image path it builds, so it must hold the exact
        /// full path of the image to open.
        /// </summary>
        public static string G_SCOPE_Select_Image = "0";          //Photo Path Selected

        public static string PROGRAM_NAME = "Valmelin - 1.1.3";

        #region External Section Func    
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        //IniFile
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        #endregion

        /// <summary>
        /// Builds the packet as day, month, two-digit year and a marker byte, in that order.
        /// </summary>
        public static void fSendUVCDate(int EvaPID)
        {
            int iResult;
            String strValue = "";

            DateTime dTime = DateTime.Now;

            //Setting date
            byte[] param = new byte[4];

            // Only the last two digits of the year are kept, so the year always fits in one byte.
            int year = dTime.Year % 100;
            int Month = dTime.Month;
            int day = dTime.Day;

            // Formatting as hex and parsing back as hex gives the same number. For example, day 25
            // becomes "19" and then 0x19, which is 25, so each byte holds the plain value.
            strValue = string.Format("{0:X}", day);
            // convert HexString to Decimal value
            param[0] = Convert.ToByte(strValue, 16);

            strValue = string.Format("{0:X}", Month);
            // convert HexString to Decimal value
            param[1] = Convert.ToByte(strValue, 16);

            strValue = string.Format("{0:X}", year);
            // convert HexString to Decimal value
            param[2] = Convert.ToByte(strValue, 16);

            // The date packet ends with 0x30 and the time packet ends with 0x31. Both go out under
            // the same control code.
            param[3] = 0x30;

            //Date send
            iResult = sendExtensionUnitCommandWithID(
                UVC_EVA_SNAP_CONTROL_D, // code for EVA Time signature
                1,
                param,
                4,
                EvaPID
            );
        }

        /// <summary>
        /// Packs the time as second, minute and hour, in the reverse order of how clocks are
        /// usually written, then adds a marker byte.
        /// </summary>
        public static void fSendUVCTime(int EvaPID)
        {
            int iResult;
            String strValue = "";

            DateTime dTime = DateTime.Now;

            //Setting time
            byte[] param = new byte[4];

            int hour = dTime.Hour;
            int minute = dTime.Minute;
            int second = dTime.Second;

            strValue = string.Format("{0:X}", second);
            // convert HexString to Decimal value
            param[0] = Convert.ToByte(strValue, 16);

            strValue = string.Format("{0:X}", minute);
            // convert HexString to Decimal value
            param[1] = Convert.ToByte(strValue, 16);

            strValue = string.Format("{0:X}", hour);
            // convert HexString to Decimal value
            param[2] = Convert.ToByte(strValue, 16);

            param[3] = 0x31;

            //Time send
            iResult = sendExtensionUnitCommandWithID(
                UVC_EVA_SNAP_CONTROL_D, // code for EVA Time signature
                1,
                param,
                4,
                EvaPID
            );
        }

        /// <summary>
        /// Writes into config.ini next to the executable. The value is lower-cased first, so every
        /// stored entry reads back in lower case.
        /// </summary>
        public static void Write(string section, string key, string value)
        {
            string path_config = Application.StartupPath + "\\\\config.ini";
            WritePrivateProfileString(section, key, value.ToLower(), path_config);
        }

        public static string Read(string section, string key, string def)
        {
            string path_config = Application.StartupPath + "\\\\config.ini";
            // The buffer holds 255 characters, so a longer stored value comes back cut short. When
            // the key is missing, the given default is returned.
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, sb, 255, path_config);
            return sb.ToString();
        }

        /// <summary>
        /// Returns true as soon as a process name matches exactly. The comparison is
        /// case-sensitive, and ProcessName carries no ".exe".
        /// </summary>
        public static bool fProcessExe(string strPro)
        {
            bool bValue = false;

            try
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process p in processes)
                {
                    if (p.ProcessName == strPro)
                    {
                        bValue = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while listing processes is reported as "not running".
                bValue = false;
            }

            return bValue;
        }

        public static bool bSelectAll = false;
    }
}
