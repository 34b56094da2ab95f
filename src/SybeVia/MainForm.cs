/*
 * Main window of a video capture application that works with camera devices through DirectShow,
 * FFmpeg and a device extension-unit library, with preview boxes, toolbars, a thumbnail list and a
 * month calendar. When the window handle is created, an Options entry is added to the window's
 * system menu. OnAsyncEvent carries work events from other threads onto the UI thread and picks a
 * handler by the event's work id. OnExUnitCtl is handed to the options dialog as a callback, so
 * extension-unit requests from that dialog are sent for the channel held in ActiveChannel.
 * OnOsdInit builds an overlay form owned by this window, and MouseHookMouseDown hides the month
 * list when a click lands outside it.
 */
namespace SybeVia
{
    using System;
    using System.Drawing;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using CommonUtilsLib;
    using DirectShowLib;
    using DirectShowLib.Dvd;
    using DoubleBufferControl;
    using ExtensionUnitLib;
    using FFmpegManagerLib;

    /// <summary>
    /// This is the main form of the application.
    /// It contains controls and menus which the user can use to modify the process.
    /// </summary>
    public partial class MainForm : Form
    {
        private FFmpegManager ffmpegEncoder;
        private MainForm.EventWorker AsyncWorker;
        private int MyProcessID;
        private int RemoteProcessID;
        private bool IsConsoleActive;
        private bool NeedDeviceUpdate;
        private int NormWidth;
        private int NormHeight;
        private bool IsDeviceScanInit;

        private bool IsBrightnessNoSet;
        private bool IsContrastNoSet;
        private bool IsHueNoSet;
        private bool IsSaturationNoSet;

        private bool isCtrlPressed;

        /// <summary>
        /// Auto Measure
        /// </summary>
        private MeasureView measureForm;

