/*
 * Runs a measurement window that shows either live camera frames or one still image under a
 * drawing layer, and saves the result as an annotated still. The capture side calls HandleFrame
 * for every frame of every camera. Frames for the selected channel go through PushImage into a
 * queue, and a worker thread started at the end of Load takes only the newest frame and swaps it
 * into the preview on the UI thread. Toolbar clicks are sent to the MainController singleton as
 * actions, and OnNext turns those actions into the controller's DrawObjectType. Many flags are
 * shared with the rest of the program through CommonClass: bNewDraw freezes the background while
 * drawing or saving, the manual-measure flags drive millimetre calibration, and deviceStat and
 * iWindowSelect are static. Load must finish setting up the mode before the worker starts, and
 * FormClosing must stop frames and the worker before it tells the owner the window is closing.
 */
using System;
using System.IO;
using DirectShowCamera;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using SybeVia;
using SybeVia.Model;
using SybeVia.Observer;
using SybeVia.Controller;
using BlockingQueueLib;
using CommonUtilsLib;
using ExtensionUnitLib;
using CaptureLibrary;
using SybeVia.DrawObjects;
using System.Collections.Generic;

namespace SybeVia
{
    /// <summary>
    /// Measurement window. It shows live frames from a worker thread or a loaded still, hosts the
    /// drawing toolbar and the millimetre calibration, and saves annotated stills.
    /// </summary>
    public class MeasureView : System.Windows.Forms.Form, IObserver
    {
        private delegate void HandleFrameCallback(int channel, Bitmap image);
        public List<VideoSource> VideoSrcList;
        private Point mousePoint;
        private bool bNewFrame;
        /// <summary>
        /// Holds the active tool as an int DrawItem value. ToolbarSelect and the click handler
        /// write it. The click handler reads it to switch a tool off on a second click, and
        /// MouseLeave reads it to keep the active tool's button highlighted.
        /// </summary>
        private int iDrawIndex;
        /// <summary>
        /// Counter used in saved file names. Load takes it from the count parsed out of the loaded
        /// file's name. ImageSave raises it in image mode, and in live mode passes it unchanged
        /// into MediaFileInfo.
        /// </summary>
        private int iImageCount;
        /// <summary>
        /// True when the window measures the still named by strMeasureImage rather than live
        /// frames. The owner sets it before Load. Both channel combos reset it to false after a
        /// switch, and HandleFrame disposes every frame while it is true.
        /// </summary>
        public bool IsMeasureForImage;
        /// <summary>
        /// Static and shared by all instances: the selected channel slot (0 to 3) and the device id
        /// used for SendExUnit.
        /// </summary>
        static public int iWindowSelect = 0;
        static public int iCurrentEID = 0;
        /// <summary>
        /// Lens, mode and pixel data for the current camera. OnUpdateDeviceStatus compares incoming
        /// values against it, Load fills it from a parsed file name in image mode, and ImageSave
        /// builds file names and the embedded tags from it.
        /// </summary>
        static public DeviceStatus deviceStat = new DeviceStatus();
        private string strTempDraw = "0";
        private Bitmap ImgBackground;
        private Bitmap ImgPreview;
        private Bitmap ImgPause;
        private Bitmap ImgCapture;
        private Bitmap ImgOutRange;
        /// <summary>
        /// Starts false, and only OnStillCapture sets it to true, so it stays true for the rest of
        /// the window's life once a still has been saved.
        /// </summary>
        private bool IsStillCaptured;
        private uint frameCount = 0;
        /// <summary>
        /// Path of the still to measure. Load parses it only when it is not empty. After each save
        /// it is replaced by the path just written, so a later image-mode save works from the
        /// newest file.
        /// </summary>
        public string strMeasureImage = "";
        /// <summary>
        /// Also used as the wait in FormClosing, and as the value restored after the property
        /// dialog closes.
        /// </summary>
        private const int FRAME_SLEEP_DEFAULT = 50;
        /// <summary>
        /// Sleep after each displayed frame. It sets the maximum display rate.
        /// </summary>
        private int FrameSleepMiliSeconds = FRAME_SLEEP_DEFAULT;
        /// <summary>
        /// MediaNameParse fills this in Load. Its fields seed deviceStat and iImageCount so a saved
        /// copy carries the loaded file's data.
        /// </summary>
        MediaFileInfo imageMeasure;
        private const int MAX_SUB_FILES = 100;
        public ImageFrameCallback NewFrameCallback = null;
        /// <summary>
        /// Owner-supplied writer for the composed still. When it is null, ImageSave falls back to
        /// creating the dated media folder and capturing the window itself to a JPEG file.
        /// </summary>
        public MediaSaveCallback OnMediaFileSave = null;
        /// <summary>
        /// Raised by button 8 with the selected channel and 0 as its arguments. It is skipped when
        /// unset.
        /// </summary>
        public MessageCallback OnAutoFocus = null;
        /// <summary>
        /// Raised by both channel combos with the new slot and the image-mode flag as 0 or 1. It is
        /// called without a null check, so the owner must set it before any selection change,
        /// including the one UpdateDeviceList causes during Load in live mode.
        /// </summary>
        public MessageCallback OnVideoChannelChange = null;
        /// <summary>
        /// Raised once from FormClosing with the selected channel and 1 if a still was saved or 0
        /// if none was.
        /// </summary>
        public MessageCallback OnCloseMeasurement = null;
        /// <summary>
        /// Created by ImageFrameThreadStart and aborted by ImageFrameThreadStop, which then sets it
        /// back to null.
        /// </summary>
        private Thread ImageFrameThread;
        /// <summary>
        /// Set true by the worker itself as it begins running, so HandleFrame drops frames that
        /// arrive before the worker is ready. It is cleared by ImageFrameThreadStop, by the
        /// cleanup, or when the loop stops on an error.
        /// </summary>
        private bool ImageFrameThreadRunning;
        /// <summary>
        /// Holds the outgoing background only while SetImage swaps in a new one, so the old bitmap
        /// can be disposed after the control has stopped using it.
        /// </summary>
        private Image currentBackgroundImage;

        /// <summary>
        /// One saved drawing set per channel slot, indexed by iWindowSelect. The channel combos
        /// back up the active drawings here before a switch and restore the target slot's set
        /// afterwards.
        /// </summary>
        private SybeVia.Model.Graphic[] graphList = new SybeVia.Model.Graphic[CommonClass.MAX_CHANNEL];
        /// <summary>
        /// Device names by slot, replaced by UpdateDeviceList. An empty or null entry means the
        /// slot has no device and gets no combo entry.
        /// </summary>
        public string[] deviceList = new string[CommonClass.MAX_CHANNEL];
        /// <summary>
        /// Maps a combo index to a device slot. UpdateDeviceList rebuilds it, and the combo
        /// handlers read it to find the new iWindowSelect.
        /// </summary>
        public int[] channelList = new int[CommonClass.MAX_CHANNEL];
        /// <summary>
        /// Hand-off between PushImage on the capture thread and the worker. The worker's cleanup
        /// sets it to null for good, and after that PushImage disposes every frame it is given.
        /// </summary>
        BlockingQueue<Bitmap> imageFrameQueue = new BlockingQueue<Bitmap>();        

        /// <summary>
        /// Designer container. The three timers and the tooltip are created inside it, and Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Drawing surface. Its BackgroundImage is the frame on display: SetImage swaps it,
        /// ImageSave copies it, and Load sets it directly in image mode.
        /// </summary>
        private SybeVia.DrawBox.DrawBox pic_Measurement_Preview;
        private System.Windows.Forms.Label lbl_Measurement_Channel;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_8;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_7;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_6;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_1;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_2;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_3;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_4;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_5;
        private System.Windows.Forms.Panel pnl_Measurement_Title;
        /// <summary>
        /// One-shot timer. OnStillCaptureEnd starts it for 500 ms, and its tick hides the capture
        /// marker.
        /// </summary>
        private System.Windows.Forms.Timer tim_Capture;
        private System.Windows.Forms.Label lbl_Pre_Capturing;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grp_Correction_Group;
        private System.Windows.Forms.Label lbl_Correction_Channel;
        private System.Windows.Forms.Button btn_Correction_Apply;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_Correction_Lenth;
        private System.Windows.Forms.Label lbl_Correction_Lenth;
        private System.Windows.Forms.ComboBox cmb_Correction_Channel;
        private System.Windows.Forms.ComboBox cmb_Measurement_Channel;
        /// <summary>
        /// One-shot timer. Load starts it for 1000 ms so the preview layout can be switched after
        /// the first images arrive.
        /// </summary>
        private System.Windows.Forms.Timer tim_ImageLoad;
        private System.Windows.Forms.Button btn_Measurement_Toolbar_9;
        private System.Windows.Forms.Label lbl_Distant;
        private System.Windows.Forms.Timer tim_NewImage;
        public System.Windows.Forms.Label lbl_Pause;
        private System.Windows.Forms.PictureBox picLblPreview;
        private System.Windows.Forms.PictureBox picLblCapture;
        private System.Windows.Forms.PictureBox picLblPause;
        private System.Windows.Forms.PictureBox picLblOutRange;
        private System.Windows.Forms.Button btnRulerTableSave;
        private System.Windows.Forms.Label lblRulerTable;
        private System.Windows.Forms.TextBox txtRulerIndex;
        private System.Windows.Forms.Button btnRulerTableRead;
        private System.Windows.Forms.Button btnCapPosRead;
        private System.Windows.Forms.Button btnCapPosSave;
        private System.Windows.Forms.Label lblCapPos;
        private System.Windows.Forms.TextBox txtCapPos;

        /// <summary>
        /// The order here matters. The controls exist before the buttons are wired, the per-channel
        /// drawing sets exist before the controller can deliver actions, and Subscribe comes last.
        /// </summary>
        public MeasureView()
        {
            InitializeComponent();
                        
            // English is selected before Load reads MLabel, CLabel and MTitleToolLabel, so every
            // label and tooltip comes from the English tables.
            MeasureLang.LanguageSet((int)MeasureLang.Language.English);

            // Resource bitmaps are read from ResourceDirPath while the form is built. A missing
            // file makes the Bitmap constructor throw, and the window is then not created.
            ImgBackground = new Bitmap(CommonClass.ResourceDirPath + CommonClass.BACKGROUND_IMAGE);
            ImgPreview = new Bitmap(CommonClass.ResourceDirPath + "preview.png");
            ImgPause = new Bitmap(CommonClass.ResourceDirPath + "pause.png");
            ImgCapture = new Bitmap(CommonClass.ResourceDirPath + "capture.png");
            ImgOutRange = new Bitmap(CommonClass.ResourceDirPath + "out_of_range.png");

            // Buttons 6, 7 and 8 use the same three handlers as the drawing tools. Each handler
            // tells the buttons apart by their control Name, so renaming a button in the designer
            // breaks its case.
            Button[] ToolButtonArray = { btn_Measurement_Toolbar_1, btn_Measurement_Toolbar_2, 
                btn_Measurement_Toolbar_3, btn_Measurement_Toolbar_4, btn_Measurement_Toolbar_5, 
                btn_Measurement_Toolbar_6, btn_Measurement_Toolbar_7, btn_Measurement_Toolbar_8,
                btn_Measurement_Toolbar_9};

            for (int i = 0; i < ToolButtonArray.Length; i++)
            {
                ToolButtonArray[i].BackColor = Color.Gray;
                ToolButtonArray[i].Click += new System.EventHandler(this.btn_Measurement_Toolbar_Click);
                ToolButtonArray[i].MouseEnter += new EventHandler(this.btn_Measurement_Toolbar_MouseEnter);
                ToolButtonArray[i].MouseLeave += new EventHandler(this.btn_Measurement_Toolbar_MouseLeave);
            }

            // The controller starts in Select mode before any tool is chosen.
            SetToolBarButtonState("Select");
            // MAX_CHANNEL sets how many backup sets exist, and so the largest channel slot the
            // combo handlers can switch to.
            for (int i = 0; i < CommonClass.MAX_CHANNEL; i++)
            {
                graphList[i] = new SybeVia.Model.Graphic();
            }

            // These are -1 so the first OnUpdateDeviceStatus sees every field as changed and runs
            // its restart path. deviceStat is static and shared by every MeasureView.
            deviceStat.scopeMode = -1;
            deviceStat.lensGroup = -1;
            deviceStat.lensFocus = -1;
            deviceStat.digiZoom = -1;
            // outRange starts at 0 rather than -1. OnUpdateDeviceStatus never compares it, so it
            // plays no part in the first-call restart.
            deviceStat.outRange = 0;

            // These callbacks are registered on the controller singleton, so the most recently
            // built window receives them.
            SybeVia.Controller.MainController.Instance.OnSetPreviewMode = OnSetPreviewMode;
            SybeVia.Controller.MainController.Instance.OnSetEffect = OnSetEffect;
            SybeVia.Controller.MainController.Instance.OnSetRangeOut = OnSetRangeOut;
            SybeVia.Controller.MainController.Instance.OnDrawBoxMouseDown = OnDrawBoxMouseDown;
            SybeVia.Controller.MainController.Instance.OnDrawBoxMouseUp = OnDrawBoxMouseUp;

            // The controller's drawing list and command history are shared. Clearing them here
            // means a new window starts with no drawings and no undo history.
            SybeVia.Controller.MainController.Instance.GraphicModel.GrapList.Clear();
            SybeVia.Controller.MainController.Instance.Command.Clear();
            SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.New);
            // From here on the controller's notifications reach OnNext, which sets DrawObjectType
            // for each action.
            SybeVia.Controller.MainController.Instance.Subscribe(this);
        }


