/*
 * Builds and starts the main window of a multi-channel camera viewer. The constructor wires the
 * toolbar buttons, context menus, preview boxes, drag-and-drop handlers and per-channel state. The
 * Load handler then reads saved video settings, builds the media calendar, registers for
 * capture-device notifications and starts background work. Camera control requests go through
 * DoBackgroundUvcWork into a queue that a dedicated thread drains in UvcRequestThreadRun. While
 * more jobs are waiting, that thread drops some repeated status or focus jobs, and drops every
 * other job while an auto-focus request is pending. A second thread polls device status on a fixed
 * period by running OnCheckDeviceStatus on the UI thread, and the calendar helpers turn day labels
 * into date strings, list year/month media folders and delete empty day folders.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.ComponentModel;
using Microsoft.Win32;
using BlockingQueueLib;

using CommonUtilsLib;
using ExtensionUnitLib;


namespace SybeVia
{
    /// <summary>
    /// Class : MainForm
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Thumbnail management
        /// </summary>
        private List<MediaFile> MediaFileList = new List<MediaFile>();
        private ImageList MediaImageList = new ImageList();

        private List<DirectShowCamera.VideoSource> VideoSrcList = new List<DirectShowCamera.VideoSource>();
        /// <summary>
        /// To discard unnecessary actions from consecutive mouse click events, the high-resolution timer is measured during a double click.
        /// </summary>
        private long[] mouse_click_elpased = new long[MAXCHANNELS];
        /// <summary>
        /// Class instance
        /// </summary>
        private VideoChannel[] videoChannel = new VideoChannel[MAXCHANNELS];
        /// <summary>
        /// Holds one DisconnChannel per channel; each slot is filled in the constructor loop.
        /// </summary>
        private DisconnChannel[] disconnChannel = new DisconnChannel[MAXCHANNELS];
        private PictureBox[] previewMain = new PictureBox[MAXCHANNELS];       // PictureBox controller for preview display
        /// <summary>
        /// OCR Text check
        /// </summary>
        private string[] imageViewPath = new string[MAXCHANNELS];
        /// <summary>
        /// device state
        /// </summary>
        private IntPtr CapDevNotifyHandle = IntPtr.Zero;

        /// <summary>
        /// System Setting Variables
        /// </summary>
        private string SECT_SETTING             = "Setting";
        /// <summary>
        /// Section name for camera entries, kept next to SECT_SETTING, which MainForm_Load reads
        /// IFrame, PFrame and Quality from.
        /// </summary>
        private string SECT_CAMERA              = "Camera";

        /// <summary>
        /// Key names for individual entries stored under the setting sections.
        /// </summary>
        private string SECT_ITEM_ROTATE         = "Rotation";
        private string SECT_ITEM_RULER_COLOR    = "rulerColor";
        private string SECT_ITEM_RULER_WIDTH    = "rulerWidth";
        private string SECT_ITEM_RULER_LENGTH   = "rulerLength";
        private string SECT_ITEM_RULER_MODE     = "rulerMode";
        private string SECT_ITEM_VMR7           = "DX_VMR7";
        private string SECT_ITEM_XBAR           = "DX_CROSSBAR";
        private string SECT_ITEM_USE_USER_EFFECT = "USE_USER_EFFECT";
        // Save Image Format
        private string SECT_ITEM_IMAGE_SAVE_HIGH_QUALITY = "IMAGE_SAVE_HIGH_QUALITY";
        private string SECT_ITEM_IMAGE_SAVE_PNG          = "IMAGE_SAVE_PNG";
        /// <summary>
        /// etc variables
        /// </summary>
        private string REC_THUMB_TMP_NAME   = "rec_tmp.png";
        /// <summary>
        /// File names of the images used for recorded-movie thumbnails.
        /// </summary>
        private string REC_THUMB_STRIPE_NAME = "avi1.png";
        private string REC_THUMB_RIGHT_NAME  = "avi2.png";
        private string REC_THUMB_MOVIE_NAME  = "movie_cam.png";

        /// <summary>
        /// Font family and style for the calendar day labels.
        /// </summary>
        private string CALENDAR_FONT_FAMILY = "Tahoma";
        private FontStyle CALENDAR_FONT_STYLE = FontStyle.Bold;
        private Color TODAY_COLOR   = Color.FromArgb(0, 160, 232); // LightSkyBlue;
        private Color DEVICE_COLOR  = Color.FromArgb(0, 160, 232); // LightSkyBlue;


        /// <summary>
        /// Has 36 slots so that indexes 1 to 35 match the 35 day labels set up by CalInitLabel.
        /// MainForm_Load stores each index as its own value, and slot 0 keeps its default of 0.
        /// </summary>
        private int[] calDayValue = new int[36];
        private string strMonth = "";
        private string strYear = "";

        private bool bBtnTop    = true;
        private bool bBtnLeft   = true;
        private bool bBtnBottom = true;

        public bool bControlEnabled = true;

        private Color BORDER_COLOR = Color.FromArgb(0, 160, 232); // LightSkyBlue

        private int iOneTwoFour = 2;    // Buttons : OneChannel, TwoChannel, FourChannel Variable

        /// <summary>
        /// Queue : UVC Manager
        /// </summary>
        private BlockingQueue<JobItem> uvcWorkerQueue = new BlockingQueue<JobItem>();
        /// <summary>
        /// 생성자
        /// </summary>
        public MainForm()
        {
            // A message filter sees mouse messages for the whole application's message loop before
            // they reach a control. It is added before InitializeComponent, so mouse-down events
            // anywhere in the app reach MouseHookMouseDown.
            GlobalMouseHandler gmh = new GlobalMouseHandler();
            gmh.TheMouseDown += new MouseDownEvent(MouseHookMouseDown);
            Application.AddMessageFilter(gmh);

            // Initialized MainForm components
            InitializeComponent();

            // Program Duplicate Check
            if (Process.GetProcessesByName(CommonClass.PROGRAM_NAME).Length > 1)
            {
                // GetProcessesByName also counts this process, so a length above 1 means another
                // copy is already running. Environment.Exit(0) then ends the process at once,
                // before any device or file setup happens.
                Application.ExitThread();
                Environment.Exit(0);
            }

            // Language Set
            // 0: Korean, 1: English
            LanguageClass.LanguageSet(2);
            
            // ExtensionUnit Library Load
            ExUnit.GTXU_LoadLibary();
            
            // Main Toolbar Buttons Adjust
            // Main Toolbar Button Move for 4-ch button removal
            // Save 4-ch button location
            Point fourChannelPos = new Point();
            // The hidden four-channel button's position becomes the new start point for the
            // buttons to its right.
            fourChannelPos.X = this.btnMainToolbarFourChannel.Left;
            fourChannelPos.Y = this.btnMainToolbarFourChannel.Top;
            int left    = this.btnMainToolbarFullScreen.Left;
            int top     = this.btnMainToolbarFullScreen.Top;
            // startPt is the gap from the four-channel button to the full-screen button, and every
            // button after it moves left by that amount. Example: with the four-channel button at
            // Left 300 and full screen at 340, startPt is 40, so full screen moves to 300 and the
            // ruler, rotation, temp and LED buttons each move 40 px left.
            int startPt = left - fourChannelPos.X; 
            int startY  = fourChannelPos.Y;

            btnMainToolbarFourChannel.Visible = false;
            btnMainToolbarFullScreen.Left   = btnMainToolbarFullScreen.Left  - startPt;
            btnMainToolbarRuler.Left        = btnMainToolbarRuler.Left       - startPt;
            btnMainToolbarRotation.Left     = btnMainToolbarRotation.Left    - startPt;
            btnMainToolbarTemp.Left         = btnMainToolbarTemp.Left        - startPt;
            btnMainToolbarLed.Left          = btnMainToolbarLed.Left         - startPt;

            // Add MouseMenu title & Adjust
            this.mnuScreen.Items.Insert(0, new ToolStripLabel("Screen Menu") { Font = new Font( "Tahoma", 8, FontStyle.Bold)});
            // The title label goes in at index 0 and the separator at 1, which pushes the
            // designer's existing items below them; the same pattern is used for all four menus.
            this.mnuScreen.Items.Insert(1, new ToolStripSeparator());
            this.mnuNormalScreenItem.Text = LanguageClass.MMenuSize;
            // Media Menu
            this.mnuMedia.Items.Insert(0, new ToolStripLabel("Media Menu") { Font = new Font("Tahoma", 8, FontStyle.Bold) });
            this.mnuMedia.Items.Insert(1, new ToolStripSeparator());
            this.mnuMediaDeleteItem.Text = LanguageClass.MMenuDelete;
            this.mnuMediaSaveAsItem.Text = LanguageClass.MMenuSaveAs;
            // Clear Menu
            this.mnuClearImage.Items.Insert(0, new ToolStripLabel("Channel Menu") { Font = new Font("Tahoma", 8, FontStyle.Bold) });
            this.mnuClearImage.Items.Insert(1, new ToolStripSeparator());
            // Channel Menu
            this.mnuChannel .Items.Insert(0, new ToolStripLabel("Channel Menu") { Font = new Font("Tahoma", 8, FontStyle.Bold) });
            this.mnuChannel.Items.Insert(1, new ToolStripSeparator());

            // Initialize the array of PictureBox for Preview 
            previewMain     = new PictureBox[4] { this.picMainPreview_0 , this.picMainPreview_1, this.picMainPreview_2, this.picMainPreview_3 };
            // Bitmap(string) throws if the file cannot be loaded, so a missing resource file here
            // stops the form from being constructed. The same applies to the indicator and USB
            // status images below.
            ImgBackground   = new Bitmap(CommonClass.ResourceDirPath + CommonClass.BACKGROUND_IMAGE);

            // Indicator Lamps
            ImgCapturing        = new Bitmap(CommonClass.ResourceDirPath + "capture.png");
            ImgPaused           = new Bitmap(CommonClass.ResourceDirPath + "pause.png");
            // Device Status
            ImgUsbActive        = new Bitmap(CommonClass.ResourceDirPath + "USB_Active.png");
            ImgUsbConnected     = new Bitmap(CommonClass.ResourceDirPath + "USB_Connected.png");
            ImgUsbDisconnected  = new Bitmap(CommonClass.ResourceDirPath + "USB_Disconnected.png");

            // Image Drag&Drop Event - Text (Copy Image)
            foreach (PictureBox pic in previewMain)
            {   // Allow to Drag & Drop
                // Drops onto a preview box use the text-copy handlers, while drops onto the
                // thumbnail list use the file-copy handlers.
                pic.AllowDrop   = true;
                // Registration Event
                pic.DragOver    += new DragEventHandler(this.OnDragOverTextCopy);
                pic.DragEnter   += new DragEventHandler(this.OnDragEnterTextCopy);
                pic.DragDrop    += new DragEventHandler(this.OnDragDropTextCopy);
            }

            // Thumbnail Drag&Drop Event - File (Copy to Media)
            lvThumbnail.AllowDrop   = true;
            // Dropping files on the thumbnail list uses its own set of handlers, separate from the
            // preview boxes.
            lvThumbnail.DragOver    += new DragEventHandler(this.OnDragOverFileCopy);
            lvThumbnail.DragEnter   += new DragEventHandler(this.OnDragEnterFileCopy);
            lvThumbnail.DragDrop    += new DragEventHandler(this.OnDragDropFileCopy);

            // Initialize the array of PictureBox for device icons
            this.deviceName     = new Label[] { this.lbl_Device_Name_1, this.lbl_Device_Name_2, this.lbl_Device_Name_3, this.lbl_Device_Name_4 };
            // deviceName, deviceZoom and deviceIcon are parallel four-entry arrays in channel
            // order, matching previewMain.
            this.deviceZoom     = new Label[] { this.lbl_Device_Zoom_1, this.lbl_Device_Zoom_2, this.lbl_Device_Zoom_3, this.lbl_Device_Zoom_4 };
            this.deviceIcon     = new DoubleBufferControl.DoubleBufferPanel[] { this.pnlDeviceIcon_0, this.pnlDeviceIcon_1, this.pnlDeviceIcon_2, this.pnlDeviceIcon_3 };

            // Class instance
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                // previewMain has exactly four entries, so MAXCHANNELS above 4 would throw
                // IndexOutOfRangeException at previewMain[i].
                this.videoChannel[i] = new VideoChannel();
                this.videoChannel[i].PreviewCtrl = previewMain[i];
                // Injury while using equates Enable on and off the ruler
                this.OnOsdInit(ref this.videoChannel[i].osdRuler, this.videoChannel[i].rulerColor, this.videoChannel[i].rulerWidth, this.videoChannel[i].rulerLength);
                // Both overlays are set up from the channel's current ruler colour, width and
                // length. They are passed by ref so that OnOsdInit can replace the field itself,
                // and they are positioned only after they exist.
                this.OnOsdInit(ref this.videoChannel[i].osdCtrl, this.videoChannel[i].rulerColor, this.videoChannel[i].rulerWidth, this.videoChannel[i].rulerLength);
                // Fields correspond
                this.OnMoveOsdRuler(i);
                this.OnMoveOsdCtrl(i);

                // An empty string, not null, marks a channel with no image path yet.
                this.imageViewPath[i] = "";
                this.disconnChannel[i] = new DisconnChannel();
            }
            // Every channel starts with no border.
            this.sBorderStyle = new ButtonBorderStyle[MAXCHANNELS];
            for (int i = 0; i < MAXCHANNELS; i++) { this.sBorderStyle[i] = ButtonBorderStyle.None; }

            // Initialize the array of Channel Selection Buttons
            this.mainToolbar    = new Button[] { this.btnMainToolbarCapture, this.btnMainToolbarRecord,
                                                 this.btnMainToolbarManualMeasure, this.btnMainToolbarAutoMeasure,
                                                 this.btnMainToolbarAutoFocus, this.btnMainToolbarNearFocus, this.btnMainToolbarFarFocus,
                                                 this.btnMainToolbarOneChannel, this.btnMainToolbarTwoChannel, this.btnMainToolbarFourChannel, this.btnMainToolbarFullScreen,
                                                 this.btnMainToolbarRuler, this.btnMainToolbarRotation, this.btnMainToolbarTemp, this.btnMainToolbarLed,
                                                 this.btnMainToolbarInfo };
            // Every toolbar button shares the same Click, MouseEnter and MouseLeave handlers, so
            // those handlers must tell buttons apart by sender. The order of mainToolbar also sets
            // which tooltip text each button gets.
            for (int i = 0; i < this.mainToolbar.Length; i++)
            {
                // All toolbar buttons start with a gray background.
                this.mainToolbar[i].BackColor   = Color.Gray;

                // event handler
                this.mainToolbar[i].Click       += new EventHandler(this.btnMainToolbar_Click);
                this.mainToolbar[i].MouseEnter  += new EventHandler(this.btnMainToolbar_MouseEnter);
                this.mainToolbar[i].MouseLeave  += new EventHandler(this.btnMainToolbar_MouseLeave);
                // prevent tab stop
                this.mainToolbar[i].TabStop     = false;
                // Main Toolbar Button ToolTip
                if(mainToolbar[i].Equals(btnMainToolbarFourChannel))
                {
                    // The loop makes every other button visible, so this branch is what keeps the
                    // four-channel button hidden after the earlier Visible = false.
                    this.mainToolbar[i].Visible = false;
                } // end if
                else
                {
                    this.mainToolbar[i].Visible = true;
                } // end else

                // Tooltips are matched by index, so MTooltimLabel needs at least 16 entries in the
                // same order as mainToolbar. A shorter array throws here.
                this.toolTip1.SetToolTip(this.mainToolbar[i], LanguageClass.MTooltimLabel[i]);
            }
            // Both label arrays are walked by deviceName.Length; this relies on both having four
            // entries.
            for (int i = 0; i < this.deviceName.Length; i++)
            {
                if (this.deviceName[i] != null)
                {
                    this.deviceName[i].Text = "";
                }   // end if

                if (this.deviceZoom[i] != null)
                {
                    this.deviceZoom[i].Text = "";
                }   // end if
            }   // end for

            // Set Image Effect Label :
            lblEffectTitle.Text   = LanguageClass.MImageEffect[0];
            // MImageEffect is read by fixed index 0 to 4: title, brightness, contrast, hue,
            // saturation.
            lblBrightness.Text   = LanguageClass.MImageEffect[1];
            lblContrast.Text     = LanguageClass.MImageEffect[2];
            lblHue.Text          = LanguageClass.MImageEffect[3];
            lblSaturation.Text   = LanguageClass.MImageEffect[4];

            // Set Image Effect Buttons : default and save
            btnEffectDefault.Text = LanguageClass.MDeButton;
            btnEffectSave.Text = LanguageClass.MSaveButton;

            // The two buttons split the saturation slider's width with a 12 px gap and share its
            // left and right edges. Example: slider Left 10, Width 200 gives Default Left 10,
            // Width 94, and Save Left 116, Width 94, ending at 210.
            btnEffectDefault.Left = wtb_Image_Saturation.Left;
            btnEffectDefault.Width = wtb_Image_Saturation.Width / 2 - 6;
            btnEffectSave.Left = wtb_Image_Saturation.Left + (wtb_Image_Saturation.Width / 2 + 6);
            btnEffectSave.Width = btnEffectDefault.Width;
            btnEffectSave.Visible = true;

            // Sets the input-size caption from LanguageClass.
            label24.Text = LanguageClass.MInputsize;
            // Set Video Config.
            grp_Set_GroupBox.Text = LanguageClass.VLabel[0];
            // The video settings group is labelled here but starts hidden.
            grp_Set_GroupBox.Visible = false;

            // VLabel entries 1 to 12 are assigned to controls by fixed index, so reordering that
            // array moves the captions to different controls.
            groupBox2.Text = LanguageClass.VLabel[1];
            groupBox3.Text = LanguageClass.VLabel[2];
            label14.Text = LanguageClass.VLabel[3];

            label12.Text = LanguageClass.VLabel[4];
            label10.Text = LanguageClass.VLabel[5];
            label2.Text = LanguageClass.VLabel[6];
            label5.Text = LanguageClass.VLabel[7];
            label6.Text = LanguageClass.VLabel[8];
            label1.Text = LanguageClass.VLabel[9];
            label8.Text = LanguageClass.VLabel[10];

            btnVideoResolConfigConfirm.Text = LanguageClass.VLabel[11];
            btnVideoResolConfigCancel.Text = LanguageClass.VLabel[12];

            // Program Title
            this.Text = CommonClass.PROGRAM_TITLE;

            // The form can grow to fit its contents but never shrinks below them.
            AutoSizeMode = AutoSizeMode.GrowOnly;

            // Background event Register
            AsyncWorker = new EventWorker();
            // Events raised by AsyncWorker are handled on OnAsyncEvent.
            AsyncWorker.eventHandler += OnAsyncEvent;

            // Thumbnail List View order
            if (!IsThumbnailDescending)
            {
                // Oldest first 
                lvThumbnail.ListViewItemSorter = new ListViewAscendingComparer();
            }
            else
            {
                // Newest first
                lvThumbnail.ListViewItemSorter = new ListViewDescendingComparer();
            }
            // The comparer is fixed from IsThumbnailDescending at construction time, and the list
            // starts hidden.
            lvThumbnail.Visible = false;
        }   // end constructor

        #region Event Methods
        //-------------------------------------------------------------
        /// <summary>
        /// Form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Log seperator
            CommonUtils.LogWriter("======================================================================");

            // Use KeyDown event on MainForm 
            this.KeyPreview  = true;
            // With KeyPreview on, the form gets key events before the focused control does.
            this.ActiveControl = pnlMainLeft;

            // Set minimum screen size
            if((System.Windows.Forms.Screen.FromHandle(this.Handle).WorkingArea.Height > 768))
            {
                // On a work area taller than 768 px, the current form size becomes the minimum. On
                // shorter screens the minimum drops to 1000 x 720 so the window can still fit.
                this.MinimumSize = new System.Drawing.Size(this.Width, this.Height);
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size(1000, 720);
            }

            // Register the event to change the account and to detect the sleep state
            SystemEvents.SessionSwitch += new SessionSwitchEventHandler(this.SystemEvents_SessionSwitch);

            // Stores this process's id in MyProcessID.
            this.MyProcessID = Process.GetCurrentProcess().Id;

            // Extension Unit Console window
            ExUnit.CreateExUnitDebugConsole();

            // Set Video Config.
            this.cbVideoFormat.Items.Add("MJPG");
            // Only one format (MJPG) and one resolution (1280 x 720) are offered, and index 0
            // selects them.
            this.cbVideoFormat.SelectedIndex = 0;
            this.cbVideoResolution.Items.Add("1280 x 720");
            this.cbVideoResolution.SelectedIndex = 0;
            // Missing keys fall back to "0", and empty values skip the assignment. Convert.ToInt16
            // throws FormatException on non-numeric text, and NumericUpDown.Value throws
            // ArgumentOutOfRangeException for a number outside the control's range.
            string frameIvalue = CommonUtils.Read(this.SECT_SETTING, "IFrame", "0");
            if (frameIvalue != null && frameIvalue != "")
            {
                this.nud_Frame_Interval_I.Value = Convert.ToInt16(frameIvalue);
            }
            string framePvalue = CommonUtils.Read(this.SECT_SETTING, "PFrame", "0");
            if (framePvalue != null && framePvalue != "")
            {
                this.nud_Frame_Interval_P.Value = Convert.ToInt16(framePvalue);
            }
            // The raw text goes into the text box first and then into the trackbar. TrackBar.Value
            // throws if the number is outside its Minimum to Maximum range.
            this.txt_Quality.Text = CommonUtils.Read(this.SECT_SETTING, "Quality", "0");
            if (this.txt_Quality.Text != null && this.txt_Quality.Text != "")
            {
                this.tkb_Quality.Value = (int)Convert.ToInt16(this.txt_Quality.Text);
            }

            // Initialize Video
            this.OnInitialize();

            // Save file format
            if (CommonClass.IsImageSavePng)
            {
                // DEF_IMAGE_EXT is set only after OnInitialize returns, so code running inside
                // OnInitialize still sees the previous extension.
                CommonClass.DEF_IMAGE_EXT = ".png";
            }
            else
            {
                CommonClass.DEF_IMAGE_EXT = ".jpg";
            }
            // Calendar view load
            this.lbMediaMonth.Visible = false;

            // Calendar DayValue 
            for (int i = 1; i <= 35; i++) this.calDayValue[i] = i;
            // Calendar Label Initialize
            CalInitLabel();
            
            // 날짜정의
            if (fPreMonth() == true)
                this.calendarDate = System.DateTime.Now.AddMonths(1);
            else
                this.calendarDate = System.DateTime.Now;

            // 현재 날짜를 파라미터로 지정 -> lvThumbnail에 표출하기 위함
            this.SelectMonth(this.calendarDate);

            // OnLoadBackground runs after SelectMonth has been called for the calendar date.
            this.OnLoadBackground();

            // Channel View 2: List, 3: captured
            this.OnChannelView(2);
            // The channel view is set to 2 before OnInitEffect runs.
            this.OnInitEffect();

            // Disable CCustomControls for Main form
            this.OnSetControlEnable(false);

            // Capture Device device notification register
            this.CapDevNotifyHandle = Dbt.RegisterNotification(this.Handle, new Guid("65E8773D-8F56-11D0-A3B9-00A0C9223196"));
            
            // Device Status Timer
            this.tmDeviceStatus.Interval    = DEVICE_CHECK_PERIOD;
            // The timer stays off; instead, the status thread started on the next line polls every
            // DEVICE_CHECK_PERIOD. That thread uses Invoke, so it can start only here, after the
            // window handle exists.
            this.tmDeviceStatus.Enabled     = false;
            this.DeviceStatusThreadStart();

            // Delayed Init Timer
            this.tmDelayedInit.Interval     = 500;
            // tmDelayedInit fires 500 ms after Load, once the form is on screen.
            this.tmDelayedInit.Enabled      = true;

            // The window is maximized as the last setup step before logging that the form is
            // initialized.
            this.MaximizeWindow();

            CommonUtils.PrintLine("Application form is initialized.");
        }   // end event handler
        #endregion

        #region Common Methods : Utilities
        //---------------------------------------------------------------------
        /// <summary>
        /// File using thumbnails that occur lvThumbnail view load function
        /// </summary>
        private void ImageLoadThreadStart()
        {
            // Loads today's thumbnails off the UI thread. A new Thread is a foreground thread by
            // default, so the process stays alive until the load finishes.
            Thread tr = new Thread(this.DoThumbnailLoad);
            tr.Start();
        }   // end voi

        private void DoThumbnailLoad()
        {
            // The date is passed as a yyyy-MM-dd string, the same format lblCalNum_Click builds.
            MediaFileLoad(DateTime.Now.ToString("yyyy-MM-dd"));
        }   // end void

        private void DoThumbnailLoadWorker(object sender, DoWorkEventArgs e)
        {
            // Same load as DoThumbnailLoad, shaped as a BackgroundWorker DoWork handler.
            MediaFileLoad(DateTime.Now.ToString("yyyy-MM-dd"));
        }   // end void
        #endregion

        //---------------------------------------------------------------------
        private void DoBackgroundUvcWork(JobItemId no, int wParam, int lParam, int wait)
        {
            // Requests made before the worker thread has set its running flag, or after cleanup
            // has nulled the queue, are dropped and only logged.
            if(UvcRequestThreadRunning == false || this.uvcWorkerQueue == null)
            {
                CommonUtils.PrintLine("# " + (this.uvcWorkerQueue == null ? "null" : this.uvcWorkerQueue.ToString()) + " running: " + UvcRequestThreadRunning.ToString());
                return;
            }

            // The flag is set before the job is queued. From then on the worker discards every
            // non-auto-focus job it takes while more jobs remain queued, until a job is processed.
            if (no == JobItemId.JOB_AUTO_FOCUS)
                this.IsAutoFocusRequest = true;

            // iUvcWaitCount is overwritten on each call; the shorter overloads reset it to 0.
            this.iUvcWaitCount = wait;

            // Every JobItem field is assigned before the item is queued.
            JobItem item;
            item.no = no;
            item.wParam = wParam;
            item.lParam = lParam;

            // The worker thread receives the job through Take in UvcRequestThreadRun.
            this.uvcWorkerQueue.Add(item);
        }
        private void DoBackgroundUvcWork(JobItemId no, int wParam, int lParam)
        {
            // Shorter overloads fill the missing arguments with 0.
            DoBackgroundUvcWork(no, wParam, lParam, 0);
        }
        private void DoBackgroundUvcWork(JobItemId no)
        {
            DoBackgroundUvcWork(no, 0, 0, 0);
        }

        /// <summary>
        /// Event Handler for UVC Worker
        /// </summary>
        /// <param name="work"></param>
        //---------------------------------------------------------------------
        private void UvcRequestDoWork(JobItem work)
        {
            // IsUvcServicing is true only while a job is being dispatched. If a handler throws, it
            // stays true and the exception ends the worker loop.
            IsUvcServicing = true;

            // wParam is passed to every handler below; lParam is used only by JOB_EFFECT_SET.
            switch (work.no)
            {
                // A camera status job also reads the pixel distance, in the same pass.
                case JobItemId.JOB_STAT_CAMERA:         //-- Get status
                        UvcCameraGetStatus(work.wParam);
                        UvcCameraGetPixDist(work.wParam);
                        break;
                case JobItemId.JOB_STAT_CAPTURE:
                        UvcCaptureGetStatus(work.wParam);
                        break;

                // One version job runs three queries in a row: version, product date and serial
                // number.
                case JobItemId.JOB_STAT_VERSION:
                        UvcCameraGetVersion(work.wParam);
                        UvcCameraProductDate(work.wParam);
                        UvcCameraGetSerialNo(work.wParam);
                        break;

                case JobItemId.JOB_STAT_DEVTYPE:
                        UvcCameraGetType(work.wParam);
                        break;

                case JobItemId.JOB_AUTO_FOCUS:
                        UvcCameraAutoFocus(work.wParam);
                        break;

                case JobItemId.JOB_NEAR_FOCUS:
                        UvcCameraNearFocus(work.wParam);
                        break;

                case JobItemId.JOB_FAR_FOCUS:
                        UvcCameraFarFocus(work.wParam);
                        break;

                case JobItemId.JOB_LED_ON:
                        UvcCameraLedOn(work.wParam);
                        break;

                case JobItemId.JOB_LED_OFF:
                        UvcCameraLedOff(work.wParam);
                        break;

                case JobItemId.JOB_INIT_EFFECT:
                        UvcCameraEffectLoad(work.wParam);
                        break;

                case JobItemId.JOB_EFFECT_SET:
                        UvcCameraEffectSet(work.wParam, work.lParam);
                        break;

                case JobItemId.JOB_EFFECT_DEFAULT:
                        UvcCameraEffectDefault(work.wParam);
                        break;

                case JobItemId.JOB_SET_DATE:
                        UvcCameraSetDate(work.wParam);
                        break;

                case JobItemId.JOB_SET_TIME:
                        UvcCameraSetTime(work.wParam);
                        break;

                case JobItemId.JOB_OCR_CHECK:
                        // The OCR check runs only for a channel with a valid capture device, and
                        // its result is stored as that channel's bTempSensor.
                        int ch = work.wParam;
                        if (IsCaptureDeviceValid(ch))
                            this.videoChannel[ch].bTempSensor = this.OCRCheckTempText(ch);   // Display the temperature sensor value in figures

                        break;

                // Manual focus jobs are accepted but do nothing here.
                case JobItemId.JOB_MANUAL_FOCUS:
                        break;

                // JOB_ITEM_NONE and any unlisted id fall through without work.
                default:
                        break;
            }   // end switch

            IsUvcServicing = false;
        }   // end void

        /// <summary>
        /// Background UVC Worker thread
        /// </summary>
        //---------------------------------------------------------------------
        private void UvcRequestThreadRun()
        {
            JobItem work;       // current job status
            JobItem prev;       // previous job status
            // prev starts as JOB_ITEM_NONE, so the first real job can never be treated as a
            // repeat.
            prev.no     = JobItemId.JOB_ITEM_NONE;
            prev.wParam = 0;
            prev.lParam = 0;

            try
            {   // loop for back ground work
                // The running flag is set on this thread, so DoBackgroundUvcWork drops any request
                // made before this line runs.
                UvcRequestThreadRunning = true;

                while(UvcRequestThreadRunning)
                {
                    if (uvcWorkerQueue == null) break;

                    // Take hands this loop the next queued job.
                    work = uvcWorkerQueue.Take();

                    // Filtering applies only while more jobs are waiting, so the last queued job
                    // is always run. Example: prev is STAT_CAMERA for channel 1, and the queue
                    // holds STAT_CAMERA for channel 1 and then LED_ON. The STAT_CAMERA job is
                    // skipped because one job remains, and LED_ON then runs with the queue empty.
                    if (uvcWorkerQueue.Count > 0)
                    {
                        if (this.IsAutoFocusRequest == true && work.no != JobItemId.JOB_AUTO_FOCUS)
                        {   // skip AF worker queue
                            System.Diagnostics.Trace.WriteLine("AutoFocus Skip: " + work.wParam.ToString() + " " + work.lParam.ToString());
                            continue;
                        }   // end if

                        // A repeat must match the previous job's id and wParam; lParam is ignored.
                        // Only status and near/far focus jobs are dropped as repeats.
                        if (work.no == prev.no && work.wParam == prev.wParam)
                        {   // Compared with the immediately preceding task and remove the task that duplicates
                            if (work.no == JobItemId.JOB_STAT_CAMERA   ||
                                work.no == JobItemId.JOB_STAT_CAPTURE  ||
                                work.no == JobItemId.JOB_NEAR_FOCUS    ||
                                work.no == JobItemId.JOB_FAR_FOCUS       )
                            {
                                System.Diagnostics.Trace.WriteLine("UvcThread : Skip: " + work.wParam.ToString() + " " + work.lParam.ToString());
                                continue;
                            } // end if
                        }   // end if
                    }   // end if

                    // Any exception from a handler other than a thread abort leaves the loop
                    // through the catch blocks below, which ends the worker and runs cleanup.
                    UvcRequestDoWork(work);
                    // The auto-focus flag is cleared after any processed job, not only an
                    // auto-focus one.
                    IsAutoFocusRequest = false;
                    this.iUvcReqCount++;

                    // Skipped jobs do not update prev, so repeats are compared against the last
                    // job that actually ran.
                    prev = work;
                }   // end while
            }   // end try
            catch(ThreadAbortException te)
            {
                // ResetAbort stops the abort from being raised again at the end of the catch, so
                // the thread goes on to UvcRequestThreadCleanup.
                Thread.ResetAbort();
                CommonUtils.PrintLine((string)te.ExceptionState);
            }   // end catch
            catch(Exception except)
            {
                // Any other exception is logged, and the loop is not restarted.
                CommonUtils.PrintLine(except.ToString());
            }   // end catch

            // Job for cancelation
            UvcRequestThreadCleanup();
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Used for flushing a pending working queue 
        /// </summary>
        private void UvcRequestThreadFlush()
        {
            // Discards pending jobs while leaving the worker thread and the queue in place.
            if (this.uvcWorkerQueue != null)
            {
                while (this.uvcWorkerQueue.Count > 0)
                {
                    this.uvcWorkerQueue.Take();
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Used for disposal of this resources
        /// </summary>
        private void UvcRequestThreadCleanup()
        {
            // Clears the flag first so that new requests are refused. It then empties the queue
            // and drops it.
            UvcRequestThreadRunning = false;
            if (this.uvcWorkerQueue != null)
            {
                while (uvcWorkerQueue.Count > 0)
                {
                    uvcWorkerQueue.Take();
                }

                // With the queue null, the loop's null check makes a restarted worker break out at
                // once, so the queue must be recreated before UvcRequestThreadStart is called
                // again.
                this.uvcWorkerQueue = null;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Used for start background worker thread for UVC handling
        /// </summary>
        private void UvcRequestThreadStart()
        {
            // A new foreground thread runs UvcRequestThreadRun; the running flag is set only once
            // it starts.
            UvcRequestThread = new Thread(this.UvcRequestThreadRun);
            UvcRequestThread.Start();
        }
        //---------------------------------------------------------------------
        private void UvcRequestThreadStop()
        {
            // Abort interrupts a worker that is waiting in Take. Its catch resets the abort and
            // runs cleanup, which nulls the queue.
            UvcRequestThreadRunning = false;
            if (UvcRequestThread != null)
            {
                UvcRequestThread.Abort();
                UvcRequestThread = null;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Used for starting a background worker thread to check Device  
        /// </summary>
        //---------------------------------------------------------------------
        private void DeviceStatusThreadRun()
        {
            try
            {
                // Sleeping comes first, so the first status check happens one DEVICE_CHECK_PERIOD
                // after start.
                DeviceStatusThreadRunning = true;
                while (DeviceStatusThreadRunning)
                {
                    // Invoke blocks this thread until OnCheckDeviceStatus has run on the UI
                    // thread. If Invoke throws, for example once the form is disposed, the generic
                    // catch logs it and the loop ends.
                    Thread.Sleep(DEVICE_CHECK_PERIOD);
                    this.Invoke((MethodInvoker)(() => {
                            this.OnCheckDeviceStatus();
                        }
                    ));
                }
            }
            catch (ThreadAbortException e)
            {
                Thread.ResetAbort();
                CommonUtils.PrintLine((string)e.ExceptionState);
            }
            catch (Exception e)
            {
                CommonUtils.PrintLine(e.ToString());
            }

            DeviceStatusThreadCleanup();
        }

        private void DeviceStatusThreadCleanup()
        {
            // Only the running flag is reset; the thread reference is cleared by
            // DeviceStatusThreadStop.
            DeviceStatusThreadRunning = false;
        }
        //---------------------------------------------------------------------
        private void DeviceStatusThreadStart()
        {
            // Started from MainForm_Load after the window handle exists, which the thread's Invoke
            // calls need.
            DeviceStatusThread = new Thread(this.DeviceStatusThreadRun);
            DeviceStatusThread.Start();
        }
        //---------------------------------------------------------------------
        private void DeviceStatusThreadStop()
        {
            // Clears the flag before calling Abort; the run method's catch resets the abort and
            // exits.
            DeviceStatusThreadRunning = false;
            if (DeviceStatusThread != null)
            {
                DeviceStatusThread.Abort();
                DeviceStatusThread = null;
            }
        }
        //-----------------------------------------------------------------------------
        // Calendar Label Initialize 
        //-----------------------------------------------------------------------------
        private void CalInitLabel()
        {
            // Labels 1 to 35 come from getTargetLabel. The click handler is added on each call, so
            // calling this twice would make each click load the media twice.
            for (int i = 1; i <= 35; i++)
            {
                Label label = this.getTargetLabel(i);
                label.Click += new EventHandler(this.lblCalNum_Click);
                label.Text = "";
            }
        }

        private void lblCalNum_Click(object sender, EventArgs e)
        {
            // The sender is always one of the calendar day labels wired in CalInitLabel.
            Label tmpLabel = (Label)sender;
            string sTime = "";
            // An empty label stands outside the shown month.
            if (tmpLabel.Text == "")
                return;
            // Text longer than two characters marks a day from the previous month, and its first
            // two characters are read as the day number. Example: text "7" with calendarDate in
            // month 3 of year Y gives "Y-03-07".
            if (tmpLabel.Text.Length > 2)   // Prev Month 
            {
                // AddMonths rolls the year back when calendarDate is in January.
                DateTime tmpTime = this.calendarDate.AddMonths(-1);
                sTime = tmpTime.Year.ToString() + "-" + string.Format("{0:00}", tmpTime.Month) + "-" + string.Format("{0:00}", Convert.ToInt16(tmpLabel.Text.Substring(0, 2)));
            }   // end if
            else
            {   
                // The day is zero-padded to two digits so that sTime matches the yyyy-MM-dd form
                // used for today's load.
                sTime = this.calendarDate.Year.ToString() + "-" + string.Format("{0:00}", this.calendarDate.Month) + "-" + string.Format("{0:00}", Convert.ToInt16(tmpLabel.Text));
                // Only a current-month click moves calendarDate to the chosen day. A previous-month
                // click loads that date's media without changing the reference month.
                calendarDate = new DateTime(this.calendarDate.Year, this.calendarDate.Month, Convert.ToInt32(tmpLabel.Text));
            }   // end else

            // The date string built above selects which day's media MediaFileLoad reads.
            MediaFileLoad(sTime);       // Media File Read
        }

        //-----------------------------------------------------------------------------
        // 미디어 저장 연-월에 대해 연도-월 조회 모드 활성화
        //-----------------------------------------------------------------------------
        private int CalAddMonthForMedia()
        {
            // The list is hidden and cleared before each scan, so it shows only the months found
            // by this call.
            this.lbMediaMonth.Visible = false;
            this.lbMediaMonth.Items.Clear();

            string[] storagePaths = { CommonClass.ImageDirPath,  CommonClass.VideoDirPath };
            foreach (string path in storagePaths)
            {
                if (Directory.Exists(path))
                {
                    // get directory list
                    List<string> yearDirPaths = new List<string>(Directory.EnumerateDirectories(path));
                    foreach (string yearPath in yearDirPaths)
                    {
                        if (string.IsNullOrEmpty(yearPath)) continue;
                        // Both the image root and the video root are scanned; a month found in
                        // both is listed only once.
                        FileAttributes yearAttr = File.GetAttributes(yearPath);
                        if (yearAttr.HasFlag(FileAttributes.Directory) == false) continue;

                        List<string> monthDirPaths = new List<string>(Directory.EnumerateDirectories(yearPath));
                        foreach (string monthPath in monthDirPaths)
                        {
                            if (string.IsNullOrEmpty(monthPath)) continue;
                            FileAttributes monthAttr = File.GetAttributes(monthPath);
                            if (monthAttr.HasFlag(FileAttributes.Directory)==false) continue;

                            List<string> checkDayDirPaths = new List<string>(Directory.EnumerateDirectories(monthPath));
                            // A month folder counts only if it has at least one day subfolder;
                            // files placed directly in it are ignored.
                            if (checkDayDirPaths.Count <= 0) continue;

                            // Year and month folder names must be numeric. Convert.ToInt32 throws
                            // FormatException on anything else, and nothing in this method catches
                            // it.
                            int year = Convert.ToInt32(Path.GetFileName(yearPath));     // Year
                            int month = Convert.ToInt32(Path.GetFileName(monthPath));   // Month

                            // The month is zero-padded, so month folders named "3" and "03" both
                            // give the same "Y/03" entry, and the Contains check keeps only one.
                            string timeString = year.ToString() + "/" + string.Format("{0:00}", month);

                            if (!this.lbMediaMonth.Items.Contains(timeString)) this.lbMediaMonth.Items.Add(timeString);
                        }   // end foreach

                        // The list sorts as strings, which matches date order when every year has
                        // four digits.
                        this.lbMediaMonth.Sorted = true;
                    }   // end foreach
                }   // end if
            }   // end foreach

            // Returns how many distinct year/month entries were found; 0 means neither root has
            // any day folders.
            return this.lbMediaMonth.Items.Count;
        }
        //-----------------------------------------------------------------------------

        private void CalCleanupDayDirectory(string dirPath)
        {
            // The given day folder must exist; its parent and grandparent supply the month and
            // year names.
            if (string.IsNullOrEmpty(dirPath)) return;
            if (!Directory.Exists(dirPath)) return;
            string monthPath = Directory.GetParent(dirPath).FullName;
            string yearPath = Directory.GetParent(monthPath).FullName;

            string day = Path.GetFileName(dirPath);
            string month = Path.GetFileName(monthPath);
            string year = Path.GetFileName(yearPath);

            // The same year/month/day path is rebuilt under both the image and the video root, so
            // emptying a day in one tree also checks its counterpart in the other.
            string[] storagePaths = { CommonClass.ImageDirPath + "\\\\" + year + "\\\\" + month + "\\\\" + day,
                                      CommonClass.VideoDirPath + "\\\\" + year + "\\\\" + month + "\\\\" + day };
            foreach (string path in storagePaths)
            {
                if (string.IsNullOrEmpty(path)) continue;
                if (!Directory.Exists(path)) continue;

                List<string> files = new List<string>(Directory.EnumerateFiles(path));
                // Only files are counted. A day folder holding only subfolders passes this check,
                // but Directory.Delete without the recursive flag throws on it, and the error is
                // logged.
                if (files.Count <= 0)
                {
                    try
                    {
                        Directory.Delete(path);
                    }
                    catch(Exception e)
                    {
                        CommonUtils.PrintLine(e.ToString());
                    }
                }
            }
        }
    }   // end class MainForm
}   // end namespace