        /// <summary>
        /// Windows Messages
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Private message ids in the application-defined range of Windows messages (0x8000
        /// upward); each value must stay distinct so a receiver can tell the messages apart.
        /// </summary>
        private const int WM_APP = 0x8001;
        private const int WM_VALMELIN_LOADED = 0x8002;
        private const int WM_VALMELIN_RECORD = 0x8003;
        private const int WM_VALMELIN_STOP = 0x8004;
        private const int WM_VALMELIN_CLOSING = 0x8005;
        private const int WM_VALMELIN_CLOSED = 0x8006;

        private const int REC_THUMB_STRIPE_WIDTH = 18;

        private const int REC_THUMB_MARK_WIDTH = 30;
        private const int SEND_REQ_AUTO_FOCUS = 1;
        private const int SEND_REQ_NEAR_FOCUS = 2;
        private const int SEND_REQ_FAR_FOCUS = 3;
        private const int SEND_REQ_LED_ON = 5;
        private const int SEND_REQ_LED_OFF = 6;
        private const int SEND_REQ_EFFECT_DEFAULT = 8;
        private const int SEND_REQ_AUTO_FOCUS_COMMAND = 9;
        public const int STOP_WAIT_MSEC = 30;


        #region Components

        private System.ComponentModel.IContainer components;

        private Button btnMainToolbarCapture;
        private Button btnMainToolbarRecord;
        private Button btnMainToolbarAutoMeasure;
        private Button btnMainToolbarAutoFocus;
        private Button btnMainToolbarNearFocus;
        private Button btnMainToolbarFarFocus;
        private Button btnMainToolbarOneChannel;

        private GroupBox grp_Device_Name;
        private Label lbl_Device_Name_2;
        private Label lbl_Device_Name_1;

        private GroupBox grp_Image_Effect;
        private Label lbl_Image_Saturation;
        private Label lblSaturation;
        private Label lbl_Image_Hue;
        private Label lblHue;
        private Label lbl_Image_Contrast;
        private Label lblContrast;
        private Label lbl_Image_Brightness;
        private Label lblBrightness;

        private Label lblEffectTitle;
        private Label label24;

        private Button btn_Main_Input_Size;
        private Button btnMainExpandTop;
        private Button btnMainExpandLeft;
        private Button btnMainExpandBottom;

        private ContextMenuStrip mnuScreen;
        private ToolStripMenuItem mnuNormalScreenItem;

        private ContextMenuStrip mnuMedia;
        private ToolStripMenuItem mnuMediaDeleteItem;
        private Label lbl_Device_Zoom_2;
        private Label lbl_Device_Zoom_1;
        private ToolStripMenuItem mnuMediaSaveAsItem;

        private GroupBox grp_Set_GroupBox;
        private GroupBox groupBox3;
        private TrackBar tkb_Quality;
        private TextBox txt_Quality;
        private Label label8;
        private NumericUpDown nud_Frame_Interval_P;
        private Label label1;
        private NumericUpDown nud_Frame_Interval_I;
        private Label label6;
        private GroupBox groupBox2;
        private ComboBox cbVideoResolution;
        private Label label5;
        private ComboBox cbVideoFormat;
        private Label label2;
        private TextBox txt_LR;
        private CheckBox chk_LR;
        private Label label10;
        private NumericUpDown nud_Frame_Speed;
        private Label label12;
        private TextBox txt_Video_Standard;
        private Label label14;
        private Button btnVideoResolConfigCancel;
        private Button btnVideoResolConfigConfirm;
        private Button btnEffectDefault;
        private Label lblCapturing1;
        private Label lblCapturing0;
        public System.Windows.Forms.Timer tmCapture;
        private ToolTip toolTip1;
        private ColorSlider.ColorSlider wtb_Image_Brightness;
        private ColorSlider.ColorSlider wtb_Image_Saturation;
        private ColorSlider.ColorSlider wtb_Image_Hue;
        private ColorSlider.ColorSlider wtb_Image_Contrast;
        private Button btnMainToolbarTemp;
        private Button btnMainToolbarFullScreen;
        private Button btnMainToolbarTwoChannel;

        private Label lblCalNum_1;
        private ListBox lbMediaMonth;
        private Label lblCalNum_29;
        private Label lblCalNum_35;
        private Label lblCalNum_22;
        private Label lblCalNum_34;
        private Label lblCalNum_28;
        private Label lblCalNum_33;
        private Label lblCalNum_32;
        private Label lblCalNum_27;
        private Label lblCalNum_31;
        private Label lblCalNum_30;
        private Label lblCalNum_26;
        private Label lblCalNum_25;
        private Label lblCalNum_24;
        private Label lblCalNum_23;
        private Label lblCalNum_15;
        private Label lblCalNum_21;
        private Label lblCalNum_8;
        private Label lblCalNum_20;
        private Label lblCalNum_14;
        private Label lblCalNum_19;
        private Label lblCalNum_7;
        private Label lblCalNum_18;
        private Label lblCalNum_13;
        private Label lblCalNum_17;
        private Label lblCalNum_6;
        private Label lblCalNum_16;
        private Label lblCalNum_12;
        private Label lblCalNum_5;
        private Label lblCalNum_11;
        private Label lblCalNum_4;
        private Label lblCalNum_10;
        private Label lblCalNum_3;
        private Label lblCalNum_9;
        private Label lblCalNum_2;
        private Label lblCurrentMonth;
        private Button btnMainToolbarManualMeasure;
        private DoubleBufferPanel pnlMainTop;
        private DoubleBufferPanel pnlMainBottom;
        private DoubleBufferPanel pnlMainLeft;
        private DoubleBufferPanel pnlDeviceIcon_1;
        private DoubleBufferPanel pnlDeviceIcon_0;
        private DoubleBufferPanel pnlImageEffectTitle;
        private DoubleBufferPanel pnl_Input_Image_Size;
        private DoubleBufferPanel pnlMainView;
        private DoubleBufferPanel pnl_cal_User_Month;
        private DoubleBufferPanel pnl_Calendar_Next;
        private DoubleBufferPanel pnl_Calendar_Previous;
        private Button btnMainToolbarFourChannel;
        private Button btnMainToolbarLed;
        private Button btnMainToolbarInfo;
        private PictureBox picMainPreview_1;
        private PictureBox picMainPreview_0;
        private PictureBox picMainPreview_2;
        private PictureBox picMainPreview_3;
        private Label lblCapturing2;
        private Label lblCapturing3;
        private System.Windows.Forms.Timer tmEffectDefault;
        private ContextMenuStrip mnuClearImage;
        private ToolStripMenuItem mnuClearImageItem;
        private ContextMenuStrip mnuChannel;
        private ToolStripMenuItem mnuChannelControlItem;
        private System.Windows.Forms.Timer tmDeviceStatus;
        private Label lbl_Device_Zoom_4;
        private Label lbl_Device_Zoom_3;
        private Label lbl_Device_Name_4;
        private Label lbl_Device_Name_3;
        private DoubleBufferPanel pnlDeviceIcon_3;
        private DoubleBufferPanel pnlDeviceIcon_2;
        private ListView lvThumbnail;
        private Button btnMainToolbarRotation;
        private System.Windows.Forms.Timer tmDelayedInit;
        private ToolStripMenuItem mnuAutoFocusItem;
        private ToolStripMenuItem mnuScreenRotateItem;
        private ToolStripSeparator toolStripSeparator1;
        private Button btnMainToolbarRuler;
        private ToolStripMenuItem mnuChannelRulerConfigItem;
        private ColorDialog colorDlgRuler;
        private ToolStripMenuItem openMediaFolderToolStripMenuItem;
        private Button btnEffectSave;
        private System.Windows.Forms.Timer tmRecIndicator;
        private Label lblRecIndicator;

        /// <summary>
        /// With bRevert set to false, GetSystemMenu returns a handle to the window's own copy of
        /// the system menu, which AppendMenu can then change.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// uFlags takes the MF_ values below; uIDNewItem is the command id that Windows reports in
        /// WM_SYSCOMMAND when the new item is chosen.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem, string lpNewItem);

        #endregion Components

        private Bitmap ImgBackground;
        private Bitmap ImgCapturing;
        private Bitmap ImgPaused;
        private Bitmap ImgUsbActive;
        private Bitmap ImgUsbConnected;
        private Bitmap ImgUsbDisconnected;
        private DateTime calendarDate;
        private bool IsCapturing;

        private bool bMaximize; // True if the window is to be maximized once menu is closed.

        private bool FullScreen;
        private bool IsFullScreenChanging;
        private bool IsRecIndicatorOn;

        private int iMinBrightness;
        private int iMinContrast;
        private int iMinHue;
        private int iMinSaturation;
        private int iMaxBrightness;
        private int iMaxContrast;
        private int iMaxHue;
        private int iMaxSaturation;
        private int iDefBrightness;
        private int iDefContrast;
        private int iDefHue;
        private int iDefSaturation;

        private ButtonBorderStyle[] sBorderStyle;
        private Button[] mainToolbar;

        private const int BORDER_SIZE = 2; // Size of the sizing margin

        private int NumChannelStored;
        private bool isChannelEnlarge;
        private int ActiveChannel;
        private int iCaptureSelect;

        private const int DEVICE_CHECK_PERIOD = 1000;
        private Thread DeviceStatusThread;
        private bool DeviceStatusThreadRunning;

        private Thread UvcRequestThread;
        private bool UvcRequestThreadRunning;
        private bool IsUvcServicing;
        private bool IsAutoFocusRequest;
        private int iUvcWaitCount;
        private uint iUvcReqCount;

        private Label[] deviceName;
        private Label[] deviceZoom;
        private DoubleBufferPanel[] deviceIcon;

        private bool IsThumbnailDescending;

        /// <summary>
        /// default dx;
        /// </summary>
        private const int dxVmr7Default = 0;
        private const int dxCrossbarDefault = 1;

        #region Construction & Destruction

        // Windows API constants used in this module   
        public const int WM_SYSCOMMAND = 274;

        /// <summary>
        /// Win32 menu flag values: MF_SEPARATOR (0x800) adds a divider line, MF_BYPOSITION (0x400)
        /// reads a position as an index rather than an id, and MF_STRING (0) adds a text item.
        /// </summary>
        public const int MF_SEPARATOR = 2048;
        public const int MF_BYPOSITION = 1024;
        public const int MF_STRING = 0;
        private const int SYSMENU_ABOUT_ID = 1;

        /// <summary>
        /// Command ids for custom system-menu items; they are kept well below the 0xF000 and higher
        /// range of the built-in system commands, so they cannot collide with them.
        /// </summary>
        public const int IDM_CUSTOMITEM1 = 1000;
        public const int IDM_CUSTOMITEM2 = 1001;

        /// <summary>
        /// The base call comes first so that Handle refers to the new window before the system menu
        /// is fetched. This override runs on every handle creation, and a recreated window gets a
        /// fresh system menu, so the items are added again there. The return values of the menu
        /// calls are not checked.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            IntPtr intPtrSysMenu = GetSystemMenu(Handle, false);
            // The separator is appended first so it sits between the built-in system commands and
            // the new Options item.
            AppendMenu(intPtrSysMenu, MF_SEPARATOR, 0, string.Empty);
            AppendMenu(intPtrSysMenu, MF_STRING, IDM_CUSTOMITEM1, "Options");
        }

