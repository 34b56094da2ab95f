/*
 * Runs a borderless, always-on-top recording window that is driven by a host process named on the
 * command line. The constructor reads the host's process id, capture size, render option,
 * rotation, device path and output path from the arguments. On load, a timer announces readiness
 * to the host every 250 ms until WM_VALMELIN_RECORD arrives. That message opens the matching
 * capture device and starts writing an MP4, and the timer then ticks each second to show elapsed
 * time and blink an indicator. A close request goes through a background worker that marshals back
 * to the UI thread, releases the camera, notifies the host and exits the application.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Valmelin
{
    public partial class RecordingForm : Form
    {
        /// <summary>
        /// Own process id, sent as wParam in each message to the host.
        /// </summary>
        private int MyProcessID;
        /// <summary>
        /// Process whose main window receives the status messages; it stays 0 when no arguments are
        /// given.
        /// </summary>
        private int HostProcessID;


        /// <summary>
        /// Output path from the sixth argument; only its directory and base name are used, because
        /// fVideoSaveCreate replaces the extension with .mp4.
        /// </summary>
        private string strSaveFileAllPath = "";
        
        /// <summary>
        /// Active capture; camLoad creates it, and OnClose disposes it and sets it back to null.
        /// </summary>
        VideoCaptureClass cam;

        int iRotate;
        int iRecHeight;
        int iRecWidth;
        int iVmrOption;
        /// <summary>
        /// False until recording is requested; while it is false, each timer tick re-announces
        /// readiness instead of counting time.
        /// </summary>
        bool IsRecordingStarted;
        /// <summary>
        /// Flipped on every counting tick so the indicator icon blinks.
        /// </summary>
        bool IsRecDispVisible;
        string strDevicePath = "";
        int RecordSeconds;

        public RecordingForm()
        {
            InitializeComponent();

            MyProcessID = Process.GetCurrentProcess().Id;

            // Arguments are positional: a later one is read only when all earlier ones are
            // present, and a non-numeric value where a number is expected throws from
            // Convert.ToInt32.
            if (MainClass.args.Length != 0)
            {
                HostProcessID = Convert.ToInt32(MainClass.args[0]);
            }

            if (MainClass.args.Length > 1)
            {
                // The second argument is width x height, e.g. "1920x1080" gives iRecWidth 1920 and
                // iRecHeight 1080; a value with no 'x' leaves strrecsize[1] out of range and
                // throws.
                string[] strrecsize = MainClass.args[1].Split('x');
                iRecWidth = Convert.ToInt32(strrecsize[0]);
                iRecHeight = Convert.ToInt32(strrecsize[1]);
            }

            if (MainClass.args.Length > 2)
            {
                iVmrOption = Convert.ToInt32(MainClass.args[2]);
            }

            if (MainClass.args.Length > 3)
            {
                iRotate = Convert.ToInt32(MainClass.args[3]);
            }

            if (MainClass.args.Length > 4)
            {
                strDevicePath = MainClass.args[4];
            }

            if (MainClass.args.Length > 5)
            {
                strSaveFileAllPath = MainClass.args[5];
            }

            // Language 2 is English, so the close button reads RLabel[3], "Stop".
            LanguageClass.LanguageSet(2);
            btn_Rec_Exit.Text = LanguageClass.RLabel[3];
        }

        private void RecordingForm_Load(object sender, EventArgs e)
        {
            pic_Rec_Preview.Image = null;
            lbl_Pic.Visible = false;

            // The worker must exist before any close request, because DoAsyncWork returns silently
            // when it is null.
            BackgroundWorkerInit();
            RecordingStart();
        }

        private void RecordingStart()
        {
            lbl_Pic.Visible = false;

            // The fast 250 ms interval is used only during the readiness phase; tim_Rec_Tick
            // switches to 1000 ms once recording begins.
            tim_Rec.Interval = 250;
            tim_Rec.Enabled = true;
        }

        const int WM_COPYDATA = 0x004A;
        const int WM_APP = 0x8001;
        const int WM_VALMELIN_LOADED = WM_APP + 1;
        const int WM_VALMELIN_RECORD = WM_APP + 2;
        const int WM_VALMELIN_STOP = WM_APP + 3;
        const int WM_VALMELIN_CLOSING = WM_APP + 4;
        const int WM_VALMELIN_CLOSED = WM_APP + 5;
        /// <summary>
        /// Host commands arrive here: WM_VALMELIN_RECORD starts capture on the UI thread, and every
        /// message, handled or not, is then passed to the base handler. Exceptions are logged
        /// instead of leaving the message loop.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case WM_COPYDATA:
                        break;
                    case WM_VALMELIN_RECORD:
                        IsRecordingStarted = true;
                        fVideoSaveCreate();
                        break;

                }

                base.WndProc(ref m);
            }
            catch (System.Exception ex)
            {
                CommonClass.PrintLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs one job at a time; DoAsyncStop replaces it with null.
        /// </summary>
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Makes the IsBusy check and RunWorkerAsync one step, so two callers cannot both start the
        /// worker.
        /// </summary>
        object backgroundWorkerLock = new object();

        enum JobItemId
        {
            JOB_RECORD_START = 1,
            JOB_RECORD_END = 2,
            JOB_ITEM_END = 3
        }
        struct JobItem
        {
            public JobItemId no;
            public Int32 wParam;
            public Int32 lParam;
        };

        private void BackgroundWorkerInit()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.WorkerSupportsCancellation = true;
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void BackgroundWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Cancelled == false) && (e.Error == null))
            {
                Trace.WriteLine(e.Result.ToString());
            }
        }

        /// <summary>
        /// Runs on a pool thread but performs the job through Invoke, so OnAsyncWork and everything
        /// it touches run on the UI thread while this thread waits.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            JobItemId work = (JobItemId)e.Argument;
            try
            {
                Invoke(new MethodInvoker(() => {
                    OnAsyncWork(work);
                }));
            }
            catch (System.Exception ex)
            {
                CommonClass.PrintLine(ex.ToString());
            }
        }

        /// <summary>
        /// A request made while the worker is busy is dropped after a 50 ms pause, not queued, so a
        /// second close click during an ongoing close does nothing.
        /// </summary>
        private void DoAsyncWork(JobItemId no)
        {
            Trace.WriteLine("Backgroundwork: " + no);

            if (backgroundWorker == null)
            {
                return;
            }
            lock (backgroundWorkerLock)
            {
                try
                {
                    if (backgroundWorker.IsBusy)
                    {
                        Trace.WriteLine("Worker is running...");
                        Thread.Sleep(50);
                        return;
                    }
                    backgroundWorker.RunWorkerAsync(no);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Backgroundwork exception: " + ex.ToString());
                    return;
                }
            }
        }

        private void DoAsyncCancel()
        {
            if (backgroundWorker != null && backgroundWorker.WorkerSupportsCancellation == true)
            {
                backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// After this call, DoAsyncWork ignores every request because the worker field is null.
        /// </summary>
        private void DoAsyncStop()
        {
            if (backgroundWorker != null)
            {
                DoAsyncCancel();
                backgroundWorker = null;
            }
        }

        /// <summary>
        /// JOB_ITEM_END and any other value fall through with no action.
        /// </summary>
        private void OnAsyncWork(JobItemId no)
        {
            switch (no)
            {
                case JobItemId.JOB_RECORD_START:
                    IsRecordingStarted = true;
                    fVideoSaveCreate();
                    break;
                case JobItemId.JOB_RECORD_END:
                    OnClose();
                    break;
            }
        }

        /// <summary>
        /// Returns -1 when no video input device matches strDevicePath, or 0 once capture has
        /// started.
        /// </summary>
        private int camLoad(int recHeight, int recWidth, int rotate, int vmrOpt = 0)
        {

            // Total physical memory divided by 1024 and then by 1000, compared with 6888 below.
            double ulPhysicalMemory = NativeWin32.GlobalMemoryStatus().ullTotalPhys / 1024 / 1000;

            int iSelectedIndex = -1;

            DirectShowLib.DsDevice tDevice = null;

            foreach (DirectShowLib.DsDevice device in DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice))
            {
                iSelectedIndex += 1;

                // The match ignores surrounding spaces and letter case, and the first matching
                // device wins.
                if (strDevicePath.Trim().ToUpper() == device.DevicePath.Trim().ToUpper())
                {
                    tDevice = device;
                    break;
                }
            }

            if (tDevice == null)
            {
                return -1;
            }

            // The preview is 1088x612 for 720 or 1080 lines; for 480 lines it is 813x612 and the
            // recording width is forced to 640 whatever the argument said. Other heights keep the
            // designer size.
            if (recHeight == 720 || recHeight == 1080)
            {
                pic_Rec_Preview.Width = 1088;
                pic_Rec_Preview.Height = 612;
            }
            else if (recHeight == 480)
            {
                pic_Rec_Preview.Width = 813;
                pic_Rec_Preview.Height = 612;
                recWidth = 640;
            }

            // Centres the preview in the group box with integer halves: (1102/2)-(1088/2) = 7, or
            // for 480 lines (1102/2)-(813/2) = 145.
            pic_Rec_Preview.Left = (grp_Rec_Preview.Width / 2) - (pic_Rec_Preview.Width / 2);

            int iWidth = recWidth;
            int iHeight = recHeight;

            // For a 1080-line request with memory at or under 6888, the device captures at
            // 1280x720 while the MP4 keeps the requested size, e.g. 1920x1080.
            if (recHeight >= 1080 && ulPhysicalMemory <= 6888)
            {
                iWidth = 1280;
                iHeight = 720;
            }

            var vci = new VideoCaptureInfo();
            vci.ctlWin = pic_Rec_Preview;
            vci.vidDevice = tDevice;
            vci.width = iWidth;
            vci.height = iHeight;
            vci.vmrOpt = vmrOpt;
            vci.rotate = rotate;
            vci.mp4Width = recWidth;
            vci.mp4Height = recHeight;
            vci.mp4VideoBitrate = 4800000;
            vci.mp4FrameRate = 25;
            // fVideoSaveCreate fills this text box before calling camLoad, so it already holds the
            // .mp4 name.
            vci.strMP4Filename = txt_Rec_FilePath.Text;
            cam = new VideoCaptureClass(vci);
            cam.Start();
            return 0;
        }

        /// <summary>
        /// Invoke runs the delegate directly when it is called on the UI thread, which is the case
        /// when OnAsyncWork calls this method. The teardown order is: release the camera, stop the
        /// timer, clear the preview, let pending messages run, tell the host, then close the form,
        /// whose FormClosed handler exits the application.
        /// </summary>
        private void OnClose()
        {
            Invoke(new MethodInvoker(delegate {
                if (cam != null)
                {
                    cam.Dispose();
                    cam = null;
                }
                tim_Rec.Enabled = false;
                lbl_Pic.Visible = false;
                pic_Rec_Preview.Image = null;
                pic_Rec_Preview.BackgroundImage = null;
                pic_Rec_Preview.Invalidate();
                Application.DoEvents();
                SendRecEndMessage();
                Close();
            }));
            return;

        }

        private void btn_Rec_Exit_Click(object sender, EventArgs e)
        {
            DoAsyncWork(JobItemId.JOB_RECORD_END);
        }

        /// <summary>
        /// Brings any top-level window titled "Recording" to the front on each counting tick; does
        /// nothing when no such window is found.
        /// </summary>
        void OnViewTop()
        {
            IntPtr hFg = NativeWin32.FindWindow(null, "Recording");

            if (hFg.Equals(IntPtr.Zero) == false)
            {
                NativeWin32.ShowWindowAsync(hFg, NativeWin32.SW_SHOWNORMAL);
                NativeWin32.SetForegroundWindow(hFg);
            }
        }

        private void lbl_Exit_MouseEnter(object sender, EventArgs e)
        {
            lbl_Exit.BackColor = Color.Red;
        }

        private void lbl_Exit_MouseLeave(object sender, EventArgs e)
        {
            lbl_Exit.BackColor = Color.Transparent;
        }

        private void lbl_Exit_Click(object sender, EventArgs e)
        {
            DoAsyncWork(JobItemId.JOB_RECORD_END);
        }

        /// <summary>
        /// Sends WM_VALMELIN_LOADED with an empty COPYDATASTRUCT; only the message id and the
        /// process id in wParam carry information.
        /// </summary>
        private void SendRecPreparedMessage()
        {
            Process HostProcess = null;
            try
            {
                HostProcess = Process.GetProcessById(HostProcessID);
            }
            catch (ArgumentException)
            {
                // The host is no longer running, so there is no one to tell.
            }
            if (HostProcess != null)
            {
                NativeWin32.COPYDATASTRUCT copyData = new NativeWin32.COPYDATASTRUCT();
                copyData.dwData = IntPtr.Zero;
                copyData.cbData = 0;
                copyData.lpData = null;
                NativeWin32.SendWndMessage<NativeWin32.COPYDATASTRUCT>(HostProcess.MainWindowHandle, WM_VALMELIN_LOADED, (IntPtr)MyProcessID, ref copyData);
            }
        }

        /// <summary>
        /// Same shape as SendRecPreparedMessage but with WM_VALMELIN_CLOSING; OnClose calls it just
        /// before the form closes.
        /// </summary>
        private void SendRecEndMessage()
        {
            Process HostProcess = null;
            try
            {
                HostProcess = Process.GetProcessById(HostProcessID);
            }
            catch (ArgumentException)
            {
                // The host is no longer running, so there is no one to tell.
            }
            if (HostProcess != null)
            {
                NativeWin32.COPYDATASTRUCT copyData = new NativeWin32.COPYDATASTRUCT();
                copyData.dwData = IntPtr.Zero;
                copyData.cbData = 0;
                copyData.lpData = null;
                NativeWin32.SendWndMessage<NativeWin32.COPYDATASTRUCT>(HostProcess.MainWindowHandle, WM_VALMELIN_CLOSING, (IntPtr)MyProcessID, ref copyData);
            }
        }

        /// <summary>
        /// Has two phases: before recording it repeats the readiness message every 250 ms, and
        /// afterwards it counts one second per tick. For example, the 65th counting tick shows
        /// "00:01:05".
        /// </summary>
        private void tim_Rec_Tick(object sender, EventArgs e)
        {
            if (IsRecordingStarted == false)
            {
                SendRecPreparedMessage();

                tim_Rec.Interval = 250;
                tim_Rec.Enabled = true;
                return;
            }

            RecordSeconds++;

            OnViewTop();

            // Shows the previous state, then flips it, so the icon is hidden on the first counting
            // tick and shown on the second.
            lbl_Pic.Visible = IsRecDispVisible;
            IsRecDispVisible = (IsRecDispVisible == true) ? false : true;

            lbl_Rec_Time.Text = TimeSpan.FromSeconds(RecordSeconds).ToString();

            tim_Rec.Interval = 1000;
            tim_Rec.Enabled = true;
        }


        /// <summary>
        /// Cursor position within pnl_Top at the moment a mouse button went down.
        /// </summary>
        Point mousePoint;

        private void pnl_Top_MouseDown(object sender, MouseEventArgs e)
        {
            mousePoint = new Point(e.X, e.Y);
        }

        bool IsConsoleActive = false;
        private void RecordingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsConsoleActive == true)
            {
                NativeWin32.FreeConsole();
            }
        }

        /// <summary>
        /// Moves the form by how far the cursor has drifted from the press point: pressed at
        /// (100,10) and now at (120,15) moves the form 20 right and 5 down.
        /// </summary>
        private void pnl_Top_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.Location = new Point(
                    (this.Left - (mousePoint.X - e.X)),
                    (this.Top - (mousePoint.Y - e.Y)));
            }
        }

        /// <summary>
        /// Builds the MP4 path from the output path, e.g. C:\rec\a.avi becomes C:\rec\a.mp4. It
        /// must be written to txt_Rec_FilePath before camLoad runs, because camLoad reads the name
        /// from that box.
        /// </summary>
        void fVideoSaveCreate()
        {
            string strCapFileName = Path.GetDirectoryName(strSaveFileAllPath) + "\\" + Path.GetFileNameWithoutExtension(strSaveFileAllPath) + ".mp4";

            txt_Rec_FilePath.Text = strCapFileName;
            if (camLoad(iRecHeight, iRecWidth, iRotate, iVmrOption) != 0)
            {
                // No attached device matches: the timer stops, so no elapsed time or indicator
                // is shown.
                tim_Rec.Enabled = false;
            }
        }

        /// <summary>
        /// Closing this window ends the whole process.
        /// </summary>
        private void RecordingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
