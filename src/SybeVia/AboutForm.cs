/*
 * Fills an About dialog with host hardware details and per-device firmware details, and offers to
 * email the application log. On Load it queries WMI for the OS, memory, CPU, board and video
 * controller, writes each result into a label and logs it through CommonUtils.PrintLine, then
 * formats up to four device rows from the public arrays. The caller must fill those arrays before
 * the form loads, because Load reads them only once.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

using CommonUtilsLib;

namespace SybeVia
{
    public partial class AboutForm : Form
    {

        private String REGKEY_CURRENT_VERSION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        
        /// <summary>
        /// Each public array has one slot per device row (index 0 to 3), matching the four name,
        /// version and date label rows; deviceValid decides whether a row is shown.
        /// </summary>
        public int[] lensDriver = new int[4];
        public int[] lensGroup = new int[4];
        public int[] versionList = new int[4];
        public int[] reldateList = new int[4];
        public int[] proddateList = new int[4];
        public string[] prodsnlist = new string[4];
        public bool[] deviceValid = new bool[4];

        /// <summary>
        /// Resets every numeric slot to 0 and every flag to false; prodsnlist entries stay null,
        /// which the load code accepts because null concatenates as empty and IsNullOrEmpty covers
        /// it.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            for(int i = 0; i < 4; i++)
            {
                lensDriver[i] = 0;
                lensGroup[i] = 0;
                versionList[i] = 0;
                reldateList[i] = 0;
                proddateList[i] = 0;
                deviceValid[i] = false;
            }
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            this.Text = "About " + CommonClass.PROGRAM_NAME;

            String szGraphics = "";
            String szGpuName = "";
            String szMemory = "";
            int i32gpuCnt = 0;

            for(int i = 0; i < 4; i++)
                CommonUtils.PrintLine("############################## " + prodsnlist[i]);

            CommonUtils.PrintLine("----------------------------------------");

            ManagementObjectSearcher win_search = new ManagementObjectSearcher("SELECT Caption,Version FROM Win32_OperatingSystem");
            foreach (ManagementObject mo in win_search.Get())
            {
                // If several rows come back, the last one wins; the ?. operator turns a missing
                // property into an empty piece of text rather than throwing.
                lbl_About_Os.Text = mo["Caption"]?.ToString() + " " + mo["Version"]?.ToString() + " " + (Environment.Is64BitOperatingSystem ? "64bit" : "32bit");
            }
            CommonUtils.PrintLine(lbl_About_Os.Text);

            ManagementObjectSearcher mem_search = new ManagementObjectSearcher("SELECT TotalVisibleMemorySize FROM Win32_OperatingSystem");

            foreach (ManagementObject result in mem_search.Get())
            {

                // TotalVisibleMemorySize is reported in kilobytes, so dividing by 1024*1024 gives
                // GB, e.g. 16,663,792 KB -> 15.89 -> rounds to 16 -> "16GB"; this must run before
                // the CPU loop, which appends szMemory.
                szMemory = Math.Round(Math.Round(Convert.ToDouble(result["TotalVisibleMemorySize"])
                                                              / (1024 * 1024), 2)).ToString() + "GB";

            }

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_Processor");

            foreach (ManagementObject result in searcher.Get())
            {
                // Drops "Core(TM) " to shorten the name; with more than one processor row, the
                // label keeps the last one.
                string szCpuName = result["Name"].ToString().Replace("Core(TM) ", "");
                lbl_About_Cpu.Text = szCpuName + " / " + szMemory;
            }
            CommonUtils.PrintLine(lbl_About_Cpu.Text);

            ManagementObjectSearcher board_search = new ManagementObjectSearcher("SELECT Manufacturer,Product from Win32_BaseBoard");
            foreach (ManagementObject mo in board_search.Get())
            {
                lbl_About_Board.Text = mo["Manufacturer"]?.ToString() + " " + mo["Product"]?.ToString();
            }
            CommonUtils.PrintLine(lbl_About_Board.Text);


            ManagementObjectSearcher video_search = new ManagementObjectSearcher("SELECT * from Win32_VideoController");
            foreach (ManagementObject mo in video_search.Get())
            {
                // The first controller that reports both a current colour depth and a horizontal
                // resolution is taken as the active display, and the search stops there.
                if (mo["CurrentBitsPerPixel"] != null && mo["CurrentHorizontalResolution"] != null)
                {
                    szGraphics = mo["Name"].ToString();
                    break;
                }
            }

            // Fallback when no controller reported an active mode: joins names with commas,
            // skipping any that contain "Mirage", and stops after two, e.g. "GPU A,GPU B".
            if (String.IsNullOrEmpty(szGraphics))
            {
                ManagementObjectSearcher video_name_search = new ManagementObjectSearcher("SELECT Name from Win32_VideoController");
                foreach (ManagementObject mo in video_name_search.Get())
                {
                    szGpuName = mo["Name"].ToString();
                    CommonUtils.PrintLine(szGpuName);
                    if (!szGpuName.Contains("Mirage"))
                    {
                        if (szGraphics.Length > 0)
                            szGraphics += ",";
                        szGraphics += szGpuName;
                        if (++i32gpuCnt >= 2)
                            break;	//최대 2개까지만 표시함
                    }
                }
            }
            lbl_About_Graphic.Text = szGraphics;
            CommonUtils.PrintLine(lbl_About_Graphic.Text);


            String szVersion = "";
            String szDate = "";
            String SN = "";

            lblFWVersion_0.Text = "";
            lblFWDate_0.Text = "";
            lblFWVersion_1.Text = "";
            lblFWDate_1.Text = "";
            lblFWVersion_2.Text = "";
            lblFWDate_2.Text = "";
            lblFWVersion_3.Text = "";
            lblFWDate_3.Text = "";

            // Shown for a valid device whose packed version or dates are zero.
            String firmware_version = "V1.3.0";
            String release_date = "N/A";


            int version = 0;
            int reldate = 0;
            int proddate = 0;


            // Parallel arrays so that index i addresses the name, version and date labels of the
            // same row.
            Label[] deviceName = { lblDeviceName0, lblDeviceName1, lblDeviceName2, lblDeviceName3 };
            Label[] fwList = { lblFWVersion_0, lblFWVersion_1, lblFWVersion_2, lblFWVersion_3 };
            Label[] fwDateList = { lblFWDate_0, lblFWDate_1, lblFWDate_2, lblFWDate_3 };
            // 항상 Valmelin1(0번) 부터 정보 표시.
            for (int i = 0; i < 4; i++)
            {
                // Overwrites the designer text, so rows read DEVICE_NAME followed by index 0 to 3.
                deviceName[i].Text = CommonClass.DEVICE_NAME + " " + i + " :";

                if (deviceValid[i])
                {
                    version = versionList[i];
                    reldate = reldateList[i];
                    proddate = proddateList[i];

                    SN = prodsnlist[i];


                    // Version packs major in the top byte, minor in the next byte and patch in the
                    // low 16 bits, e.g. 0x01030005 -> "V1.3.5". Dates pack the year in the high 16
                    // bits, then month, then day, and the production date takes priority over the
                    // release date when it is nonzero.
                    if (version > 0 && (reldate > 0 || proddate != 0))
                    {
                        szVersion = String.Format("V{0}.{1}.{2}", version >> 24 & 0xFF, version >> 16 & 0xFF, version & 0xFFFF);
                        if (proddate != 0)
                            szDate = String.Format("{0}/{1:D2}/{2:D2}", proddate >> 16 & 0xFFFF, proddate >> 8 & 0xFF, proddate & 0xFF);
                        else
                            szDate = String.Format("{0}/{1:D2}/{2:D2}", reldate >> 16 & 0xFFFF, reldate >> 8 & 0xFF, reldate & 0xFF);
                    } else
                    {
                        szVersion = firmware_version;
                        szDate = release_date;
                    }

                    // The serial number is appended in brackets only when present; the lens group
                    // name always follows the version.
                    if (!String.IsNullOrEmpty(SN))
                        fwList[i].Text = szVersion + " " + CommonClass.LensGroupName(lensDriver[i], lensGroup[i]) 
                                            + "   [" + SN + "]";
                    else
                        fwList[i].Text = szVersion + " " + CommonClass.LensGroupName(lensDriver[i], lensGroup[i]);

                    fwDateList[i].Text = szDate;
                    CommonUtils.PrintLine(fwList[i].Text);
                    CommonUtils.PrintLine(fwDateList[i].Text);
                }
                else
                {
                    // Rows for devices not flagged valid are blanked, so stale values from a
                    // previous showing cannot remain.
                    fwList[i].Text = "";
                    fwDateList[i].Text = "";
                }
            }

            CommonUtils.PrintLine("----------------------------------------");

        }

        private void btn_About_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutForm_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 3-pixel gray frame around the client area, with the left and top edges inset
            // and the right and bottom edges outset.
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                                System.Drawing.Color.Gray, 3, ButtonBorderStyle.Inset, //left
                                                System.Drawing.Color.Gray, 3, ButtonBorderStyle.Inset,//top
                                                System.Drawing.Color.Gray, 3, ButtonBorderStyle.Outset,//right
                                                System.Drawing.Color.Gray, 3, ButtonBorderStyle.Outset);//bottom
        }

        private void btnEnailLog_Click(object sender, EventArgs e)
        {
            // Stops with a message when the log file is absent, so neither mail path is given a
            // missing file.
            if(System.IO.File.Exists(CommonUtils.APP_LOG_PATH) == false)
            {
                MessageBox.Show("No log file!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return;
            }

            // A registered Outlook ProgID decides the path: with it, the log goes as a real
            // attachment through a MAPI compose popup.
            if (Type.GetTypeFromProgID("Outlook.Application") != null)
            {
                EmailTo.MAPI mail = new EmailTo.MAPI();
                mail.AddAttachment(CommonUtils.APP_LOG_PATH);
                mail.SendMailPopup(CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log",
                                    CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log file.");
            }
            else
            {
                // Without Outlook the mailto route cannot attach files, so the whole log is
                // inlined as the body, with each line ended by the URL-encoded CRLF %0D%0A and an
                // extra blank line at the end.
                String appBody = "";
                foreach (string line in System.IO.File.ReadAllLines(CommonUtils.APP_LOG_PATH))
                {
                    appBody += line + "%0D%0A";
                }

                appBody += "%0D%0A";

                // The empty recipient leaves the address for the user to fill in the mail client.
                CommonUtils.SendMailWithMailTo("", CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log", appBody);
            }

        }
    }
}