        public event EventHandler HandleAsyncWork;

        /// <summary>
        /// The caller's reference is replaced by a new overlay, and any overlay it held before is
        /// not closed here. Because Owner is this form, Windows Forms keeps the overlay above the
        /// form and minimizes it with the form. The ruler colour, width and length are set, but
        /// both rulers start disabled.
        /// </summary>
        public void OnOsdInit(ref PerPixelAlphaForm.AlphaForm osd, Color cr, float width, int length)
        {
            osd = new PerPixelAlphaForm.AlphaForm();
            osd.Owner = this;
            osd.SelectBitmap(null, 255);
            osd.MarkEnabled = false;
            osd.RulerColor = cr;
            osd.RulerWidth = width;
            osd.RulerLength = length;
            osd.HorzRulerEnabled = false;
            osd.VertRulerEnabled = false;
            osd.FormBorderStyle = FormBorderStyle.None;
            osd.BringToFront();
            osd.Visible = true;
            osd.Show();
        }

        /// <summary>
        /// The dialog is modal, so this call blocks until the user closes it. The dialog gets
        /// OnExUnitCtl as its callback, so any extension-unit request it makes goes through this
        /// form's channel mapping.
        /// </summary>
        private void OpenOptionsView()
        {
            OptionForm uxForm = new OptionForm
            {
                TheForm = this
            };
            uxForm.SetOnExUnitCtl(OnExUnitCtl);
            uxForm.ShowDialog();
        }

