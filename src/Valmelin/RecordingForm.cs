using CommonUtilsLib;
using DirectShowCamera;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Valmelin
{
    public partial class RecordingForm : Form
    {
        const int DEBUG_LEVEL = 0;

        private String APP_NAME = "G-MediaRecorder";
        private DsCamera vidChannel;    // Preview Video
        private DsCamera[] CameraChannel = new DsCamera[MAX_CHANNEL];   // Main Video

#if VIDEO_CAPTURE_CLASS   // VideoCaptureClass, the legacy capture, is in no file; VideoCaptureStart captures
        private VideoCaptureClass vidCap;
        private VideoCaptureInfo capInfo;
#endif
        private int iRotate;
        private int iRecWidth;
        private int iRecHeight;
        private int iRecFps;
        private int iRecEncoder;
        private int iRecBitrate;
        private int iRecQuality;
        private int iVmrOption;

        const int MAX_CHANNEL = 4;
        private int MyProcessID = -1;
        private int HostProcessID = -1;

        private bool IsRecProcStarted = false;
        private bool IsRecordingStarted = false;
        private bool IsRecDispVisible = false;
        private int RecordSeconds;
        private string strSaveFileAllPath = "Test.mp4";
        private string strRecFilePath = "";
        private string strDevicePath = "";

        FFmpegManagerLib.FFmpegManager ffmpegEncoder;

        const int WM_COPYDATA   = 0x004A;
        const int WM_APP        = 0x8001;
        /// <summary>
        /// WM_APP is 0x8001 here, so LOADED through CLOSED are 0x8002 through 0x8006, and the host
        /// must use the same values.
        /// </summary>
        const int WM_VALMELIN_LOADED = (WM_APP + 1);
        const int WM_VALMELIN_RECORD = (WM_APP + 2);
        const int WM_VALMELIN_STOP   = (WM_APP + 3);
        const int WM_VALMELIN_CLOSING = (WM_APP + 4);
        const int WM_VALMELIN_CLOSED  = (WM_APP + 5);

        private Point mousePoint;
        private bool IsConsoleActive = false;
        private bool IsStandalone = false;

        private enum JobItemId
        {
            JOB_RECORD_START = 1,
            JOB_RECORD_END,
            JOB_ITEM_END
        }
        private struct JobItem
        {
            public JobItemId no;
            public int wParam;
            public int lParam;
        }

        BackgroundWorker backgroundWorker;

        object backgroundWorkerLock = new object();

        public RecordingForm()
        {
            InitializeComponent();
            this.Text = APP_NAME;

            TopMost = true;

            // Video Card Detect
            Console.WriteLine(">>> Primary Video Card: " + VideoCardDetect());

            MyProcessID = Process.GetCurrentProcess().Id;
            // With no arguments the form runs standalone: the device pickers and Record are shown
            // and no host messages are sent. The argument order is host PID, size string, VMR
            // option, rotation, device path, output path.
            IsStandalone = (MainClass.args.Length == 0) ? true : false;
            if (MainClass.args.Length > 0)
            {
                HostProcessID = Convert.ToInt32(MainClass.args[0]);
            }
            if (MainClass.args.Length > 1)
            {
                // args[1] has the form "WxH[xFPS[xENCODER[xBITRATE[xQUALITY]]]]". "1920x1080x30"
                // sets width 1920, height 1080 and fps 30, and leaves encoder, bitrate and quality
                // at 0. It needs at least one 'x' and every part must be an integer, or the
                // constructor throws.
                var strRecSize = MainClass.args[1].Split('x');
                iRecWidth = Convert.ToInt32(strRecSize[0]);
                iRecHeight = Convert.ToInt32(strRecSize[1]);
                if (strRecSize.Count() >= 3)
                {
                    iRecFps = Convert.ToInt32(strRecSize[2]);
                }
                if (strRecSize.Count() >= 4)
                {
                    iRecEncoder = Convert.ToInt32(strRecSize[3]);
                }
                if (strRecSize.Count() >= 5)
                {
                    iRecBitrate = Convert.ToInt32(strRecSize[4]);
                }
                if (strRecSize.Count() >= 6)
                {
                    iRecQuality = Convert.ToInt32(strRecSize[5]);
                }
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

            LanguageClass.LanguageSet(2);
            btnRecExit.Text = LanguageClass.RLabel[3];
        }

        private string VideoCardDetect()
        {
            string resultVC = string.Empty;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_VideoController");
                foreach (ManagementObject videoController in searcher.Get())
                {
                    // This takes the first controller that reports a current colour depth and
                    // resolution. Any WMI failure yields an empty string.
                    if (videoController["CurrentBitsPerPixel"] != null && videoController["CurrentHorizontalResolution"] != null)
                    {
                        resultVC = videoController["Name"].ToString();
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return resultVC;
        }

        private void RecordingForm_Load(object sender, EventArgs e)
        {
            OnCheckVisible();

            picRecPreview.Image = null;
            lblRecIndicator.Visible = false;

            // Check Background Worker Status
            BackgroundWorkerInit();

            // Send Recording Started Signal to Host
            RecordingStart();

            if (IsStandalone == true)
            {
                VideoCaptureOpen(strDevicePath);

                if (cbVideoDevice.Items.Count > 0)
                {
                    // Selecting index 0 fires cbVideoDevice_SelectedIndexChanged, which fills the
                    // format and resolution lists.
                    cbVideoDevice.SelectedIndex = 0;
                }
            }
        }

        private void OnCheckVisible()
        {
            bool visible = (IsStandalone == true) ? true : false;
            {
                cbVideoDevice.Visible = visible;
                cbVideoFormat.Visible = visible;
                cbVideoResolution.Visible = visible;
                btnPreviewStart.Visible = visible;
                btnPreviewStop.Visible = visible;
                btnRecord.Visible = visible;
            }
        }

        private void RecordingStart()
        {
            lblRecIndicator.Visible = false;

            // This only arms the timer. Capture starts on WM_VALMELIN_RECORD or the Record button.
            tmRecord.Interval = 250;   // 250ms
            tmRecord.Enabled = true;
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case WM_COPYDATA:
                        break;
                    // IsRecProcStarted is set first so the timer stops sending LOADED.
                    // IsRecordingStarted is set only after fVideoSaveCreate returns, so the
                    // elapsed counter and indicator stay idle if it throws.
                    case WM_VALMELIN_RECORD:
                        IsRecProcStarted = true;

                        fVideoSaveCreate();

                        IsRecordingStarted = true;
                        break;
                    default:
                        break;
                }

                base.WndProc(ref m);
            }
            catch(Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        private void BackgroundWorkerInit()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            backgroundWorker.WorkerSupportsCancellation = true;
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void BackgroundWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                Trace.WriteLine(e.Result.ToString());
            }
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            JobItemId work = (JobItemId)e.Argument;
            try
            {
                // The worker only defers the job. Invoke runs OnAsyncWork on the UI thread, which
                // owns the controls it touches, and blocks the worker until it returns.
                this.Invoke(new MethodInvoker(() => { OnAsyncWork(work); }));
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        private void DoAsyncWork(JobItemId no)
        {
            Trace.WriteLine("Backgroundwork: " + no.ToString());

            if (backgroundWorker == null)
            {
                return;
            }

            lock (backgroundWorkerLock)
            {
                try
                {
                    // A request made while the worker is busy is dropped after a 50 ms pause on
                    // the calling thread, so a second close click during a close is lost rather
                    // than queued.
                    if (backgroundWorker.IsBusy == true)
                    {
                        Trace.WriteLine("Worker is running...");
                        System.Threading.Thread.Sleep(50);
                        return;
                    }
                    backgroundWorker.RunWorkerAsync(no);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Backgroundwork exception: " + ex.ToString());
                }
            }
        }

        // Cancel Async
        private void DoAsyncCancel()
        {
            if (backgroundWorker == null)
            {
                return;
            }

            if (backgroundWorker.WorkerSupportsCancellation == true)
            {
                // Cancel the asynchronous operation.
                backgroundWorker.CancelAsync();
            }
        }

        private void DoAsyncStop()
        {
            if (backgroundWorker == null)
            {
                return;
            }

            DoAsyncCancel();

            backgroundWorker = null;
        }

        private void OnAsyncWork(JobItemId no)
        {
            switch (no)
            {
                case JobItemId.JOB_RECORD_START:
                    IsRecProcStarted = true;
                    fVideoSaveCreate();

                    IsRecordingStarted = true;
                    break;
                case JobItemId.JOB_RECORD_END:
                    OnClose();
                    break;
            }
        }

#if VIDEO_CAPTURE_CLASS
        int VideoCaptureLoad(int recHeight, int recWidth, int recFps, int rotate, int vmrOpt = 0)
        {
            // ullTotalPhys is total physical memory in bytes, and dividing by 1024 and then 1000
            // gives roughly megabytes. 8 GiB (8589934592 bytes) gives about 8388, and 6 GiB gives
            // about 6291.
            double totalRAM = NativeWin32.GlobalMemoryStatus().ullTotalPhys / 1024 / 1000;

            DirectShowLib.DsDevice vidDevice = null;

            foreach (DirectShowLib.DsDevice device in DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice))
            {
                // An empty device path takes the first video input device. Otherwise paths are
                // compared trimmed and case-insensitively, and -1 is returned when nothing
                // matches.
                if (String.IsNullOrEmpty(strDevicePath) || strDevicePath.Trim().ToUpper() == device.DevicePath.Trim().ToUpper())
                {
                    vidDevice = device;
                    break;
                }
            }
            if (vidDevice == null)
            {
                return -1;
            }

            // The preview is 1088x612 for 720 and 1080 lines and 813x612 for 480, where the
            // recorded width is also forced to 640. Centering gives (1102 / 2) - (1088 / 2) = 7.
            if (recHeight == 720 || recHeight == 1080)
            {
                picRecPreview.Width = 1088;
                picRecPreview.Height = 612;
            }
            else if (recHeight == 480)
            {
                picRecPreview.Width = 813;
                picRecPreview.Height = 612;
                recWidth = 640;
            }
            picRecPreview.Left = (grpRecPreview.Width / 2) - (picRecPreview.Width / 2);
            int newWidth = recWidth, newHeight = recHeight;
            if (recHeight >= 1080)
            {
                // At or below 6888, a request of 1080 lines or more is captured at 1280x720 while
                // mp4Width/mp4Height keep the requested size. With the numbers above, 6 GiB
                // captures at 720p and 8 GiB at full size.
                if (totalRAM <= 6888)
                { 
                    newWidth = 1280;
                    newHeight = 720;
                }
            }

            capInfo = new VideoCaptureInfo();
            capInfo.ctlWin = picRecPreview;
            capInfo.vidDevice = vidDevice;
            capInfo.width = newWidth;
            capInfo.height = newHeight;
            capInfo.vmrOpt = vmrOpt;
            capInfo.rotate = rotate;
            capInfo.mp4Width = recWidth;
            capInfo.mp4Height = recHeight;
            // A zero or negative fps falls back to 25.
            capInfo.mp4FrameRate = (recFps > 0) ? recFps : 25;
            capInfo.mp4VideoBitrate = 2 * 1024 * 1024; // 2Mbps
            capInfo.strMP4Filename = strRecFilePath;

            vidCap = new VideoCaptureClass(capInfo);
            vidCap.Start();

            return 0;
        }
#endif

        void VideoCaptureOpen(string devPath = null)
        {
            int index = 0;

            foreach (VideoSource vidSrc in DsCamera.EnumVideoSource(devPath))
            {
                if (vidSrc.DevicePath.Contains("device:pnp"))
                {
                    cbVideoDevice.Items.Add(vidSrc.Name);

                    foreach (ResolutionList aCap in vidSrc)
                    {
                        foreach (Resolution aRes in aCap)
                        {
                            Trace.WriteLine(vidSrc.Name + " : " + index.ToString() + ": " + aCap.FourCC + " " + aRes.ToString() + ": " + vidSrc.DevicePath);
                        }
                    }
                    CameraChannel[index] = new DsCamera();
                    CameraChannel[index].SetVideoSource(vidSrc);

                    // Entries are stored in the same order as the cbVideoDevice items, so a combo
                    // index is also a CameraChannel index. Only paths containing "device:pnp"
                    // count, and enumeration stops once MAX_CHANNEL (4) cameras are stored.
                    if ((++index) >= CameraChannel.Count())
                    {
                        break;
                    }
                }
            }
        }

        void VideoCaptureStart(string devPath, int width, int height, int fps, int iRotate, int vmrOpt = 0)
        {
            // The ratio is the frame's width over its height, and newWidth is the preview width that
            // ratio needs at the current preview height. 1920x1080 gives 612 * 1.778 = 1088, and
            // 640x480 gives 816.
            float ratio = (float)width / (float)height;
            int w = picRecPreview.Width;
            int newWidth = (int)(picRecPreview.Height * ratio);

            // The width is clamped to the current one, so it can only shrink across calls. After a
            // 4:3 start, a later 16:9 start stays at 816.
            if (newWidth > w)
            {
                newWidth = w;
            }
            picRecPreview.Width = newWidth;
            picRecPreview.Left = (grpRecPreview.Width / 2) - (picRecPreview.Width / 2);

            if (vidChannel != null)
            {
                // Removing the handler before Stop keeps frames from the old channel out of
                // VideoChannelNewFrame while it shuts down.
                vidChannel.frameEventHandler -= VideoChannelNewFrame;
                vidChannel.Stop();
                vidChannel = null;
            }

            foreach (VideoSource vidSrc in DsCamera.EnumVideoSource(devPath))
            {
                // Only the first device whose path contains "device:pnp" is used, because the
                // break at the end of this block ends the search.
                if (vidSrc.DevicePath.Contains("device:pnp"))
                {
                    cbVideoDevice.Items.Add(vidSrc.Name);


                    foreach (ResolutionList aCap in vidSrc)
                    {
                        foreach (Resolution aRes in aCap)
                        {
                            Trace.WriteLine(vidSrc.Name + " : " + aCap.FourCC + " " + aRes.ToString() + ": " + vidSrc.DevicePath);
                        }
                    }
                    vidChannel = new DsCamera();
                    vidChannel.SetVideoSource(vidSrc);

                    int frameIndex = vidChannel.FrameIndex(0, width, height);
                    Resolution selectedRes = vidChannel.VideoSource[0][frameIndex];
                    // The requested fps replaces the mode's AvgFps and is passed on as
                    // encoderInfo.fps, so a requested 0 reaches the encoder unchanged.
                    selectedRes.AvgFps = fps;

                    // The handler is attached before Start, but ffmpegEncoder is created only
                    // afterwards, so the earliest frames can go unencoded.
                    vidChannel.frameEventHandler += new EventHandler<FrameEventArgs>(VideoChannelNewFrame);
                    vidChannel.SetMode((iRotate == 0) ? false : true, (vmrOpt == 0) ? false : true, true);
                    vidChannel.Start(picRecPreview, selectedRes);

                    //*************************************
                    //
                    //  PREPARE NEW RECORDING
                    //
                    // *************************************
                    FFmpegManagerLib.EncodeInfo encoderInfo;
                    encoderInfo.filepath = strRecFilePath;
                    encoderInfo.width = width;
                    encoderInfo.height = height;
                    encoderInfo.fps = (int)selectedRes.AvgFps;

                    // GPU or CPU Encoder
                    encoderInfo.encoder = iRecEncoder;
                    encoderInfo.bitrate = iRecBitrate;
                    encoderInfo.qualopt = iRecQuality;

                    encoderInfo.rotate = iRotate;

                    ffmpegEncoder = new FFmpegManagerLib.FFmpegManager();
                    ffmpegEncoder.Start(encoderInfo);
                    string encName = ffmpegEncoder.EncoderName();
                    if (!String.IsNullOrEmpty(encName))
                    {
                        string strGpuVendor = "";
                        // These are FFmpeg's hardware encoder name parts. Any other name, such as
                        // a software encoder, hides the label.
                        if (encName.Contains("nvenc"))
                        {
                            strGpuVendor = "NVidia";
                        }
                        else if (encName.Contains("amf"))
                        {
                            strGpuVendor = "Radeon";
                        }                        
                        else if (encName.Contains("qsv"))
                        {
                            strGpuVendor = "Intel";
                        }
                        if (!String.IsNullOrEmpty(strGpuVendor))
                        {
                            lblEncoder.Text = "GPU : " + strGpuVendor;
                            lblEncoder.Visible = true;
                        }
                        else
                        {
                            lblEncoder.Text = "";
                            lblEncoder.Visible = false;
                        }
                    }
                    else
                    {
                        lblEncoder.Visible = false;
                    }
                    break;
                }
            }
        }

        public string EncoderName()
        {
            // This stays empty until an encoder has been created.
            if (ffmpegEncoder == null)
            {
                return string.Empty;
            }
            return ffmpegEncoder.EncoderName();
        }

        void OnClose()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // Encoding af Recording File
                try
                {
                    // The encoder is stopped before any camera. An exception here is shown in a
                    // message box and the rest of the shutdown still runs.
                    if (ffmpegEncoder != null)
                    {
                        ffmpegEncoder.Stop();
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.MessageShow(ex.ToString());
                }

                if (vidChannel != null)
                {
                    vidChannel.frameEventHandler -= VideoChannelNewFrame;
                    vidChannel.Stop();
                }
                if (CameraChannel != null)
                {
                    foreach (DsCamera channel in CameraChannel)
                    {
                        if (channel != null)
                        {
                            channel.Stop();
                        }
                    }
                }
#if VIDEO_CAPTURE_CLASS
                if (vidCap != null)
                {
                    vidCap.Dispose();
                    vidCap = null;
                }
#endif

                tmRecord.Enabled = false;

                lblRecIndicator.Visible = false;
                picRecPreview.Image = null;
                picRecPreview.BackgroundImage = null;
                picRecPreview.Invalidate();

                // DoEvents lets the cleared preview repaint before the host is told and the form
                // closes.
                Application.DoEvents();

                // The host gets WM_VALMELIN_CLOSING before Close. FormClosed then calls
                // Application.Exit, which ends the process.
                SendRecEndMessage();
                Close();
            }));
        }

        private void btnRecExit_Click(object sender, EventArgs e)
        {
            DoAsyncWork(JobItemId.JOB_RECORD_END);
        }

        private void OnViewTop()
        {
            IntPtr wMain = NativeWin32.FindWindow(null, APP_NAME);
            if (!wMain.Equals(IntPtr.Zero))
            {
                if (!TopMost)
                {
                    TopMost = true;
                    // 1 is SW_SHOWNORMAL.
                    NativeWin32.ShowWindowAsync(wMain, 1);       // show
                    NativeWin32.SetForegroundWindow(wMain);      // active
                }
            }
        }

        private void lblExit_MouseEnter(object sender, EventArgs e)
        {
            lblExit.BackColor = Color.Red;
        }

        private void lblExit_MouseLeave(object sender, EventArgs e)
        {
            lblExit.BackColor = Color.Transparent;
        }

        private void lblExit_Click(object sender, EventArgs e)
        {
            DoAsyncWork(JobItemId.JOB_RECORD_END);
        }

        private void SendRecPreparedMessage()
        {
            if (HostProcessID <= 0)
            {
                return;
            }

            try
            {
                var hostProc = Process.GetProcessById(HostProcessID);
                if (hostProc != null)
                {
                    NativeWin32.COPYDATASTRUCT copyData = new NativeWin32.COPYDATASTRUCT();
                    copyData.dwData = new IntPtr(0);
                    copyData.cbData = 0;
                    copyData.lpData = null;

                    // wParam carries this process's ID, and the COPYDATASTRUCT carries no data. If
                    // the host has exited, GetProcessById throws and nothing is sent.
                    NativeWin32.SendWndMessage(hostProc.MainWindowHandle, WM_VALMELIN_LOADED, new IntPtr(MyProcessID), ref copyData);
                }
            }
            catch (Exception)
            {
            }
        }

        private void SendRecEndMessage()
        {
            if (HostProcessID <= 0)
            {
                return;
            }

            try
            {
                var hostProc = Process.GetProcessById(HostProcessID);
                if (hostProc != null)
                {
                    NativeWin32.COPYDATASTRUCT copyData = new NativeWin32.COPYDATASTRUCT();
                    copyData.dwData = new IntPtr(0);
                    copyData.cbData = 0;
                    copyData.lpData = null;

                    NativeWin32.SendWndMessage(hostProc.MainWindowHandle, WM_VALMELIN_CLOSING, new IntPtr(MyProcessID), ref copyData);
                }
            }
            catch (Exception ex)
            {
                // It is OK
                CommonUtils.PrintLine(">>> Exception: " + ex.ToString());
            }
        }

        private void tmRecord_Tick(object sender, EventArgs e)
        {
            // Until WM_VALMELIN_RECORD arrives or Record is clicked, WM_VALMELIN_LOADED is sent
            // again on every 250 ms tick. Without a host the send returns at once and the timer
            // just keeps polling.
            if (!IsRecProcStarted)
            {
                SendRecPreparedMessage();
                tmRecord.Interval = 250;   // 250ms
                tmRecord.Enabled = true;
                return;
            }

            if (IsRecordingStarted)
            {
                // This brings the window forward every fifth second, starting at second 0.
                if ((RecordSeconds % 5) == 0)
                {
                    OnViewTop();
                }

                // The indicator takes the previous state and then flips, so it is hidden on even
                // seconds and shown on odd ones. The time label shows the count before the
                // increment, so the first reading is 00:00:00.
                lblRecIndicator.Visible = IsRecDispVisible;
                IsRecDispVisible = (IsRecDispVisible == true) ? false : true;

                lblRecTime.Text = TimeSpan.FromSeconds(RecordSeconds).ToString();
                RecordSeconds += 1;
            }

            tmRecord.Interval = 1000;
            tmRecord.Enabled = true;
        }

        private void pnlTop_MouseDown(object sender, MouseEventArgs e)
        {
            mousePoint = new Point(e.X, e.Y);
        }

        private void RecordingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsConsoleActive == true)
            {
                NativeWin32.FreeConsole();
            }
        }

        public void VideoChannelNewFrame(object sender, EventArgs eventArgs)
        {
            // This is an exact type match, so a sender of any other type, including one derived
            // from DsCamera, is ignored.
            if (sender.GetType() != typeof(DsCamera))
            {
                return;
            }

            FrameEventArgs frameEventArgs = (FrameEventArgs)eventArgs;
            if (frameEventArgs.Bitmap != null)
            {
                {
                    if (ffmpegEncoder != null)
                    {
                        ffmpegEncoder.EncodeImage(frameEventArgs.Bitmap);
                    }
                }

                // Every bitmap is disposed here once EncodeImage returns, so the encoder must be
                // done with it by then. Frames that arrive while ffmpegEncoder is still null are
                // dropped.
                frameEventArgs.Bitmap.Dispose();
            }
            else
            {
                if (ffmpegEncoder != null)
                {
                    if (frameEventArgs.BufPtr != IntPtr.Zero && frameEventArgs.BufLen > 0)
                    {
                        ffmpegEncoder.EncodeFrame(frameEventArgs.BufPtr, frameEventArgs.BufLen, frameEventArgs.BitCount);
                    }
                }
            }
        }

        private void pnlTop_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // The form has no border, so dragging pnlTop moves it. mousePoint holds the press
                // position within the panel.
                this.Location = new Point(this.Left - (mousePoint.X - e.X), this.Top - (mousePoint.Y - e.Y));
            }
        }

        private void fVideoSaveCreate()
        {
            string dirPath = System.IO.Path.GetDirectoryName(strSaveFileAllPath);
            if (string.IsNullOrEmpty(dirPath))
            {
                dirPath = @".\";
            }
            // The output always gets an .mp4 extension and keeps only the directory and base name,
            // so "C:\rec\a.avi" becomes "C:\rec\a.mp4". A bare name falls back to the ".\"
            // directory. This must run before VideoCaptureStart, which hands strRecFilePath to the
            // encoder.
            strRecFilePath = dirPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(strSaveFileAllPath) + ".mp4";

            VideoCaptureStart(strDevicePath, iRecWidth, iRecHeight, iRecFps, iRotate, iVmrOption);
        }

        private void RecordingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            IsRecProcStarted = true;
            RecordStart();

            IsRecordingStarted = true;
        }

        private void PreviewStart()
        {
            int devIdx, fmtIdx, resIdx;
            devIdx = cbVideoDevice.SelectedIndex;
            fmtIdx = cbVideoFormat.SelectedIndex;
            resIdx = cbVideoResolution.SelectedIndex;

            // A device, format and resolution must be selected, since an index of -1 throws. The
            // mode's AvgFps is raised to its MaxFps.
            Resolution selectedRes = CameraChannel[devIdx].VideoSource[fmtIdx][resIdx];
            selectedRes.AvgFps = selectedRes.MaxFps;
            Trace.WriteLine("Res: " + selectedRes.Width.ToString() + "x" + selectedRes.Height.ToString());

            CameraChannel[devIdx].frameEventHandler += new EventHandler<FrameEventArgs>(VideoChannelNewFrame);
            CameraChannel[devIdx].Start(picRecPreview, selectedRes);
        }

        private void PreviewStop()
        {
            int devIdx;
            devIdx = cbVideoDevice.SelectedIndex;

            CameraChannel[devIdx].frameEventHandler -= VideoChannelNewFrame;
            CameraChannel[devIdx].CloseInterface();

            if (ffmpegEncoder != null)
            {
                ffmpegEncoder.Stop();
            }
        }

        private void RecordStart()
        {
            // Standalone recording always writes to this fixed relative path, not
            // strSaveFileAllPath, using the mode picked in the combo boxes. Frames reach it only
            // after PreviewStart has attached the handler.
            string strFilePath = @".\video-test.mp4";
            int devIdx, fmtIdx, resIdx;
            devIdx = cbVideoDevice.SelectedIndex;
            fmtIdx = cbVideoFormat.SelectedIndex;
            resIdx = cbVideoResolution.SelectedIndex;

            Resolution selectedRes = CameraChannel[devIdx].VideoSource[fmtIdx][resIdx];

            FFmpegManagerLib.EncodeInfo encoderInfo;
            encoderInfo.filepath = strFilePath;
            encoderInfo.width = selectedRes.Width;
            encoderInfo.height = selectedRes.Height;
            encoderInfo.fps = (int)selectedRes.AvgFps;

            // GPU or CPU Encoder
            encoderInfo.encoder = iRecEncoder;
            encoderInfo.bitrate = iRecBitrate;
            encoderInfo.qualopt = iRecQuality;

            encoderInfo.rotate = iRotate;

            if (ffmpegEncoder != null)
            {
                ffmpegEncoder.Stop();
            }
            ffmpegEncoder = new FFmpegManagerLib.FFmpegManager();
            ffmpegEncoder.Start(encoderInfo);
        }

        private void cbVideoDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            int devIdx;
            devIdx = cbVideoDevice.SelectedIndex;

            cbVideoFormat.Items.Clear();
            cbVideoResolution.Items.Clear();

            string selectedFormat = "";
            foreach (ResolutionList aCap in CameraChannel[devIdx].VideoSource)
            {
                if (string.IsNullOrEmpty(selectedFormat))
                {
                    selectedFormat = aCap.FourCC;
                }
                cbVideoFormat.Items.Add(aCap.FourCC);
                foreach (Resolution aRes in aCap)
                {
                    // The first FourCC's resolutions are listed; picking another format lists
                    // its own (cbVideoFormat_SelectedIndexChanged).
                    if (aRes.FourCC == selectedFormat)
                    {
                        cbVideoResolution.Items.Add(aRes.ToString());
                    }
                }
            }
            // Setting index 0 on an empty ComboBox throws ArgumentOutOfRangeException, so the
            // device must report at least one format and one resolution.
            cbVideoFormat.SelectedIndex = 0;
            cbVideoResolution.SelectedIndex = 0;
        }

        private void cbVideoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbVideoResolution.Items.Clear();
            foreach (Resolution aRes in CameraChannel[cbVideoDevice.SelectedIndex].VideoSource[cbVideoFormat.SelectedIndex])
            {
                cbVideoResolution.Items.Add(aRes.ToString());
            }
            cbVideoResolution.SelectedIndex = 0;
        }

        private void btnPreviewStart_Click(object sender, EventArgs e)
        {
            PreviewStart();
        }

        private void btnPreviewStop_Click(object sender, EventArgs e)
        {
            PreviewStop();
        }
    }
}