        #region MeasureView Event

        /// <summary>
        /// Runs once when the form is first shown. It chooses live measurement, still-image
        /// measurement or manual calibration, sets the labels and visibility for that mode, fills
        /// the channel combo, and only then starts the frame worker.
        /// </summary>
        private void MeasureView_Load(object sender, EventArgs e)
        {
            // Tooltip texts are taken by position: index 0 goes to button 1 and index 8 goes to
            // button 9.
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_1, MeasureLang.MTitleToolLabel[0]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_2, MeasureLang.MTitleToolLabel[1]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_3, MeasureLang.MTitleToolLabel[2]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_4, MeasureLang.MTitleToolLabel[3]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_5, MeasureLang.MTitleToolLabel[4]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_6, MeasureLang.MTitleToolLabel[5]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_7, MeasureLang.MTitleToolLabel[6]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_8, MeasureLang.MTitleToolLabel[7]);
            toolTip1.SetToolTip(this.btn_Measurement_Toolbar_9, MeasureLang.MTitleToolLabel[8]);

            // Calibration starts unapplied on every load. The instance's image flag is copied to
            // the shared flag, and button 8's click handler reads the shared copy.
            CommonClass.IsManualUnitApplied = false;
            CommonClass.IsMeasureForImage = IsMeasureForImage;

            // The values parsed from strMeasureImage seed deviceStat and the image counter. A
            // saved annotated copy then carries the same lens, mode and pixel data as the loaded
            // file.
            if (!string.IsNullOrEmpty(strMeasureImage))
            {
                // imageMeasure is filled by ref from the parts of the file name.
                CommonClass.MediaNameParse(strMeasureImage, ref imageMeasure);
                deviceStat.lensGroup = imageMeasure.type;
                deviceStat.lensDriver = imageMeasure.driver;
                deviceStat.lensFocus = imageMeasure.focus;
                deviceStat.scopeMode = imageMeasure.mode;
                deviceStat.pixWidth = imageMeasure.pixwidth;
                deviceStat.pixHeight = imageMeasure.pixheight;
                deviceStat.pixDist = imageMeasure.pixdist;                

                iImageCount = imageMeasure.count;
            }

            // The text markers stay hidden for good. Later mode changes show or hide only the
            // image markers.
            lbl_Distant.Visible = false;
            lbl_Pre_Capturing.Visible = false;
            lbl_Pause.Visible = false;
            picLblCapture.Visible = false;
            picLblPreview.Visible = false;
            picLblPause.Visible = false;
            picLblOutRange.Visible = false;

            // The image markers are placed over the old text labels, which stay hidden.
            picLblOutRange.Left =  lbl_Distant.Left;
            picLblOutRange.Top = lbl_Distant.Top;
            picLblPreview.Left = lbl_Pause.Left;
            picLblPreview.Top = lbl_Pause.Top;
            picLblPause.Left = lbl_Pause.Left;
            picLblPause.Top = lbl_Pause.Top;
            picLblCapture.Left = lbl_Pre_Capturing.Left;
            picLblCapture.Top = lbl_Pre_Capturing.Top;

            // The shared IsManualMeasure flag is only read here. It selects calibration mode over
            // ordinary measurement for the whole life of the window.
            if ( !CommonClass.IsManualMeasure )
            {
                Text = MeasureLang.MLabel[0];
                lbl_Measurement_Channel.Text = MeasureLang.MLabel[1];
                // Live measurement shows the channel picker, hides the calibration group and
                // resumes preview.
                if (IsMeasureForImage == false)
                {                    
                    lbl_Measurement_Channel.Visible = true;
                    cmb_Measurement_Channel.Visible = true;
                    grp_Correction_Group.Visible = false;
                    OnVideoPreviewInit();
                }
                else
                {                    
                    lbl_Measurement_Channel.Visible = false;
                    cmb_Measurement_Channel.Visible = false;
                    grp_Correction_Group.Visible = false;

                    // Background image                    
                    if (!File.Exists(strMeasureImage))
                    {
                        btn_Measurement_Toolbar_8.Enabled = true;
                    }
                    else
                    {
                        btn_Measurement_Toolbar_8.Enabled = false;
                        // The loaded still is never replaced by camera frames, because HandleFrame
                        // disposes them while the window stays in image mode.
                        pic_Measurement_Preview.BackgroundImage = GetCopyImage(strMeasureImage);
                        pic_Measurement_Preview.BackgroundImageLayout = ImageLayout.None;
                    }
                }
                // Both measurement modes set bNewMouse. Calibration mode clears it in
                // OnInitManualMeasurement and sets it again each time the line tool is re-armed.
                CommonClass.bNewMouse = true;
            }
            else
            {
                Text = MeasureLang.CLabel[0];
                lbl_Correction_Channel.Text = MeasureLang.CLabel[1];
                lbl_Correction_Lenth.Text = MeasureLang.CLabel[3];
                btn_Correction_Apply.Text = MeasureLang.CLabel[4];
                lbl_Measurement_Channel.Visible = false;
                cmb_Measurement_Channel.Visible = false;
                grp_Correction_Group.Visible = true;
                // Calibration resets the unit to 1 mm and locks the drawing tools until Apply
                // succeeds.
                OnInitManualMeasurement();
            }

            // In live and calibration modes this call ends with a channel switch through the combo
            // handler, so deviceList must name at least one device and OnVideoChannelChange must
            // already be set.
            UpdateDeviceList(deviceList);

            // One second after load, the preview is forced to ImageLayout.None. The designer sets
            // Stretch, so this puts images at their native pixel size.
            tim_ImageLoad.Interval = 1000;
            tim_ImageLoad.Enabled = true;