        /// <summary>
        /// An eid of 0 stands for the active channel: with eid 0 and ActiveChannel 2, the request
        /// goes to VideoGetEID(2). Any other eid is passed through unchanged. xuInfo is passed by
        /// ref, so data that SendPropEx writes into it reaches the caller, and the result code is
        /// returned as is.
        /// </summary>
        private int OnExUnitCtl(int eid, int code, ref XU_PROPEX_DATA xuInfo)
        {
            if (eid == 0)
            {
                eid = this.VideoGetEID(this.ActiveChannel);
            }

            return ExUnit.SendPropEx(eid, code, ref xuInfo);
        }

        /// <summary>
        /// Handlers here touch controls, so they must run on the UI thread. A call from another
        /// thread posts the same method with BeginInvoke and then waits in EndInvoke. That makes
        /// the worker block until the UI thread has finished the handler, much like Invoke. On the
        /// UI thread the re-entered call takes the else branch.
        /// </summary>
        private void OnAsyncEvent(object sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    IAsyncResult r = this.BeginInvoke(new MethodInvoker(() => { this.OnAsyncEvent(sender, e); }));
                    this.EndInvoke(r);
                }
                else
                {
                    // If e is not a WorkEventArgs, the as cast gives null, and reading workId then
                    // throws a NullReferenceException. The catch below catches it and only prints
                    // it.
                    WorkEventArgs a = e as WorkEventArgs;
                    // workId is read as a UIItemId. An id with no case here reaches default and is
                    // ignored.
                    switch ((MainForm.UIItemId)a.workId)
                    {
                        case MainForm.UIItemId.UI_ITEM_STAT_SCOPE:
                            OnUpdateScopeMode(a.wParam);
                            break;
                        case MainForm.UIItemId.UI_ITEM_STAT_CAPTURE:
                            OnUpdateCaptureRequest(a.wParam);
                            break;
                        case MainForm.UIItemId.UI_ITEM_STAT_AUTOFOCUS:
                            OnUpdateAutoFocusRequest(a.wParam);
                            break;
                        case MainForm.UIItemId.UI_ITEM_STAT_EFFECT:
                            VideoEffectLoad(a.wParam, false);
                            break;
                        case MainForm.UIItemId.UI_ITEM_UPDATE_DEVICE:
                            UpdateCameraDevice(false, "");
                            break;
                        case MainForm.UIItemId.UI_ITEM_VALMELIN_START:
                            OnValmelinStart(a.wParam);
                            break;
                        case MainForm.UIItemId.UI_ITEM_VALMELIN_STOP:
                            OnValmelinStop();
                            break;
                        case MainForm.UIItemId.UI_ITEM_CONFIG_RESOL:
                            // For a resolution change, wParam holds the channel and lParam packs
                            // two bytes: bits 8 to 15 are the media index and bits 0 to 7 are the
                            // resolution index. For example, lParam 0x0203 gives media 2 and resol
                            // 3, and any bits above 15 are dropped.
                            int ch = a.wParam;
                            int media = (a.lParam >> 8) & 0xff;
                            int resol = a.lParam & 0xff;
                            OnChangeResolConfig(ch, media, resol);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        /// <summary>
        /// Cursor.Position is in screen coordinates, so the position is taken when this runs, not
        /// from the event that triggered it. Nothing happens while the month list is hidden.
        /// </summary>
        private void MouseHookMouseDown()
        {
            Point point = Cursor.Position;

            if (lbMediaMonth.Visible)
            {
                // ClientRectangle starts at (0,0) in the list box's own coordinates, so the screen
                // point must be turned into client coordinates before Contains can test it. A
                // click inside the list leaves it open, so the user can pick an item.
                if (!lbMediaMonth.ClientRectangle.Contains(lbMediaMonth.PointToClient(point)))
                {
                    lbMediaMonth.Visible = false;
                }
            }
        }

        #endregion Construction & Destruction
    }
}
