/*
 * Fills a fixed-size About window with details of the host machine and stored firmware details
 * when it loads, and closes it from its button. The OS line comes from Environment.OSVersion and,
 * for versions 6.1 and 6.2, from registry product strings. Memory and CPU come from WMI queries.
 * The firmware lines come from config.ini through CommonClass.Read, and may be cleared first
 * through CommonClass.Write.
 */
using System;
using System.Management;
using System.Windows.Forms;

namespace DranoLor
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------------
        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Picks the text by major/minor version. Version 6.1 and 6.2 read the product name and
            // release id from the registry instead of using a fixed name.
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            if (vs.Major == 5 && vs.Minor > 0)
            {
                lbl_About_Os.Text = "Windows XP  -  Build: " + vs.Build;
            }
            else if (vs.Major == 6 && vs.Minor == 0)
            {
                lbl_About_Os.Text = "Windows VISTA  -  Build: " + vs.Build;
            }
            else if (vs.Major == 6 && vs.Minor == 1)
            {
                // The empty-string default passed to GetValue is what is returned when the value
                // is missing, so the label can end with a trailing space.
                string iOsName = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();  //제품명-Windows 10 Pro
                string iOsVer = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", "").ToString();          //버전,1809
                lbl_About_Os.Text = iOsName + " " + iOsVer;
            }
            else if (vs.Major == 6 && vs.Minor == 2)
            {
                string iOsName = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();  //제품명-Windows 10 Pro
                string iOsVer = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", "").ToString();          //버전,1809
                lbl_About_Os.Text = iOsName + " " + iOsVer;
            }
            else
            {
                lbl_About_Os.Text = "OS  -  Build: " + vs.Build;
            }

            //메모리-----------------------------------------------------------------------------------   
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            using (var ramObject = searcher.Get())
            {
                // Each returned instance overwrites the label, so the last one enumerated is what
                // remains shown.
                foreach (ManagementObject item in ramObject)
                {
                    double iMemSize;
                    iMemSize = Convert.ToDouble(item["TotalVisibleMemorySize"]);

                    // TotalVisibleMemorySize is in kilobytes, so dividing by 1024*1024 gives
                    // gigabytes. For example, 16671496 KB gives 15.899, which rounds to 15.9 here
                    // and then to 16, so the label reads "16GB".
                    double iMemSizeNew = Math.Round(iMemSize / (1024 * 1024), 2);

                    lbl_About_Mry.Text = Math.Round(iMemSizeNew) + "GB";
                    item.Dispose();
                }
            }
            //---------------------------------------------------------------------
            //CPU 확인
            using (var searchCPU = new ManagementObjectSearcher("Select * from Win32_Processor"))
            using (var cpuObject = searchCPU.Get())
            {
                // When there are several processors, only the name of the last one enumerated
                // stays on the label.
                foreach (ManagementObject queryObj in cpuObject)
                {
                    lbl_About_Cpu.Text = queryObj["Name"].ToString();
                    queryObj.Dispose();
                }
            }
            //-------------------------------------------------------------------
            //펌웨어 정보 확인
            if (Convert.ToInt16(CommonClass.Read("Setting", "DeviceCount", "0")) <= 0)
            {
                // With a device count of zero or less in config.ini, the four firmware entries are
                // blanked, so every firmware label below ends up showing "NO".
                CommonClass.Write("Setting", "1-Version", "");
                CommonClass.Write("Setting", "1-Date", "");
                CommonClass.Write("Setting", "2-Version", "");
                CommonClass.Write("Setting", "2-Date", "");
            }

            // Each entry read as null or empty shows "NO". Otherwise a version is shown with a "v"
            // prefix and a date is shown as stored.
            string iDeviceOneVersion = CommonClass.Read("Setting", "1-Version", "");
            string iDeviceOneData = CommonClass.Read("Setting", "1-Date", "");
            string iDeviceTwoVersion = CommonClass.Read("Setting", "2-Version", "");
            string iDeviceTwoData = CommonClass.Read("Setting", "2-Date", "");
            if (iDeviceOneVersion == null || iDeviceOneVersion == "") lbl_About_Frv_1.Text = "NO"; else lbl_About_Frv_1.Text = "v" + iDeviceOneVersion;
            if (iDeviceOneData == null || iDeviceOneData == "") lbl_About_Frd_1.Text = "NO"; else lbl_About_Frd_1.Text = iDeviceOneData;
            if (iDeviceTwoVersion == null || iDeviceTwoVersion == "") lbl_About_Frv_2.Text = "NO"; else lbl_About_Frv_2.Text = "v" + iDeviceTwoVersion;
            if (iDeviceTwoData == null || iDeviceTwoData == "") lbl_About_Frd_2.Text = "NO"; else lbl_About_Frd_2.Text = iDeviceTwoData;
        }

        private void btn_About_Close_Click(object sender, EventArgs e)
        {
            // Closing the form ends this dialog. Nothing read in Load is kept.
            this.Close();
        }
    }
}