            // The frame worker starts only after the mode, labels and channel list are set up.
            ImageFrameThreadStart();
        }

        /// <summary>
        /// This is the worker body. It takes frames from imageFrameQueue and shows them one at a
        /// time until ImageFrameThreadRunning is cleared.
        /// </summary>
        private void ImageFrameThreadRun()
        {
            // Declared outside the loop only to hold the bitmap just taken. A frame that is shown
            // passes to the preview control through SetImage.
            Bitmap frame = null;
            try
            {
                // Set here, on the worker, rather than in ImageFrameThreadStart. HandleFrame drops
                // frames that arrive between Start and this line.
                ImageFrameThreadRunning = true;   
                while (ImageFrameThreadRunning)
                {
                    try
                    {
                        // A null queue means the cleanup has already run, so the loop stops.
                        if (imageFrameQueue == null) break;
                        frame = imageFrameQueue.Take();
                        // A null taken from the queue is skipped and the loop goes on to the
                        // manual-calibration check.
                        if (frame != null)
                        {
                            // Only the newest queued frame is shown. Any frame with a later one
                            // already waiting is disposed and skipped, so the display never falls
                            // behind the camera.
                            if (imageFrameQueue.Count > 0)
                            {
                                // The queue owns frames once PushImage has added them, so a
                                // skipped frame must be disposed here or nothing would free it.
                                frame.Dispose();
                                continue;
                            }
                            // The worker holds setImageObject while it shows a frame and for the
                            // sleep after it. PushImage only tries the lock with a zero timeout,
                            // so frames that arrive in that window are disposed instead of queued.
                            // This caps the display rate: at the default 50 ms, about 20 frames
                            // per second at most.
                            lock (setImageObject)
                            {
                                SetImage(frame);
                                Thread.Sleep(FrameSleepMiliSeconds);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error while taking or showing a frame ends the loop. HandleFrame
                        // then drops all later frames because the running flag is cleared.
                        CommonUtils.PrintLine(ex.ToString());
                        break;
                    }

                    // In manual calibration, until the unit is applied, after each frame the worker
                    // checks whether the mouse is up and, if so, re-arms the line tool for the
                    // reference line.
                    if (CommonClass.IsManualMeasure && !CommonClass.IsManualUnitApplied)
                    {
                        OnCheckManualMouseDown();
                    }
                }
            }
            catch (ThreadAbortException ex)
            {
                // The abort comes from ImageFrameThreadStop. The state object is printed, and the
                // abort is cancelled so the cleanup below still runs on this thread.
                CommonUtils.PrintLine((string)ex.ExceptionState);
                Thread.ResetAbort();
            }
            // Reached after a normal exit, a break or a cancelled abort, so the queue is always
            // drained once the worker ends.
            ImageFrameThreadCleanup();
        }
        /// <summary>
        /// Runs when the loop ends through a break or the cleared flag. Frames still queued are
        /// disposed, and the queue is dropped so nothing more can be taken from it.
        /// </summary>
        private void ImageFrameThreadCleanup()
        {
            ImageFrameThreadRunning = false;
            // This is the same lock PushImage tries to take, so no frame can be added while the
            // queue is drained and set to null.
            lock (setImageObject)
            {
                if (imageFrameQueue != null)
                {
                    while (imageFrameQueue.Count > 0)
                    {
                        Bitmap frame = imageFrameQueue.Take();
                        frame.Dispose();
                    }
                    imageFrameQueue = null;
                }
            }
        }
        private void ImageFrameThreadStart()
        {
            ImageFrameThread = new Thread(new ThreadStart(ImageFrameThreadRun));
            ImageFrameThread.Start();
        }       
        /// <summary>
        /// The flag is cleared before Abort, so HandleFrame stops pushing frames even before the
        /// thread ends.
        /// </summary>
        private void ImageFrameThreadStop()
        {
            ImageFrameThreadRunning = false;
            if (ImageFrameThread != null)
            {
                // Abort raises ThreadAbortException inside the worker. The worker catches it and
                // runs its cleanup before it ends.
                ImageFrameThread.Abort();
                ImageFrameThread = null;
            }
        }

        /// <summary>
        /// The preview and pause markers sit at the same spot set in Load, and this method always
        /// shows exactly one of the two.
        /// </summary>
        private void OnPreviewModeLabel(bool isPreview)
        {
            picLblPreview.Visible = isPreview;
            picLblPause.Visible = (!isPreview);
        }

        private void OnCaptureModeLabel(bool isCapture)
        {
            picLblCapture.Visible = isCapture;
        }

        private void OnRangeOutLabel(bool isRangeOut)
        {
            picLblOutRange.Visible = isRangeOut;
        }

        /// <summary>
        /// Controller callback registered in the constructor. lParam is ignored and 0 is always
        /// returned.
        /// </summary>
        private int OnSetPreviewMode(int wParam, int lParam)
        {
            // A non-zero wParam means preview on. Clearing bNewDraw lets HandleFrame pass frames
            // through again.
            bool on = wParam == 0 ? false : true;
            CommonClass.bNewDraw = (on ? false : true);
            OnPreviewModeLabel(on);
            return 0;
        }

        /// <summary>
        /// Only the low byte of the effect goes out, with the other three bytes zero. For example,
        /// 0x1234 sends 0x34. Sending also clears bNewDraw, so live frames resume.
        /// </summary>
        private int OnSetEffect(int wParam, int lParam)
        {
            int effect = wParam;
            byte[] data = { 0, 0, 0, 0 };

            data[0] = Convert.ToByte(effect & 0xff);
            data[1] = 0;
            data[2] = 0;
            data[3] = 0;

            CommonClass.bNewDraw = false;
            // Sent to the device id last set through SetCurrentEID. That id is static, so it is
            // shared by all windows.
            ExUnit.SendExUnit(iCurrentEID, ExUnit.EX_ISP_EFFECT_CONTROL, data, 4, true);

            return 0;
        }

        private int OnGetRulerTable()
        {
            return 0;
        }

        private int OnSetRulerTable()
        {
            return 0;
        }

        private int OnGetCapDefPos()
        {
            return 0;
        }

        private int OnSetCapDefPos()
        {
            return 0;
        }

        /// <summary>
        /// Controller callback: a non-zero wParam shows the out-of-range marker and zero hides it.
        /// </summary>
        private int OnSetRangeOut(int wParam, int lParam)
        {
            bool on = wParam == 0 ? false : true;
            OnRangeOutLabel(on);

            return 0;
        }

        private int OnDrawBoxMouseDown(int wParam, int lParam)
        {
            return 0;
        }

        /// <summary>
        /// wParam carries the DrawItem value of the shape that was just finished.
        /// </summary>
        private int OnDrawBoxMouseUp(int wParam, int lParam)
        {
            // After a shape is finished, the toolbar returns to no tool. The text tool stays
            // active so several labels can be placed.
            if (wParam != (int)DrawItem.TEXT)
            {
                ToolbarSelect((int)DrawItem.NONE);
            }            

            return 0;
        }

        #endregion

        #region Toolbar Click/Mouse Event
        /// <summary>
        /// Dispatches on the sender's Name. Tool buttons 1 to 5 and 9 pick a DrawItem and go on to
        /// the shared selection logic. Buttons 6, 7 and 8 act at once and then leave at the NONE
        /// check.
        /// </summary>
        private void btn_Measurement_Toolbar_Click(object sender, EventArgs e)
        {
            string ButtonName = ((System.Windows.Forms.Button)sender).Name;
            // Stays NONE for buttons 6, 7 and 8, so they never change the active tool through the
            // code below.
            DrawItem iSelect = DrawItem.NONE;

            switch (ButtonName)
            {
                case "btn_Measurement_Toolbar_1":
                    iSelect = DrawItem.LINE;
                    break;

                case "btn_Measurement_Toolbar_2":
                    iSelect = DrawItem.ELLIPSE;
                    break;

                case "btn_Measurement_Toolbar_3":
                    iSelect = DrawItem.RECTANGLE;
                    break;

                case "btn_Measurement_Toolbar_4":
                    iSelect = DrawItem.ANGLE;
                    break;

                case "btn_Measurement_Toolbar_5":
                    iSelect = DrawItem.TEXT;
                    break;
                    
                case "btn_Measurement_Toolbar_9":
                    iSelect = DrawItem.PEN;
                    break;

                case "btn_Measurement_Toolbar_6":
                    // The frame interval is doubled while the modal property dialog is open,
                    // giving about 10 frames per second at most. It goes back to the default when
                    // the dialog closes.
                    FrameSleepMiliSeconds = 100;
                    MeasurePropertyView measurePropertyView = new MeasurePropertyView(
                        SybeVia.Controller.MainController.Instance.LastUsedColor,
                        SybeVia.Controller.MainController.Instance.LastUsedBackgroundColor,
                        SybeVia.Controller.MainController.Instance.LastUsedTextColor,
                        SybeVia.Controller.MainController.Instance.LastUsedPenWidth,
                        SybeVia.Controller.MainController.Instance.LastUsedFontSize,
                        SybeVia.Controller.MainController.Instance.LastUsedFont);
                    // The dialog starts from the controller's last used line colour, background
                    // colour, text colour, pen width, font size and font.
                    measurePropertyView.ShowDialog();
                    FrameSleepMiliSeconds = FRAME_SLEEP_DEFAULT;
                    break;
                
                case "btn_Measurement_Toolbar_7":
                    OnStillCapture();
                    break;
                
                case "btn_Measurement_Toolbar_8":
                    ToolbarSelect((int)DrawItem.NONE);
                    // In live mode this button re-enters preview or restarts manual calibration
                    // before the autofocus callback. In image mode only the callback runs.
                    if ( !CommonClass.IsMeasureForImage )
                    {
                        if (CommonClass.IsManualMeasure)
                        {
                            OnInitManualMeasurement();
                        }
                        else
                        {
                            OnVideoPreviewInit();
                        }
                    }
                    // When the autofocus callback is unset, the button does nothing beyond the
                    // reset above.
                    if (OnAutoFocus != null) OnAutoFocus(iWindowSelect, 0);
                    break;
            }
            if (iSelect == DrawItem.NONE)
                return;
            // Clicking the tool that is already active turns it off. All objects are deselected
            // and the toolbar returns to no tool.
            if (iSelect == (DrawItem)iDrawIndex)
            {
                foreach(DrawObject obj in SybeVia.Controller.MainController.Instance.GraphicModel.GrapList)
                {
                    obj.Selected = false;
                }
                SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Invalidate);
                ToolbarSelect((int)DrawItem.NONE);
                return;
            }
            // iDrawIndex keeps the active tool as its DrawItem value; ToolbarSelect and the
            // MouseLeave handler highlight that tool's button by it.
            iDrawIndex = (int)iSelect;

            // Each tool is announced to the controller's subscribers, this window's OnNext among
            // them, which maps the action to a DrawObjectType.
            switch (iSelect)
            {
                case DrawItem.LINE:
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Line);
                    break;

                case DrawItem.ELLIPSE:
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Ellipse);
                    break;

                case DrawItem.RECTANGLE:
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Rectangle);
                    break;

                case DrawItem.ANGLE:
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Angle);
                    break;

                case DrawItem.TEXT:
                    // Each text click moves to the next of ten text slots and wraps round. For
                    // example, 10 becomes 11, which resets to 1. A counter at 0 or below also
                    // resets to 1.
                    CommonClass.iDrawText++;
                    if (CommonClass.iDrawText < 1 || CommonClass.iDrawText > 10)
                    {
                        CommonClass.iDrawText = 1;
                    }
                    // OnInitManualMeasurement resets the counter to 1, so the first text click
                    // after it moves to 2 and uses Text_2. Slot 1 comes up again only after 10
                    // wraps round.
                    if (CommonClass.iDrawText == 1)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_1);
                    }
                    else if (CommonClass.iDrawText == 2)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_2);
                    }
                    else if (CommonClass.iDrawText == 3)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_3);
                    }
                    else if (CommonClass.iDrawText == 4)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_4);
                    }
                    else if (CommonClass.iDrawText == 5)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_5);
                    }
                    else if (CommonClass.iDrawText == 6)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_6);
                    }
                    else if (CommonClass.iDrawText == 7)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_7);
                    }
                    else if (CommonClass.iDrawText == 8)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_8);
                    }
                    else if (CommonClass.iDrawText == 9)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_9);
                    }
                    else if (CommonClass.iDrawText == 10)
                    {
                        SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Text_10);
                    }                    
                    break;

                case DrawItem.PEN:
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Pencil);
                    break;
            }
            // The highlight follows the chosen tool. For PEN it is button 9 that lights up.
            ToolbarSelect((int)iSelect);

            // In live mode, picking a tool freezes the frame (bNewDraw) so drawings stay over a
            // still image. The preview marker is hidden.
            if (!IsMeasureForImage)
            {
                CommonClass.bNewDraw = true;
                OnPreviewModeLabel(!CommonClass.bNewDraw);
            }
            else
            {
                // In image mode frames never flow, so both markers are simply hidden.
                picLblPreview.Visible = false;
                picLblPause.Visible = false;
            }
        }

        /// <summary>
        /// The file is decoded into an independent Bitmap and the loaded Image is disposed. This
        /// way GDI+ does not keep the source file locked while it is shown or later overwritten.
        /// </summary>
        private Image GetCopyImage(string path)
        {
            // Backslashes become forward slashes before loading. Image.FromFile throws when the
            // path cannot be read or decoded, and that error goes to the caller.
            using (Image image = Image.FromFile(path.Replace('\\', '/')))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Highlights the button for the given tool (the _o_ icon) and shows the rest as normal
        /// (_n_). A value outside 0 to 6 leaves the icons as they are.
        /// </summary>
        public void ToolbarSelect(int iSelect)
        {
            Bitmap iconBitmap = null;

            // iDrawIndex is stored even for values that match no branch below, so MouseLeave still
            // compares against it.
            iDrawIndex = iSelect;
            // Each branch sets all six tool icons and highlights at most one, so moving from one
            // tool to another needs no separate reset. Buttons 6, 7 and 8 are never touched here.
            if (iDrawIndex == (int)DrawItem.NONE)
            {
                // Icon file numbers do not follow button numbers: button 1 uses icon 4, button 2
                // icon 5, button 3 icon 7, button 4 icon 8, button 5 icon 9 and button 9 icon 1.
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.LINE)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.ELLIPSE)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.RECTANGLE)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.ANGLE)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.TEXT)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
            else if (iDrawIndex == (int)DrawItem.PEN)
            {
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_1.bmp");
                btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
            }
        }

        /// <summary>
        /// Button 8 is left out, so it keeps its own enabled state.
        /// </summary>
        private void btnEnable(bool b)
        {
            btn_Measurement_Toolbar_1.Enabled = b;
            btn_Measurement_Toolbar_2.Enabled = b;
            btn_Measurement_Toolbar_3.Enabled = b;
            btn_Measurement_Toolbar_4.Enabled = b;
            btn_Measurement_Toolbar_5.Enabled = b;
            btn_Measurement_Toolbar_6.Enabled = b;
            btn_Measurement_Toolbar_7.Enabled = b;
            btn_Measurement_Toolbar_9.Enabled = b;
        }

        /// <summary>
        /// Every button shows its _o_ icon while hovered, tool or not. MouseLeave decides whether
        /// the highlight stays.
        /// </summary>
        private void btn_Measurement_Toolbar_MouseEnter(object sender, EventArgs e)
        {
            string ButtonName = ((System.Windows.Forms.Button)sender).Name;
            Bitmap iconBitmap = null;

            switch (ButtonName)
            {
                case "btn_Measurement_Toolbar_1":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_4.bmp");
                    btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_2":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_5.bmp");
                    btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_3":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_7.bmp");
                    btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_4":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_8.bmp");
                    btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_5":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_9.bmp");
                    btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                    break;                

                case "btn_Measurement_Toolbar_6":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_10.bmp");
                    btn_Measurement_Toolbar_6.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_7":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_2.bmp");
                    btn_Measurement_Toolbar_7.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_8":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_12.bmp");
                    btn_Measurement_Toolbar_8.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_9":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_1.bmp");
                    btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
                    break;
            }
        }

        /// <summary>
        /// The normal icon is restored on leave, except on the button of the active tool, which
        /// keeps its highlight.
        /// </summary>
        private void btn_Measurement_Toolbar_MouseLeave(object sender, EventArgs e)
        {
            string ButtonName = ((System.Windows.Forms.Button)sender).Name;
            Bitmap iconBitmap = null;

            switch (ButtonName)
            {
                case "btn_Measurement_Toolbar_1":
                    if (iDrawIndex != (int)DrawItem.LINE)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_4.bmp");
                        btn_Measurement_Toolbar_1.BackgroundImage = iconBitmap;
                    }
                    break;

                case "btn_Measurement_Toolbar_2":
                    if (iDrawIndex != (int)DrawItem.ELLIPSE)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_5.bmp");
                        btn_Measurement_Toolbar_2.BackgroundImage = iconBitmap;
                    }
                    break;

                case "btn_Measurement_Toolbar_3":
                    if (iDrawIndex != (int)DrawItem.RECTANGLE)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_7.bmp");
                        btn_Measurement_Toolbar_3.BackgroundImage = iconBitmap;
                    }
                    break;

                case "btn_Measurement_Toolbar_4":
                    if (iDrawIndex != (int)DrawItem.ANGLE)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_8.bmp");
                        btn_Measurement_Toolbar_4.BackgroundImage = iconBitmap;
                    }
                    break;

                case "btn_Measurement_Toolbar_5":
                    if (iDrawIndex != (int)DrawItem.TEXT)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_9.bmp");
                        btn_Measurement_Toolbar_5.BackgroundImage = iconBitmap;
                    }
                    break;

                // Buttons 6, 7 and 8 are not tools, so they always return to the normal icon on
                // leave.
                case "btn_Measurement_Toolbar_6":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_10.bmp");
                    btn_Measurement_Toolbar_6.BackgroundImage = iconBitmap;
                    break;
                
                case "btn_Measurement_Toolbar_7":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_2.bmp");
                    btn_Measurement_Toolbar_7.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_8":
                    iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_12.bmp");
                    btn_Measurement_Toolbar_8.BackgroundImage = iconBitmap;
                    break;

                case "btn_Measurement_Toolbar_9":
                    if (iDrawIndex != (int)DrawItem.PEN)
                    {
                        iconBitmap = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_1.bmp");
                        btn_Measurement_Toolbar_9.BackgroundImage = iconBitmap;
                    }
                    break;
            }
        }
        #endregion 

        #region Draw Object Decision & Draw/Erase Object Counter Routines
        /// <summary>
        /// Maps controller actions to the draw-object type. Command and FileSave leave the type
        /// unchanged.
        /// </summary>
        public void OnNext(SybeVia.Controller.ObserverAction action)
        {
            switch (action)
            {
                case SybeVia.Controller.ObserverAction.Invalidate:
                    SetToolBarButtonState("Select");
                    break;

                case SybeVia.Controller.ObserverAction.Ellipse:
                    SetToolBarButtonState("Ellipse");
                    break;

                case SybeVia.Controller.ObserverAction.Line:
                    SetToolBarButtonState("Line");
                    break;

                case SybeVia.Controller.ObserverAction.Pencil:
                    SetToolBarButtonState("Pencil");
                    break;

                case SybeVia.Controller.ObserverAction.Rectangle:
                    SetToolBarButtonState("Rectangle");
                    break;

                case SybeVia.Controller.ObserverAction.Angle:
                    SetToolBarButtonState("Angle");
                    break;

                case SybeVia.Controller.ObserverAction.Text_1:
                    SetToolBarButtonState("Text_1");
                    break;
                case SybeVia.Controller.ObserverAction.Text_2:
                    SetToolBarButtonState("Text_2");
                    break;
                case SybeVia.Controller.ObserverAction.Text_3:
                    SetToolBarButtonState("Text_3");
                    break;                
                case SybeVia.Controller.ObserverAction.Text_4:
                    SetToolBarButtonState("Text_4");
                    break;
                case SybeVia.Controller.ObserverAction.Text_5:
                    SetToolBarButtonState("Text_5");
                    break;
                case SybeVia.Controller.ObserverAction.Text_6:
                    SetToolBarButtonState("Text_6");
                    break;
                case SybeVia.Controller.ObserverAction.Text_7:
                    SetToolBarButtonState("Text_7");
                    break;
                case SybeVia.Controller.ObserverAction.Text_8:
                    SetToolBarButtonState("Text_8");
                    break;
                case SybeVia.Controller.ObserverAction.Text_9:
                    SetToolBarButtonState("Text_9");
                    break;
                case SybeVia.Controller.ObserverAction.Text_10:
                    SetToolBarButtonState("Text_10");
                    break;

                case SybeVia.Controller.ObserverAction.Select:
                    SetToolBarButtonState("Select");
                    break;

                // Loading a file and starting a new drawing both return the controller to Select.
                case SybeVia.Controller.ObserverAction.FileLoad:
                    SetToolBarButtonState("Select");
                    break;               

                case SybeVia.Controller.ObserverAction.New:
                    SetToolBarButtonState("Select");
                    break;

                case SybeVia.Controller.ObserverAction.Command:                
                    break;

                case SybeVia.Controller.ObserverAction.FileSave:
                    break;
            }
        }

        /// <summary>
        /// Builds the output path and writes the still. Live mode names the file under MediaDirPath
        /// from deviceStat and the time. Image mode places it beside the loaded file with a count
        /// not yet on disk. With an OnMediaFileSave handler the preview is composed and handed
        /// over; without one the window is captured to JPEG.
        /// </summary>
        private void ImageSave(DateTime dateTime)
        {
            string strConvert = "";

            // Only the fallback at the end uses this, when no save handler is set.
            CaptureClass CaptClass = new CaptureClass();            

            MediaFileInfo filePara;
            // In live mode the name comes from this: the capture time, lens driver, lens group,
            // focus, scope mode and the current counter.
            filePara = new MediaFileInfo(dateTime, deviceStat.lensDriver, deviceStat.lensGroup, deviceStat.lensFocus, deviceStat.scopeMode, iImageCount);

            // Both modes save under the image folder name, so stills and annotated copies share
            // one media type.
            string medType = CommonClass.IMAGEDIR_NAME;

            if ( !IsMeasureForImage )
            {
                strConvert = CommonClass.MediaNameBuild(CommonClass.MediaDirPath, medType, filePara);
            }
            else
            {
                // Folder of the loaded still. The new file is written there instead of under
                // MediaDirPath.
                string dir = Directory.GetParent(strMeasureImage).FullName;
                MediaFileInfo fileInfo = new MediaFileInfo();
                // Parsed from the loaded name, and only count is changed before each build, so the
                // new name differs from the loaded one only in its counter.
                CommonClass.MediaNameParse(strMeasureImage, ref fileInfo);
                // When measuring a loaded image, the counter is bumped until the built name is not
                // already on disk. For example, with the counter at 3 and files for counts 4 and 5
                // present, count 6 is used. The counter never goes past 99, and a negative counter
                // stops the loop at once.
                do
                {
                    if (iImageCount < 0 || iImageCount >= 99) break;
                    iImageCount++;
                    fileInfo.count = iImageCount;
                    strConvert = CommonClass.MediaNameBuild(CommonClass.MediaDirPath, medType, fileInfo);
                    // Only the file name from MediaNameBuild is kept. It is placed in the folder
                    // of the loaded image, so the annotated copy sits beside the original.
                    strConvert = dir + "\\" + Path.GetFileName(strConvert);
                } while (File.Exists(strConvert));
            }
            // The path just written replaces strMeasureImage. The next image-mode save then places
            // its file in that folder and parses that name.
            strMeasureImage = strConvert;
            if (OnMediaFileSave != null)
            {
                // The save starts from a copy of the current background, so the shown frame is not
                // altered. The preview control is then rendered on top, with its drawings, at the
                // background's width and height.
                Bitmap bitmap = new Bitmap(pic_Measurement_Preview.BackgroundImage);
                if (bitmap != null)
                {
                    // w and h are the frame's size, not the control's. A 1280 by 720 frame
                    // therefore gives a 1280 by 720 file.
                    int w = bitmap.Width;
                    int h = bitmap.Height;

                    Graphics g1 = Graphics.FromImage(bitmap);
                    Bitmap tmpBitmap = new Bitmap(w, h);
                    // DrawToBitmap renders the control as it looks on screen, background and
                    // drawings together, into a bitmap the size of the frame.
                    pic_Measurement_Preview.DrawToBitmap(tmpBitmap, new Rectangle(0, 0, w, h));

                    // The -1, -1 offset shifts the control rendering by the one-pixel FixedSingle
                    // border the preview draws. This keeps the drawings aligned with the image
                    // pixels.
                    g1.DrawImage(tmpBitmap, -1, -1);
                    // Both temporary GDI objects are released here. bitmap itself passes to the
                    // callback, which then owns it.
                    g1.Dispose();
                    tmpBitmap.Dispose();

                    string codedCamera = CommonClass.encodeCamInfoTag(deviceStat);
                    string codedUser = CommonClass.encodeUserInfoTag(deviceStat);

                    // PNG is written as is. Only JPEG output gets the encoded camera and user tags
                    // embedded before saving.
                    if (Path.GetExtension(strConvert).ToLower().Contains("png"))
                    {                        
                        OnMediaFileSave(bitmap, strConvert, ImageFormat.Png);
                    }
                    else
                    {
                        // ImageAddMetadata returns the image that is saved. It stamps the current
                        // time, not the dateTime passed to ImageSave.
                        bitmap = (Bitmap)CommonClass.ImageAddMetadata(bitmap, DateTime.Now, codedCamera, codedUser);
                        OnMediaFileSave(bitmap, strConvert, ImageFormat.Jpeg);
                    }
                }
            }
            else
            {
                // Fallback when no save handler is set: the dated media folder is created first so
                // the capture has a folder to write into.
                CommonClass.MediaDirCreate(CommonClass.MediaDirPath, medType, dateTime);
                CaptClass.CaptureWindowToFile(this.Handle, strConvert, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        private delegate void SetImageCallback(Bitmap image);
        /// <summary>
        /// The worker thread calls this, so the work is marshalled onto the UI thread. The new
        /// frame is installed first and the previous background is disposed after, so the control
        /// never holds a disposed image. The control then owns the bitmap passed in.
        /// </summary>
        private void SetImage(Bitmap image)
        {
            if (this.InvokeRequired)
            {
                // Invoke waits until the UI thread has run SetImage, so the worker never has more
                // than one frame in flight to the control.
                Invoke(new MethodInvoker(() => { SetImage(image); }));
                return;
            }
            try
            {
                currentBackgroundImage = pic_Measurement_Preview.BackgroundImage;            
                pic_Measurement_Preview.BackgroundImage = image;
                if (currentBackgroundImage != null)
                {
                    currentBackgroundImage.Dispose();
                    currentBackgroundImage = null;
                }          
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }
        /// <summary>
        /// Takes ownership of the bitmap. It either goes into the queue for the worker or is
        /// disposed here, so callers must not touch it afterwards.
        /// </summary>
        private void PushImage(Bitmap bitmap)
        {
            if (bitmap == null) return;
            bool lockObtained = false;
            try
            {
                // This is a zero-timeout try. If the worker is inside its display-and-sleep
                // section, the frame is dropped rather than blocking the camera callback thread.
                Monitor.TryEnter(setImageObject, 0, ref lockObtained);
                // A null queue means the worker has already cleaned up, so the frame is disposed
                // here instead.
                if (lockObtained && imageFrameQueue != null)
                {
                    imageFrameQueue.Add(bitmap);
                }
                else
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            finally
            {
                // The lock is released only when TryEnter actually took it.
                if (lockObtained) Monitor.Exit(setImageObject);
            }
        }

        /// <summary>
        /// Static, so every MeasureView instance locks on the same object.
        /// </summary>
        private static Object setImageObject = new Object();

        #endregion

        /// <summary>
        /// Unknown names fall back to Select through GetDrawObjectType.
        /// </summary>
        public void SetToolBarButtonState(string buttonName)
        {
            MainController.Instance.DrawObjectType = GetDrawObjectType(buttonName);
        }

        /// <summary>
        /// Matches the names used by OnNext and the constructor. The match is exact and
        /// case-sensitive, so "line" falls through to Select.
        /// </summary>
        private SybeVia.Controller.DrawObjectType GetDrawObjectType(String buttonName)
        {
            switch (buttonName)
            {
                case "Select":
                    return SybeVia.Controller.DrawObjectType.Select;

                case "Rectangle":
                    return SybeVia.Controller.DrawObjectType.Rectangle;

                case "Line":
                    return SybeVia.Controller.DrawObjectType.Line;

                case "Angle":
                    return SybeVia.Controller.DrawObjectType.Angle;

                case "Text_1":
                    return SybeVia.Controller.DrawObjectType.Text_1;

                case "Text_2":
                    return SybeVia.Controller.DrawObjectType.Text_2;

                case "Text_3":
                    return SybeVia.Controller.DrawObjectType.Text_3;

                case "Text_4":
                    return SybeVia.Controller.DrawObjectType.Text_4;

                case "Text_5":
                    return SybeVia.Controller.DrawObjectType.Text_5;

                case "Text_6":
                    return SybeVia.Controller.DrawObjectType.Text_6;

                case "Text_7":
                    return SybeVia.Controller.DrawObjectType.Text_7;

                case "Text_8":
                    return SybeVia.Controller.DrawObjectType.Text_8;

                case "Text_9":
                    return SybeVia.Controller.DrawObjectType.Text_9;

                case "Text_10":
                    return SybeVia.Controller.DrawObjectType.Text_10;

                case "Ellipse":
                    return SybeVia.Controller.DrawObjectType.Ellipse;

                case "Pencil":
                    return SybeVia.Controller.DrawObjectType.Pencil;

                default:
                    return SybeVia.Controller.DrawObjectType.Select;
            }
        }

        public void OnNext(SybeVia.Observer.ObserverClass observer)
        {
        }

        /// <summary>
        /// Same reset as the constructor: the drawings and command history are cleared, then New is
        /// announced.
        /// </summary>
        private void New()
        {
            SybeVia.Controller.MainController.Instance.GraphicModel.GrapList.Clear();
            SybeVia.Controller.MainController.Instance.Command.Clear();
            SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.New);
        }

        private void tim_Pen_Tick(object sender, EventArgs e)
        {
        }

        private void tim_NewImage_Tick(object sender, System.EventArgs e)
        {
            tim_NewImage_Tick_Ex(sender, e);
        }

        private void tim_NewImage_Tick_Ex(object sender, System.EventArgs e)
        {
            tim_NewImage.Enabled = false;
        }

        /// <summary>
        /// Resets calibration to 1 mm, clears the drawings and disables the drawing buttons. Only
        /// Apply stays usable until a reference line is drawn and applied.
        /// </summary>
        private void OnInitManualMeasurement()
        {
            // The title switches to the calibration text on every reset, including resets from
            // OnUpdateDeviceStatus and button 8.
            Text = MeasureLang.CLabel[0];
            // Tools 1 to 7 and 9 are locked. Button 8 is turned off below and comes back when
            // OnManualMeasureStart arms the line tool.
            btnEnable(false);

            CommonClass.MeasureUnitMm = 1;
            txt_Correction_Lenth.Text = "1";
            CommonClass.IsManualUnitApplied = false;

            // The controller's ClearGraphs removes any earlier reference line before a new one is
            // drawn.
            SybeVia.Controller.MainController.Instance.ClearGraphs();

            CommonClass.iDrawText = 1;
            // Clearing bNewDraw lets frames flow again. Clearing bMouseDown makes the worker's
            // next check, after the next shown frame, re-arm the line tool right away.
            CommonClass.bNewDraw = false;
            CommonClass.bNewMouse = false;
            CommonClass.bMouseDown = false;

            OnPreviewModeLabel(true);

            btn_Correction_Apply.Enabled = true;
            btn_Measurement_Toolbar_1.Enabled = false;
            btn_Measurement_Toolbar_8.Enabled = false;
            tim_NewImage.Interval = 1500;
            tim_NewImage.Enabled = false;
        }

        /// <summary>
        /// Arms the line tool for the reference line and enables button 8. It does nothing outside
        /// manual measurement.
        /// </summary>
        private void OnManualMeasureStart()
        {
            if (CommonClass.IsManualMeasure)
            {
                // This runs after every shown frame while calibration is pending and the mouse is
                // up. When a finished line's MouseUp drops the tool to NONE, the next frame
                // selects Line again.
                SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Line);
                CommonClass.bNewMouse = true;

                btn_Measurement_Toolbar_8.Enabled = true;
                ToolbarSelect((int)DrawItem.LINE);
            }
        }

        /// <summary>
        /// The worker thread calls this. bMouseDown is read before marshalling, so nothing is
        /// posted to the UI while a line is being dragged.
        /// </summary>
        private void OnCheckManualMouseDown()
        {
            if (CommonClass.bMouseDown)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { OnCheckManualMouseDown(); }));
                return;
            }
            OnManualMeasureStart();
        }
        private void pic_Measurement_Preview_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void MeasureView_FormClosed(object sender, FormClosedEventArgs e)
        {
        }        

        /// <summary>
        /// Has an effect only in live mode: it resumes frames, shows the preview marker and enables
        /// button 8.
        /// </summary>
        private void OnVideoPreviewInit()
        {
            if ( !IsMeasureForImage )
            {
                CommonClass.bNewDraw = false;
                OnPreviewModeLabel(true);
                btn_Measurement_Toolbar_8.Enabled = true;
            }
        }

        private void cmb_Correction_Channel_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmb_Correction_Channel.SelectedIndex;
            if (index < 0 || index >= cmb_Correction_Channel.Items.Count)
            {
                index = 0;
                return;
            }
            // Follows the same backup, switch and restore order as the measurement channel combo.
            OnGraphListBackup(iWindowSelect);
            OnGraphListClear();
            iWindowSelect = channelList[index];
            OnVideoChannelChange(iWindowSelect, Convert.ToInt32(IsMeasureForImage));
            // After any switch the window is in live mode, even if it was opened on a still. The
            // callback above still received the old image flag.
            IsMeasureForImage = false;
            CommonClass.IsMeasureForImage = false;
            if ( !IsMeasureForImage )
            {
                OnVideoPreviewInit();
            }
            OnGraphListRestore(iWindowSelect);
        }

        private void MeasureView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // bNewDraw is set first so HandleFrame stops queuing before the worker is stopped.
            CommonClass.bNewDraw = true;
            if (!IsMeasureForImage)
            {
                // In live mode, effect 0 is sent to the current device before the window goes
                // away.
                OnSetEffect(0, 0);
            }            
            ImageFrameThreadStop();
            // This waits one default frame interval before the owner is told the window is
            // closing.
            Thread.Sleep(FRAME_SLEEP_DEFAULT);
            if (OnCloseMeasurement != null)
            {
                OnCloseMeasurement(iWindowSelect, Convert.ToInt32(IsStillCaptured));
            }
        }

        private void btn_Correction_Apply_Click(object sender, EventArgs e)
        {
            // Receives the parsed millimetres. For example, "12.5" passes, while "0", "-3"
            // (pasted), or the 11-character "12345678901" show Fail.
            double length;
            // The length must be non-empty, at most 10 characters, parseable and greater than
            // zero. At least one drawn object must also exist to serve as the reference. If any
            // check fails, "Fail" is shown and nothing changes.
            if (!string.IsNullOrEmpty(txt_Correction_Lenth.Text) && txt_Correction_Lenth.Text.Length <= 10 && Double.TryParse(txt_Correction_Lenth.Text, out length) && length > 0)
            {
                if (MainController.Instance.GraphicModel.GrapList.Count > 0)
                {
                    // Once applied, the unit is fixed and the drawing tools unlock. The reference
                    // drawing is cleared before measuring starts, and the toolbar returns to no
                    // tool with the drawing tool.
                    CommonClass.MeasureUnitMm = length;
                    CommonClass.IsManualUnitApplied = true;

                    // Tools 1 to 7 and 9 are unlocked. Button 8 keeps the state
                    // OnManualMeasureStart left it in.
                    btnEnable(true);

                    Text = MeasureLang.CLabel[2];
                    SybeVia.Controller.MainController.Instance.ClearGraphs();
                    ToolbarSelect((int)DrawItem.NONE);

                    btn_Correction_Apply.Enabled = false;
                    CommonClass.bNewDraw = false;
                    MessageBox.Show("Starts manual measurement", CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Fail", CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                MessageBox.Show("Fail", CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);
                return;
            }
        }

        private void txt_Correction_Lenth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, '.' and backspace (char 8) are typed through. Pasted text is not
            // filtered here, so Apply still parses and checks the value.
            if (!(Char.IsDigit(e.KeyChar)) && e.KeyChar != '.' && e.KeyChar != (Char)8)
            {
                // Setting Handled keeps the character out of the box. Dots are not counted, so
                // "1.2.3" can be typed, and TryParse later rejects it.
                e.Handled = true;
            }
        }

        private void txt_Correction_Lenth_TextChanged(object sender, EventArgs e)
        {
            double Val = 0;

            // Before Apply, every parseable edit updates MeasureUnitMm and redraws the existing
            // drawings with it. After Apply, the unit can still change here, but no redraw is
            // triggered.
            if (Double.TryParse(txt_Correction_Lenth.Text, out Val))
            {
                // Zero is stored here too, and negatives if pasted. Only Apply requires a length
                // above zero. TryParse uses the current culture, so the decimal separator follows
                // system settings.
                CommonClass.MeasureUnitMm = Val;
                if (!CommonClass.IsManualUnitApplied && MainController.Instance.GraphicModel.GrapList.Count > 0)
                {
                    SybeVia.Controller.MainController.Instance.Notify(SybeVia.Controller.ObserverAction.Invalidate);
                }
            }
        }

        private void tim_ImageLoad_Tick(object sender, EventArgs e)
        {
            tim_ImageLoad.Enabled = false;

            // Only the layout is touched here. The timer disables itself, so this runs once per
            // load.
            if (pic_Measurement_Preview.BackgroundImageLayout != ImageLayout.None)
            {
                pic_Measurement_Preview.BackgroundImageLayout = ImageLayout.None;
            }
        }

        /// <summary>
        /// Replaces rather than merges the stored set for the channel. An empty active list leaves
        /// that slot empty.
        /// </summary>
        private void OnGraphListBackup(int channel)
        {
            // channel must be a valid slot index. A value outside graphList's range throws
            // IndexOutOfRangeException.
            if (graphList[channel].GrapList.Count > 0) graphList[channel].GrapList.Clear();

            if (MainController.Instance.GraphicModel.GrapList.Count > 0)
            {
                foreach (var item in MainController.Instance.GraphicModel.GrapList)
                {
                    // Clones are stored so edits on the active channel do not change the backup.
                    graphList[channel].GrapList.Add(item.Clone());
                }
            }
        }

        /// <summary>
        /// The active list is emptied and Invalidate is announced so subscribers redraw. OnNext
        /// maps Invalidate to Select.
        /// </summary>
        private void OnGraphListClear()
        {
            MainController.Instance.GraphicModel.GrapList.Clear();
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        /// <summary>
        /// Adds to whatever the active list already holds, so callers clear it first with
        /// OnGraphListClear.
        /// </summary>
        private void OnGraphListRestore(int channel)
        {
            if (graphList[channel].GrapList.Count > 0)
            {
                foreach (var item in graphList[channel].GrapList)
                {
                    // Clones are restored so the backup stays intact for the next switch back.
                    MainController.Instance.GraphicModel.GrapList.Add(item.Clone());
                }
            }
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        private void cmb_Measurement_Channel_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmb_Measurement_Channel.SelectedIndex;
            if (index < 0 || index >= cmb_Measurement_Channel.Items.Count)
            {
                return;
            }
            // The drawings are backed up under the old channel before iWindowSelect changes. The
            // target channel's drawings are restored only after the switch callback, so each
            // camera keeps its own set. graphList has four slots, so the channel must be 0 to 3.
            OnGraphListBackup(iWindowSelect);
            OnGraphListClear();
            iWindowSelect = channelList[index];
            OnVideoChannelChange(iWindowSelect, Convert.ToInt32(IsMeasureForImage));
            // For example, leaving a still for slot 2 calls OnVideoChannelChange(2, 1), and then
            // the window continues in live mode.
            IsMeasureForImage = false;
            CommonClass.IsMeasureForImage = false;
            if ( !IsMeasureForImage )
            {
                OnVideoPreviewInit();
            }
            OnGraphListRestore(iWindowSelect);
        }

        /// <summary>
        /// One-shot timer: it hides the capture marker, and in live mode it resumes preview.
        /// </summary>
        private void tim_Capture_Tick(object sender, EventArgs e)
        {
            tim_Capture.Enabled = false;
            OnCaptureModeLabel(false);
            if (!IsMeasureForImage)
            {
                OnVideoPreviewInit();
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        #region General Function

        /// <summary>
        /// Called from the capture side for every frame of every camera. Only the selected
        /// channel's frames are shown. While drawing is active (bNewDraw), in image mode, or while
        /// the worker is not running, the frame is disposed at once. That way the background stays
        /// frozen under the drawings and no bitmaps pile up.
        /// </summary>
        public void HandleFrame(int channel, Bitmap image)
        {
            if (CommonClass.bNewDraw || IsMeasureForImage || channel != iWindowSelect || !ImageFrameThreadRunning)
            {
                if(image != null) { image.Dispose(); image = null; }
                return;
            }
            PushImage(image);
        }

        /// <summary>
        /// devList is kept by reference, not copied. A null devList throws in the foreach.
        /// </summary>
        public void UpdateDeviceList(string[] devList)
        {
            ComboBox combo;
            deviceList = devList;
            if (!CommonClass.IsManualMeasure)
            {
                combo = cmb_Measurement_Channel;
            }
            else
            {
                combo = cmb_Correction_Channel;
            }
            combo.Items.Clear();
            int item = 0;
            int count = 0;

            foreach (string dev in deviceList)
            {
                // channelList maps a combo index to a device slot, and empty device names get no
                // combo entry. For example, {"A", "", "C", ""} gives the items [A, C] and
                // channelList [0, 2, 0, 0]. devList must have at most four entries, since
                // channelList has four slots.
                channelList[count] = 0;
                if (!string.IsNullOrEmpty(dev))
                {
                    combo.Items.Add(dev);
                    channelList[count++] = item;
                }
                item++;
            }
            if (IsMeasureForImage == false)
            {
                // Reselects the combo entry whose slot equals iWindowSelect, or the first entry if
                // there is no match. Setting SelectedIndex after Items.Clear raises
                // SelectedIndexChanged, which runs the channel switch.
                int selectedIndex = 0;
                // With channelList [0, 2, 0, 0] and iWindowSelect 2, index 1 is chosen. With
                // iWindowSelect 3 there is no match, so index 0 is used.
                for (item = 0; item < combo.Items.Count; item++)
                {
                    if (channelList[item] == iWindowSelect)
                    {
                        selectedIndex = item;
                        break;
                    }
                }
                if (selectedIndex >= combo.Items.Count)
                {
                    selectedIndex = 0;
                }
                // In live mode at least one non-empty device name is needed, because setting index
                // 0 on an empty combo throws ArgumentOutOfRangeException.
                combo.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Changes only the slot. Unlike the combos, it neither swaps drawing sets nor raises
        /// OnVideoChannelChange.
        /// </summary>
        public void SetSelectedChannel(int channel)
        {
            iWindowSelect = channel;
        }

        public void SetVideoSourceList(List<VideoSource> vidSrcList)
        {
            VideoSrcList = vidSrcList;

        }
        /// <summary>
        /// Static, so the id applies to every MeasureView instance and to later effect commands.
        /// </summary>
        public void SetCurrentEID(int eid)
        {
            iCurrentEID = eid;
        }

        public void OnUpdateDeviceStatus(DeviceStatus devStat)
        {
            // For example, the first call after construction in live mode restarts unless the
            // device reports -1 for scope mode, lens group, focus and zoom and also the same
            // driver. A later call that differs only in pixWidth just copies the pixel data.
            bool restartManualMeasure = false;

            // Any change in mode, lens group, driver, focus or digital zoom sets
            // restartManualMeasure. Changed pixel width, height or distance are copied but do not
            // trigger a restart.
            if (deviceStat.scopeMode != devStat.scopeMode)
            {
                deviceStat.scopeMode = devStat.scopeMode;
                restartManualMeasure = true;
            }
            if ( deviceStat.lensGroup != devStat.lensGroup)
            {
                deviceStat.lensGroup = devStat.lensGroup;
                restartManualMeasure = true;
            }
            if ( deviceStat.lensDriver != devStat.lensDriver)
            {
                deviceStat.lensDriver = devStat.lensDriver;
                restartManualMeasure = true;
            }
            if ( deviceStat.lensFocus != devStat.lensFocus)
            {
                deviceStat.lensFocus = devStat.lensFocus;
                restartManualMeasure = true;
            }
            if ( deviceStat.digiZoom != devStat.digiZoom)
            {
                deviceStat.digiZoom = devStat.digiZoom;
                restartManualMeasure = true;
            }
            if ( deviceStat.pixWidth != devStat.pixWidth ||
                deviceStat.pixHeight != devStat.pixHeight ||
                deviceStat.pixDist != devStat.pixDist
                )
            {
                deviceStat.pixWidth = devStat.pixWidth;
                deviceStat.pixHeight = devStat.pixHeight;
                deviceStat.pixDist = devStat.pixDist;
            }
            // After such a change, manual measurement recalibrates from scratch, or otherwise the
            // active tool is dropped. Live frames resume either way.
            if (restartManualMeasure)
            {
                if (CommonClass.IsManualMeasure)
                {
                    OnInitManualMeasurement();
                }
                else
                {
                    ToolbarSelect((int)DrawItem.NONE);
                }
                CommonClass.bNewDraw = false;
                OnPreviewModeLabel(true);

                // Select reaches the subscribers, including this window's OnNext, which sets
                // DrawObjectType to Select.
                MainController.Instance.Notify(ObserverAction.Select);
            }
        }

        /// <summary>
        /// Button 7 calls this, and it may also be called from other threads, since Invoke forces
        /// the work onto the UI thread. The tools stay locked until OnStillCaptureEnd unlocks them.
        /// </summary>
        public void OnStillCapture()
        {
            // bNewDraw is set before saving so HandleFrame drops new frames. The background then
            // stays the exact frame being saved with the drawings.
            CommonClass.bNewDraw = true;
            // Invoke runs the save synchronously on the UI thread. IsStillCaptured is therefore
            // set only after ImageSave has returned.
            this.Invoke(new MethodInvoker(() =>
            {
                if (!IsMeasureForImage)
                {
                    OnPreviewModeLabel(true);                   
                }
                // Objects are deselected and the tool is dropped before the preview is rendered
                // into the file.
                SybeVia.Controller.MainController.Instance.DeselectGraphsAll();
                ToolbarSelect((int)DrawItem.NONE);
                btnEnable(false);
                
                ImageSave(DateTime.Now);
            }));
            // Passed to OnCloseMeasurement when the window closes, so the owner can tell whether
            // at least one still was saved.
            IsStillCaptured = true;
        }

        /// <summary>
        /// Shows the capture marker for 500 ms. tim_Capture_Tick hides it again and resumes preview
        /// in live mode.
        /// </summary>
        public void OnStillCaptureEnd()
        {
            tim_Capture.Interval = 500;
            tim_Capture.Enabled = true;
            OnCaptureModeLabel(true);
            if (!IsMeasureForImage)
            {
                // bNewDraw is still true from OnStillCapture unless something has cleared it. The
                // pause marker then shows until tim_Capture_Tick resumes preview.
                OnPreviewModeLabel(!CommonClass.bNewDraw);
            }
            btnEnable(true);
        }

        #endregion

        #region Erebase
        private void btnRulerTableRead_Click(object sender, EventArgs e)
        {
            OnGetRulerTable();
        }

        private void btnRulerTableSave_Click(object sender, EventArgs e)
        {
            OnSetRulerTable();
        }
        #endregion

        private void btnCapPosRead_Click(object sender, EventArgs e)
        {
            OnGetCapDefPos();
        }

        private void btnCapPosSave_Click(object sender, EventArgs e)
        {
            OnSetCapDefPos();
        }

        /// <summary>
        /// Releases the designer container, which holds the three timers and the tooltip. The frame
        /// worker is stopped in FormClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a 1284 by 783 fixed tool window with a 1280 by 720 preview below a
        /// 62-pixel toolbar panel. The calibration group and the ruler and cap-position controls
        /// share the panel's right side, and the ruler and cap-position controls start hidden. The
        /// preview starts with Stretch layout and a single-pixel border.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureView));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lbl_Measurement_Channel = new System.Windows.Forms.Label();
            this.btn_Measurement_Toolbar_8 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_7 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_6 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_1 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_2 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_3 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_4 = new System.Windows.Forms.Button();
            this.btn_Measurement_Toolbar_5 = new System.Windows.Forms.Button();
            this.pnl_Measurement_Title = new System.Windows.Forms.Panel();
            this.btnRulerTableRead = new System.Windows.Forms.Button();
            this.btnRulerTableSave = new System.Windows.Forms.Button();
            this.lblRulerTable = new System.Windows.Forms.Label();
            this.txtRulerIndex = new System.Windows.Forms.TextBox();
            this.btn_Measurement_Toolbar_9 = new System.Windows.Forms.Button();
            this.cmb_Measurement_Channel = new System.Windows.Forms.ComboBox();
            this.grp_Correction_Group = new System.Windows.Forms.GroupBox();
            this.lbl_Correction_Channel = new System.Windows.Forms.Label();
            this.btn_Correction_Apply = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_Correction_Lenth = new System.Windows.Forms.TextBox();
            this.lbl_Correction_Lenth = new System.Windows.Forms.Label();
            this.cmb_Correction_Channel = new System.Windows.Forms.ComboBox();
            this.tim_Capture = new System.Windows.Forms.Timer(this.components);
            this.lbl_Pre_Capturing = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tim_ImageLoad = new System.Windows.Forms.Timer(this.components);
            this.lbl_Distant = new System.Windows.Forms.Label();
            this.tim_NewImage = new System.Windows.Forms.Timer(this.components);
            this.lbl_Pause = new System.Windows.Forms.Label();
            this.picLblPreview = new System.Windows.Forms.PictureBox();
            this.picLblCapture = new System.Windows.Forms.PictureBox();
            this.picLblPause = new System.Windows.Forms.PictureBox();
            this.picLblOutRange = new System.Windows.Forms.PictureBox();
            this.pic_Measurement_Preview = new SybeVia.DrawBox.DrawBox();
            this.btnCapPosRead = new System.Windows.Forms.Button();
            this.btnCapPosSave = new System.Windows.Forms.Button();
            this.lblCapPos = new System.Windows.Forms.Label();
            this.txtCapPos = new System.Windows.Forms.TextBox();
            this.pnl_Measurement_Title.SuspendLayout();
            this.grp_Correction_Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLblPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblOutRange)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "DTF 파일 (*.DTF)|*.DTF";
            this.openFileDialog1.Title = "DTF 파일 불러오기";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "DTF 파일 (*.DTF)|*.DTF";
            this.saveFileDialog1.Title = "DTF 파일 저장하기";
            // 
            // lbl_Measurement_Channel
            // 
            this.lbl_Measurement_Channel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Measurement_Channel.ForeColor = System.Drawing.Color.White;
            this.lbl_Measurement_Channel.Location = new System.Drawing.Point(961, 26);
            this.lbl_Measurement_Channel.Name = "lbl_Measurement_Channel";
            this.lbl_Measurement_Channel.Size = new System.Drawing.Size(107, 16);
            this.lbl_Measurement_Channel.TabIndex = 47;
            this.lbl_Measurement_Channel.Text = "Channel";
            this.lbl_Measurement_Channel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn_Measurement_Toolbar_8
            // 
            this.btn_Measurement_Toolbar_8.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_8.BackgroundImage")));
            this.btn_Measurement_Toolbar_8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_8.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_8.Location = new System.Drawing.Point(503, 9);
            this.btn_Measurement_Toolbar_8.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_8.Name = "btn_Measurement_Toolbar_8";
            this.btn_Measurement_Toolbar_8.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_8.TabIndex = 44;
            this.btn_Measurement_Toolbar_8.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_7
            // 
            this.btn_Measurement_Toolbar_7.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_7.BackgroundImage")));
            this.btn_Measurement_Toolbar_7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_7.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_7.Location = new System.Drawing.Point(442, 9);
            this.btn_Measurement_Toolbar_7.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_7.Name = "btn_Measurement_Toolbar_7";
            this.btn_Measurement_Toolbar_7.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_7.TabIndex = 43;
            this.btn_Measurement_Toolbar_7.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_6
            // 
            this.btn_Measurement_Toolbar_6.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_6.BackgroundImage")));
            this.btn_Measurement_Toolbar_6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_6.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_6.Location = new System.Drawing.Point(381, 9);
            this.btn_Measurement_Toolbar_6.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_6.Name = "btn_Measurement_Toolbar_6";
            this.btn_Measurement_Toolbar_6.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_6.TabIndex = 42;
            this.btn_Measurement_Toolbar_6.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_1
            // 
            this.btn_Measurement_Toolbar_1.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_1.BackgroundImage")));
            this.btn_Measurement_Toolbar_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btn_Measurement_Toolbar_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_1.Location = new System.Drawing.Point(17, 9);
            this.btn_Measurement_Toolbar_1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_1.Name = "btn_Measurement_Toolbar_1";
            this.btn_Measurement_Toolbar_1.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_1.TabIndex = 37;
            this.btn_Measurement_Toolbar_1.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_2
            // 
            this.btn_Measurement_Toolbar_2.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_2.BackgroundImage")));
            this.btn_Measurement_Toolbar_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btn_Measurement_Toolbar_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_2.Location = new System.Drawing.Point(77, 9);
            this.btn_Measurement_Toolbar_2.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_2.Name = "btn_Measurement_Toolbar_2";
            this.btn_Measurement_Toolbar_2.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_2.TabIndex = 38;
            this.btn_Measurement_Toolbar_2.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_3
            // 
            this.btn_Measurement_Toolbar_3.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_3.BackgroundImage")));
            this.btn_Measurement_Toolbar_3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_3.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_3.Location = new System.Drawing.Point(138, 9);
            this.btn_Measurement_Toolbar_3.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_3.Name = "btn_Measurement_Toolbar_3";
            this.btn_Measurement_Toolbar_3.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_3.TabIndex = 39;
            this.btn_Measurement_Toolbar_3.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_4
            // 
            this.btn_Measurement_Toolbar_4.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_4.BackgroundImage")));
            this.btn_Measurement_Toolbar_4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_4.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_4.Location = new System.Drawing.Point(259, 9);
            this.btn_Measurement_Toolbar_4.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_4.Name = "btn_Measurement_Toolbar_4";
            this.btn_Measurement_Toolbar_4.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_4.TabIndex = 40;
            this.btn_Measurement_Toolbar_4.UseVisualStyleBackColor = false;
            // 
            // btn_Measurement_Toolbar_5
            // 
            this.btn_Measurement_Toolbar_5.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_5.BackgroundImage")));
            this.btn_Measurement_Toolbar_5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_5.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_5.Location = new System.Drawing.Point(320, 9);
            this.btn_Measurement_Toolbar_5.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_5.Name = "btn_Measurement_Toolbar_5";
            this.btn_Measurement_Toolbar_5.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_5.TabIndex = 41;
            this.btn_Measurement_Toolbar_5.UseVisualStyleBackColor = false;
            // 
            // pnl_Measurement_Title
            // 
            this.pnl_Measurement_Title.Controls.Add(this.btnCapPosRead);
            this.pnl_Measurement_Title.Controls.Add(this.btnCapPosSave);
            this.pnl_Measurement_Title.Controls.Add(this.lblCapPos);
            this.pnl_Measurement_Title.Controls.Add(this.txtCapPos);
            this.pnl_Measurement_Title.Controls.Add(this.btnRulerTableRead);
            this.pnl_Measurement_Title.Controls.Add(this.btnRulerTableSave);
            this.pnl_Measurement_Title.Controls.Add(this.lblRulerTable);
            this.pnl_Measurement_Title.Controls.Add(this.txtRulerIndex);
            this.pnl_Measurement_Title.Controls.Add(this.btn_Measurement_Toolbar_9);
            this.pnl_Measurement_Title.Controls.Add(this.cmb_Measurement_Channel);
            this.pnl_Measurement_Title.Controls.Add(this.grp_Correction_Group);
            this.pnl_Measurement_Title.Location = new System.Drawing.Point(0, 0);
            this.pnl_Measurement_Title.Name = "pnl_Measurement_Title";
            this.pnl_Measurement_Title.Size = new System.Drawing.Size(1281, 62);
            this.pnl_Measurement_Title.TabIndex = 50;
            // 
            // btnRulerTableRead
            // 
            this.btnRulerTableRead.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRulerTableRead.Location = new System.Drawing.Point(812, 7);
            this.btnRulerTableRead.Name = "btnRulerTableRead";
            this.btnRulerTableRead.Size = new System.Drawing.Size(60, 24);
            this.btnRulerTableRead.TabIndex = 60;
            this.btnRulerTableRead.Text = "Read";
            this.btnRulerTableRead.UseVisualStyleBackColor = true;
            this.btnRulerTableRead.Visible = false;
            this.btnRulerTableRead.Click += new System.EventHandler(this.btnRulerTableRead_Click);
            // 
            // btnRulerTableSave
            // 
            this.btnRulerTableSave.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRulerTableSave.Location = new System.Drawing.Point(812, 33);
            this.btnRulerTableSave.Name = "btnRulerTableSave";
            this.btnRulerTableSave.Size = new System.Drawing.Size(60, 24);
            this.btnRulerTableSave.TabIndex = 59;
            this.btnRulerTableSave.Text = "Save";
            this.btnRulerTableSave.UseVisualStyleBackColor = true;
            this.btnRulerTableSave.Visible = false;
            this.btnRulerTableSave.Click += new System.EventHandler(this.btnRulerTableSave_Click);
            // 
            // lblRulerTable
            // 
            this.lblRulerTable.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRulerTable.ForeColor = System.Drawing.Color.White;
            this.lblRulerTable.Location = new System.Drawing.Point(717, 10);
            this.lblRulerTable.Name = "lblRulerTable";
            this.lblRulerTable.Size = new System.Drawing.Size(85, 18);
            this.lblRulerTable.TabIndex = 58;
            this.lblRulerTable.Text = "Ruler Index:";
            this.lblRulerTable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRulerTable.Visible = false;
            // 
            // txtRulerIndex
            // 
            this.txtRulerIndex.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRulerIndex.Location = new System.Drawing.Point(733, 34);
            this.txtRulerIndex.Name = "txtRulerIndex";
            this.txtRulerIndex.Size = new System.Drawing.Size(56, 22);
            this.txtRulerIndex.TabIndex = 57;
            this.txtRulerIndex.Text = "0";
            this.txtRulerIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRulerIndex.Visible = false;
            // 
            // btn_Measurement_Toolbar_9
            // 
            this.btn_Measurement_Toolbar_9.BackColor = System.Drawing.Color.Transparent;
            this.btn_Measurement_Toolbar_9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Measurement_Toolbar_9.BackgroundImage")));
            this.btn_Measurement_Toolbar_9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Measurement_Toolbar_9.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Measurement_Toolbar_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Measurement_Toolbar_9.Location = new System.Drawing.Point(198, 9);
            this.btn_Measurement_Toolbar_9.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Measurement_Toolbar_9.Name = "btn_Measurement_Toolbar_9";
            this.btn_Measurement_Toolbar_9.Size = new System.Drawing.Size(50, 50);
            this.btn_Measurement_Toolbar_9.TabIndex = 56;
            this.btn_Measurement_Toolbar_9.UseVisualStyleBackColor = false;
            // 
            // cmb_Measurement_Channel
            // 
            this.cmb_Measurement_Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Measurement_Channel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmb_Measurement_Channel.FormattingEnabled = true;
            this.cmb_Measurement_Channel.Location = new System.Drawing.Point(1070, 23);
            this.cmb_Measurement_Channel.Name = "cmb_Measurement_Channel";
            this.cmb_Measurement_Channel.Size = new System.Drawing.Size(198, 22);
            this.cmb_Measurement_Channel.TabIndex = 55;
            this.cmb_Measurement_Channel.SelectedIndexChanged += new System.EventHandler(this.cmb_Measurement_Channel_SelectedIndexChanged);
            // 
            // grp_Correction_Group
            // 
            this.grp_Correction_Group.Controls.Add(this.lbl_Correction_Channel);
            this.grp_Correction_Group.Controls.Add(this.btn_Correction_Apply);
            this.grp_Correction_Group.Controls.Add(this.label2);
            this.grp_Correction_Group.Controls.Add(this.txt_Correction_Lenth);
            this.grp_Correction_Group.Controls.Add(this.lbl_Correction_Lenth);
            this.grp_Correction_Group.Controls.Add(this.cmb_Correction_Channel);
            this.grp_Correction_Group.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grp_Correction_Group.Location = new System.Drawing.Point(881, 3);
            this.grp_Correction_Group.Name = "grp_Correction_Group";
            this.grp_Correction_Group.Size = new System.Drawing.Size(386, 57);
            this.grp_Correction_Group.TabIndex = 54;
            this.grp_Correction_Group.TabStop = false;
            // 
            // lbl_Correction_Channel
            // 
            this.lbl_Correction_Channel.ForeColor = System.Drawing.Color.White;
            this.lbl_Correction_Channel.Location = new System.Drawing.Point(6, 11);
            this.lbl_Correction_Channel.Name = "lbl_Correction_Channel";
            this.lbl_Correction_Channel.Size = new System.Drawing.Size(107, 16);
            this.lbl_Correction_Channel.TabIndex = 63;
            this.lbl_Correction_Channel.Text = "Channel";
            this.lbl_Correction_Channel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn_Correction_Apply
            // 
            this.btn_Correction_Apply.Location = new System.Drawing.Point(320, 13);
            this.btn_Correction_Apply.Name = "btn_Correction_Apply";
            this.btn_Correction_Apply.Size = new System.Drawing.Size(54, 37);
            this.btn_Correction_Apply.TabIndex = 62;
            this.btn_Correction_Apply.Text = "저 장";
            this.btn_Correction_Apply.UseVisualStyleBackColor = true;
            this.btn_Correction_Apply.Click += new System.EventHandler(this.btn_Correction_Apply_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(287, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 14);
            this.label2.TabIndex = 61;
            this.label2.Text = "mm";
            // 
            // txt_Correction_Lenth
            // 
            this.txt_Correction_Lenth.Location = new System.Drawing.Point(116, 31);
            this.txt_Correction_Lenth.Name = "txt_Correction_Lenth";
            this.txt_Correction_Lenth.Size = new System.Drawing.Size(171, 22);
            this.txt_Correction_Lenth.TabIndex = 60;
            this.txt_Correction_Lenth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txt_Correction_Lenth.TextChanged += new System.EventHandler(this.txt_Correction_Lenth_TextChanged);
            this.txt_Correction_Lenth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Correction_Lenth_KeyPress);
            // 
            // lbl_Correction_Lenth
            // 
            this.lbl_Correction_Lenth.ForeColor = System.Drawing.Color.White;
            this.lbl_Correction_Lenth.Location = new System.Drawing.Point(6, 32);
            this.lbl_Correction_Lenth.Name = "lbl_Correction_Lenth";
            this.lbl_Correction_Lenth.Size = new System.Drawing.Size(107, 16);
            this.lbl_Correction_Lenth.TabIndex = 59;
            this.lbl_Correction_Lenth.Text = "Length";
            this.lbl_Correction_Lenth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmb_Correction_Channel
            // 
            this.cmb_Correction_Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Correction_Channel.FormattingEnabled = true;
            this.cmb_Correction_Channel.Location = new System.Drawing.Point(116, 10);
            this.cmb_Correction_Channel.Name = "cmb_Correction_Channel";
            this.cmb_Correction_Channel.Size = new System.Drawing.Size(198, 22);
            this.cmb_Correction_Channel.TabIndex = 56;
            this.cmb_Correction_Channel.SelectedIndexChanged += new System.EventHandler(this.cmb_Correction_Channel_SelectedIndexChanged);
            // 
            // tim_Capture
            // 
            this.tim_Capture.Tick += new System.EventHandler(this.tim_Capture_Tick);
            // 
            // lbl_Pre_Capturing
            // 
            this.lbl_Pre_Capturing.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Pre_Capturing.ForeColor = System.Drawing.Color.Red;
            this.lbl_Pre_Capturing.Location = new System.Drawing.Point(1165, 100);
            this.lbl_Pre_Capturing.Name = "lbl_Pre_Capturing";
            this.lbl_Pre_Capturing.Size = new System.Drawing.Size(102, 25);
            this.lbl_Pre_Capturing.TabIndex = 52;
            this.lbl_Pre_Capturing.Text = "Capturing";
            this.lbl_Pre_Capturing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Pre_Capturing.Visible = false;
            // 
            // tim_ImageLoad
            // 
            this.tim_ImageLoad.Tick += new System.EventHandler(this.tim_ImageLoad_Tick);
            // 
            // lbl_Distant
            // 
            this.lbl_Distant.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Distant.ForeColor = System.Drawing.Color.Red;
            this.lbl_Distant.Location = new System.Drawing.Point(14, 70);
            this.lbl_Distant.Name = "lbl_Distant";
            this.lbl_Distant.Size = new System.Drawing.Size(137, 25);
            this.lbl_Distant.TabIndex = 54;
            this.lbl_Distant.Text = "Out of distant";
            this.lbl_Distant.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Distant.Visible = false;
            // 
            // tim_NewImage
            // 
            this.tim_NewImage.Tick += new System.EventHandler(this.tim_NewImage_Tick);
            // 
            // lbl_Pause
            // 
            this.lbl_Pause.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Pause.ForeColor = System.Drawing.Color.Red;
            this.lbl_Pause.Location = new System.Drawing.Point(1165, 70);
            this.lbl_Pause.Name = "lbl_Pause";
            this.lbl_Pause.Size = new System.Drawing.Size(102, 25);
            this.lbl_Pause.TabIndex = 55;
            this.lbl_Pause.Text = "Pause";
            this.lbl_Pause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Pause.Visible = false;
            // 
            // picLblPreview
            // 
            this.picLblPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLblPreview.BackgroundImage")));
            this.picLblPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLblPreview.Location = new System.Drawing.Point(1144, 174);
            this.picLblPreview.Name = "picLblPreview";
            this.picLblPreview.Size = new System.Drawing.Size(102, 25);
            this.picLblPreview.TabIndex = 56;
            this.picLblPreview.TabStop = false;
            this.picLblPreview.Visible = false;
            // 
            // picLblCapture
            // 
            this.picLblCapture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLblCapture.BackgroundImage")));
            this.picLblCapture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLblCapture.Location = new System.Drawing.Point(1144, 274);
            this.picLblCapture.Name = "picLblCapture";
            this.picLblCapture.Size = new System.Drawing.Size(102, 25);
            this.picLblCapture.TabIndex = 57;
            this.picLblCapture.TabStop = false;
            this.picLblCapture.Visible = false;
            // 
            // picLblPause
            // 
            this.picLblPause.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLblPause.BackgroundImage")));
            this.picLblPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLblPause.Location = new System.Drawing.Point(1144, 226);
            this.picLblPause.Name = "picLblPause";
            this.picLblPause.Size = new System.Drawing.Size(102, 25);
            this.picLblPause.TabIndex = 58;
            this.picLblPause.TabStop = false;
            this.picLblPause.Visible = false;
            // 
            // picLblOutRange
            // 
            this.picLblOutRange.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLblOutRange.BackgroundImage")));
            this.picLblOutRange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLblOutRange.Location = new System.Drawing.Point(17, 115);
            this.picLblOutRange.Name = "picLblOutRange";
            this.picLblOutRange.Size = new System.Drawing.Size(120, 25);
            this.picLblOutRange.TabIndex = 59;
            this.picLblOutRange.TabStop = false;
            this.picLblOutRange.Visible = false;
            // 
            // pic_Measurement_Preview
            // 
            this.pic_Measurement_Preview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(63)))), ((int)(((byte)(72)))));
            this.pic_Measurement_Preview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pic_Measurement_Preview.BackgroundImage")));
            this.pic_Measurement_Preview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pic_Measurement_Preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_Measurement_Preview.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pic_Measurement_Preview.Location = new System.Drawing.Point(2, 62);
            this.pic_Measurement_Preview.Name = "pic_Measurement_Preview";
            this.pic_Measurement_Preview.Size = new System.Drawing.Size(1280, 720);
            this.pic_Measurement_Preview.TabIndex = 2;
            this.pic_Measurement_Preview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_Measurement_Preview_MouseUp);
            // 
            // btnCapPosRead
            // 
            this.btnCapPosRead.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCapPosRead.Location = new System.Drawing.Point(644, 6);
            this.btnCapPosRead.Name = "btnCapPosRead";
            this.btnCapPosRead.Size = new System.Drawing.Size(50, 24);
            this.btnCapPosRead.TabIndex = 64;
            this.btnCapPosRead.Text = "Read";
            this.btnCapPosRead.UseVisualStyleBackColor = true;
            this.btnCapPosRead.Visible = false;
            this.btnCapPosRead.Click += new System.EventHandler(this.btnCapPosRead_Click);
            // 
            // btnCapPosSave
            // 
            this.btnCapPosSave.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCapPosSave.Location = new System.Drawing.Point(644, 32);
            this.btnCapPosSave.Name = "btnCapPosSave";
            this.btnCapPosSave.Size = new System.Drawing.Size(50, 24);
            this.btnCapPosSave.TabIndex = 63;
            this.btnCapPosSave.Text = "Save";
            this.btnCapPosSave.UseVisualStyleBackColor = true;
            this.btnCapPosSave.Visible = false;
            this.btnCapPosSave.Click += new System.EventHandler(this.btnCapPosSave_Click);
            // 
            // lblCapPos
            // 
            this.lblCapPos.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapPos.ForeColor = System.Drawing.Color.White;
            this.lblCapPos.Location = new System.Drawing.Point(572, 9);
            this.lblCapPos.Name = "lblCapPos";
            this.lblCapPos.Size = new System.Drawing.Size(63, 18);
            this.lblCapPos.TabIndex = 62;
            this.lblCapPos.Text = "Cap POS:";
            this.lblCapPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCapPos.Visible = false;
            // 
            // txtCapPos
            // 
            this.txtCapPos.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCapPos.Location = new System.Drawing.Point(579, 33);
            this.txtCapPos.Name = "txtCapPos";
            this.txtCapPos.Size = new System.Drawing.Size(56, 22);
            this.txtCapPos.TabIndex = 61;
            this.txtCapPos.Text = "0";
            this.txtCapPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCapPos.Visible = false;
            // 
            // MeasureView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(63)))), ((int)(((byte)(72)))));
            this.ClientSize = new System.Drawing.Size(1284, 783);
            this.Controls.Add(this.picLblOutRange);
            this.Controls.Add(this.picLblPause);
            this.Controls.Add(this.picLblCapture);
            this.Controls.Add(this.picLblPreview);
            this.Controls.Add(this.lbl_Pause);
            this.Controls.Add(this.lbl_Distant);
            this.Controls.Add(this.lbl_Pre_Capturing);
            this.Controls.Add(this.lbl_Measurement_Channel);
            this.Controls.Add(this.btn_Measurement_Toolbar_8);
            this.Controls.Add(this.btn_Measurement_Toolbar_7);
            this.Controls.Add(this.btn_Measurement_Toolbar_6);
            this.Controls.Add(this.btn_Measurement_Toolbar_1);
            this.Controls.Add(this.btn_Measurement_Toolbar_2);
            this.Controls.Add(this.btn_Measurement_Toolbar_3);
            this.Controls.Add(this.btn_Measurement_Toolbar_4);
            this.Controls.Add(this.btn_Measurement_Toolbar_5);
            this.Controls.Add(this.pnl_Measurement_Title);
            this.Controls.Add(this.pic_Measurement_Preview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MeasureView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Measurement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MeasureView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MeasureView_FormClosed);
            this.Load += new System.EventHandler(this.MeasureView_Load);
            this.pnl_Measurement_Title.ResumeLayout(false);
            this.pnl_Measurement_Title.PerformLayout();
            this.grp_Correction_Group.ResumeLayout(false);
            this.grp_Correction_Group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLblPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLblOutRange)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
