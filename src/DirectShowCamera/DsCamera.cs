/*
 * Wraps a DirectShow capture graph around one USB video input device. Static helpers list devices
 * and their formats; Start builds a graph of source filter, optional crossbar, SmartTee or rotate
 * filter, sample grabber and renderer, runs it and shows the preview in a WinForms control. Frames
 * reach callers through the sample grabber helper, FrameCallback and frameEventHandler. In
 * windowless mode a color-keyed overlay with a mark rectangle and rulers is blended over the video
 * by the VMR9 mixer whenever a drawing property changes. BuildGraph fills the COM interface fields
 * and CloseInterface releases them; dshowObject serializes start and stop, and _lockObject
 * serializes frame delivery.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using DirectShowLib;
using Microsoft.Win32;
using CommonUtilsLib;

#pragma warning disable 1591

namespace DirectShowCamera
{
    /// <summary>
    /// Drives one capture graph at a time: Start closes any graph it already holds before building
    /// the next, and the drawing, flip and zoom members act on the renderer of that graph.
    /// VideoSource must be set before Start, while CtrlWindow, Resolution and the window handle are
    /// taken again on every Start because CloseInterface clears them.
    /// </summary>
    public class DsCamera : IDisposable
    {
        private VideoSource _VideoSource;             // Current Video Source
        private Resolution _Resolution;               // The Current Resolution for the source
        /// <summary>
        /// Owner window for the classic video window (VideoConfigWindow, VideoSetPosition), parent
        /// of the frames shown by DisplayPropertyPage, and notify target in GetInterfaces. Start
        /// sets it only in window mode and CloseInterface sets it back to zero, so in windowless
        /// mode it only holds what SetWindow last stored.
        /// </summary>
        private IntPtr _Handle = IntPtr.Zero;               // Preview Window
        private bool _bMixerEnabled;                        // Bitmap Overlay Mixer Enabled [ON | OFF]
        private bool _bMarkEnabled;                         // Bitmap Overlay Mark Enabled [ON | OFF]
        private bool _bHorzRulerEnabled;                    // Bitmap Overlay Ruler (Horizontal) Enabled [ON | OFF]
        private bool _bVertRulerEnabled;                    // Bitmap Overlay Ruler (Vertical) Enabled [ON | OFF]
        private bool _bRotateEnabled;                       // Video Rotate/Flip Enabled [ON | OFF]
        private bool _bRotateDefault;                       // Video Rotate/Flip Default Mode [ON | OFF]
        private bool _bPreviewHidden;                       // Video Preview Window hidden [SHOW | HIDE]
        /// <summary>
        /// Taken from Environment.TickCount right after the graph runs; FrameRate measures elapsed
        /// whole seconds from it, and CloseInterface resets it to 0.
        /// </summary>
        private int _StartMilliSec;                         // The tick in millisec when started.
        /// <summary>
        /// The ruler code treats it as pixels per unit and scales it by a power of ten before
        /// spacing ticks: below 10 the spacing is ten times the value, from 10 to under 100 it is
        /// the value itself, from 100 on it is a tenth. With the default 4.0 the ticks fall 40
        /// pixels apart.
        /// </summary>
        private double _PixelInUnit = 4.0;                  // Object Unit Size per pixel
        private System.Drawing.Color _RulerColor = System.Drawing.Color.Yellow; // GDI Overlay Ruler Color (for dshow graph only)
        private float _RulerWidth = 1.0f;                   // GDI Overlay Ruler Width (for dshow graph only)
        private int _RulerLength = 2;                       // GDI Overlay Ruler Length (for dshow graph only)
        /// <summary>
        /// Dividing this by a frame interval gives frames per second, and dividing it by a rate
        /// gives the interval: 10,000,000 / 333,333 is 30 in integer arithmetic, and 10,000,000 /
        /// 30 is 333,333.
        /// </summary>
        protected const long DSHOW_ONE_SECOND_UNIT = 10000000;    // 100-nanosecond units
        private float _GDIAlphaValue = 1.0f;         // GDI Overlay Translucence Value (for dshow graph only)
        private System.Drawing.Color _GDIColorKey = System.Drawing.Color.Violet; // GDI Overlay Transparency Color Key(for dshow graph only)
        private System.Drawing.Size _OutputVideoSize;       // The real size of video output window
        private System.Drawing.Bitmap _OverlayBitmap;       // The source overlay image resource
        private VideoInput _VideoInput = VideoInput.Default;// Video input (VideoSourcePin) selection [Default | Composite | SVideo ...]
        /// <summary>
        /// Used for logging only by ApplyDirectShowLogFile; changing the property does not open or
        /// close a log by itself.
        /// </summary>
        private string _DirectShowLogFilepath = string.Empty; // If not empty, stores the media control information to the file.
        private IntPtr _DirectShowLogHandle = IntPtr.Zero;  // Output handle of Media Control, calling 'SetLogFile(hfile)'
        /// <summary>
        /// Set false at the start of BuildGraph and in CloseInterface, and true only as the last
        /// step of a successful BuildGraph. While it is false, paint, display-change and VideoInput
        /// routing skip their work, and the resize handler raises no size event.
        /// </summary>
        internal bool _bGraphIsBuilt;
        /// <summary>
        /// Records that AddHandlers subscribed, so CloseInterface unsubscribes only after a
        /// matching AddHandlers.
        /// </summary>
        internal bool _bHandlersAdded;
        /// <summary>
        /// Set by SetMixerSettings after it hands a bitmap to the mixer; lets the disable path skip
        /// the mixer call when no bitmap was ever given. CloseInterface clears it with the graph.
        /// </summary>
        internal bool _bMixerImageWasUsed;                  // set/reset controls when bitmap is/not used
        /// <summary>
        /// Created per graph in VideoAddSampleGrabber and disposed in CloseInterface; streaming
        /// state, frame count and source snapshots return their defaults while it is null.
        /// </summary>
        internal SampleGrabberHelper _pSampleGrabberHelper; // the SampleGrabber utility class
        private IBaseFilter _CaptureFilter = null;
        private IBaseFilter _AudioDevice = null;
        private IBaseFilter _Compressor = null;
        private IFilterGraph2 _GraphBuilder = null;
        private IMediaControl _MediaControl = null;
        private ICaptureGraphBuilder2 _CapGraphBuilder = null;
        private ISampleGrabber _SampleGrabber = null;
        private IBaseFilter _SampleGrabberFilter = null;
        private IBaseFilter _SmartTee = null;
        private IBaseFilter _RotateFilter = null;
        private IBaseFilter _NullRenderer = null;
        private IVideoWindow _VideoWindow = null;
        private IBaseFilter _VideoRenderer = null;
        /// <summary>
        /// Only VideoConfigWindowless sets it, so it is non-null only in windowless (VMR9) mode;
        /// members test it to tell windowless mode from the classic video window. It is an
        /// interface of the same COM object as _VideoRenderer and is cleared with it.
        /// </summary>
        public IVMRWindowlessControl9 _WindowlessCtrl = null;   // the Control interface to Renderer
        /// <summary>
        /// Taken from the renderer by PostActions_Renderer, and only after the native video size
        /// query succeeds; while it is null, SetMixerSettings does nothing.
        /// </summary>
        public IVMRMixerBitmap9 _MixerBitmap = null;            // the MixerBitmap interface to renderer
        /// <summary>
        /// Filled by VideoAddCrossbar when a crossbar is found upstream of the capture filter; the
        /// VideoInput setter routes through it only while the graph is built.
        /// </summary>
        public IAMCrossbar _Crossbar = null;                    // the Cross-bar interface of capture filter from filter if available.
        /// <summary>
        /// Set by VideoAddDropFrames when the capture pin exposes IAMDroppedFrames; the frame count
        /// members report 0 while it is null.
        /// </summary>
        public IAMDroppedFrames _DroppedFrameFilter = null;     // the frame dopped status of capture filter if available
        /// <summary>
        /// CloseInterface sets this to null after unhooking its events, so each Start call must
        /// pass the control again.
        /// </summary>
        private System.Windows.Forms.Control _CtrlWindow = null;   // pointer of control window from the caller
        private IMediaEventEx _MediaEventEx = null;                // Media Event Interface from DirectShow


        /* public event handler */
        public event EventHandler<FrameEventArgs> frameEventHandler;    // event handler caller
        /// <summary>
        /// Raised only from CaptureCallback, with a newly made bitmap in each FrameEventArgs.
        /// </summary>
        public event EventHandler<FrameEventArgs> captureEventHandler;  // event handler caller
        /// <summary>
        /// Raised from the resize/move handler in windowless mode after OutputVideoSize has been
        /// recomputed, and only once the graph is built.
        /// </summary>
        public event EventHandler OutputVideoSizeChanged;
        /* window message for dshow* handling */
        private int WM_GRAPHNOTIFY = 0x8000 + 1;

        /// <summary>
        /// SetMode forces this back to false. When true, BuildGraph adds a SmartTee and
        /// VideoConnectPins wires the pins one by one instead of using RenderStream.
        /// </summary>
        private bool USE_MANUAL_CONNECT = false;        // Use members to connect pins manually ("Smart Tree")
        /// <summary>
        /// SetMode copies its useDx7 argument here; when true, Start tries only the classic video
        /// window mode, otherwise it tries windowless mode first and falls back to window mode.
        /// </summary>
        private bool USE_VIDEO_WINDOW = false;          // Use the 'Video Window' from DSound SDK or not for grabber
        private bool USE_XBAR_FILTER = true;            // Use the 'Cross-bar' Filter for source input [Default | Composite | SVideo...]
        /// <summary>
        /// Starts false and becomes true only after a successful VideoAddRotateFilter;
        /// CloseInterface sets it false again. VideoRotate and VideoFlip choose their path from it.
        /// </summary>
        private bool USE_ROTATE_FILTER = false;         // Use the standard 'Rotation (frame store)' Filter when available
        /// <summary>
        /// Chosen by SetMode. True renders the source's capture pin into the sample grabber and its
        /// preview pin into the renderer; false renders the preview pin into the grabber and chains
        /// the renderer after the grabber.
        /// </summary>
        private bool USE_CAPTURE_PIN = true;            // Use the 'Capture/Preview' pin from the source filter, or 'Sample Grabber'
        /// <summary>
        /// Read on every FrameCallback, so SetSampleMode takes effect on the next frame: true hands
        /// handlers a bitmap made by the helper, false hands them the raw buffer pointer and
        /// length.
        /// </summary>
        private bool USE_BITMAP_FRAME = false;          // True - convert sample to Bitmap(RGB24), False - Just use the buffer.

        /*-----------------------------------
         * Properties
         */
        public VideoSource VideoSource
        {
            get { return _VideoSource; }
            set { _VideoSource = value; }
        }
        public Resolution Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }
        /// <summary>
        /// True only between the end of a successful BuildGraph and the next CloseInterface.
        /// </summary>
        public bool IsOpened
        {
            get { return _bGraphIsBuilt; }
        }
        public bool MixerEnabled
        {
            get { return _bMixerEnabled; }
            set
            {
                // Only a real change regenerates the overlay bitmap and pushes it, or the disable
                // flag, to the mixer; setting the same value again does nothing.
                if (_bMixerEnabled != value)
                {
                    _bMixerEnabled = value;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        public bool MarkEnabled
        {
            get { return _bMarkEnabled; }
            set
            {
                if (_bMarkEnabled != value)
                {
                    // The mark and ruler setters leave _bMixerEnabled true whatever its earlier
                    // value, so switching any drawing element on or off also switches the overlay
                    // on, and the bitmap is regenerated with the new set of elements.
                    _bMixerEnabled = false;
                    _bMarkEnabled = value;
                    _bMixerEnabled = true;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// Same update sequence as MarkEnabled; DrawRuler draws the horizontal ticks and origin dot
        /// only while this flag is set.
        /// </summary>
        public bool HorzRulerEnabled
        {
            get { return _bHorzRulerEnabled; }
            set
            {
                if (_bHorzRulerEnabled != value)
                {
                    _bMixerEnabled = false;
                    _bHorzRulerEnabled = value;
                    _bMixerEnabled = true;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// Same update sequence; DrawRuler draws the vertical ticks only while this flag is set.
        /// </summary>
        public bool VertRulerEnabled
        {
            get { return _bVertRulerEnabled; }
            set
            {
                if (_bVertRulerEnabled != value)
                {
                    _bMixerEnabled = false;
                    _bVertRulerEnabled = value;
                    _bMixerEnabled = true;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// A change redraws the rulers and the unit label, whose text follows the same 10 and 100
        /// thresholds that scale the tick spacing.
        /// </summary>
        public double PixelInUnit
        {
            get { return _PixelInUnit; }
            set
            {
                if (_PixelInUnit != value)
                {
                    _PixelInUnit = value;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        public System.Drawing.Color RulerColor
        {
            get { return _RulerColor; }
            set
            {
                if (_RulerColor != value)
                {
                    _RulerColor = value;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// Ruler color, width and length setters each regenerate and push the overlay. DrawRuler
        /// adds one to width and length when the video area is at least as large as the primary
        /// screen in both dimensions.
        /// </summary>
        public float RulerWidth
        {
            get { return _RulerWidth; }
            set
            {
                if (_RulerWidth != value)
                {
                    _RulerWidth = value;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        public int RulerLength
        {
            get { return _RulerLength; }
            set
            {
                if (_RulerLength != value)
                {
                    _RulerLength = value;
                    UpdateOverlayBitmap();
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// Only records the flag; the picture is not flipped here. VideoFlip and VideoRotateControl
        /// keep it in step with what is shown, and VideoRotate decides from it whether a flip is
        /// needed.
        /// </summary>
        public bool RotateEnabled
        {
            get { return _bRotateEnabled; }
            set
            {
                if (_bRotateEnabled != value)
                {
                    _bRotateEnabled = value;
                }
            }
        }
        /// <summary>
        /// Read by BuildGraph after the pins connect: when true, the new graph is turned 180
        /// degrees through VideoRotate(2). SetMode also sets it.
        /// </summary>
        public bool RotateDefault
        {
            get { return _bRotateDefault; }
            set
            {
                if (_bRotateDefault != value)
                {
                    _bRotateDefault = value;
                }
            }
        }
        /// <summary>
        /// Stores the flag only; ControlPreview changes what is shown and sets it too. While it is
        /// true, the paint and resize handlers leave the video alone.
        /// </summary>
        public bool PreviewHidden
        {
            get { return _bPreviewHidden; }
            set
            {
                if (_bPreviewHidden != value)
                {
                    _bPreviewHidden = value;
                }
            }
        }
        /// <summary>
        /// Used as the overlay's global alpha (fAlpha) on the next mixer update; setting it pushes
        /// nothing by itself.
        /// </summary>
        public float GDIAlphaValue
        {
            get { return _GDIAlphaValue; }
            set { _GDIAlphaValue = value; }
        }
        public System.Drawing.Size OutputVideoSize
        {
            get { return _OutputVideoSize; }
        }
        /// <summary>
        /// Replaces the overlay without disposing the previous bitmap, unlike
        /// UpdateOverlayBitmap(Bitmap), and pushes it to the mixer only while the mixer is enabled.
        /// Any later drawing property change regenerates the overlay and disposes this one.
        /// </summary>
        public System.Drawing.Bitmap OverlayBitmap
        {
            get { return _OverlayBitmap; }
            set
            {
                _OverlayBitmap = value;
                if (_bMixerEnabled)
                {
                    UpdateMixerStuff();
                }
            }
        }
        /// <summary>
        /// Overlay pixels of this color are keyed out by the mixer, and GenerateColorKeyBitmap
        /// fills the background with it. The new color is applied at the next mixer update only.
        /// </summary>
        public System.Drawing.Color GDIColorKey
        {
            get { return _GDIColorKey; }
            set { _GDIColorKey = value; }
        }
        public bool CrossbarAvailable
        {
            get { return _Crossbar != null; }
        }
        public VideoInput VideoInput
        {
            get { return _VideoInput; }
            set
            {
                // A null value only triggers a message; it is still stored, and the crossbar
                // routing below reads its Type and Index.
                if (value == null)
                {
                    CommonUtils.MessageShow("VideoInput should not be set to null, use Default instead.");
                }
                _VideoInput = value;
                // With a built graph and a crossbar, the input is routed at once and then read
                // back, so the property ends up holding what the crossbar actually routes, which
                // may differ from the value given.
                if (_bGraphIsBuilt && _Crossbar != null)
                {
                    SetCrossbarInput(_Crossbar, _VideoInput);
                    _VideoInput = GetCrossbarInput(_Crossbar);
                }
            }
        }
        public string DirectShowLogFilepath
        {
            get { return _DirectShowLogFilepath; }
            set { _DirectShowLogFilepath = value; }
        }
        /// <summary>
        /// A value set here is used by the next BuildGraph; Start overwrites it with its ctrl
        /// argument when that argument is not null.
        /// </summary>
        public System.Windows.Forms.Control CtrlWindow
        {
            get { return _CtrlWindow; }
            set { _CtrlWindow = value; }
        }

        /*-----------------------------------
         * Constructors 
         */
        public DsCamera()
        {
            // _VideoSource must be assigned through VideoSource or SetVideoSource before Start,
            // since adding the source filter reads its moniker and device path.
            _VideoSource = null;
        }
        /// <summary>
        /// The finalizer calls Dispose, which releases the graph through CloseInterface on the
        /// finalizer thread.
        /// </summary>
        ~DsCamera()
        {
            this.Dispose();
        }
        /*
         * Public Methods
         */
        private object dshowObject = new object(); // dshow object locker
        public void Dispose()
        {
            lock (dshowObject)
            {
                GC.SuppressFinalize(this); // Tell the garbage collector to not call this object's finalizer
                // Runs under dshowObject, the lock Start and Stop also take, so disposing cannot
                // interleave with a start or stop in progress.
                this.CloseInterface();
               _VideoSource = null;
            }
        }
        /// <summary>
        /// Taking the media type by ref lets the helper clear the caller's variable, so a second
        /// call on the same variable, as the finally block of VideoGetResolution makes, does
        /// nothing.
        /// </summary>
        private static void FreeMediaType(ref AMMediaType media_type)
        {
            if(media_type == null)
            {
                return;
            }
            DsUtils.FreeAMMediaType(media_type);
            media_type = null;
        }
        /// <summary>
        /// Same pattern for the capability buffer: the pointer is zeroed after freeing, so the
        /// freeing code at the end of a loop or in a finally block can call this again without
        /// freeing twice.
        /// </summary>
        private static void FreeSCCMemory(ref IntPtr pSCC)
        {
            if (pSCC == IntPtr.Zero)
            {
                return;
            }
            Marshal.FreeCoTaskMem(pSCC);
            pSCC = IntPtr.Zero;
        }
        /// <summary>
        /// VideoGetResolution keeps only formats that pass this test; the accepted depths are
        /// exactly the cases GetPixelFormat maps.
        /// </summary>
        public static bool IsPixelDepthValid(int bitDepth)
        {
            switch (bitDepth)
            {
                case 16:
                case 24:
                case 32:
                case 48:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns 0 with the matching GDI+ format, or -1 with a 24-bit fallback in pixfmt, so
        /// callers must test the result rather than the out value. Example: 32 gives Format32bppRgb
        /// and 0; 8 gives Format24bppRgb and -1.
        /// </summary>
        public static int GetPixelFormat(int bitDepth, out PixelFormat pixfmt)
        {
            switch (bitDepth)
            {
                case 16:
                    pixfmt = PixelFormat.Format16bppRgb565;
                    break;

                case 24:
                    pixfmt = PixelFormat.Format24bppRgb;
                    break;

                case 32:
                    pixfmt = PixelFormat.Format32bppRgb;
                    break;

                case 48:
                    pixfmt = PixelFormat.Format48bppRgb;
                    break;

                default:
                    pixfmt = PixelFormat.Format24bppRgb;
                    return -1;
            }
            return 0;
        }

        /*
         * The List<VideoSource> enumerate all USB cameras
         */
        public static List<VideoSource> EnumVideoSource(string match)
        {
            // Builds one VideoSource per USB video input device whose path contains match (every
            // such device when match is null or empty), each holding its formats grouped by
            // FourCC. Each device is probed with VideoGetResolution before the match test, so
            // non-matching devices still cost a temporary graph.
            List<VideoSource> list = new List<VideoSource>();

            DsDevice[] vidDev = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            // Devices whose path lacks the USB marker tested below are skipped before any probing.
            foreach (DsDevice vid in vidDev)
            {
                // Skip if the device is not USB device
                if (vid.DevicePath.Contains("\\?\\usb#")==false)
                {
                    CommonUtils.PrintLine(">>> No USB device!");
                    continue;
                }

                CommonUtils.PrintLine(">>> " + vid.Name + ": " + vid.DevicePath);
                // Get the available resolution array.
                ResolutionList resList = VideoGetResolution(vid);
                // VideoGetResolution returns null both when probing fails and when no format
                // passes its filters.
                if (resList == null)
                {
                    CommonUtils.PrintLine(vid.Name + ": No resolution available!");
                    continue;
                }
                CommonUtils.PrintLine(vid.Name + ": " + resList.Count + " resolutions");

                if (String.IsNullOrEmpty(match) || (vid.DevicePath.ToString()).Contains(match))
                {
                    VideoSource videoSrc = new VideoSource();
                    videoSrc.Name = vid.Name;
                    videoSrc.DevicePath = vid.DevicePath;
                    videoSrc.Moniker = vid.Mon;

                    // A zero vendor or product ID, which is also what a path without the expected
                    // '#'-separated layout yields, drops the device.
                    videoSrc.VID = VendorID(vid.DevicePath);
                    if (videoSrc.VID == 0)
                    {
                        CommonUtils.PrintLine(">>> Invalid Vendor ID!");
                        continue;
                    }
                    videoSrc.PID = ProductID(vid.DevicePath);
                    if (videoSrc.PID == 0)
                    {
                        CommonUtils.PrintLine(">>> Invalid Product ID!");
                        continue;
                    }
                    // The alias joins the ID segment and the instance segment of the path; an
                    // empty alias also drops the device.
                    videoSrc.DeviceAlias = DevicePathAlias(vid.DevicePath);
                    if (String.IsNullOrEmpty(videoSrc.DeviceAlias))
                    {
                        CommonUtils.PrintLine(">>> Invalid Device Alias!");
                        continue;
                    }
                    CommonUtils.PrintLine(videoSrc.Name + ": VID:" + videoSrc.VID.ToString("X4") + " PID:" + videoSrc.PID.ToString("X4"));

                    string dispName = "";
                    videoSrc.Moniker.GetDisplayName(null,null, out dispName);

                    // Consecutive resolutions with the same FourCC share one ResolutionList, and a
                    // change of FourCC starts a new list. For formats ordered A, A, B, A this
                    // yields three lists, because the last A is not next to the first two.
                    ResolutionList resolArray = null;
                    string lastFourCC = "";
                    foreach (var resol in resList) // adding all resolutions
                    {
                        if (resol == null)
                        {
                            continue;
                        }

                        // Group byt FourCC
                        if (resolArray == null || lastFourCC != resol.FourCC)
                        {
                            lastFourCC = resol.FourCC;
                            resolArray = new ResolutionList();
                            resolArray.FourCC = resol.FourCC;
                        }

                        // AddIfNew runs after every addition with the current group, so the same
                        // group object is offered again each time it grows; whether a repeat is
                        // ignored is decided by VideoSource.AddIfNew.
                        resolArray.Add(resol);
                        if (resolArray.Count > 0)
                        {
                            videoSrc.AddIfNew(resolArray);
                        }
                    }

                    // Only sources that ended up with at least one format group are returned.
                    if (videoSrc != null && videoSrc.Count > 0)
                    {
                        list.Add(videoSrc);
                    }
                }
            }
            return list;     // Returns array of video inpu sources
        }

        public void GetFrameRateAvailable()
        {
            
        }

        /// <summary>
        /// Has an effect only in window mode, where _VideoWindow is the graph's IVideoWindow.
        /// </summary>
        public void SetWindowPos(int left, int top, int width, int height)
        {
            if( _VideoWindow != null )
                _VideoWindow.SetWindowPosition(left, top, width, height);
        }

        /// <summary>
        /// Returns one default CodecSource per video compressor whose device path contains match,
        /// or per compressor when match is empty; no device details are copied into the entries, so
        /// only the count carries information.
        /// </summary>
        public List<CodecSource> EnumCodecSource(string match)
        {
            List<CodecSource> list = new List<CodecSource>();

            DsDevice[] vidDev = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory);
            foreach (DsDevice vid in vidDev)
            {
                // Skip if no match
                if (match != null && match.Length > 0)
                {
                    if (vid.DevicePath.Contains( match ) == false)
                    {
                        continue;
                    }
                }
                CodecSource codec = new CodecSource();
                list.Add(codec);
            }
            return list;     // Returns array of video inpu sources
        }

        /// <summary>
        /// Same shape for audio input devices: one default AudioSource per matching device.
        /// </summary>
        public List<AudioSource> EnumAudioSource(string match)
        {
            List<AudioSource> list = new List<AudioSource>();

            DsDevice[] audDev = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice);
            foreach( DsDevice aud in audDev)
            {
                // Skip if no match
                if (match != null && match.Length > 0)
                {
                    if (aud.DevicePath.Contains(match) == false)
                    {
                        continue;
                    }
                }
                AudioSource audio = new AudioSource();
                list.Add(audio);
            }
            return list;     // Returns array of video inpu sources
        }

        /// <summary>
        /// Adds the capture filter for _VideoSource to the current graph, replacing any earlier
        /// one. Needs a graph and a VideoSource; returns -1 without a graph, and the failing
        /// HRESULT when neither way of adding the filter works.
        /// </summary>
        public int VideoAddSourceFilter()
        {
            int hr = 0;
            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // Free the capture filter if it exists
            if (_CaptureFilter != null)
            {
                // The previous capture filter is released before a new one is created.
                SafeReleaseComObject(_CaptureFilter);
                _CaptureFilter = null;
            }

            // The device moniker is tried first.
            hr = _GraphBuilder.AddSourceFilterForMoniker(_VideoSource.Moniker, null, "WebCam Source:" + _VideoSource.Name, out _CaptureFilter);
            if (hr < 0)
            {
                // Fallback when binding the moniker fails: search the video input category for a
                // device with the same path and add that filter instead.
                _CaptureFilter = CreateFilter(DirectShowLib.FilterCategory.VideoInputDevice, string.Empty, _VideoSource.DevicePath);
                hr = _GraphBuilder.AddFilter(_CaptureFilter, "WebCam Source:" + _VideoSource.Name);
            }

            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            return 0;
        }

        /// <summary>
        /// Adds the classic Video Renderer in window mode or the VMR9 in windowless mode;
        /// windowless mode is configured at once, while the renderer is in the graph but still
        /// unconnected.
        /// </summary>
        public int VideoAddRenderer( bool isWindowMode)
        {
            int hr = 0;
            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // Add Video Renderer
            if(isWindowMode==true)
                _VideoRenderer = (IBaseFilter) new VideoRenderer();
            else
                _VideoRenderer = (IBaseFilter) new VideoMixingRenderer9(); // for better color rendering quality

            if(_VideoRenderer==null)
            {
                CommonUtils.PrintLine("No video renderer available!");
                return 0;
            }

            hr = _GraphBuilder.AddFilter(_VideoRenderer, "Video Renderer:" + _VideoSource.Name);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            /* This can be done before or after graph building */
            if (isWindowMode == false)
            {
                // Runs here, between AddFilter and pin connection, so the renderer is already
                // windowless when BuildGraph connects its input.
                hr = VideoConfigWindowless();
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }
            }
            return 0;
        }
        /// <summary>
        /// Switches the VMR9 to windowless mode, binds it to the control window when one is known,
        /// and turns off aspect-ratio preservation. Returns -1 without a renderer, otherwise the
        /// first failing HRESULT or 0.
        /// </summary>
        private int VideoConfigWindowless()
        {
            int hr = 0;
            // Skip if the video renderer is not ready
            if (_VideoRenderer == null)
            {
                CommonUtils.PrintLine("Invalid parameter");
                return -1;
            }

            hr = ((IVMRFilterConfig9)_VideoRenderer).SetRenderingMode(VMR9Mode.Windowless);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            // Set the window if it is available now
            _WindowlessCtrl = (IVMRWindowlessControl9)_VideoRenderer;
            // Without a control window the clipping window is left unset here.
            if (_CtrlWindow != null)
            {
                hr = _WindowlessCtrl.SetVideoClippingWindow(_CtrlWindow.Handle);
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }
            }

            // With aspect-ratio mode None the video is stretched to the full rectangle given to
            // SetVideoPosition, which the resize handler sets to the control's whole client area;
            // UpdateOutputVideoSize computes an aspect-fitted size separately for the overlay.
            hr = _WindowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.None);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            return 0;
        }

        /// <summary>
        /// Looks for an IAMCrossbar upstream of the capture filter; the capture graph builder must
        /// already have the graph set. When one is found it is added to the graph, routed to
        /// _VideoInput and read back. Without a crossbar it returns 0 and leaves _Crossbar null.
        /// </summary>
        public int VideoAddCrossbar()
        {
            int hr = 0;

            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // gets the crossvar if it is available
            this._Crossbar = null;
            Object o = null;
            // UpstreamOnly with an empty category searches the filters that feed the capture
            // filter, whatever their pin category.
            _CapGraphBuilder.FindInterface(DirectShowLib.FindDirection.UpstreamOnly, Guid.Empty, this._CaptureFilter, typeof(IAMCrossbar).GUID, out o);
            if (o != null)
            {
                _Crossbar = (IAMCrossbar)o;
            }

            // connect the crossbar if it is available
            if (_Crossbar != null)
            {
                hr = _GraphBuilder.AddFilter((IBaseFilter)_Crossbar, "Crossbar");
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }
                // The read-back overwrites _VideoInput, so after a routing failure it reflects the
                // input that is really routed.
                SetCrossbarInput( _Crossbar, _VideoInput);
                _VideoInput = GetCrossbarInput(_Crossbar);
            }

            return 0;
        }

        /// <summary>
        /// SmartTee splits one stream into capture and preview outputs. BuildGraph adds it only
        /// when manual connection is on, and VideoConnectPins then finds its outputs by pin name.
        /// </summary>
        public int VideoAddSmartTee()
        {
            int hr = 0;
            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // Add SmartTee to enable to connect more than two renderers
            _SmartTee = (IBaseFilter) new SmartTee();
            hr = _GraphBuilder.AddFilter(_SmartTee, "SmartTee");
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            return 0;
        }

        /// <summary>
        /// Creates the sample grabber and its helper, wires the helper's frame delegate to
        /// FrameCallback and lets the helper configure the grabber before the filter joins the
        /// graph. Returns -1 without a graph, otherwise the AddFilter result.
        /// </summary>
        public int VideoAddSampleGrabber()
        {
            int hr = 0;
            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // Add Video SampleGrabber
            _SampleGrabber = (ISampleGrabber)new SampleGrabber();
            if (_SampleGrabber == null)
            {
                CommonUtils.PrintLine("Invalid parameter");
                return -1;
            }

            _SampleGrabberFilter = (IBaseFilter)_SampleGrabber;
            if (_SampleGrabberFilter == null)
            {
                CommonUtils.PrintLine("Invalid parameter");
                return -1;
            }

            // Configure the sample grabber instance
            _pSampleGrabberHelper = new SampleGrabberHelper(this._SampleGrabber, true);
            if (_pSampleGrabberHelper==null)
            {
                CommonUtils.PrintLine("Invalid parameter");
                return -1;
            }
            // Each frame the helper receives is forwarded to FrameCallback, which raises
            // frameEventHandler.
            _pSampleGrabberHelper.FrameDelegate = new NewFrameDelegate( this.FrameCallback );
            // ConfigureMode runs while the grabber is still unconnected; PostActions_SampleGrabber
            // calls SaveMode after the pins connect.
            _pSampleGrabberHelper.ConfigureMode();
            hr = _GraphBuilder.AddFilter(_SampleGrabberFilter, "Sample Grabber:" + _VideoSource.Name);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            return 0;
        }

       /// <summary>
       /// Adds _Compressor, has the capture graph builder create an AVI multiplexer and file writer
       /// for capFile, then renders the capture pin through the compressor into that multiplexer.
       /// Returns -1 without a graph or file name, else the first failing HRESULT.
       /// </summary>
       public int VideoAddCompressor(String capFile)
        {
            int hr = 0;

            if (_GraphBuilder == null || String.IsNullOrEmpty(capFile))
            {
                return -1;
            }

            hr = _GraphBuilder.AddFilter(_Compressor, "Compressor filter");
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            IBaseFilter Mux;
            IFileSinkFilter fileSink;
            _CapGraphBuilder.SetOutputFileName(MediaSubType.Avi, capFile, out Mux, out fileSink);
            hr = _CapGraphBuilder.RenderStream(PinCategory.Capture, _Resolution.MediaType, _CaptureFilter, _Compressor, Mux);

            // The local references are released right after RenderStream; the graph keeps its own
            // references to the filters it contains.
            Marshal.ReleaseComObject(Mux);
            Marshal.ReleaseComObject(fileSink);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            return 0;
        }

        /// <summary>
        /// Adds no filter: returns 0 when a graph exists and -1 otherwise, and BuildGraph only logs
        /// a negative result.
        /// </summary>
        public int VideoAddCustomFilter()
        {

            if (_GraphBuilder == null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Adds the rotate filter made from a fixed CLSID; BuildGraph calls this in window mode
        /// only. A successful add switches VideoRotate to this filter.
        /// </summary>
        public int VideoAddRotateFilter()
        {
            int hr = 0;
            // Skip if the Graph Builder is not ready
            if (_GraphBuilder == null)
            {
                return -1;
            }

            // Created from a fixed CLSID. If that class is not registered, CreateInstance throws
            // and BuildGraph's catch fails the build. Mono registers no COM class (creating one
            // aborts the runtime), so there the filter is missing and the graph goes without it.
            if (Type.GetType("Mono.Runtime") != null)
            {
                return -1;
            }
            System.Type t = System.Type.GetTypeFromCLSID(new Guid("66888CFF-359B-414B-BC20-CFD6D811209B"));
            _RotateFilter = (IBaseFilter)Activator.CreateInstance(t);
            hr = _GraphBuilder.AddFilter(_RotateFilter, "Capture Rotate Filter");
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }
            // Set only after AddFilter succeeds, so a failed add keeps VideoRotate on the
            // mixer-flip path.
            USE_ROTATE_FILTER = true;
            return 0;
        }

         /// <summary>
         /// Gets IAMDroppedFrames from the capture pin for the frame counters. RunGraph calls this
         /// before running and ignores the result, so a camera without the interface still runs and
         /// reports zero counts.
         /// </summary>
         public int VideoAddDropFrames()
        {
            int hr = 0;

            // Find Interface
            object obj = null;
            // Searches from the capture filter with the capture pin category and the current
            // resolution's major type.
            hr = _CapGraphBuilder.FindInterface(PinCategory.Capture, _Resolution.MediaType, _CaptureFilter, typeof(IAMDroppedFrames).GUID, out obj);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            // Retrieve Filter Pin
            if (obj == null)
            {
                CommonUtils.PrintLine("Dropped frames filter error!");
                return -1;
            }

            // Retrieves the IAMDroppedFrames interface from the capture filter for information about dropped frames.
            _DroppedFrameFilter = (IAMDroppedFrames)obj;

            return 0;
        }

        /// <summary>
        /// Connects the graph either by RenderStream (isAuto) or pin by pin through the SmartTee.
        /// Auto mode does not use the SmartTee; manual mode needs it and the grabber, and connects
        /// the renderer only when the renderer and a control window or handle exist. Returns 0, the
        /// first failing HRESULT, or -1 when an exception is thrown.
        /// </summary>
        public int VideoConnectPins(bool isAuto = true)
        {
            int hr = 0;
            try
            {
                CommonUtils.PrintLine("Pin connection mode: " + (isAuto ? "Auto" : "Manual") + " " + USE_CAPTURE_PIN.ToString());
                if (isAuto)
                {
                    // Connect the capture pin of the source filter to video renderer
                    if (USE_CAPTURE_PIN == true)
                    {
                        // RenderStream inserts whatever intermediate filters are needed between
                        // the capture pin and the grabber; in this mode the grabber's output stays
                        // unconnected.
                        hr = _CapGraphBuilder.RenderStream(PinCategory.Capture, _Resolution.MediaType, _CaptureFilter,null, _SampleGrabberFilter);
                        if (hr < 0)
                        {
                            CommonUtils.PrintLine(DsError.GetErrorText(hr));
                            return hr;
                        }

                        if (_VideoRenderer != null)
                        {
                            // The preview leg runs through _RotateFilter when one was added; with
                            // a null intermediate filter the source connects to the renderer
                            // directly.
                            hr = _CapGraphBuilder.RenderStream(PinCategory.Preview, _Resolution.MediaType, _CaptureFilter, _RotateFilter, _VideoRenderer);
                            if (hr < 0)
                            {
                                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                                return hr;
                            }

                        }
                    }
                    else // Connect the preview pin of the source filter to video renderer
                    {
                        // use the Sample Grabber to connect
                        hr = _CapGraphBuilder.RenderStream(PinCategory.Preview, _Resolution.MediaType, _CaptureFilter, null, _SampleGrabberFilter);
                        if (hr < 0)
                        {
                            CommonUtils.PrintLine(DsError.GetErrorText(hr));
                            return hr;
                        }

                        if (_VideoRenderer != null)
                        {
                            // The category is null because the source here is the grabber, whose
                            // pins have no category; RenderStream carries its output onward
                            // through the optional rotate filter.
                            hr = _CapGraphBuilder.RenderStream(null, _Resolution.MediaType, _SampleGrabberFilter, _RotateFilter, _VideoRenderer);
                            if (hr < 0)
                            {
                                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                                return hr;
                            }
                        }
                    }
                    return 0;
                }


                // Connects pin by pin manually instead of automatically
                IPin _CaptureOut = null;
                IPin _STeeIn = null;
                IPin _STeeOutVR = null;
                IPin _STeeOutCapture = null;
                IPin _SGPinIn = null;
                IPin _SGPinOut = null;
                IPin _VRPinIn = null;
                IPin _NRPinIn = null;
                IPin _RTFilterIn = null;
                IPin _RTFilterOut = null;
                /* Connect Capture output to SmartTee or Sample Grabber */

                _CaptureOut = DsFindPin.ByDirection(_CaptureFilter, PinDirection.Output, 0);
                _STeeIn = DsFindPin.ByDirection(_SmartTee, PinDirection.Input, 0);
                // The SmartTee's two outputs are looked up by their pin names.
                _STeeOutVR = DsFindPin.ByName(_SmartTee, "Preview");
                _STeeOutCapture = DsFindPin.ByName(_SmartTee, "Capture");
                _SGPinIn = DsFindPin.ByDirection(_SampleGrabberFilter, PinDirection.Input, 0);
                _SGPinOut = DsFindPin.ByDirection(_SampleGrabberFilter, PinDirection.Output, 0);

                /* If we've got Rotate Filter */
                if (_RotateFilter != null)
                {
                    _RTFilterIn = DsFindPin.ByDirection(_RotateFilter, PinDirection.Input, 0);
                    _RTFilterOut = DsFindPin.ByDirection(_RotateFilter, PinDirection.Output, 0);
                }

                if (_VideoRenderer != null)
                {
                    // The renderer pin is only used when there is somewhere to show the video: a
                    // control window or a raw handle.
                    if (_CtrlWindow != null || _Handle != IntPtr.Zero)
                    {
                        _VRPinIn = DsFindPin.ByDirection(_VideoRenderer, PinDirection.Input, 0);
                    }
                }
                if (_NullRenderer != null)
                {
                    _NRPinIn = DsFindPin.ByDirection(_NullRenderer, PinDirection.Input, 0);
                }

                // Source output feeds the tee; the tee's capture output feeds the grabber, and its
                // preview output goes through the rotate filter to the renderer, straight to the
                // renderer, or to the null renderer.
                hr = _GraphBuilder.Connect(_CaptureOut, _STeeIn);
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                hr = _GraphBuilder.Connect(_STeeOutCapture, _SGPinIn);
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                if (_VRPinIn != null)
                {
                    /* Video Rotate + Video Window? */
                    if (_RotateFilter != null && _RTFilterIn != null && _RTFilterOut != null)
                    {
                        hr = _GraphBuilder.Connect(_STeeOutVR, _RTFilterIn);
                        if (hr < 0)
                        {
                            CommonUtils.PrintLine(DsError.GetErrorText(hr));
                            return hr;
                        }

                        hr = _GraphBuilder.Connect(_RTFilterOut, _VRPinIn);
                        if (hr < 0)
                        {
                            CommonUtils.PrintLine(DsError.GetErrorText(hr));
                            return hr;
                        }

                    }
                    else /* No Rotate? Use standard output... */
                    {
                        hr = _GraphBuilder.Connect(_STeeOutVR, _VRPinIn);
                        if (hr < 0)
                        {
                            CommonUtils.PrintLine(DsError.GetErrorText(hr));
                            return hr;
                        }
                    }
                }

                // The null renderer takes the preview output only when no renderer pin was found;
                // its failure is logged but not returned.
                if (_NRPinIn != null && _VRPinIn == null)
                {
                    hr = _GraphBuilder.Connect(_STeeOutVR, _NRPinIn);
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }
                return 0;
            }
            catch(Exception ex)
            {
                // Any exception ends the connection attempt with -1 after logging.
                CommonUtils.PrintLine(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Called after pin connection so the helper can store its settings now that the grabber is
        /// connected; does nothing without a helper.
        /// </summary>
        private void PostActions_SampleGrabber()
        {
            // if the sample grabber is used, then update the settings now
            if(_pSampleGrabberHelper!=null)
                _pSampleGrabberHelper.SaveMode();
        }
        /// <summary>
        /// Confirms the windowless renderer can report a native video size, then takes its
        /// IVMRMixerBitmap9. The size values are discarded; only a failure changes the outcome, and
        /// then _MixerBitmap stays null so the overlay is never applied.
        /// </summary>
        private int PostActions_Renderer()
        {
            int hr = 0;
            int lwidth, lheight, larpwidth, larpheigth;
            if (_VideoRenderer == null || _WindowlessCtrl == null)
            {
                return -1;
            }

            // Get native video dimensions.
            // See: https://docs.microsoft.com/en-us/windows/win32/api/strmif/nf-strmif-ivmrwindowlesscontrol9-getnativevideosize
            hr = _WindowlessCtrl.GetNativeVideoSize(out lwidth, out lheight, out larpwidth, out larpheigth);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            // Retrieve the IVMRMixerBitmap9
            _MixerBitmap = (IVMRMixerBitmap9)_VideoRenderer;

            return 0;
        }
      
        /* Gets media type information for pin via [AMMediaType, VideoInfoHeader]
         * because it's been connected, you can see the current video type
         */
        public void VideoGetInfo(out int width, out int height)
        {
            // Needs a connected grabber: its media type is read as a VideoInfoHeader, and the
            // format block is freed after width and height are copied out.
            AMMediaType media = new AMMediaType();
            _SampleGrabber.GetConnectedMediaType(media);
            VideoInfoHeader videoInfo = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));

            width = videoInfo.BmiHeader.Width;
            height = videoInfo.BmiHeader.Height;

            DsUtils.FreeAMMediaType(media);

            CommonUtils.PrintLine( "Media Type: " + string.Format("size = {0} x {1}", width, height));
        }
        /// <summary>
        /// Returns the input routed to the first video-decoder output pin, as a VideoInput of that
        /// input's index and connector type, or VideoInput.Default when the crossbar reports no
        /// such pin or routing. Only S_OK (0) results count as success.
        /// </summary>
        private static VideoInput GetCrossbarInput(IAMCrossbar crossbar)
        {
            // check if the crossbar interface is valid
            VideoInput inputSrc = VideoInput.Default;
            int OutputPinCount;
            int InputPinCount;
            if (crossbar.get_PinCounts(out OutputPinCount, out InputPinCount) == 0)
            {
                int free_vd_pin_index = -1;
                for (int i = 0; i < OutputPinCount; i++)
                {
                    int relatedIndex;
                    PhysicalConnectorType type;
                    // Output pins are queried with the input flag false; a failing query skips
                    // that pin.
                    if (crossbar.get_CrossbarPinInfo(false, i, out relatedIndex, out type) != 0)
                        continue;

                    // we are interested only in video decoder input pin
                    if (type != PhysicalConnectorType.Video_VideoDecoder)
                    {
                        continue;
                    }

                    free_vd_pin_index = i;
                    break;
                }

                if (free_vd_pin_index != -1)
                {
                    int input_pin_index_rel;
                    // get_IsRoutedTo gives the index of the input currently feeding that output.
                    if (crossbar.get_IsRoutedTo(free_vd_pin_index, out input_pin_index_rel) == 0)
                    {
                        int inputIndex = input_pin_index_rel;
                        PhysicalConnectorType type;
                        int unused;
                        crossbar.get_CrossbarPinInfo(true, inputIndex, out unused, out type);

                        // The connector type is read with the input flag true, since the index
                        // refers to an input pin.
                        inputSrc = new VideoInput(inputIndex, type);
                    }
                }
            }
            return inputSrc;
        }
        /// <summary>
        /// Routes the crossbar's first video-decoder output from the input pin matching both
        /// videoInput.Index and videoInput.Type. Default input or an index of -1 changes nothing;
        /// no matching pin or a refused CanRoute shows a message, and a failing Route is only
        /// logged. Example: Index 2 with a composite type routes only if input pin 2 reports that
        /// type.
        /// </summary>
        private static void SetCrossbarInput(IAMCrossbar crossbar, VideoInput videoInput)
        {
            // check if the selected input is valid
            int OutputPinCount;
            int InputPinCount;
            if ( videoInput.Type== VideoInput.PhysicalConnectorType_Default || videoInput.Index == -1)
            {
                return;
            }
            if( crossbar.get_PinCounts( out OutputPinCount, out InputPinCount) != 0) 
            {
                return;
            }

            int free_vd_pin_index = -1;
            int selected_input_pin_index = -1;
            for (int i = 0; i < OutputPinCount; i++)
            {
                int relatedIndex;
                PhysicalConnectorType type;
                if (crossbar.get_CrossbarPinInfo(false, i, out relatedIndex, out type) != 0)
                    continue;

                // we are interested only in video decoder input pin
                if (type != PhysicalConnectorType.Video_VideoDecoder)
                {
                    continue;
                }

                free_vd_pin_index = i;
                break;
            }

            // Because the index must equal videoInput.Index, this loop only confirms that pin's
            // type; it finds nothing when the pin at that index has another type.
            for (int i = 0; i < InputPinCount; i++)
            {
                int relatedIndex;
                PhysicalConnectorType type;
                if (crossbar.get_CrossbarPinInfo(true, i, out relatedIndex, out type) != 0)
                    continue;

                // We are interested only in selected input device pin
                if (type == videoInput.Type && i == videoInput.Index)
                {
                    selected_input_pin_index = i;
                    break;
                }
            }

            if (selected_input_pin_index != -1 && free_vd_pin_index != -1)
            {
                if (crossbar.CanRoute(free_vd_pin_index, selected_input_pin_index) == 0)
                {
                    int hr1 = crossbar.Route(free_vd_pin_index, selected_input_pin_index);
                    if (hr1 < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr1));
                        return;
                    }
                }
                else
                {
                    CommonUtils.MessageShow("Can't route from selected VideoInput to VideoDecoder.");
                    return;
                }
            }
            else
            {
                CommonUtils.MessageShow("Can't find routing pins.");
            }
            return;
        }
        /*
        * Adds control event handlers
        */
        private void AddHandlers()
        {
            // Without a control window there is nothing to hook and the flag stays false.
            if (_CtrlWindow == null)
            {
                return;
            }

            // Paint Events (Includes Refreshes and Invalidations)
            this._CtrlWindow.Paint += new System.Windows.Forms.PaintEventHandler(CtrlWindow_Paint);
            // Resize Event
            this._CtrlWindow.Resize += new System.EventHandler(CtrlWindow_ResizeMove);
            // Move Event
            this._CtrlWindow.Move += new System.EventHandler(CtrlWindow_ResizeMove);
            // Display Settings Changed Event
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            // SystemEvents is static, so this subscription keeps the camera object reachable until
            // RemoveHandlers runs.
            _bHandlersAdded = true;
        }
        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void RemoveHandlers()
        {
            if (_CtrlWindow == null)
            {
                return;
            }

            // The flag is cleared first, so CloseInterface will not unsubscribe a second time.
            _bHandlersAdded = false;
            // Paint Events
            this._CtrlWindow.Paint -= new System.Windows.Forms.PaintEventHandler(CtrlWindow_Paint);
            // Resize Event
            this._CtrlWindow.Resize -= new System.EventHandler(CtrlWindow_ResizeMove);
            // Move Event
            this._CtrlWindow.Move -= new System.EventHandler(CtrlWindow_ResizeMove);
            // Display Settings Changed Event
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
        }
        /// <summary>
        /// Windowless mode only: repaints the current frame into the control's DC whenever the
        /// control paints. The classic video window draws itself, so nothing happens when
        /// _VideoWindow is set.
        /// </summary>
        private void CtrlWindow_Paint(object sender, PaintEventArgs e)
        {
            if (_CtrlWindow == null)
            {
                return;
            }

            if (_bGraphIsBuilt == false)
            {
                return;
            }

            if (_bPreviewHidden == true)
            {
                return;
            }

            if (_VideoWindow == null && _WindowlessCtrl != null)
            {
                IntPtr hdc = e.Graphics.GetHdc();
                try
                {
                    // The VMR repaints into the HDC borrowed from the paint Graphics; the finally
                    // block gives it back before that Graphics is used again.
                    _WindowlessCtrl.RepaintVideo(this._CtrlWindow.Handle, hdc);
                    return;
                }
                catch (System.Runtime.InteropServices.COMException comex)
                {
                    const int VFW_E_BUFFER_NOTSET = unchecked((int)0x8004020C);

                    switch (comex.ErrorCode)
                    {
                        // The error named VFW_E_BUFFER_NOTSET is ignored silently; any other COM
                        // error is shown in a message box.
                        case VFW_E_BUFFER_NOTSET:
                            return;
                    }
                    CommonUtils.MessageShow(comex.ToString());
                    return;
                }
                finally
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
            }
        }

        /// <summary>
        /// Keeps the video fitted to the control after a resize or move. Window mode resizes the
        /// video window; windowless mode sets the VMR destination to the whole client rectangle
        /// and, once the graph is built, recomputes OutputVideoSize and raises
        /// OutputVideoSizeChanged with the incoming sender and arguments.
        /// </summary>
        private void CtrlWindow_ResizeMove(object sender, EventArgs e)
        {
            if (_CtrlWindow == null)
            {
                return;
            }

            if (_bPreviewHidden == true)
            {
                return;
            }

            // When the window preview, resize, move, then it has to turn the video position.
            if (_VideoWindow != null)
            {
                this.VideoSetPosition();
                return;
            }

            if (_WindowlessCtrl != null)
            {
                _WindowlessCtrl.SetVideoPosition(null, DsRect.FromRectangle(_CtrlWindow.ClientRectangle));

                // Let the callers know the output video size has changed.
                if( _bGraphIsBuilt == false)
                {
                    // BuildGraph calls this handler before setting _bGraphIsBuilt, so that first
                    // call positions the video without raising the event; BuildGraph computes the
                    // output size itself.
                    return;
                }
                this.UpdateOutputVideoSize();
                if (this.OutputVideoSizeChanged != null)
                {
                    this.OutputVideoSizeChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// DisplayModeChanged lets the windowless VMR9 react to a new display mode; nothing is done
        /// before the graph is built or in window mode.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (_bGraphIsBuilt == false)
            {
                return;
            }
            if (_WindowlessCtrl != null)
            {
                _WindowlessCtrl.DisplayModeChanged();
            }
        }
        /// <summary>
        /// Points the graph's debug log at _DirectShowLogFilepath, appending to an existing file.
        /// Any earlier log handle is closed first; an empty path leaves logging off, and a file
        /// that cannot be opened shows a message and also leaves logging off.
        /// </summary>
        private void ApplyDirectShowLogFile()
        {
            if (_GraphBuilder == null)
            {
                return;
            }

            // must close previous output first
            CloseDirectShowLogFile();

            if (String.IsNullOrEmpty(_DirectShowLogFilepath))
            {
                // no log output filepath specified.
                return ;
            }

            // create the file to output the log
            _DirectShowLogHandle = NativeWin32.CreateFile(_DirectShowLogFilepath, System.IO.FileAccess.Write, System.IO.FileShare.Read, IntPtr.Zero, System.IO.FileMode.OpenOrCreate, System.IO.FileAttributes.Normal, (IntPtr)0);
            // CreateFile reports failure with INVALID_HANDLE_VALUE (-1); zero is rejected as well.
            if (_DirectShowLogHandle.ToInt32() == -1 || _DirectShowLogHandle == IntPtr.Zero)
            {
                _DirectShowLogHandle = IntPtr.Zero;
                CommonUtils.MessageShow("Can't open log file for writing: " + _DirectShowLogFilepath);
                return ;
            }

            // append the existing log.
            NativeWin32.SetFilePointerEx(_DirectShowLogHandle, 0, System.IntPtr.Zero, 2/*FILE_END*/);

            // set log handle
            _GraphBuilder.SetLogFile(_DirectShowLogHandle);
        }

        /// <summary>
        /// Detaches the log from the graph and closes the handle; with no log open it only tells
        /// the graph to stop logging.
        /// </summary>
        private void CloseDirectShowLogFile()
        {
            // The handle is moved to a local and the field cleared first, so the field is zero
            // even if a call below throws.
            IntPtr hDSLogFile = _DirectShowLogHandle;
            _DirectShowLogHandle = IntPtr.Zero;

            try
            {
                // make dshow close the log handle
                if (_GraphBuilder != null )
                {
                    // The graph is told to stop logging before the handle is closed, so it is not
                    // left writing to a closed handle.
                    _GraphBuilder.SetLogFile(IntPtr.Zero);
                }

                // close the log file
                if (hDSLogFile != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hDSLogFile);
                }
            }
            catch( Exception ex)
            {
                CommonUtils.MessageShow(ex.ToString());
            }
            finally
            {
                _DirectShowLogHandle = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Each ReleaseComObject call removes one reference from the runtime wrapper; it does not
        /// force the object's final release.
        /// </summary>
        private static void SafeReleaseComObject(object obj)
        {
            // Only a COM object has a reference to release; a managed DirectShow object has none
            // (and ReleaseComObject throws on it).
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }

        /// <summary>
        /// Computes the largest size with the video's aspect ratio that fits the control's client
        /// area and stores it in OutputVideoSize. A missing resolution or control, or a zero size
        /// on either side, leaves the previous value.
        /// </summary>
        private void UpdateOutputVideoSize()
        {
            int input_width = 0;
            int input_height = 0;
            int output_width = 0;
            int output_height = 0;
            if (_Resolution == null || _CtrlWindow == null)
            {
                return;
            }
            try
            {
                // Get original video size
                input_width = this._Resolution.Width;
                input_height = this._Resolution.Height;
                // Get the display window size
                output_width = this._CtrlWindow.ClientRectangle.Width;
                output_height = this._CtrlWindow.ClientRectangle.Height;
                // Check the sizes
                if (output_width == 0 || output_height == 0)
                {
                    CommonUtils.PrintLine("Incorrect window size (zero).");
                    return;
                }
                if (input_width == 0 || input_height == 0)
                {
                    CommonUtils.PrintLine("Incorrect video size (zero).");
                    return;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
                return;
            }

            // Compare the scale ratio
            Size outputSize;
            double input_ratio = (double)input_width / input_height;
            double output_ratio = (double)output_width / output_height;
            // Example: 640x480 video in an 800x400 client: 1.33 <= 2.0, so the width is round(400
            // * 1.33) = 533 and the size is 533x400.
            if (input_ratio <= output_ratio) // high and slim, fit to the preview window height
            {
                int new_width = System.Convert.ToInt32(Math.Round(output_height * input_ratio));
                new_width = Math.Min(output_width, new_width);
                outputSize = new Size(new_width, output_height);
            }
            else // square or broad, fit to the window width
            {
                // Example: 640x480 video in a 400x400 client: 1.33 > 1.0, so the height is
                // round(400 / 1.33) = 300 and the size is 400x300. Math.Min stops rounding from
                // exceeding the client.
                int new_height = System.Convert.ToInt32(Math.Round(output_width / input_ratio));
                new_height = Math.Min(output_height, new_height);
                outputSize = new Size(output_width, new_height);
            }

            _OutputVideoSize = outputSize;
        }

        // Fuction that responds to mixing stuff
        private void UpdateMixerStuff()
        {
            // Without a renderer, because there is no control window or the graph was closed, the
            // overlay is only kept in memory.
            if (_VideoRenderer == null)
            {
                return;
            }

            // Apply the overlay bitmap to the mixer
            SetMixerSettings();
        }
        /// <summary>
        /// Pushes the current overlay state to the VMR9 mixer. Disabled: if a bitmap was ever
        /// pushed, its parameters are fetched and sent back with only the Disable flag. Enabled:
        /// the overlay bitmap is put into a memory DC and handed over with color keying and global
        /// alpha. Nothing happens without a mixer interface, or when enabled without an overlay
        /// bitmap.
        /// </summary>
        private void SetMixerSettings()
        {
            VMR9AlphaBitmap alphaBmp;
            int hr = 0;

            if (_MixerBitmap == null)
            {
                return;
            }

            // If mixer bitmap is not enabled, then disable it.
            if (_bMixerEnabled == false)
            {
                if(_bMixerImageWasUsed == false)
                {
                    return;
                }

                // The current parameters are read back so that only the flags change.
                hr = _MixerBitmap.GetAlphaBitmapParameters(out alphaBmp);
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return;
                }

                // turn it off
                alphaBmp.dwFlags = (VMR9AlphaBitmapFlags.Disable);
                
                hr = _MixerBitmap.UpdateAlphaBitmapParameters(ref alphaBmp);
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                }
                return;
            }

            // Check the overlay image is valid
            if( _OverlayBitmap == null)
            {
                return;
            }

            // Set the image settings in the mixer.
            Graphics gOverlay = Graphics.FromImage(_OverlayBitmap);
            // The mixer takes its image from a GDI device context: a memory DC compatible with the
            // bitmap's own DC, with a GDI copy of the bitmap selected into it.
            IntPtr hdc = gOverlay.GetHdc();
            IntPtr dstHdc = NativeWin32.CreateCompatibleDC(hdc);
            IntPtr hBitmap = _OverlayBitmap.GetHbitmap();
            NativeWin32.SelectObject(dstHdc, hBitmap);

            alphaBmp = new VMR9AlphaBitmap();
            // FilterMode makes dwFilterMode count, SrcColorKey makes pixels of clrSrcKey
            // transparent, and hDC says the image comes from the hdc field rather than a surface.
            alphaBmp.dwFlags = VMR9AlphaBitmapFlags.FilterMode | VMR9AlphaBitmapFlags.SrcColorKey | VMR9AlphaBitmapFlags.hDC;

            alphaBmp.hdc = dstHdc;
            alphaBmp.rSrc = new DsRect(0, 0, _OverlayBitmap.Size.Width, _OverlayBitmap.Size.Height);
            // Normalized 0..1 coordinates stretch the whole bitmap over the whole video output.
            alphaBmp.rDest = new NormalizedRect(0, 0, 1, 1);
            // The mixer expects a COLORREF, which ToWin32 produces from the GDI+ color.
            alphaBmp.clrSrcKey = ColorTranslator.ToWin32(_GDIColorKey);
            // Point filtering copies nearest pixels when the overlay is scaled, so key-colored
            // pixels are not blended into drawn ones.
            alphaBmp.dwFilterMode = VMRMixerPrefs.PointFiltering; // can be VMRMixerPrefs.BiLinearFiltering
            alphaBmp.fAlpha = _GDIAlphaValue;
            hr = _MixerBitmap.SetAlphaBitmap(ref alphaBmp);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
            }

            // Clean up
            NativeWin32.DeleteObject(hBitmap);
            NativeWin32.DeleteDC(dstHdc);
            gOverlay.ReleaseHdc(hdc);
            gOverlay.Dispose();

            // Set whether or not SetAlphaBitmap succeeded, so a later disable still reaches the
            // mixer.
            _bMixerImageWasUsed = true;
        }
        /// <summary>
        /// Maps a point in control coordinates to 0..1 coordinates inside the centred,
        /// aspect-fitted video area; points outside give values below 0 or above 1. Example: client
        /// 800x400 and video 533x400 put the area at x 133.5..666.5, so x = 400 gives (400 - 133.5)
        /// / 533 = 0.5.
        /// </summary>
        public System.Drawing.PointF ConvertWinToNorm(System.Drawing.PointF point)
        {
            NormalizedRect rect = GetVideoRect();
            return new PointF((point.X - rect.left) / (rect.right - rect.left), (point.Y - rect.top) / (rect.bottom - rect.top));
        }
        /// <summary>
        /// Returns pixel coordinates of the centred output area in a NormalizedRect, used here only
        /// as a container for four floats; needs a control window.
        /// </summary>
        private NormalizedRect GetVideoRect()
        {
            int width = _CtrlWindow.ClientRectangle.Width;
            int height = _CtrlWindow.ClientRectangle.Height;
            return new NormalizedRect((width - _OutputVideoSize.Width) / 2f, (height - _OutputVideoSize.Height) / 2f, width - (width - _OutputVideoSize.Width) / 2f, height - (height - _OutputVideoSize.Height) / 2f);
        }
        /// <summary>
        /// Zooms the VMR9 output so that zoomRect, given in source-video pixels, fills the output,
        /// by setting the mixer's output rectangle beyond 0..1. A zero-sized rectangle is rejected
        /// with a message.
        /// </summary>
        public void ZoomToRect(System.Drawing.Rectangle zoomRect)
        {
            if (zoomRect.Height == 0 || zoomRect.Width == 0)
            {
                CommonUtils.MessageShow("ZoomRect has zero size.");
                return;
            }
            // Casting a null renderer gives null, which the check below catches; a renderer
            // without the interface makes the cast throw instead.
            IVMRMixerControl9 mixer = (IVMRMixerControl9)_VideoRenderer;
            if (mixer == null)
            {
                CommonUtils.MessageShow("The Mixer control is not created.");
                return;
            }
            float wRat = (float)_Resolution.Width / zoomRect.Width;
            float hRat = (float)_Resolution.Height / zoomRect.Height;

            // Example: 640x480 video and zoomRect x 160..480, y 120..360: both ratios are 2, so
            // left = -320, right = -960 + 640 * 3 = 960, top = -240, bottom = 720; after dividing
            // by the video size the rectangle is -0.5..1.5 on both axes, which maps the chosen
            // region onto 0..1.
            NormalizedRect zoom = new NormalizedRect(-zoomRect.Left * wRat, -zoomRect.Top * hRat, -zoomRect.Right * wRat + _Resolution.Width * (wRat + 1), -zoomRect.Bottom * hRat + _Resolution.Height * (hRat + 1));

            zoom.left /= _Resolution.Width;
            zoom.right /= _Resolution.Width;
            zoom.top /= _Resolution.Height;
            zoom.bottom /= _Resolution.Height;

            // Stream 0 is the video stream; this replaces any flip previously set by VideoFlip.
            mixer.SetOutputRect(0, ref zoom);
        }
       
        /// <summary>
        /// With the rotate filter, the mode goes straight to the filter. Otherwise rotation is a
        /// two-axis flip of the mixer output: mode 0 flips only when the picture is currently
        /// rotated, restoring it, mode 2 only when it is not, and other modes do nothing. Both
        /// paths keep _bRotateEnabled in step.
        /// </summary>
        public void VideoRotate(int mode)
        {
            if (USE_ROTATE_FILTER)
            {
                VideoRotateControl(mode);
            }
            else
            {
                switch (mode)
                {
                    case 0: // toggle
                        if (_bRotateEnabled == true)
                        {
                            VideoFlip(true, true);
                        }
                        break;

                    case 2:  // forced rotate
                        if (_bRotateEnabled == false)
                        {
                            VideoFlip(true, true);
                        }
                        break;
                }
            }
        }

        

        /* Rotate action for the video through 'Rotate' filter */
        [ComImport,
        Guid("DF583D1B-82FA-4BCE-8BED-E8EA0C697B74"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IVideoRotateControl
        {
            /// <summary>
            /// The interface derives from IUnknown, so member order must match the COM vtable;
            /// reordering the declarations breaks the calls.
            /// </summary>
            void SetRotation([In] Int32 rotate);
            [PreserveSig]
            int GetRotation();
        }
        /// <summary>
        /// Settings interface of the rotate filter, found by its IID; VideoRotateControl uses
        /// SetParameter with a text name and value. PreserveSig returns HRESULTs as int instead of
        /// throwing.
        /// </summary>
        [ComVisible(true), ComImport,
        System.Security.SuppressUnmanagedCodeSecurity,
        Guid("388EEF20-40CC-4752-A0FF-66AA5C4AF8FA"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ISettingsInterface
        {
            [PreserveSig]
            int GetParameter([In, MarshalAs(UnmanagedType.LPStr)] string type,
                [In] int bufSize,
                [Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder buffer,
                [Out] int length
            );

            [PreserveSig]
            int SetParameter([In, MarshalAs(UnmanagedType.LPStr)] string type,
                [In, MarshalAs(UnmanagedType.LPStr)] string setValue);

            [PreserveSig]
            int GetParameterSettings([Out, MarshalAs(UnmanagedType.LPStr)] string settings,
                [In] int bufSize);
        }
        /// <summary>
        /// Passes the mode as text to the rotate filter's rotationmode parameter, then records the
        /// rotation state from the mode whether or not the call worked: any non-zero mode counts as
        /// rotated. A filter without the settings interface throws on the cast, which is logged.
        /// Needs the sample grabber helper.
        /// </summary>
        private void VideoRotateControl(int mode)
        {
            int hr = 0;

            if (USE_ROTATE_FILTER)
            {
                try
                {
                    if (_RotateFilter != null)
                    {
                        hr = ((ISettingsInterface)_RotateFilter).SetParameter("rotationmode", mode.ToString());
                    }
                }
                catch (Exception ex)
                {
                    if (hr != 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                    CommonUtils.PrintLine(ex.ToString());
                }
                finally
                {
                    // The finally block runs even after an exception, so the flag follows the
                    // requested mode rather than the filter's actual state.
                    if (mode != 0)
                    {
                        _bRotateEnabled = true;
                    }
                    else
                    {
                        _bRotateEnabled = false;
                    }
                    _pSampleGrabberHelper.IsRotateEnabled = _bRotateEnabled;
                }
                return;
            }
        }
        /// <summary>
        /// Mirrors the VMR9 output by swapping edges of the mixer's output rectangle: overX swaps
        /// left and right, overY swaps top and bottom. Example: the default 0,0,1,1 flipped on both
        /// axes becomes left 1, top 1, right 0, bottom 0, which shows the picture turned 180
        /// degrees; flipping again restores it. Does nothing while the rotate filter is in use.
        /// </summary>
        private void VideoFlip(bool overX, bool overY)
        {                                        
            if (USE_ROTATE_FILTER == false)
            {
                if (_VideoRenderer != null && _WindowlessCtrl != null)
                {
                    IVMRMixerControl9 pMix = _VideoRenderer as IVMRMixerControl9;
                    NormalizedRect outr;
                    outr = new NormalizedRect();
                    pMix.GetOutputRect(0, out outr);
                    NormalizedRect flipped;
                    flipped = new NormalizedRect();

                    if (overX == true)
                    {
                        flipped.left = outr.right;
                        flipped.right = outr.left;
                    }
                    else
                    {
                        flipped.left = outr.left;
                        flipped.right = outr.right;
                    }

                    if (overY == true)
                    {
                        flipped.top = outr.bottom;
                        flipped.bottom = outr.top;
                    }
                    else
                    {
                        flipped.top = outr.top;
                        flipped.bottom = outr.bottom;
                    }
                    pMix.SetOutputRect(0, ref flipped);
                }

                // The rotation flag toggles whenever either axis was requested, even when no
                // windowless renderer exists and nothing was flipped.
                if (overX | overY)
                {
                    _bRotateEnabled = !_bRotateEnabled;
                    if (_pSampleGrabberHelper != null)
                        _pSampleGrabberHelper.IsRotateEnabled = _bRotateEnabled;
                }
            }
        }
        /// <summary>
        /// Bit 0x02 is set when the output rectangle's left edge is above 0, bit 0x01 when its top
        /// edge is. After a two-axis VideoFlip from 0,0,1,1 the result is 0x03; a zoomed rectangle
        /// with negative edges reads as 0. Returns 0 outside windowless mode.
        /// </summary>
        public int VideoFlipStatus()
        {
            int result = 0;
            if (_VideoRenderer != null && _WindowlessCtrl != null)
            {
                IVMRMixerControl9 pMix = _VideoRenderer as IVMRMixerControl9;
                NormalizedRect outr;
                outr = new NormalizedRect();
                pMix.GetOutputRect(0, out outr);

                result = ((outr.left > 0.0f) ? 0x02 : 0x00) | ((outr.top > 0.0f) ? 0x01 : 0x00);
            }
            return result;
        }

        /// <summary>
        /// Returns false when no helper exists, that is before BuildGraph or after CloseInterface.
        /// </summary>
        public bool IsVideoStreaming()
        {
            if(_pSampleGrabberHelper==null)
            {
                return false;
            }
            return _pSampleGrabberHelper.IsSteaming;
        }
        
        /// <summary>
        /// Counts frames seen by the sample grabber helper; 0 without a helper.
        /// </summary>
        public uint FrameCount()
        {
            if (_pSampleGrabberHelper == null)
            {
                return 0;
            }
            return _pSampleGrabberHelper.FrameCount;
        }

        /// <summary>
        /// Reads IAMDroppedFrames of the capture pin; without it the result is 0, and the call's
        /// HRESULT is ignored.
        /// </summary>
        public int FrameDroppedCount()
        {
            int m_DroppedCount = 0;
            if (_DroppedFrameFilter != null)
            {
                _DroppedFrameFilter.GetNumDropped(out m_DroppedCount);
            }

            return m_DroppedCount;
        }

        public int FrameNotDroppedCount()
        {
            int m_NotDroppedCount = 0;
            if (_DroppedFrameFilter != null)
            {
                _DroppedFrameFilter.GetNumNotDropped(out m_NotDroppedCount);
            }

            return m_NotDroppedCount;
        }

        /// <summary>
        /// Only affects the next Start: the default rotation, which renderer mode Start tries, and
        /// the pin used for capture. Manual pin connection is switched off here.
        /// </summary>
        public void SetMode(bool isRotated = false, bool useDx7=false, bool useCapPin = true )
        {
            _bRotateDefault = isRotated;       // false: 0 (degree), true: 180 (degree)
            USE_VIDEO_WINDOW = useDx7;         // DX9: false (use renderless mode), DX7: true (use MoveWindow on the Video Window of the Renderer)
            USE_MANUAL_CONNECT = false;
            USE_CAPTURE_PIN = useCapPin;
        }
        /// <summary>
        /// Read for every frame, so it may be changed while streaming.
        /// </summary>
        public void SetSampleMode(bool useBitmap=false)
        {
            USE_BITMAP_FRAME = useBitmap;
        }

        /*
         * Start the DirctShow interfaces
         * in: Control window pointer, output width, height, fps, video input type
         * out: 0-succeeded, -1 failed
         */
        public int Start(System.Windows.Forms.Control ctrl, Resolution resol)
        {
            // Tries up to two renderer modes in turn: windowless VMR9 (pass 0) and then the
            // classic video window (pass 1); with USE_VIDEO_WINDOW only pass 1 runs. Each pass
            // closes any existing graph, stores the control and resolution, builds and runs; a
            // failure closes the graph and moves on. Returns 0 after the first success, or the
            // last failing code.
            int hr = 0;

            // firstType 1 skips the windowless attempt.
            int firstType = (USE_VIDEO_WINDOW) ? 1 : 0;
            for (int type = firstType; type < 2; type++)
            {
                bool wndMode = type != 0;

                hr = 0;
                // The lock keeps Stop and Dispose from closing the graph halfway through a build.
                lock (dshowObject)
                {
                    CommonUtils.PrintLine("Start DirectShow graph. [VideoWindow: " + wndMode.ToString() + "]");

                    // close the current graph if it was open
                    if (this._GraphBuilder != null)
                    {
                        // CloseInterface clears _CtrlWindow, _Handle and _Resolution, which is why
                        // they are assigned again below on every pass.
                        CloseInterface();
                    }

                    // if has a handle, store it
                    if (ctrl != null)
                    {
                        // preview pointer
                        _CtrlWindow = ctrl;
                        // Only the classic video window needs the raw handle here; windowless mode
                        // uses the control's handle in VideoConfigWindowless.
                        if (wndMode)
                        {
                            // video window handle
                            this._Handle = ctrl.Handle;
                        }
                    }

                    // store the output size
                    this._Resolution = resol;

                    // build the graph
                    hr = BuildGraph(wndMode);
                    // On failure this pass's graph is closed and the next mode is tried.
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine("Building graph failed: " + hr.ToString("X8"));
                        CloseInterface();
                        continue;
                    }

                    CommonUtils.PrintLine("Graph is built");

                    // run the graph to capture
                    hr = this.RunGraph();
                    if (hr < 0)
                    {
                        CloseInterface();
                        CommonUtils.PrintLine("Running graph failed: " + hr.ToString("X8"));
                        continue;
                    }

                    CommonUtils.PrintLine("Graph is running... Window Mode: " + wndMode.ToString());
                    hr = 0;
                }
                // Reached only after a pass both built and ran its graph; failed passes continue
                // instead.
                break;
            }
            return hr;
        }

        public int Start(System.Windows.Forms.Control ctrl, int fmtIdx, int resIdx, int fps = 0)
        {
            // Picks a resolution by format-group index and resolution index; an index past the end
            // returns -1.
            if (fmtIdx >= this._VideoSource.Count)
            {
                return -1;
            }
            if (resIdx >= this._VideoSource[fmtIdx].Count)
            {
                return -1;
            }
            Resolution resol = this._VideoSource[fmtIdx][resIdx];
            if (fps > 0)
            {
                // A positive fps is written into the Resolution object held in _VideoSource, so
                // later starts with the same indices keep that rate.
                resol.AvgFps = fps;
            }

            return Start(ctrl, resol);
        }

        /*
         * Stop the DirectShow interfaces started before
         */
        public void Stop()
        {
            // Closes the whole graph under the lifecycle lock; Start must be called again, with
            // the control, to resume.
            lock (dshowObject)
            {
                CloseInterface();
            }
        }

        /*
         * Pauses streaming temporarily
         */
        public void Pause()
        {
            // Pause and Resume keep the graph and its filters; only the running state changes.
            if (_MediaControl != null)
            {
                lock (dshowObject)
                {
                    int hr = _MediaControl.Pause();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }
            }
        }

        /*
         * Resumes streaming after pause
         */
        public void Resume()
        {
            if (_MediaControl != null)
            {
                lock (dshowObject)
                {
                    int hr = _MediaControl.Run();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the dropped-frames counter, runs the graph and records the start tick for
        /// FrameRate. Returns 0 without running anything when there is no media control, the
        /// HRESULT when Run fails, and -1 on an exception.
        /// </summary>
        public int RunGraph()
        {
            int hr = 0;
            try
            {
                if (_MediaControl != null)
                {
                    CommonUtils.PrintLine("Running media control...");

                    // Add Drop Frames Detection Facility
                    this.VideoAddDropFrames();

                    // See: https://docs.microsoft.com/en-us/windows/win32/api/strmif/nf-strmif-imediacontrol-run
                    hr = _MediaControl.Run();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(hr.ToString("X8") + ": " + DsError.GetErrorText(hr));
                        return hr;
                    }

                    // Recorded only after Run succeeds, so FrameRate measures from the actual
                    // start.
                    _StartMilliSec = System.Environment.TickCount;
                }
                else
                {
                    CommonUtils.PrintLine("Media control is null...");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
                return -1;
            }
            return 0;
        }

        /*
         * stop the graph
         */
        public void StopGraph()
        {
            // Stops streaming without releasing anything and without the lifecycle lock; RunGraph
            // or Resume can run the same graph again.
            if (_MediaControl != null)
            {
                int hr = _MediaControl.Stop();
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                }
            }
        }

        /// <summary>
        /// Reports Stopped when no graph exists. GetState waits up to 10 ms for a pending
        /// transition; its HRESULT is ignored, so an unfinished transition still returns whatever
        /// state it reports.
        /// </summary>
        public FilterState GetState()
        {
            if (_MediaControl == null)
            {
                return FilterState.Stopped;
            }

            FilterState state;
            _MediaControl.GetState(10,out state);
            return state;
        }
        public bool IsRunning()
        {
            FilterState state = GetState();
            if( state == FilterState.Running)
            {
                return true;
            }
            return false;
        }

        /*
         * Contol the preview display
         */
        public void ControlPreview( bool bStart )
        {
            // Shows or hides the preview without stopping the graph. Windowless mode hides by
            // giving the VMR an empty destination rectangle and shows by restoring the control's
            // client area; window mode toggles the video window's visibility. One of the two
            // renderers must exist, and showing in windowless mode needs the control.
            int hr = 0;
            lock(dshowObject)
            {
                // Create a dummy rectangle to hide the video window
                if (bStart)
                {
                    if (this._WindowlessCtrl != null)
                    {
                        // Show the screen
                        hr = this._WindowlessCtrl.SetVideoPosition(null, DsRect.FromRectangle(_CtrlWindow.ClientRectangle));
                    }
                    else
                    {
                        this._VideoWindow.put_Visible(OABool.True);
                    }
                }
                else
                {
                    if (this._WindowlessCtrl != null)
                    {
                        // Hide the screen if we are capturing the image
                        hr = this._WindowlessCtrl.SetVideoPosition(null, new DsRect(0, 0, 0, 0));
                    }
                    else
                    {
                        // if owner hwnd is null, there's no window to hide
                        this._VideoWindow.put_Visible(OABool.False);
                    }
                }
            }
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
            }

            // Recorded even when the renderer call failed; while hidden, the paint and resize
            // handlers leave the empty rectangle in place.
            this._bPreviewHidden = !bStart;
        }

        /*
         *  The main graph builder function to capture video
         */
        public int BuildGraph(bool isWindowMode=false)
        {
            // Builds, but does not run, the graph for _Resolution in dependency order: graph and
            // capture graph builder, source filter, source format, optional crossbar, SmartTee and
            // rotate filter, sample grabber, renderer, pin connections, then renderer set-up,
            // overlay, default rotation and event handlers. Required steps close the graph and
            // return their code on failure; optional filters only log. Needs _Resolution and
            // _VideoSource.
            CommonUtils.PrintLine("Building graph...");
            // A resolution without a known major type cannot be used to set the format or connect
            // pins.
            if (_Resolution.MediaType == MediaType.Null)
            {
                CommonUtils.MessageShow("Unknown media type!");
                return -1;
            }
            this._bGraphIsBuilt = false;

            // Create the Graph Builder and other dshow interfaces
            this._GraphBuilder = (IFilterGraph2)new FilterGraph();
            // IMediaControl is queried from the same graph object rather than created.
            this._MediaControl = (IMediaControl)this._GraphBuilder;

            try
            {
                this._CapGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                // Set ourselves up with the GraphBuilder
                int hr = _CapGraphBuilder.SetFiltergraph(_GraphBuilder);

                // Add source filter
                CommonUtils.PrintLine("Adding source filters...");
                hr = VideoAddSourceFilter();
                if (hr < 0)
                {
                    CloseInterface();
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                // Set source parameters
                CommonUtils.PrintLine("Set source parameters...");
                // The source format is set before any pin connects, so the connections below
                // negotiate with it.
                hr = VideoSetSourceParams( _CaptureFilter, _Resolution);
                if (hr < 0)
                {
                    CloseInterface();
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                // Add the CrossBar(for Video-Out), when available
                if (USE_XBAR_FILTER)
                {
                    CommonUtils.PrintLine("Configuring crossbar...");
                    // Crossbar, SmartTee, rotate and custom filter failures are only logged; the
                    // build goes on without them.
                    hr = VideoAddCrossbar();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }

                // Add SmartTee (to link more than two renderers)
                if (USE_MANUAL_CONNECT)
                {
                    CommonUtils.PrintLine("Adding smarttee filter...");
                    hr = VideoAddSmartTee();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }

                // Add Rotate Filter
                if( isWindowMode)
                {
                    CommonUtils.PrintLine("Adding rotation filters...");
                    // Only window mode tries the rotate filter; windowless mode rotates through
                    // the mixer instead.
                    hr = VideoAddRotateFilter();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    }
                }

                // Add Customized Filter
                CommonUtils.PrintLine("Adding custom filters...");
                hr = VideoAddCustomFilter();
                if (hr < 0)
                {
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                }

                // Add SampleGrabber (to get bitmap)
                CommonUtils.PrintLine("Adding sample grabber...");
                // The grabber is required, because frames and source snapshots come from it.
                hr = VideoAddSampleGrabber();
                if (hr < 0)
                {
                    CloseInterface();
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                // Add Video Renderer, when available
                if ( _CtrlWindow != null )
                {
                    CommonUtils.PrintLine("Adding video renderer...");
                    // A renderer is added only when there is a control to show video in; without
                    // one the graph only feeds the grabber.
                    hr = VideoAddRenderer(isWindowMode);
                    if (hr < 0)
                    {
                        CloseInterface();
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                        return hr;
                    }
                }

                // Connect pins
                CommonUtils.PrintLine("Connecting pins...");
                // Auto connection unless SmartTee wiring was requested.
                hr = VideoConnectPins(!USE_MANUAL_CONNECT);
                if (hr < 0)
                {
                    CloseInterface();
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return hr;
                }

                // Post settings for sample grabber
                CommonUtils.PrintLine("Post actions for sample grabber...");
                PostActions_SampleGrabber();

                // Post settings for renderer
                if (isWindowMode)
                {
                    // Window mode hands the video window to _Handle and turns the overlay off,
                    // since the overlay needs the VMR9 mixer.
                    this.VideoConfigWindow();
                    if (hr < 0)
                    {
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                        return hr;
                    }

                    // Disable Mixer
                    _bMixerEnabled = false;
                }
                else if ( _CtrlWindow != null )
                {
                    // Windowless mode: the mixer interface is taken, OutputVideoSize is computed
                    // from the control, and only then is the overlay bitmap generated, since its
                    // size comes from OutputVideoSize.
                    hr = PostActions_Renderer();

                    UpdateOutputVideoSize();
                    _bMixerEnabled = true;
                    UpdateOverlayBitmap();
                    // Pushes the overlay with whatever drawing elements are on, possibly none, so
                    // the mixer starts with a key-colored layer when the mixer interface was
                    // obtained.
                    SetMixerSettings();
                }

                // Rotate the image orientation as the source was installed upside down
                if( _bRotateDefault == true)
                {
                    // Set rotate mode 2 (180 degree rotation)
                    CommonUtils.PrintLine("Rotate video...");
                    // On a fresh graph the rotation flag is false, so mode 2 turns the picture 180
                    // degrees on either rotation path.
                    this.VideoRotate(2);
                }


                // Add Control Handlers
                AddHandlers();
                // Positions the video right away; the handlers are attached first so later resizes
                // and moves follow it.
                CtrlWindow_ResizeMove(null, null);

                // Enable the connection successful flag
                this._bGraphIsBuilt = true;
            }
            catch (Exception ex)
            {
                // Any exception from a COM cast or call closes the partial graph and returns -1.
                CloseInterface();
                CommonUtils.PrintLine(ex.ToString());
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The int property is cast to VideoProcAmpProperty. Returns -1 with every output zero when
        /// the capture filter is null or lacks IAMVideoProcAmp, otherwise the HRESULT of GetRange.
        /// </summary>
        public int ProcAmpGetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out VideoProcAmpFlags pCapsFlags)
        {
            // ProcAmp supported ?
            IAMVideoProcAmp ProcAmp = _CaptureFilter as IAMVideoProcAmp;

            // No ?
            if (ProcAmp == null)
            {
                pMin = 0;
                pMax = 0;
                pSteppingDelta = 0;
                pDefault = 0;
                pCapsFlags = 0;

                return -1; // NOT INITIALIZED
            }

            return ProcAmp.GetRange((VideoProcAmpProperty)Property, out pMin, out pMax, out pSteppingDelta, out pDefault, out pCapsFlags);
        }

        /// <summary>
        /// Sets a processing-amplifier property on the capture filter; returns -1 after a log line
        /// when the interface is not available.
        /// </summary>
        public int ProcAmpSet(int Property, int lValue, VideoProcAmpFlags Flags)
        {
            // ProcAmp supported ?
            IAMVideoProcAmp ProcAmp = _CaptureFilter as IAMVideoProcAmp;

            // No ?
            if (ProcAmp == null)
            {
                // Print
                CommonUtils.PrintLine("Error: " + Property.ToString() + " " + lValue.ToString());
                return -1;
            }

            return ProcAmp.Set((VideoProcAmpProperty)Property, lValue, Flags);
        }

        /// <summary>
        /// Current value and auto/manual flags, or zeros and -1 without the interface.
        /// </summary>
        public int ProcAmpGet(int Property, out int lValue, out VideoProcAmpFlags Flags)
        {
            // ProcAmp supported ?
            IAMVideoProcAmp ProcAmp = _CaptureFilter as IAMVideoProcAmp;

            // No ?
            if (ProcAmp == null)
            {
                lValue = 0;
                Flags = 0;

                return -1;
            }

            return ProcAmp.Get((VideoProcAmpProperty)Property, out lValue, out Flags);
        }

        /// <summary>
        /// Camera-control counterparts of the ProcAmp members, acting on IAMCameraControl of the
        /// same capture filter with the same -1 convention.
        /// </summary>
        public int CamCtrlGetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out CameraControlFlags pCapsFlags)
        {
            // CamCtrl supported ?
            IAMCameraControl CamCtrl = _CaptureFilter as IAMCameraControl;

            // No ?
            if (CamCtrl == null)
            {
                pMin = 0;
                pMax = 0;
                pSteppingDelta = 0;
                pDefault = 0;
                pCapsFlags = 0;

                return -1;
            }

            return CamCtrl.GetRange((CameraControlProperty)Property, out pMin, out pMax, out pSteppingDelta, out pDefault, out pCapsFlags);
        }

        public int CamCtrlSet(int Property, int lValue, CameraControlFlags Flags)
        {
            // CamCtrl supported ?
            IAMCameraControl CamCtrl = _CaptureFilter as IAMCameraControl;

            // No ?
            if (CamCtrl == null)
            {
                // Error
                return -1;
            }


            return CamCtrl.Set((CameraControlProperty)Property, lValue, Flags);
        }

        public int CamCtrlGet(int Property, out int lValue, out CameraControlFlags Flags)
        {
            // CamCtrl supported ?
            IAMCameraControl CamCtrl = _CaptureFilter as IAMCameraControl;

            // No ?
            if (CamCtrl == null)
            {
                lValue = 0;
                Flags = 0;

                return -1;
            }

            return CamCtrl.Get((CameraControlProperty)Property, out lValue, out Flags);
        }

        /// <summary>
        /// Sets focus to 0 in manual mode on a separate filter instance, created in its own
        /// temporary graph for the device GetPCCamDev returns; the running graph is not involved.
        /// </summary>
        private void SetCameraControl()
        {
            System.Console.WriteLine("Camera Setting !");

            DirectShowLib.DsDevice dev = GetPCCamDev();
            if (dev == null)
            {
                return;
            }

            DirectShowLib.IFilterGraph2 filter_graph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;
            IBaseFilter filter = null;
            if (filter_graph != null)
            {
                filter_graph.AddSourceFilterForMoniker(dev.Mon, null, dev.Name, out filter);
            }
            (filter as IAMCameraControl).Set(CameraControlProperty.Focus, 0, CameraControlFlags.Manual);
        }

        /// <summary>
        /// Prints the names of devices that do not start with a fixed prefix, then returns the
        /// first enumerated device regardless of that test; at least one video input device has to
        /// exist.
        /// </summary>
        private DsDevice GetPCCamDev()
        {
            // index array
            DirectShowLib.DsDevice[] devs = DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice);
            foreach (DirectShowLib.DsDevice dev in devs)
            {
                if (!dev.Name.StartsWith("Point Grey"))
                {
                    Console.WriteLine(dev.Name);
                }
            }
            return devs[0];
        }
        /// <summary>
        /// Allocates with CoTaskMemAlloc and zeroes byte by byte; the caller frees the block with
        /// FreeCoTaskMem.
        /// </summary>
        static private IntPtr AllocAndZeroMemory(int iSize)
        {
            IntPtr p = Marshal.AllocCoTaskMem(iSize);
            for (int i = 0; i < iSize; i++)
            {
                Marshal.WriteByte(p, i, 0);
            }
            return p;
        }

        [StructLayout(LayoutKind.Sequential)]   // 參照目標函數的C++說明，除了KSPROPERTY再結構前端需有DECLARE_SIMPLE_CLASS標記外，此結構整體需以此式宣告。
        public class KsProperty
        {
            /// <summary>
            /// Sequential layout of a 16-byte GUID followed by two 4-byte ints gives the 24-byte
            /// KSPROPERTY header.
            /// </summary>
            public Guid Set;
            public int Id;
            public int Flags;
        }
        [StructLayout(LayoutKind.Sequential)]   // 參照目標函數的C++說明，除了KSPROPERTY再結構前端需有DECLARE_SIMPLE_CLASS標記外，此結構整體需以此式宣告。
        public class KSPROPERTY_VIDEOPROCAMP_S
        {
            public DsCamera.KsProperty Property;   // size=4+4+4
            /// <summary>
            /// Value carries the property value read by GetFreq and written by SetFreq.
            /// </summary>
            public int Value;
            public int Flags;
            public int Capabilities;

        }
        public enum PlayState
        {
            Stopped,
            Paused,
            Running,
            Init
        }

        /// <summary>
        /// Passed as the property Id to IKsPropertySet in GetFreq and SetFreq.
        /// </summary>
        private const int KSPROPERTY_VIDEOPROCAMP_POWERLINE_FREQUENCY = 13;

        /// <summary>
        /// Reads the power-line frequency property from the capture filter through IKsPropertySet,
        /// using a zeroed instance buffer of KsProperty size and a property buffer four bytes
        /// larger than the result structure, and returns its Value field. A failing HRESULT throws,
        /// and the finally block frees both buffers either way.
        /// </summary>
        public int GetFreq()
        {
            IBaseFilter theDevice = this._CaptureFilter;
            IntPtr pInstanceData = IntPtr.Zero;
            IntPtr pPropertyData = IntPtr.Zero;

            // The cast throws when the capture filter has no IKsPropertySet.
            IKsPropertySet cap = (IKsPropertySet)theDevice;
            KSPROPERTY_VIDEOPROCAMP_S PropData = new KSPROPERTY_VIDEOPROCAMP_S();


            int cbBytesReturned;
            int cbPropSize;

            cbPropSize = Marshal.SizeOf(typeof(KsProperty));
            cbBytesReturned = Marshal.SizeOf(typeof(KSPROPERTY_VIDEOPROCAMP_S));

            try
            {
                pInstanceData = AllocAndZeroMemory(cbPropSize);
                pPropertyData = AllocAndZeroMemory(cbBytesReturned + 4);

                DsError.ThrowExceptionForHR(cap.Get(typeof(IAMVideoProcAmp).GUID,             // Set
                    KSPROPERTY_VIDEOPROCAMP_POWERLINE_FREQUENCY,   // Id
                    pInstanceData,                           // InstanceData
                    cbPropSize,                     // InstanceLength
                    pPropertyData,                           // PropertyData
                    cbBytesReturned + 4,                      // PropertyLength
                    out cbBytesReturned));

                // PtrToStructure fills the existing class instance in place.
                Marshal.PtrToStructure(pPropertyData, PropData);
            }
            finally
            {
                if (pInstanceData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pInstanceData);
                }
                if (pPropertyData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pPropertyData);
                }
            }

            return PropData.Value;
        }

        /// <summary>
        /// Writes Freq into the same property through IKsPropertySet.Set; the other structure
        /// fields stay zero and a failing HRESULT throws.
        /// </summary>
        public void SetFreq(int Freq)
        {
            IBaseFilter theDevice = this._CaptureFilter;
            IntPtr pInstanceData = IntPtr.Zero;
            IntPtr pPropertyData = IntPtr.Zero;

            IKsPropertySet cap = (IKsPropertySet)theDevice;
            KSPROPERTY_VIDEOPROCAMP_S PropData = new KSPROPERTY_VIDEOPROCAMP_S();

            int cbPropSize;
            int cbDataSize;

            cbPropSize = Marshal.SizeOf(typeof(KsProperty));
            cbDataSize = Marshal.SizeOf(typeof(KSPROPERTY_VIDEOPROCAMP_S));
            try
            {
                pInstanceData = AllocAndZeroMemory(cbPropSize);
                pPropertyData = AllocAndZeroMemory(cbDataSize + 4);
                PropData.Value = Freq;
                // fDeleteOld is false because pPropertyData is freshly zeroed memory, not an earlier
                // structure owning pointers.
                Marshal.StructureToPtr(PropData, pPropertyData, false);
                DsError.ThrowExceptionForHR(cap.Set(typeof(IAMVideoProcAmp).GUID,             // Set
                     KSPROPERTY_VIDEOPROCAMP_POWERLINE_FREQUENCY,   // Id
                     pInstanceData,                           // InstanceData
                     cbPropSize,                     // InstanceLength
                     pPropertyData,                           // PropertyData
                     cbDataSize + 4));
            }
            finally
            {
                if (pInstanceData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pInstanceData);
                }
                if (pPropertyData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pPropertyData);
                }
            }
        }

        /// <summary>
        /// Replaces the stored overlay and disposes the old one unless it is the same instance;
        /// null is accepted. Nothing is pushed to the mixer here, so callers follow with
        /// UpdateMixerStuff.
        /// </summary>
        public void UpdateOverlayBitmap( Bitmap bitmap )
        {
            if (_OverlayBitmap != null && _OverlayBitmap != bitmap)
            {
                _OverlayBitmap.Dispose();
            }
            _OverlayBitmap = bitmap;
        }
        /// <summary>
        /// Regenerates the overlay from the current drawing flags without anti-aliasing; while
        /// OutputVideoSize is empty the overlay becomes null and the old bitmap is disposed.
        /// </summary>
        public void UpdateOverlayBitmap()
        {
            UpdateOverlayBitmap(GenerateColorKeyBitmap(false));
        }

        /// <summary>
        /// Draws the overlay at OutputVideoSize: background in the color key, then the mark
        /// rectangle and the rulers with their unit label as enabled. Returns null for an empty
        /// size; the caller owns the returned bitmap.
        /// </summary>
        public Bitmap GenerateColorKeyBitmap(bool useAntiAlias)
        {
            int output_width = _OutputVideoSize.Width;
            int output_height = _OutputVideoSize.Height;
            if (output_width <= 0 || output_height <= 0)
            {
                return null;
            }

            Bitmap colorKeyBitmap;
            // Create a bitmap with color key in the same size of output video size.
            colorKeyBitmap = new Bitmap(output_width, output_height, PixelFormat.Format24bppRgb);

            // Generate the object to be drawn on the colorkeyBitmap
            Graphics g = Graphics.FromImage(colorKeyBitmap);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Only this branch decides the final modes, since it overwrites the two lines above.
            // Without anti-aliasing every edge pixel is either the key or a drawn color; blended
            // edges would not match the key and would show as fringes.
            if (useAntiAlias)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            }
            else
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            }

            // Generate the color key with size
            g.Clear(_GDIColorKey);

            // Draw Mark
            if (_bMarkEnabled)
            {
                DrawSelRectangle(g);
            }

            // Draw Horizontal and/or Vertical Ruler
            if (_bHorzRulerEnabled || _bVertRulerEnabled)
            {
                // One DrawRuler call handles both axes according to their flags, and the unit
                // label is drawn whenever either is on.
                DrawRuler( g );
                DrawRulerUnit( g );
            }
            g.Dispose();
            return colorKeyBitmap;
        }
        /// <summary>
        /// DrawRuler and the single-axis methods use it as a pixel margin at both ends of a ruler
        /// before centring the ticks.
        /// </summary>
        public const int DEF_MARGIN = 20;//mm
        /// <summary>
        /// Outlines the video area with a 2-pixel pen in a fixed color. When the client area is
        /// taller than 4:3 (height/width above 0.75) the outline starts at y = 0 and spans the full
        /// height; otherwise it is inset by one pixel on every side. Example: 640x480 gives exactly
        /// 0.75, so the inset branch is used.
        /// </summary>
        public void DrawSelRectangle(Graphics g)
        {
            if (_CtrlWindow == null)
            {
                // must specify the control window in the caller
                return;
            }

            // Get Window Size
            int window_width = _CtrlWindow.ClientRectangle.Width;
            int window_height = _CtrlWindow.ClientRectangle.Height;

            // Get the Video Source Size
            int source_width = _OutputVideoSize.Width;
            int source_height = _OutputVideoSize.Height;

            Pen pen = new Pen(Color.FromArgb(0, 160, 232), 2);

            // Horizontal Image
            if ((((double)window_height / (double)window_width) > 0.75))
            {
                g.DrawRectangle(pen, 1, 0, source_width - 2, source_height);
            }
            // Vertical Image
            else
            {
                g.DrawRectangle(pen, 1, 1, source_width - 2, source_height - 2);
            }
            pen.Dispose();
        }

        /// <summary>
        /// Draws only the horizontal ruler, centred across OutputVideoSize, with an origin dot and
        /// a longer tick every five units from the centre.
        /// </summary>
        public void DrawRulerHorizontal(Graphics g)
        {
            if (_CtrlWindow == null)
            {
                // must specify the control window in the caller
                return;
            }

            // Get Window Size
            int window_width = _CtrlWindow.ClientRectangle.Width;
            int window_height = _CtrlWindow.ClientRectangle.Height;

            // Get the Video Source Size
            int source_width = _OutputVideoSize.Width;
            int source_height = _OutputVideoSize.Height;
            if (source_width <= 0 || source_height <= 0 || _PixelInUnit <= 0)
            {
                return;
            }
            double output_unit = _PixelInUnit; // 4.0 pixel per unit
            int output_width = source_width;
            int output_height = source_height;
            int offset_origin = DEF_MARGIN;     // margin the ruler ends point from the origin point
            int len_max = 0;
            float width = _RulerWidth;
            int len = _RulerLength;

            if (_PixelInUnit >= 100)
            {
                output_unit = output_unit / 10.0;
            }
            else if (_PixelInUnit >= 10)
            {
                output_unit = output_unit / 1.0;
            }
            else
            {
                output_unit = output_unit * 10.0;
            }


            // len_max is the largest even tick count that fits inside the margins, so the centre
            // lands on a tick. Example: width 533 and spacing 40 give (533 - 40) / 40 = 12.3,
            // halved and truncated to 6, doubled to 12.
            len_max = (int)(((output_width - offset_origin * 2) / output_unit) / 2) * 2;
            // The leftover width is split evenly: (533 - 12 * 40) / 2 = 26.5, truncated to 26, so
            // the ticks run from 26 to 506 with the origin at 266.
            offset_origin = (int)((output_width - len_max * output_unit) / 2);

            // At a big size size Image, width = 1, length = 2 is good enough.
            // At a small size Image, width = 2, length = 3 is a little better
            if (window_width < Screen.PrimaryScreen.Bounds.Width || window_height < Screen.PrimaryScreen.Bounds.Height)
            {
                // The configured pen width and tick length are used when the window is smaller
                // than the primary screen in either dimension; otherwise both grow by one.
                width = _RulerWidth;
                len = _RulerLength;
            }
            else
            {
                width = _RulerWidth + 1;
                len = _RulerLength + 1;
            }

            Pen pen = new Pen(_RulerColor, width);
            // Draws the ruler
            for (int i = 0; i <= len_max; i++)
            {
                int pos = (int)(offset_origin + i * output_unit);
                // half_5s aligns long ticks with multiples of five units from the centre: the
                // centre index is len_max / 2, and for even len_max that index mod 5 equals
                // (len_max mod 10) / 2. With len_max 12 the centre is 6 and the long ticks fall at
                // 1 and 11.
                int half_5s = len_max % 10 / 2;
                if (i == len_max / 2)
                {
                    // Draws the origin point
                    int len2 = 2;
                    Brush brush = new SolidBrush(_RulerColor);
                    g.FillEllipse(brush, pos - len2 / 2, output_height / 2 - len2 / 2, len2, len2);
                    brush.Dispose();
                }
                else if (i % 5 == half_5s)
                {
                    // Long ticks reach twice as far from the axis line, 4 * len pixels in total
                    // against 2 * len.
                    g.DrawLine(pen, pos, output_height / 2 - len * 2, pos, output_height / 2 + len * 2);
                }
                else
                {
                    g.DrawLine(pen, pos, output_height / 2 - len, pos, output_height / 2 + len);
                }
            }

            pen.Dispose();
        }

        /// <summary>
        /// Vertical counterpart of DrawRulerHorizontal, centred on the video's middle column; the
        /// centre tick is skipped and no origin dot is drawn.
        /// </summary>
        public void DrawRulerVertical(Graphics g)
        {
            if (_CtrlWindow == null)
            {
                // must specify the control window in the caller
                return;
            }

            // Get Window Size
            int window_width = _CtrlWindow.ClientRectangle.Width;
            int window_height = _CtrlWindow.ClientRectangle.Height;

            // Get the Video Source Size
            int source_width = _OutputVideoSize.Width;
            int source_height = _OutputVideoSize.Height;
            if (source_width <= 0 || source_height <= 0 || _PixelInUnit <= 0)
            {
                return;
            }
            double output_unit = _PixelInUnit; // 4.0 pixel per unit
            int output_height = source_height;
            int output_width = source_width;
            int offset_origin = DEF_MARGIN;     // margin the ruler ends point from the origin point
            int len_max = 0;
            float width = _RulerWidth;
            int len = _RulerLength;

            if (_PixelInUnit >= 100.0)
            {
                output_unit = _PixelInUnit / 10.0;
            }
            else if (_PixelInUnit >= 10.0)
            {
                output_unit = _PixelInUnit / 1.0;
            }
            else
            {
                output_unit = _PixelInUnit * 10.0;
            }

            // Same fitting as the horizontal ruler, along the height.
            len_max = (int)(((output_height - offset_origin * 2) / output_unit) / 2) * 2;
            offset_origin = (int)((output_height - len_max * output_unit) / 2);

            // At a big size size Image, width = 1, length = 2 is good enough.
            // At a small size Image, width = 2, length = 3 is a little better
            if (window_width < Screen.PrimaryScreen.Bounds.Width || window_height < Screen.PrimaryScreen.Bounds.Height)
            {
                width = _RulerWidth;
                len = _RulerLength;
            }
            else
            {
                width = _RulerWidth + 1;
                len = _RulerLength + 1;
            }

            Pen pen = new Pen(this._RulerColor, width);
            // Draws the ruler
            for (int i = 0; i <= len_max; i++)
            {
                int pos = (int)(offset_origin + i * output_unit);
                int half_5s = len_max % 10 / 2;
                if (i != len_max / 2)
                {
                    if (i % 5 == half_5s)
                    {
                        g.DrawLine(pen, output_width / 2 - len * 2, pos, output_width / 2 + len * 2, pos);
                    }
                    else
                    {
                        g.DrawLine(pen, output_width / 2 - len, pos, output_width / 2 + len, pos);

                    }
                }
            }

            pen.Dispose();
        }
        /// <summary>
        /// Draws both rulers in one pass, each only if its flag is set, with shared spacing and
        /// pen. Unlike the single-axis methods, the vertical ticks sit on the horizontal ruler's
        /// origin column so the two cross at the dot, and the thicker-pen test uses the video size
        /// instead of the window size.
        /// </summary>
        public void DrawRuler(Graphics g)
        {
            if (_CtrlWindow == null)
            {
                // must specify the control window in the caller
                return;
            }

            int source_width = _OutputVideoSize.Width;
            int source_height = _OutputVideoSize.Height;

            double output_unit = _PixelInUnit; // 4.0 pixel per unit

            if (_PixelInUnit >= 100)
            {
                output_unit = output_unit / 10.0;
            }
            else if (_PixelInUnit >= 10)
            {
                output_unit = output_unit / 1.0;
            }
            else
            {
                output_unit = output_unit * 10.0;
            }

            // Draws the ruler
            int output_width;
            int output_height;
            int offset_origin = DEF_MARGIN;     // margin the ruler ends point from the origin point
            int len_max = 0;
            float width = _RulerWidth;
            int len = _RulerLength;

            output_width = source_width;
            output_height = source_height;

            len_max = (int)(((output_width - offset_origin * 2) / output_unit) / 2) * 2;


            offset_origin = (int)((output_width - len_max * output_unit) / 2);

            // The integer division happens before the multiply: with len_max 12 and spacing 40
            // this is 26 + 6 * 40 = 266.
            int offset_origin_center_right = (int)(offset_origin + len_max / 2 * output_unit);

            // At a big size size Image, width = 1, length = 2 is good enough.
            // At a small size Image, width= 2, length = 3 is a little better
            if (source_width < Screen.PrimaryScreen.Bounds.Width || source_height < Screen.PrimaryScreen.Bounds.Height)
            {
                // Configured sizes unless the video area is at least as large as the primary
                // screen in both dimensions.
                width = _RulerWidth;
                len = _RulerLength;
            }
            else
            {
                width = _RulerWidth + 1;
                len = _RulerLength + 1;
            }

            Pen pen = new Pen(_RulerColor, width);

            // Draws the horizontal ruler
            for (int i = 0; i <= len_max && _bHorzRulerEnabled; i++)
            {
                int pos = (int)(offset_origin + i * output_unit);
                int half_5s = len_max % 10 / 2;
                if (i == len_max / 2)
                {
                    int len2 = 2;
                    Brush brush = new SolidBrush(_RulerColor);
                    // draws the origin point
                    g.FillEllipse(brush, pos - len2 / 2, output_height / 2 - len2 / 2, len2, len2);
                    brush.Dispose();
                }
                else if (i % 5 == half_5s)
                {
                    g.DrawLine(pen, pos, output_height / 2 - len * 2, pos, output_height / 2 + len * 2);
                    
                }
                else
                {
                    g.DrawLine(pen, pos, output_height / 2 - len, pos, output_height / 2 + len);
                }
            }

            // The vertical ruler reuses the spacing but fits its own tick count and start position
            // into the height.
            output_height = source_height;
            offset_origin = DEF_MARGIN;

            len_max = (int)(((output_height - offset_origin * 2) / output_unit) / 2) * 2;
            offset_origin = (int)((output_height - len_max * output_unit) / 2);

            // Draws the vertical ruler
            for (int i = 0; i <= len_max && _bVertRulerEnabled; i++)
            {
                int pos = (int)(offset_origin + i * output_unit);
                int half_5s = len_max % 10 / 2;
                if (i != len_max / 2)
                {
                    if (i % 5 == half_5s)
                    {
                        g.DrawLine(pen, offset_origin_center_right - len * 2, pos, offset_origin_center_right + len * 2, pos);
                        
                    }
                    else
                    {
                        g.DrawLine(pen, offset_origin_center_right - len, pos, offset_origin_center_right + len, pos);
                    }
                }
            }

            pen.Dispose();
        }

        /// <summary>
        /// Writes the length of one ruler tick in the bottom-right corner, two pixels from the
        /// edges, in the ruler color. The thresholds match the tick-spacing scale, reading
        /// _PixelInUnit as pixels per millimetre: with 4.0 the ticks are 40 pixels apart and
        /// labelled 10.0 mm.
        /// </summary>
        public void DrawRulerUnit(Graphics g)
        {
            string units = "unit: 1.0 mm";
            if (_PixelInUnit >= 100)
            {
                units = "unit: 0.1 mm";
            }
            else if (_PixelInUnit >= 10)
            {
                units = "unit: 1.0 mm";
            }
            else
            {
                units = "unit: 10.0 mm";
            }
            Font font = new Font("Tahoma", 10.5F, FontStyle.Bold);
            System.Drawing.Size textSize = TextRenderer.MeasureText(units, font);

            Brush brush = new SolidBrush(_RulerColor);
            g.DrawString(units, font, brush, _OutputVideoSize.Width - textSize.Width - 2, _OutputVideoSize.Height - textSize.Height - 2);
            brush.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Fills rectangle with the window's screen rectangle; returns false and leaves it
        /// unchanged when GetWindowRect fails.
        /// </summary>
        public bool GetWindowRectangle(IntPtr hwnd, ref Rectangle rectangle)
        {
            NativeWin32.RECT rect;

            if (!NativeWin32.GetWindowRect(hwnd, out rect))
            {
                return false;
            }

            rectangle.X = rect.left;
            rectangle.Y = rect.top;
            rectangle.Width = rect.right - rect.left;
            rectangle.Height = rect.bottom - rect.top;
            return true;
        }
        /// <summary>
        /// Client rectangles start at 0,0, so Right and Bottom equal width and height;
        /// VideoSetPosition relies on that.
        /// </summary>
        public bool GetClientRectangle(IntPtr hwnd, ref Rectangle rectanble)
        {
            NativeWin32.RECT rect;

            if (!NativeWin32.GetClientRect(hwnd, out rect))
            {
                return false;
            }

            rectanble.X = rect.left;
            rectanble.Y = rect.top;
            rectanble.Width = rect.right - rect.left;
            rectanble.Height = rect.bottom - rect.top;
            return true;
        }

        /// <summary>
        /// Copies a window's pixels, non-client area included, into a new Bitmap owned by the
        /// caller. The fixed 18x97 size reduction and the (-11,-89) source shift remove a border
        /// and title area of fixed size, whatever the window's real frame size. Example: an 800x600
        /// window gives a 782x503 bitmap.
        /// </summary>
        public Bitmap CaptureWindow(IntPtr hwnd)
        {
            /* The funciton takes an snapshot from current display */
            int WindowsImage_width, WindowsImage_height;

            IntPtr windowsDC = NativeWin32.GetWindowDC(hwnd);

            NativeWin32.RECT windowsRect = new NativeWin32.RECT();

            NativeWin32.GetWindowRect(hwnd, out windowsRect);

            WindowsImage_width = windowsRect.right - windowsRect.left;
            WindowsImage_height = windowsRect.bottom - windowsRect.top;

            IntPtr captureDC = NativeWin32.CreateCompatibleDC(windowsDC);

            // Remove the title and borders size from the frame
            IntPtr outputBMP = NativeWin32.CreateCompatibleBitmap(windowsDC, (WindowsImage_width - 18), (WindowsImage_height - 97));
            IntPtr oldBMP = NativeWin32.SelectObject(captureDC, outputBMP);

            // The (-11,-89) is a dirty workaround to avoid having the form borders and titles in the BMP
            NativeWin32.BitBlt(captureDC, -11, -89, WindowsImage_width, WindowsImage_height, windowsDC, 0, 0, (int)CopyPixelOperation.SourceCopy);

            NativeWin32.SelectObject(captureDC, oldBMP);
            NativeWin32.DeleteDC(captureDC);
            NativeWin32.ReleaseDC(hwnd, windowsDC);

            // FromHbitmap copies the GDI bitmap, so the handle can be deleted right after.
            Image tempImage = Image.FromHbitmap(outputBMP);

            NativeWin32.DeleteObject(outputBMP);

            return (Bitmap)tempImage;
        }
        /*
         * Sets the window pointer with hWnd
         */
        public void SetWindow(IntPtr hwnd)
        {
            // Start overwrites this in window mode, and CloseInterface clears it.
            _Handle = hwnd;
        }

        /*
         * Attaches the video input to the display window
         */
        public void SetVideoSource(VideoSource vidSrc)
        {
            // Takes effect at the next Start; a running graph keeps its source filter.
            _VideoSource = vidSrc;
        }
        /// <summary>
        /// Makes the classic renderer's window a child of _Handle: owner, child style, message
        /// drain, full client size, visible. Without a handle the video window is hidden and
        /// ownerless and -1 is returned. BuildGraph calls it after the pins connect.
        /// </summary>
        public int VideoConfigWindow()
        {
            _VideoWindow = (IVideoWindow)_GraphBuilder;

            // if no owning window to show the video, just return false.
            if (_Handle == IntPtr.Zero)
            {
                _VideoWindow.put_Visible(OABool.False);
                _VideoWindow.put_Owner(IntPtr.Zero);
                return -1;
            }

            // dshow will use our window to render.
            _VideoWindow.put_Owner(_Handle);
            _VideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);
            // The message drain forwards mouse and keyboard messages from the video window to the
            // owner.
            _VideoWindow.put_MessageDrain(_Handle);

            // Move the video window to specified 0,0,w,h (like full-screen)
            VideoSetPosition();

            // Show the screen
            this._VideoWindow.put_Visible(OABool.True);

            return 0;
        }

        public void VideoSetPosition()
        {
            if (this._Handle != IntPtr.Zero)
            {
                if (_VideoWindow != null)
                {
                    Rectangle clientRec = new Rectangle();
                    GetClientRectangle(_Handle, ref clientRec);
                      // 0,0 to the client's right and bottom fills the owner's whole client area.
                      _VideoWindow.SetWindowPosition(0, 0, clientRec.Right, clientRec.Bottom);
                }
            }
        }

        /// <summary>
        /// Saves the grabber's latest buffered sample as a JPEG through SaveToJpg. The first call
        /// with a null buffer only asks for the size, and nothing is saved when no sample is
        /// buffered.
        /// </summary>
        public void Capture()
        {
            int size = 0;
            int width;
            int height;

            this._SampleGrabber.GetCurrentBuffer(ref size, IntPtr.Zero);
            if (size < 1) return;

            IntPtr ip = Marshal.AllocCoTaskMem(size);
            this._SampleGrabber.GetCurrentBuffer(ref size, ip);

            // Width and height come from the grabber's connected media type.
            VideoGetInfo(out width, out height);
            SaveToJpg(ip, size, height, width);
            Marshal.FreeCoTaskMem(ip);
        }

        /// <summary>
        /// Wraps a bottom-up 24-bit buffer with a negative stride so the bitmap reads the top row
        /// first, then writes test.jpg in the current directory. Assumes rows carry no padding,
        /// which holds when 3 * width is a multiple of 4.
        /// </summary>
        public void SaveToJpg(IntPtr Source, int Size, int height, int width)
        {
            int stride = 3 * width;
            int negativeStride = -stride;
            // The pointer starts at the last stored row, which is the image's top row. Example:
            // width 640 gives stride 1920, so it points at Source + Size - 1920.
            IntPtr pointer = new IntPtr(Source.ToInt64() + Size - stride);
            Bitmap b = new Bitmap(width, height, negativeStride, PixelFormat.Format24bppRgb, pointer);
            b.Save("test.jpg", ImageFormat.Jpeg); // NOTE : overwrites the image
            b.Dispose();
            Trace.WriteLine("JPEG saved");
        }

        /* Captures the current image and sends to caller
         * where an app may treat as immediate snapshot to save in storage or else
         */
        public Bitmap SnapshotOutputImage()
        {
            // Gets the frame the VMR9 is showing as a packed DIB (header then pixels), copies it
            // into a new 24-bit bitmap turned upright, and frees the DIB. Windowless mode only;
            // returns null, with a message, on failure.
            if(_WindowlessCtrl == null)
            {
                CommonUtils.PrintLine("WindowlessCtrl is not initialized.");
                return null;
            }

            IntPtr buf = IntPtr.Zero;
            Bitmap bitmap = null;
            Bitmap bitmap_flip = null;

            try
            {
                // Returns the current image being displayed in the window. 
                int hr = _WindowlessCtrl.GetCurrentImage(out buf);
            if (hr < 0)
            {
                CommonUtils.MessageShow(DsError.GetErrorText(hr));
                return null;
            }

            if (buf != IntPtr.Zero)
            {
                BitmapInfoHeader bih = new BitmapInfoHeader();
                Marshal.PtrToStructure(buf, bih);

                PixelFormat pixfmt = PixelFormat.Format24bppRgb;
                // Unsupported depths free the DIB here and zero buf so the finally block does not
                // free it a second time.
                if (DsCamera.GetPixelFormat(bih.BitCount, out pixfmt) < 0)
                {
                    if (buf != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(buf);
                        buf = IntPtr.Zero;
                    }
                    CommonUtils.MessageShow("Unsupported BitCount");
                    return null;
                }

                // Stride is bytes per pixel times width, for example 32 bits at 1280 pixels gives
                // 5120; no row padding is assumed.
                int stride = bih.BitCount / 8 * bih.Width;// 1:8, 4:16, 8:24, 16:32
                // Pixels are taken to start right after the header. This Bitmap constructor does
                // not copy the memory, so the clone below is made before buf is freed.
                bitmap = new Bitmap(bih.Width, bih.Height, stride, pixfmt, new IntPtr(buf.ToInt64() + DIB_Image_HeaderSize));
                bitmap_flip = bitmap.Clone(new Rectangle(0,0, bih.Width, bih.Height), PixelFormat.Format24bppRgb );
                // Rotate180FlipX equals a vertical flip, turning the bottom-up DIB rows the right
                // way up.
                bitmap_flip.RotateFlip(RotateFlipType.Rotate180FlipX);
                bitmap.Dispose();
            }
        }
        catch (Exception ex)
            {
                if( bitmap != null )
                {
                        bitmap.Dispose();
                        bitmap = null;
                    }
            CommonUtils.MessageShow(ex.ToString());
        }
        finally
        {
            // Frees the DIB on every path, including the early returns inside the try block.
            if (buf != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(buf);
                    buf = IntPtr.Zero;
            }
        }
            return bitmap_flip;
        }

        /// <summary>
        /// Delegates to the helper; null before BuildGraph or after CloseInterface.
        /// </summary>
        public Bitmap SnapshotSourceImage()
        {
            if (_pSampleGrabberHelper == null)
            {
                CommonUtils.PrintLine("SampleGrabberHelper is not initialized.");
                return null;
            }
            return _pSampleGrabberHelper.SnapshotNextFrame();
        }

        /// <summary>
        /// Screen copy of the preview control through CaptureWindow; needs the control window.
        /// </summary>
        public Bitmap SnapshotScreenImage()
        {
            return CaptureWindow(this._CtrlWindow.Handle);
        }

        /// <summary>
        /// Exposes the lock FrameCallback and CaptureCallback hold while handlers run, so callers
        /// can keep frame delivery out while they work.
        /// </summary>
        public object FrameLockObject { get { return _lockObject; } }
        /// <summary>
        /// Reports whether any subscriber is attached, not whether one is executing.
        /// </summary>
        public bool IsFrameHandlerRunning
        {
            get
            {
                lock(_lockObject)
                {
                    if (this.frameEventHandler != null)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Removes all subscribers at once. Handlers are invoked under the same lock and the event
        /// is checked again inside it, so no new invocation starts after this returns.
        /// </summary>
        public void RemoveFrameHandler()
        {
            lock(_lockObject)
            {
                this.frameEventHandler = null;
            }
        }
        /// <summary>
        /// Public, and shared by both callbacks and the handler members.
        /// </summary>
        public object _lockObject = new object(); // dshow object locker
        /// <summary>
        /// Invoked through the helper's frame delegate for each frame, on whatever thread the
        /// helper calls it from. Builds FrameEventArgs with the sample time and bit count plus
        /// either a bitmap or the raw buffer, depending on USE_BITMAP_FRAME, then raises
        /// frameEventHandler under _lockObject.
        /// </summary>
        public void FrameCallback(double sampleTime, IntPtr buffer, int bufLen)
        {    
            // With the lock of _lockObject object, obtains the frame of bitmap (image cloned).
            if (frameEventHandler == null || buffer == IntPtr.Zero || bufLen <= 0)
            {
                return;
            }

            lock (_lockObject)
            {
                try
                {
                    // Creates a args.
                    FrameEventArgs args = new FrameEventArgs();
                    args.SampleTime = sampleTime;
                    args.BitCount = _pSampleGrabberHelper.BitCount;
                    

                    // Bitmap mode creates a new image per frame through the helper.
                    if (USE_BITMAP_FRAME)
                    {
                        // Convert to the bitmap image.
                        args.Bitmap = _pSampleGrabberHelper.GetFrameImage(buffer, bufLen);
                    }
                    else
                    {
                        // Raw mode passes the buffer pointer as it is; nothing here copies or pins
                        // it, so it lasts only as long as the caller's buffer.
                        args.BufPtr = buffer;
                        args.BufLen = bufLen;
                    }
                    // Nothing is raised when bitmap conversion returned null.
                    if (args.BufPtr == IntPtr.Zero && args.Bitmap == null)
                    {
                        return;
                    }

                    // Fire an event on the caller.
                    // If there is no event hook, then do nothing and just release the resource.
                    if (frameEventHandler != null)
                    {
                        // Checked again inside the lock because RemoveFrameHandler may have
                        // cleared the event since the check at the top.
                        frameEventHandler(this, args);
                    }
                }
                catch (Exception ex)
                {
                    // Handler exceptions are shown here and not passed back to the helper.
                    CommonUtils.MessageShow(ex.ToString());
                }
            }
        }

        public bool IsCaptureHandlerRunning
        {
            get
            {
                lock(_lockObject)
                {
                    if (this.captureEventHandler != null)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        public void RemoveCaptureHandler()
        {
            lock(_lockObject)
            {
                this.captureEventHandler = null;
            }
        }
        /// <summary>
        /// Bitmap-only variant raising captureEventHandler; FrameEventArgs.BitCount is not filled
        /// here.
        /// </summary>
        public void CaptureCallback(double sampleTime, IntPtr buffer, int bufLen)
        {
            // With the lock of _lockObject object, obtains the frame of bitmap (image cloned).
            if (captureEventHandler == null || buffer == IntPtr.Zero || bufLen <= 0)
            {
                return;
            }

            lock (_lockObject)
            {
                try
                {
                    // Generates the frame of bitmap image.
                    Bitmap bitmap = _pSampleGrabberHelper.GetFrameImage(buffer, bufLen);
                    if (bitmap != null)
                    {
                        // Create the args.
                        FrameEventArgs args = new FrameEventArgs();
                        args.SampleTime = sampleTime;
                        args.Bitmap = bitmap;

                        // Fire an event on the caller.
                        captureEventHandler(this, args);
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.MessageShow(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Packs four characters into a hex string: by default the first character is the low byte,
        /// toBigEndian puts it in the high byte, and toGuid adds a fixed suffix to the default
        /// form. Example: ABCD gives 44434241, or 41424344 big-endian. Null or blank input gives
        /// null, other lengths show a message and give null, and toBigEndian wins over toGuid.
        /// </summary>
        private static string ConvertFourCC(string fourCC, bool toBigEndian = false, bool toGuid = false)
        {
            if (!String.IsNullOrWhiteSpace(fourCC))
            {
                if (fourCC.Length != 4)
                {
                    CommonUtils.MessageShow("FOURCC length must be four characters");
                }
                else
                {
                    char[] chars = fourCC.ToCharArray();
                    if (toBigEndian)
                    {
                        return string.Format("{0:X}", (chars[0] << 24 | chars[1] << 16 | chars[2] << 8 | chars[3]));
                    }
                    else if (toGuid)
                    {
                        return string.Format("{0:X}", (chars[3] << 24 | chars[2] << 16 | chars[1] << 8 | chars[0])) + "-0000-0010-8000-00AA00389B71";
                    }
                    else
                    {
                        return string.Format("{0:X}", (chars[3] << 24 | chars[2] << 16 | chars[1] << 8 | chars[0]));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Name for a major media type GUID, Unknown for any not listed; used in the resolution log
        /// lines.
        /// </summary>
        public static string MediaTypeName(System.Guid type)
        {
            string name = "";
            if (type == MediaType.Video)
            {
                name = "Video";
            }
            else if (type == MediaType.Interleaved)
            {
                name = "Interleaved";
            }
            else if (type == MediaType.AnalogAudio)
            {
                name = "AnalogAudio";
            }
            else if (type == MediaType.AnalogVideo)
            {
                name = "AnalogVideo";
            }
            else if (type == MediaType.Audio)
            {
                name = "Audio";
            }
            else if (type == MediaType.AuxLine21Data)
            {
                name = "AuxLine21Data";
            }
            else if (type == MediaType.File)
            {
                name = "File";
            }
            else if (type == MediaType.LMRT)
            {
                name = "LMRT";
            }
            else if (type == MediaType.Midi)
            {
                name = "Midi";
            }
            else if (type == MediaType.Mpeg2Sections)
            {
                name = "Mpeg2Sections";
            }
            else if (type == MediaType.ScriptCommand)
            {
                name = "ScriptCommand";
            }
            else if (type == MediaType.Stream)
            {
                name = "Stream";
            }
            else if (type == MediaType.Texts)
            {
                name = "Texts";
            }
            else if (type == MediaType.Timecode)
            {
                name = "Timecode";
            }
            else if (type == MediaType.URLStream)
            {
                name = "URLStream";
            }
            else
            {
                name = "Unknown";
            }
            return name;
        }
        /// <summary>
        /// Name for a media subtype GUID, N/A for any not listed.
        /// </summary>
        public static string MediaSubTypeName(System.Guid type)
        {
            string name = "";
            if (type == MediaSubType.RGB1)
            {
                name = "RGB1";
            }
            else if (type == MediaSubType.RGB4)
            {
                name = "RGB4";
            }
            else if (type == MediaSubType.RGB8)
            {
                name = "RGB8";
            }
            else if (type == MediaSubType.RGB555)
            {
                name = "RGB555";
            }
            else if (type == MediaSubType.RGB565)
            {
                name = "RGB565";
            }
            else if (type == MediaSubType.RGB24)
            {
                name = "RGB24";
            }
            else if (type == MediaSubType.RGB32)
            {
                name = "RGB32";
            }
            else if (type == MediaSubType.ARGB1555)
            {
                name = "ARGB1555";
            }
            else if (type == MediaSubType.ARGB32)
            {
                name = "ARGB32";
            }
            else if (type == MediaSubType.ARGB4444)
            {
                name = "ARGB4444";
            }
            else if (type == MediaSubType.A2R10G10B10)
            {
                name = "A2R10G10B10";
            }
            else if (type == MediaSubType.A2B10G10R10)
            {
                name = "A2B10G10R10";
            }
            else if (type == MediaSubType.MJPG)
            {
                name = "MJPG";
            }
            else if (type == MediaSubType.AYUV)
            {
                name = "AYUV";
            }
            else if (type == MediaSubType.UYVY)
            {
                name = "UYVY";
            }
            else if (type == MediaSubType.Y411)
            {
                name = "Y411";
            }
            else if (type == MediaSubType.Y41P)
            {
                name = "Y41P";
            }
            else if (type == MediaSubType.Y211)
            {
                name = "Y211";
            }
            else if (type == MediaSubType.YUY2)
            {
                name = "YUY2";
            }
            else if (type == MediaSubType.YVYU)
            {
                name = "YVYU";
            }
            else if (type == MediaSubType.YUYV)
            {
                name = "YUYV";
            }
            else if (type == MediaSubType.RGB32_D3D_DX7_RT)
            {
                name = "RGB32_D3D_DX7_RT";
            }
            else if (type == MediaSubType.RGB16_D3D_DX7_RT)
            {
                name = "RGB16_D3D_DX7_RT";
            }
            else if (type == MediaSubType.ARGB32_D3D_DX7_RT)
            {
                name = "ARGB32_D3D_DX7_RT";
            }
            else if (type == MediaSubType.ARGB4444_D3D_DX7_RT)
            {
                name = "ARGB4444_D3D_DX7_RT";
            }
            else if (type == MediaSubType.ARGB1555_D3D_DX7_RT)
            {
                name = "ARGB1555_D3D_DX7_RT";
            }
            else if (type == MediaSubType.RGB32_D3D_DX9_RT)
            {
                name = "RGB32_D3D_DX9_RT";
            }
            else if (type == MediaSubType.RGB16_D3D_DX9_RT)
            {
                name = "RGB16_D3D_DX9_RT";
            }
            else if (type == MediaSubType.ARGB32_D3D_DX9_RT)
            {
                name = "ARGB32_D3D_DX9_RT";
            }
            else if (type == MediaSubType.ARGB4444_D3D_DX9_RT)
            {
                name = "ARGB4444_D3D_DX9_RT";
            }
            else if (type == MediaSubType.ARGB1555_D3D_DX9_RT)
            {
                name = "ARGB1555_D3D_DX9_RT";
            }
            else
            {
                name = "N/A";
            }
            return name;
        }

        /* Get the resolution array from video device */
        public static ResolutionList VideoGetResolution(DsDevice vidDev)
        {
            // Probes a device's capture pin in a temporary graph and returns the capabilities that
            // have a bitmap header of at least 8 bits and a depth of 16, 24, 32 or 48, or null
            // when none qualify or probing fails. Each capability's media type and caps buffer are
            // freed in their own iteration; the graph and filter are released before returning.
            AMMediaType media_type = null;
            IntPtr pc = IntPtr.Zero;

            ResolutionList list = new ResolutionList();

            // Create Filter Graph to get current capabilities
            IFilterGraph2 m_FilterGraph = null;
            IBaseFilter m_VideoDeviceFilter = null;
            try
            {
                int hr = 0;
                // Create the Graph
                m_FilterGraph = new FilterGraph() as IFilterGraph2;
                if (m_FilterGraph == null)
                    return null;

                // Select the Capture device
                hr = m_FilterGraph.AddSourceFilterForMoniker(vidDev.Mon, null, "WebCam Source:" + vidDev.Name, out m_VideoDeviceFilter);
                // Same moniker-then-device-path fallback as VideoAddSourceFilter.
                if (hr < 0)
                {
                    m_VideoDeviceFilter = CreateFilter(DirectShowLib.FilterCategory.VideoInputDevice, string.Empty, vidDev.DevicePath);
                    hr = m_FilterGraph.AddFilter(m_VideoDeviceFilter, "WebCam Sourced:" + vidDev.Name);
                }

                if (hr < 0)
                {
                    if (m_FilterGraph != null)
                    {
                        SafeReleaseComObject(m_FilterGraph);
                    }
                    // Destroy Video Capturing Device instance if already added
                    if (m_VideoDeviceFilter != null)
                    {
                        SafeReleaseComObject(m_VideoDeviceFilter);
                    }
                    CommonUtils.PrintLine(DsError.GetErrorText(hr));
                    return null;
                }

                // Get the capture pin of the video device
                IAMStreamConfig paramVid = DsFindPin.ByCategory(m_VideoDeviceFilter, PinCategory.Capture, 0) as IAMStreamConfig;

                int piCountVid = 0, piSizeVid = 0;
                // The capture pin is expected to expose IAMStreamConfig; piSizeVid is the size of
                // one caps structure.
                hr = paramVid.GetNumberOfCapabilities(out piCountVid, out piSizeVid);
                if (hr < 0)
                {
                    if (m_FilterGraph != null)
                    {
                        SafeReleaseComObject(m_FilterGraph);
                    }
                    // Destroy Video Capturing Device instance if already added
                    if (m_VideoDeviceFilter != null)
                    {
                        SafeReleaseComObject(m_VideoDeviceFilter);
                    }
                    CommonUtils.MessageShow(DsError.GetErrorText(hr));
                    return null;
                }

                CommonUtils.PrintLine("Supported media types: " + piCountVid.ToString());
                for (int i = 0; i < piCountVid; i++)
                {
                    // A new caps buffer per capability, freed at the end of the same iteration.
                    pc = Marshal.AllocCoTaskMem(piSizeVid);
                    hr = paramVid.GetStreamCaps(i, out media_type, pc);
                    // A failed capability is skipped after freeing whatever it returned.
                    if (hr < 0 || media_type == null || pc == System.IntPtr.Zero)
                    {
                        if (media_type != null)
                        {
                            FreeMediaType(ref media_type);
                        }
                        if (pc != IntPtr.Zero)
                        {
                            FreeSCCMemory(ref pc);
                        }
                        CommonUtils.PrintLine(DsError.GetErrorText(hr));
                        continue;
                    }

                    VideoStreamConfigCaps vscc = new VideoStreamConfigCaps();
                    Marshal.PtrToStructure(pc, vscc);

                    VideoInfoHeader vih = new VideoInfoHeader();
                    Marshal.PtrToStructure(media_type.formatPtr, vih);

                    // Works only when bitmap format is supported.
                    if (vih.BmiHeader.Size == 0 || vih.BmiHeader.BitCount < 8)
                    {
                        // Formats with no header size or fewer than 8 bits per pixel are skipped.
                        FreeMediaType(ref media_type);
                        FreeSCCMemory(ref pc);
                        continue;
                    }
                    // Fill all the available resolution capabilities
                    Resolution resol = new Resolution();
                    resol.Width = vih.BmiHeader.Width;
                    resol.Height = vih.BmiHeader.Height;
                    resol.BitCount = vih.BmiHeader.BitCount;
                    // Intervals convert to integer fps: 333,333 gives 30 and 10,000,000 gives 1,
                    // so the longest interval gives MinFps and the shortest MaxFps. A zero
                    // interval throws DivideByZeroException, which the catch below turns into a
                    // null result.
                    resol.AvgFps = DSHOW_ONE_SECOND_UNIT / vih.AvgTimePerFrame;
                    resol.MinFps = DSHOW_ONE_SECOND_UNIT / vscc.MaxFrameInterval;
                    resol.MaxFps = DSHOW_ONE_SECOND_UNIT / vscc.MinFrameInterval;
                    resol.MediaType = media_type.majorType;
                    resol.SubType = media_type.subType;
                    // The compression field's four bytes, low byte first, become the FourCC text:
                    // 0x44434241 reads as ABCD.
                    string fourCC = Encoding.ASCII.GetString(BitConverter.GetBytes(vih.BmiHeader.Compression));
                    resol.FourCC = fourCC;
                    // The list's FourCC ends up as that of the last capability read.
                    if (list.FourCC != fourCC)
                    {
                        list.FourCC = fourCC;
                    }

                    // Formats of other depths are only logged, marked with a minus sign.
                    if (DsCamera.IsPixelDepthValid(resol.BitCount))
                    {
                        list.AddIfNew(resol);
                        CommonUtils.PrintLine("  +" + i.ToString() + ": " + MediaTypeName(media_type.majorType) + ": " + resol.FourCC + " [" + resol.BitCount.ToString() + "] " + resol.Width.ToString() + "x" + resol.Height.ToString() + " " + resol.AvgFps.ToString() + "(" + resol.MinFps.ToString() + "," + resol.MaxFps.ToString() + ")");
                    }
                    else
                    {
                        CommonUtils.PrintLine("  -" + i.ToString() + ": " + resol.FourCC + " [" + resol.BitCount.ToString() + "] " + resol.Width.ToString() + "x" + resol.Height.ToString() + " " + resol.AvgFps.ToString() + "(" + resol.MinFps.ToString() + "," + resol.MaxFps.ToString() + ")");
                    }

                    // Delete the media type that was allocated by IAMStreamConfig::GetStreamCaps.
                    if (media_type != null)
                    {
                        FreeMediaType(ref media_type);
                    }

                    if (pc != IntPtr.Zero)
                    {
                        FreeSCCMemory(ref pc);
                    }
                }

                if (m_FilterGraph != null)
                {
                    SafeReleaseComObject(m_FilterGraph);
                }
                // Destroy Video Capturing Device instance if already added
                if (m_VideoDeviceFilter != null)
                {
                    SafeReleaseComObject(m_VideoDeviceFilter);
                }

                // Return the resolution array
                if (list.Count > 0)
                {
                    // The finally block still runs after this return.
                    return list;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and fall through to the null return below.
                CommonUtils.PrintLine(ex.ToString());
            }
            finally
            {
                if (media_type != null)
                {
                    FreeMediaType(ref media_type);
                }
                if (pc != IntPtr.Zero)
                {
                    FreeSCCMemory(ref pc);
                }
                // Release graph stuff
                if (m_FilterGraph != null)
                {
                    SafeReleaseComObject(m_FilterGraph);
                }
                // Destroy Video Capturing Device instance if already added
                if (m_VideoDeviceFilter != null)
                {
                    SafeReleaseComObject(m_VideoDeviceFilter);
                }
            }

            return null;
        }

        /// <summary>
        /// Index of the first format group whose FourCC contains the upper-cased argument; 0 when
        /// nothing matches or input is absent, so a miss looks like a match at index 0.
        /// </summary>
        public int FormatIndex(string fourCC)
        {
            if (this._VideoSource == null || this._VideoSource.Count <= 0 || string.IsNullOrEmpty(fourCC))
            {
                return 0;
            }
            int fmtIdx = 0;
            foreach (ResolutionList fmt in this._VideoSource)
            {
                if (fmt.FourCC.Contains(fourCC.ToUpper()))
                {
                    return fmtIdx;
                }
                fmtIdx++;
            }
            return 0;
        }

        /// <summary>
        /// Index of the resolution with exactly this width and height inside group fmtIdx, or 0
        /// when none matches.
        /// </summary>
        public int FrameIndex(int fmtIdx, int width, int height)
        {
            if (this._VideoSource == null || this._VideoSource.Count <= 0)
            {
                return 0;
            }

            int resIdx = 0;
            ResolutionList res = this._VideoSource[fmtIdx];
            foreach (Resolution resol in res)
            {
                if (resol.Width == width && resol.Height == height)
                {
                    return resIdx;
                }
                resIdx++;
            }
            return 0;
        }

        /// <summary>
        /// Frames per second since RunGraph, blended with the expected rate during the first 10
        /// seconds. Example: expected 30, 4 s and 100 frames give a real 25 and a result of (25 * 4
        /// + 30 * 6) / 10 = 28. After 10 s the measured average alone is returned; 0 in the first
        /// second or without a resolution.
        /// </summary>
        public float FrameRate()
        {
            int sec = 0;
            if (_Resolution == null)
            {
                return 0.0f;
            }
            // Whole seconds only, so a 1.9 s run counts as 1.
            sec = (System.Environment.TickCount - _StartMilliSec) / 1000;
            if (sec <= 0)
            {
                return 0.0f;
            }
            // Frames come from the capture pin's not-dropped counter, read twice and averaged.
            int frames = (FrameNotDroppedCount() + FrameNotDroppedCount()) / 2;
            float expectedFPS = this._Resolution.AvgFps; // frames per seconds
            float realFPS_average = (float)frames / sec; // average frames per second
            if (sec <= 10) // First 10 seconds
            {
                return (realFPS_average * sec + expectedFPS * (10 - sec)) / 10.0f;
            }
            return realFPS_average;
        }

        /// <summary>
        /// Rewrites the source's current output format with the chosen size, frame interval and
        /// subtype, then applies it with SetFormat. Uses the filter's first output pin and expects
        /// a VideoInfoHeader format block. Returns -1 without IAMStreamConfig, otherwise the
        /// failing HRESULT or 0.
        /// </summary>
        private int VideoSetSourceParams(IBaseFilter captureFilter, Resolution resol)
        {
            int hr = 0;
            // Get Capture Pin
            IAMStreamConfig sc = DsFindPin.ByDirection(captureFilter, PinDirection.Output, 0) as IAMStreamConfig;
            if (sc == null)
            {
                CommonUtils.PrintLine("Failed to get IAMStreamConfig");
                return -1;
            }

            // Get the current format mediatype-which can be tweaked and updated
            AMMediaType mediaType = new AMMediaType();
            hr = sc.GetFormat(out mediaType);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return hr;
            }

            // Update the capture properties
            VideoInfoHeader videoinfo = new VideoInfoHeader();
            Marshal.PtrToStructure(mediaType.formatPtr, videoinfo);

            // Example: AvgFps 30 gives 333,333. A zero rate throws DivideByZeroException, which
            // BuildGraph's catch turns into -1.
            videoinfo.AvgTimePerFrame = DSHOW_ONE_SECOND_UNIT / resol.AvgFps;
            videoinfo.BmiHeader.Width = resol.Width;
            videoinfo.BmiHeader.Height = resol.Height;

            if (resol.SubType != Guid.Empty)
            {
                int cc = 0;
                byte[] subTypeBytes = resol.SubType.ToByteArray();
                // Guid.ToByteArray stores the first 32-bit field low byte first, so cc rebuilds
                // that field as the header's compression code.
                cc = subTypeBytes[0];
                cc |= subTypeBytes[1] << 8;
                cc |= subTypeBytes[2] << 16;
                cc |= subTypeBytes[3] << 24;
                videoinfo.BmiHeader.Compression = cc;

                mediaType.subType = resol.SubType;
            }

            // The edited header is written back over the existing format block; fDeleteOld is
            // false because VideoInfoHeader holds no owned pointers.
            Marshal.StructureToPtr(videoinfo, mediaType.formatPtr, false);

            // Update the format back to the context
            hr = sc.SetFormat(mediaType);
            // Freed after SetFormat in every case; the result is checked afterwards.
            DsUtils.FreeAMMediaType(mediaType);
            if (hr < 0)
            {
                return hr;
            }
            return 0;
        }

        /// <summary>
        /// Passes a null media type to the pin's SetFormat, then walks its capabilities, marshaling
        /// each into local structures and freeing the native buffers in the same iteration; nothing
        /// is returned or stored. The finally block frees what an interrupted iteration left.
        /// </summary>
        private static void VideoGetSourceParams( IPin pinSourceCapture )
        {
            int hr = 0;
            AMMediaType media_type = null;
            IntPtr pc = IntPtr.Zero;

            try
            {
                IAMStreamConfig paramVid = pinSourceCapture as IAMStreamConfig;

                hr = paramVid.SetFormat(null);
                DsError.ThrowExceptionForHR(hr);

                // get Capabilities of the video cam
                int piCount = 0, piSize = 0;
                hr = paramVid.GetNumberOfCapabilities(out piCount, out piSize);
                DsError.ThrowExceptionForHR(hr);

                // search through them
                for (int i = 0; i < piCount; i++)
                {
                    pc = Marshal.AllocCoTaskMem(piSize);
                    paramVid.GetStreamCaps(i, out media_type, pc);
                    DsError.ThrowExceptionForHR(hr);

                    VideoStreamConfigCaps vscc = new VideoStreamConfigCaps();
                    Marshal.PtrToStructure(pc, vscc);

                    VideoInfoHeader vih = new VideoInfoHeader();
                    Marshal.PtrToStructure(media_type.formatPtr, vih);

                    FreeMediaType(ref media_type);
                    FreeSCCMemory(ref pc);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                FreeMediaType(ref media_type);
                FreeSCCMemory(ref pc);
            }
        }
        /// <summary>
        /// Same format update as VideoSetSourceParams, but the stream config is located through the
        /// capture graph builder on the capture pin of video type, and failing to find or read it
        /// throws; returns whether SetFormat succeeded.
        /// </summary>
        private bool SetVideoCaptureParameters(ICaptureGraphBuilder2 capGraph, IBaseFilter captureFilter, Resolution resol)
        {
            // Set the parameter of video capture pin
            object obj;
            DsError.ThrowExceptionForHR(capGraph.FindInterface(PinCategory.Capture, MediaType.Video, captureFilter, typeof(IAMStreamConfig).GUID, out obj));

            IAMStreamConfig sc = obj as IAMStreamConfig;
            if (sc == null)
            {
                throw new Exception("Failed to get IAMStreamConfig");
            }

            // Get the current format mediatype-which can be tweaked and updated
            AMMediaType media_type = new AMMediaType();
            DsError.ThrowExceptionForHR(sc.GetFormat(out media_type));

            // Update the capture properties
            VideoInfoHeader videoinfo = new VideoInfoHeader();
            Marshal.PtrToStructure(media_type.formatPtr, videoinfo);
            videoinfo.AvgTimePerFrame = DSHOW_ONE_SECOND_UNIT / resol.AvgFps;
            videoinfo.BmiHeader.Width = resol.Width;
            videoinfo.BmiHeader.Height = resol.Height;
            if (resol.SubType != Guid.Empty)
            {
                int cc = 0;
                byte[] subTypeBytes = resol.SubType.ToByteArray();
                cc = subTypeBytes[0];
                cc |= subTypeBytes[1] << 8;
                cc |= subTypeBytes[2] << 16;
                cc |= subTypeBytes[3] << 24;
                videoinfo.BmiHeader.Compression = cc;
                media_type.subType = resol.SubType;
            }
            Marshal.StructureToPtr(videoinfo, media_type.formatPtr, false);

            // Update the format back to the context
            int hr = sc.SetFormat(media_type);
            DsUtils.FreeAMMediaType(media_type);
            if (hr < 0)
            {
                return false;
            }
            return true;
        }

        /*
         * This function builds the graph with fps and resolution
         * with the capturing device and renderer
         * it begins the STREAMING to the control
         */
        private void CaptureVideo()
        {
            // Separate one-shot build: new interfaces from GetInterfaces, the first video input
            // device, and a direct chain built from the _CaptureFilter, _SampleGrabberFilter and
            // _VideoRenderer fields, then Run. Every failure surfaces as an exception that the
            // empty catch absorbs, so the caller gets no status.
            IBaseFilter VidCamFilter = null;
            try
            {
                // Get DirectShow interfaces
                GetInterfaces();

                // Attach the filter graph to the capture graph
                DsError.ThrowExceptionForHR(this._CapGraphBuilder.SetFiltergraph(this._GraphBuilder));

                // Find video driver of the web cam to load
                VidCamFilter = FindCaptureDevice();

                // Add Video Capturing Device to DirectShow Filter Graph
                DsError.ThrowExceptionForHR(this._GraphBuilder.AddFilter(VidCamFilter, "WebCamControl Video"));

                // Set filter graph connection for video
                IPin outPin = null;
                IPin inPin = null;
                IPin VRPinIn = null;
                IPin VRPinOut = null;

                // Retrieve Filter Pin
                outPin = DsFindPin.ByDirection(this._CaptureFilter, PinDirection.Output, 0);
                inPin = DsFindPin.ByDirection(this._SampleGrabberFilter, PinDirection.Input, 0);
                VRPinIn = DsFindPin.ByDirection(this._SampleGrabberFilter, PinDirection.Output, 0);
                VRPinOut = DsFindPin.ByDirection(this._VideoRenderer, PinDirection.Input, 0);

                // Connect Source Pin to Preview Pin
                DsError.ThrowExceptionForHR(this._GraphBuilder.Connect(outPin, inPin));

                /* Connect Video Renderer */
                DsError.ThrowExceptionForHR(this._GraphBuilder.Connect(VRPinIn, VRPinOut));

                Marshal.ReleaseComObject(VidCamFilter);

                // Start Previewing video data
                DsError.ThrowExceptionForHR(this._MediaControl.Run());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Creates a new filter graph and capture graph builder, takes the media control, video
        /// window and event interfaces from the same graph object, and asks the graph to post
        /// WM_GRAPHNOTIFY (WM_APP + 1) to _Handle when events are queued.
        /// </summary>
        private void GetInterfaces()
        {
            // Create a new graph
            this._GraphBuilder = (IFilterGraph2)new FilterGraph();

            // Get the Capture Graph Builder
            this._CapGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

            // Get the Media Control Event
            this._MediaControl = (IMediaControl)this._GraphBuilder;

            // Retrieve the Media Event Window (for Capture Events)
            this._VideoWindow = (IVideoWindow)this._GraphBuilder;

            // Retrieve the Media Event Ex
            this._MediaEventEx = (IMediaEventEx)this._GraphBuilder;

            // Set Notify Window for Capture Events (for <No Capture> Events)
            DsError.ThrowExceptionForHR(_MediaEventEx.SetNotifyWindow(_Handle, WM_GRAPHNOTIFY, IntPtr.Zero));
        }
        /// <summary>
        /// Stops and releases the current graph and resets per-graph state; it takes no lock
        /// itself, so Start, Stop and Dispose call it under dshowObject. Order: event interface and
        /// counters, renderer with its windowless and mixer aliases, helper before grabber,
        /// optional filters, control hooks, video window, then downstream filters, capture filter
        /// and graph objects. _VideoSource and the SetMode choices survive.
        /// </summary>
        public void CloseInterface()
        {
            
            this._bGraphIsBuilt = false;

            if (this._MediaControl != null)
            {
                // Stop Preview
                try
                {
                    // StopWhenReady then Stop; failures are logged so the releases below still
                    // run.
                    this._MediaControl.StopWhenReady();
                    this._MediaControl.Stop();
                }
                catch (Exception ex)
                {
                    CommonUtils.PrintLine(ex.ToString());
                }
            }

            // Release DirectShow interfaces

            if (_MediaEventEx != null)
            {
                Marshal.ReleaseComObject(_MediaEventEx); _MediaEventEx = null;
            }
            if(_DroppedFrameFilter!=null)
            {
                SafeReleaseComObject(this._DroppedFrameFilter); this._DroppedFrameFilter = null;
            }
            if(_VideoRenderer!=null)
            {
                // _WindowlessCtrl and _MixerBitmap are interfaces of the same renderer object, so
                // they are dropped with it.
                SafeReleaseComObject(_VideoRenderer);
                _VideoRenderer = null;
                this._WindowlessCtrl = null;
                this._MixerBitmap = null;
            }
            if(_NullRenderer!=null)
            {
                SafeReleaseComObject(_NullRenderer);
                _NullRenderer = null;
            }

            if(_pSampleGrabberHelper!=null)
            {
                // The helper is disposed before the grabber it wraps is released.
                _pSampleGrabberHelper.Dispose();
                _pSampleGrabberHelper = null;
            }
            if (_SampleGrabber != null)
            {
                SafeReleaseComObject(_SampleGrabber);
                _SampleGrabber = null;
                _SampleGrabberFilter = null;
            }
            if (_RotateFilter != null)
            {
                SafeReleaseComObject(_RotateFilter);
                _RotateFilter = null;
            }
            if (_SmartTee != null)
            {
                SafeReleaseComObject(_SmartTee);
                _SmartTee = null;
            }
            // Handlers are removed while _CtrlWindow is still set, because RemoveHandlers
            // unsubscribes from that control.
            if (this._bHandlersAdded)
                RemoveHandlers();

            if (this._Handle != IntPtr.Zero)
            {
                this._Handle = IntPtr.Zero;
            }

            if (this._VideoWindow != null)
            {
                // The video window is hidden and detached from its owner before its reference is
                // released.
                this._VideoWindow.put_Visible(OABool.False);
                this._VideoWindow.put_Owner(IntPtr.Zero);
                SafeReleaseComObject(this._VideoWindow);
                this._VideoWindow = null;
            }

            if (this._CtrlWindow != null)
            {
                // Invalidate makes the control repaint without the last video frame.
                this._CtrlWindow.Invalidate();
                this._CtrlWindow = null;
            }

            // Removes every filter downstream of the capture filter from the graph before the
            // references are released.
            TearDownFilter(this._GraphBuilder, this._CaptureFilter);

            if (this._CaptureFilter != null)
            {
                SafeReleaseComObject(this._CaptureFilter); this._CaptureFilter = null;
            }

            if (this._MediaControl != null)
            {
                SafeReleaseComObject(this._MediaControl); this._MediaControl = null;
            }

            if (this._GraphBuilder != null)
            {
                SafeReleaseComObject(this._GraphBuilder); this._GraphBuilder = null;
            }

            if (this._CapGraphBuilder != null)
            {
                SafeReleaseComObject(this._CapGraphBuilder); this._CapGraphBuilder = null;
            }

            if (this._Crossbar != null)
            {
                SafeReleaseComObject(this._Crossbar); this._Crossbar = null;
            }

            // With _Resolution null, UpdateOutputVideoSize and FrameRate return early until the
            // next Start.
            _Resolution = null;
            _bMixerImageWasUsed = false;
            _bMixerEnabled = false;
            _bMarkEnabled = false;
            _bHorzRulerEnabled = false;
            _bVertRulerEnabled = false;
            _bRotateEnabled = false;
            USE_ROTATE_FILTER = false;
            _bPreviewHidden = false;
            _StartMilliSec = 0;
        }
        /* this could be extended for e.g VideoProc settings */
        public void DisplayVideoProperty()
        {
            // Shows the capture filter's property pages, owned by _Handle; a null filter shows
            // nothing.
            DisplayPropertyPage(_CaptureFilter);
        }
        /* Display property page for Decoders etc */
        public void DisplayCodecProperty()
        {
            DisplayPropertyPage(_Compressor);
        }
        /* Display Audio Device property page */
        public void DisplayAudioProperty()
        {
            DisplayPropertyPage(_AudioDevice);
        }

        /* Return a video capturing device instance */
        private IBaseFilter FindCaptureDevice()
        {
            // Create the System Device Enumerator
            IEnumMoniker classEnum = null;
            // Binds the first device in the video input category to an IBaseFilter. An empty
            // category leaves the enumerator null and throws; a failed fetch throws as well.
            IMoniker[] moniker = new IMoniker[1];
            object source = null;

            // Create the enumerator
            ICreateDevEnum enumDev = (ICreateDevEnum)new CreateDevEnum();
            DsError.ThrowExceptionForHR(enumDev.CreateClassEnumerator(FilterCategory.VideoInputDevice, out classEnum, 0));
            Marshal.ReleaseComObject(enumDev);

            // Get the first device within enum
            if (classEnum == null)
            {
                throw new ApplicationException("No video capture device was detected." + "\\r\\n\\r\\n" + "This sample requires a video capture device, such as a USB WebCam," + "\\r\\n" + "to be installed and working properly.  The sample will now close.");
            }

            IntPtr fetched = new IntPtr(0);
            // Next returns 0 (S_OK) only when a moniker was fetched.
            if (classEnum.Next(moniker.Length, moniker, fetched) == 0)
            {
                Guid id = typeof(IBaseFilter).GUID;
                moniker[0].BindToObject(null, null, ref id, out source);
            }
            else
            {
                throw new ApplicationException("Unable to access video capture device!");
            }

            Marshal.ReleaseComObject(moniker[0]);
            Marshal.ReleaseComObject(classEnum);

            return (IBaseFilter)source;
        }

        /* Gets the media event from the queue */
        private void HandleGraphEvent()
        {
            // Drains the graph's event queue without waiting (timeout 0), freeing each event's
            // parameters; no event is acted on.
            EventCode evCode = 0;
            IntPtr intPtr1 = new IntPtr(0);
            IntPtr intPtr2 = new IntPtr(0);
            while (this._MediaEventEx != null && this._MediaEventEx.GetEvent(out evCode, out intPtr1, out intPtr2, 0) == 0)
            {
                DsError.ThrowExceptionForHR(this._MediaEventEx.FreeEventParams(evCode, intPtr1, intPtr2));
            }
        }

        /// <summary>
        /// Releases the set made by GetInterfaces: stops the graph, withdraws the notify window and
        /// detaches the video window before releasing each interface. Expects every one of them to
        /// be set.
        /// </summary>
        private void ReleaseInterfaces()
        {
            // Stop preview

            if (this._MediaControl != null)
            {
                this._MediaControl.StopWhenReady();
            }

            // Relinquish ownership (IMPORTANT!) after hiding video window
            if (this._MediaEventEx != null)
            {
                // A zero window stops event notifications before the interfaces go away.
                _MediaEventEx.SetNotifyWindow(IntPtr.Zero, WM_GRAPHNOTIFY, IntPtr.Zero);
            }

            if (_VideoWindow != null)
            {
                this._VideoWindow.put_Visible(OABool.False);
                this._VideoWindow.put_Owner(IntPtr.Zero);
            }

            // Release DirectShow interfaces
            Marshal.ReleaseComObject(this._MediaControl); this._MediaControl = null;
            Marshal.ReleaseComObject(this._MediaEventEx); this._MediaEventEx = null;
            Marshal.ReleaseComObject(this._VideoWindow); this._VideoWindow = null;
            Marshal.ReleaseComObject(this._GraphBuilder); this._GraphBuilder = null;
            Marshal.ReleaseComObject(this._CapGraphBuilder); this._CapGraphBuilder = null;
        }

    
        /* Get all output pin formats from the video capture device */
        public void GetAllAvailableResolution(IPin VideoOutPin)
        {
            // Reads every capability of the pin and applies the one at index 4, freeing the others
            // as they are read. If the pin has fewer than five capabilities, the empty AMMediaType
            // created above is passed to SetFormat.
            IAMStreamConfig videoStreamConfig = (IAMStreamConfig)VideoOutPin;
            AMMediaType t;
            AMMediaType t1 = new AMMediaType();

            int iCount;
            int iSize;
            IntPtr pSCC;

            // Get stream properties
            videoStreamConfig.GetNumberOfCapabilities(out iCount, out iSize);

            // Allocate memory
            pSCC = Marshal.AllocCoTaskMem(iSize);
            for (int iFormat = 0; iFormat < iCount; iFormat++)
            {
                // Retrieve settings for format at position iFormat
                videoStreamConfig.GetStreamCaps(iFormat, out t, pSCC);
                VideoInfoHeader vih = new VideoInfoHeader();
                Marshal.PtrToStructure(t.formatPtr, vih);

                // Choose the video format that you want
                if (iFormat == 4)
                {
                    // The chosen media type is kept and freed after SetFormat.
                    t1 = t;
                }
                else
                {
                    DsUtils.FreeAMMediaType(t);
                }
            }

            // Set the video to the desired VideoInfoHeader format
            videoStreamConfig.SetFormat(t1);
            DsUtils.FreeAMMediaType(t1);
            Marshal.FreeCoTaskMem(pSCC);
        }

        /* Get all output pin formats from the video capture device */
        public void SetAndGetAllAvailableResolution(IPin VideoOutPin)
        {
            // Interface to the Stream Configuration of the Capture Device
            IAMStreamConfig videoStreamConfig = (IAMStreamConfig)VideoOutPin;
            // Same as GetAllAvailableResolution but applies index 2 and then reads the resulting
            // format back from the pin.
            AMMediaType t;
            AMMediaType t1 = new AMMediaType();

            int iCount;
            int iSize;
            IntPtr pSCC;

            // Get stream properties
            videoStreamConfig.GetNumberOfCapabilities(out iCount, out iSize);

            // Allocate memory
            pSCC = Marshal.AllocCoTaskMem(iSize);
            for (int iFormat = 0; iFormat < iCount; iFormat++)
            {
                // Retrieve settings for format at position iFormat
                videoStreamConfig.GetStreamCaps(iFormat, out t, pSCC);
                VideoInfoHeader vih = new VideoInfoHeader();
                Marshal.PtrToStructure(t.formatPtr, vih);

                // Choose the video format that you want
                if (iFormat == 2)
                {
                    t1 = t;
                }
                else
                {
                    DsUtils.FreeAMMediaType(t);
                }
            }

            // Set the video to the desired VideoInfoHeader format
            videoStreamConfig.SetFormat(t1);
            DsUtils.FreeAMMediaType(t1);
            Marshal.FreeCoTaskMem(pSCC);

            // Verify new settings
            AMMediaType newMediaType = new AMMediaType();
            (VideoOutPin as IAMStreamConfig).GetFormat(out newMediaType);

            BitmapInfoHeader bmiHeader = new BitmapInfoHeader();
            Marshal.PtrToStructure(newMediaType.formatPtr, bmiHeader);
            int newWidth = bmiHeader.Width;
            int newHeight = bmiHeader.Height;
            DsUtils.FreeAMMediaType(newMediaType);
        }

        /* Get the max size of the frame */
        private Point GetMaxFrameSize(IPin pStill)
        {
            // Returns the largest capability width with the height of the first capability
            // reaching it. Example: 640x480, 1280x720, 1280x960 gives (1280, 720), because the
            // later equal width does not pass the strict comparison.
            VideoInfoHeader v;
            IAMStreamConfig videoStreamConfig = pStill as IAMStreamConfig;
            int iCount;
            int iSize;
            videoStreamConfig.GetNumberOfCapabilities(out iCount, out iSize);
            IntPtr pSCC = Marshal.AllocCoTaskMem(iSize);
            int biggestWidth = 0;
            int correspondingHeight = 0;
            for (int iFormat = 0; iFormat < iCount; iFormat++)
            {
                AMMediaType t = null;
                videoStreamConfig.GetStreamCaps(iFormat, out t, pSCC);
                v = (VideoInfoHeader)Marshal.PtrToStructure(t.formatPtr, typeof(VideoInfoHeader));
                if (v.BmiHeader.Width > biggestWidth)
                {
                    biggestWidth = v.BmiHeader.Width;
                    correspondingHeight = v.BmiHeader.Height;
                }
                DsUtils.FreeAMMediaType(t);
            }
            Marshal.FreeCoTaskMem(pSCC);
            return new Point(biggestWidth, correspondingHeight);
        }
        /* set desired format */
        private void SetConfigParms(IPin pStill, int iWidth, int iHeight, short iBPP)
        {
            // Edits the pin's current format in place: only positive arguments replace width,
            // height or bit depth, and zero or negative keeps the current value. The media type is
            // freed even when SetFormat throws.
            AMMediaType mt = new AMMediaType();
            DsError.ThrowExceptionForHR((pStill as IAMStreamConfig).GetFormat(out mt));

            try
            {
                VideoInfoHeader v = new VideoInfoHeader();
                Marshal.PtrToStructure(mt.formatPtr, v);
                if (iWidth > 0)
                {
                    v.BmiHeader.Width = iWidth;
                }
                if (iHeight > 0)
                {
                    v.BmiHeader.Height = iHeight;
                }
                if (iBPP > 0)
                {
                    v.BmiHeader.BitCount = iBPP;
                }
                Marshal.StructureToPtr(v, mt.formatPtr, false);
                DsError.ThrowExceptionForHR((pStill as IAMStreamConfig).SetFormat(mt));
            }
            finally
            {
                DsUtils.FreeAMMediaType(mt);
                mt = null;
            }
        }

        /* extract a pin from a filter */
        private IPin GetPin(IBaseFilter filter, string pinname)
        {
            // Returns the first pin whose name equals pinname exactly, still holding the
            // enumerator's reference; shows a message and returns null when none matches.
            int hr;
            IEnumPins epins;
            hr = filter.EnumPins(out epins);
            checkHR(hr, "Can't enumerate pins");
            IntPtr fetched = Marshal.AllocCoTaskMem(4);
            IPin[] pins = new IPin[1];
            while (epins.Next(1, pins, fetched) == 0)
            {
                PinInfo pininfo;
                pins[0].QueryPinInfo(out pininfo);
                bool found = (pininfo.name == pinname);
                DsUtils.FreePinInfo(pininfo);
                if (found)
                    return pins[0];
            }
            checkHR(-1, "Pin not found");
            return null;
        }
        /// <summary>
        /// Shows msg for a negative HRESULT; it does not throw, so callers carry on.
        /// </summary>
        public void checkHR(int hr, string msg)
        {
            if (hr < 0)
            {
                CommonUtils.MessageShow(msg);
            }
        }

        private void Elgato_Video_Capture_Load(object sender, System.EventArgs e)
        {
        }

        // * Debug Functions * //
        private void ListPins()
        {
            // Traces every filter in the current graph with each pin's name, direction and
            // connected peer; produces output only.
            Trace.WriteLine("List Pins");

            if (this._GraphBuilder != null)
            {
                Trace.WriteLine("pins:");
                IEnumFilters enumFilters;
                this._GraphBuilder.EnumFilters(out enumFilters);
                if (enumFilters != null)
                {
                    IBaseFilter[] filters = new IBaseFilter[1];
                    IntPtr fetched = new IntPtr(0);

                    while (enumFilters.Next(1, filters, fetched) == 0)
                    {
                        FilterInfo filterInfo;
                        filters[0].QueryFilterInfo(out filterInfo);
                        Trace.WriteLine(filterInfo.achName);
                        IEnumPins pinEnum;
                        filters[0].EnumPins(out pinEnum);

                        IPin[] pin = new IPin[1];
                        while (pinEnum.Next(1, pin, System.IntPtr.Zero) == 0)
                        {
                            PinInfo pInfo;
                            pin[0].QueryPinInfo(out pInfo);

                            pInfo.filter.QueryFilterInfo(out filterInfo);
                            Trace.WriteLine("****PIN Name: " + pInfo.name + "/ " + filterInfo.achName);
                            Trace.WriteLine("****PIN DIrection: " + pInfo.dir);
                            IPin connectedPin;
                            pin[0].ConnectedTo(out connectedPin);

                            if (connectedPin != null)
                            {
                                connectedPin.QueryPinInfo(out pInfo);

                                pInfo.filter.QueryFilterInfo(out filterInfo);
                                Trace.WriteLine("=======>Connect To Pin Name: " + pInfo.name + "/ " + filterInfo.achName);
                                Trace.WriteLine("=======>Connect To Pin DIrection: " + pInfo.dir);
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Shows a modal property frame owned by _Handle with the filter's pages plus those of its
        /// first output pin, merged into one GUID array. A filter without ISpecifyPropertyPages
        /// gets the VfW configuration dialog if it has one.
        /// </summary>
        public void DisplayPropertyPage(IBaseFilter dev)
        {
            // Get PropertyPages from the filter
            ISpecifyPropertyPages pPropPgs = dev as ISpecifyPropertyPages;

            // If the filter doesn't implement any property pages then it must be a legacy wdm filter
            // In a see also 'hints' section they say to use OLECreatePropertyFrame anyway and it works
            // e.g. you'll get ugly property pages but it does work!
            if (pPropPgs == null)
            {
                // If the filter is not a legacy WDM filer this will not do anything but will not harm either
                IAMVfwCompressDialogs compressDialog = dev as IAMVfwCompressDialogs;
                if (compressDialog != null)
                {
                    DsError.ThrowExceptionForHR(compressDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero));
                }
                return;
            }

            // Get the name of the filter from the FilterInfo struct
            FilterInfo filterInfo;
            DsError.ThrowExceptionForHR(dev.QueryFilterInfo(out filterInfo));

            // Get the propertypages from the property bag
            DsCAUUID caGUID;
            DsError.ThrowExceptionForHR(pPropPgs.GetPages(out caGUID));

            // Test if there are output pins
            ISpecifyPropertyPages pProp = null;
            IPin pPin = DsFindPin.ByDirection(dev, PinDirection.Output, 0);
            pProp = pPin as ISpecifyPropertyPages;
            if (pProp != null)
            {
                DsCAUUID caGUID1;
                DsError.ThrowExceptionForHR(pProp.GetPages(out caGUID1));
                // We should put both property pages into a single array, if there are two.
                if (caGUID1.cElems > 0)
                {
                    // Allocate memory for new structure
                    int iTypeSize = Marshal.SizeOf(typeof(Guid));
                    // Example: 2 filter pages and 1 pin page give a 3 * 16 = 48-byte array, with
                    // the pin GUIDs copied from byte 32 on.
                    IntPtr pNew = Marshal.AllocCoTaskMem((caGUID.cElems + caGUID1.cElems) * iTypeSize);
                    // Copy the data of the propertypages for the device
                    for (int i = 0; i < (caGUID.cElems * iTypeSize); i++)
                    {
                        Marshal.WriteByte(pNew, i, Marshal.ReadByte(caGUID.pElems, i));
                    }
                    // Copy the data of the propertypages for the output pin(s)
                    for (int i = 0; i < (caGUID1.cElems * iTypeSize); i++)
                    {
                        Marshal.WriteByte(pNew, i + caGUID.cElems * iTypeSize, Marshal.ReadByte(caGUID1.pElems, i));
                    }
                    // Free the old pages of the filter and the output pin
                    Marshal.FreeCoTaskMem(caGUID.pElems);
                    Marshal.FreeCoTaskMem(caGUID1.pElems);
                    // Assign the new memory
                    caGUID.pElems = pNew;
                    caGUID.cElems = caGUID.cElems + caGUID1.cElems;
                }
            }

            // Create and display the OlePropertyFrame
            object oDevice = dev;
            // The property frame is modal, so the merged array is freed only after it closes.
            DsError.ThrowExceptionForHR(NativeWin32.OleCreatePropertyFrame(_Handle, 0, 0, filterInfo.achName, 1, ref oDevice, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero));
            // Release/Free resources
            Marshal.FreeCoTaskMem(caGUID.pElems);
            Marshal.ReleaseComObject(pPropPgs);
            if (filterInfo.pGraph != null)
            {
                Marshal.ReleaseComObject(filterInfo.pGraph);
            }
        }
        /// <summary>
        /// Binds the first device of the category whose device path matches exactly; the friendly
        /// name is used only when no path is given. Returns null when nothing matches.
        /// </summary>
        private static IBaseFilter CreateFilter(Guid category, string friendlyname, string devicePath)
        {
            object source = null;
            Guid iid = typeof(IBaseFilter).GUID;
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(category))
            {
                if (!String.IsNullOrEmpty(devicePath))
                {
                    if (device.DevicePath.CompareTo(devicePath) == 0)
                    {
                        device.Mon.BindToObject(null, null, ref iid, out source);
                        break;
                    }
                }
                else if (!String.IsNullOrEmpty(friendlyname))
                {
                    if (device.Name.CompareTo(friendlyname) == 0)
                    {
                        device.Mon.BindToObject(null, null, ref iid, out source);
                        break;
                    }
                }
            }
            return (IBaseFilter)source;
        }

        private static IBaseFilter CreateFilter(Guid category, string friendName)
        {
            return CreateFilter(category, friendName, null);
        }

        /// <summary>
        /// Collects all filters first and removes them afterwards, since changing the graph while
        /// its enumerator is in use would invalidate the enumeration. Each filter is detached from
        /// its downstream chain, removed, and its runtime wrapper released until no references
        /// remain.
        /// </summary>
        protected static void RemoveAllFilters(IGraphBuilder graphBuilder)
        {
            if (graphBuilder == null)
                return;

            IEnumFilters enumFilters;
            var filters = new List<IBaseFilter>();

            if (graphBuilder == null)
                throw new ArgumentNullException("graphBuilder");

            DsError.ThrowExceptionForHR(graphBuilder.EnumFilters(out enumFilters));
            try
            {
                var filter = new IBaseFilter[1];
                IntPtr fetched = IntPtr.Zero;

                while (enumFilters.Next(filter.Length, filter, fetched) == 0)
                {
                    filters.Add(filter[0]);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(enumFilters);
            }

            // Remove them all
            for (int i = 0; i < filters.Count; i++)
            {
                TearDownFilter(graphBuilder, filters[i]);
                graphBuilder.RemoveFilter(filters[i]);
                // ReleaseComObject returns the remaining wrapper count, so this loop drops all of
                // them.
                do
                { }
                while (Marshal.ReleaseComObject(filters[i]) > 0);
            }
        }

        public static void TearDownFilter(IGraphBuilder pFg, IBaseFilter pf)
        {
            IPin[] pPinOut = new IPin[1];
            IPin pPinIn = null;
            IntPtr lpFetched = Marshal.AllocCoTaskMem(4);
            IEnumPins pEnumPin = null;
            int hr = 0;

            if (pf == null)
                return;

            try
            {
                hr = pf.EnumPins(out pEnumPin);
            }
            catch (Exception)
            {
                return;
            }

            // Get all pins

            pEnumPin.Reset();
            try
            {
                while (hr == 0)
                {
                    hr = pEnumPin.Next(1, pPinOut, IntPtr.Zero);

                    if (hr == 0 && pPinOut[0] != null)
                    {
                        pPinOut[0].ConnectedTo(out pPinIn);

                        if (pPinIn != null)
                        {
                            PinInfo info;
                            hr = pPinIn.QueryPinInfo(out info);

                            if (hr == 0)
                            {
                                if (info.dir == PinDirection.Input)
                                {
                                    TearDownFilter(pFg, info.filter);
                                    pFg.Disconnect(pPinIn);
                                    pFg.Disconnect(pPinOut[0]);
                                    pFg.RemoveFilter(info.filter);
                                }

                                DsUtils.FreePinInfo(info);
                            }

                            SafeReleaseComObject(pPinIn);
                        }

                        SafeReleaseComObject(pPinOut[0]);
                    }
                }

                if (pEnumPin != null)
                    SafeReleaseComObject(pEnumPin);

                if (lpFetched != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(lpFetched);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    

        /* Generic DirectShow Property Page call */
        internal static void DisplayPropertyPageFilter(IBaseFilter filter, IntPtr hwndOwner)
        {
            _DisplayPropertyPage(filter, hwndOwner);
        }
        /* Generic DirectShow Pin Property Page call */
        internal static void DisplayPropertyPagePin(IPin pin, IntPtr hwndOwner)
        {
            _DisplayPropertyPage(pin, hwndOwner);
        }
        /* Generic property page call */
        internal static void _DisplayPropertyPage(object filter_or_pin, IntPtr hwndOwner)
        {
            if (filter_or_pin == null)
            {
                return;
            }

            // Get PropertyPages from the given object:
            ISpecifyPropertyPages pPropPgs = filter_or_pin as ISpecifyPropertyPages;

            // If the filter doesn't implement any property pages then it must be a legacy wdm filter
            // In a see also 'hints' section they say to use OLECreatePropertyFrame anyway and it works
            // e.g. you'll get ugly property pages but it does work!
            if (pPropPgs == null)
            {
                // If the filter is not a legacy WDM filer this will not do anything but will not harm either
                IAMVfwCompressDialogs compressDialog = filter_or_pin as IAMVfwCompressDialogs;
                if (compressDialog != null)
                {
                    DsError.ThrowExceptionForHR(compressDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero));
                }
                return;
            }

            // Get the name of the filter from the FilterInfo struct
            string filter_object_name = string.Empty;//  not the friendly name, but "Mediastreamfilter"
            if (filter_or_pin is IBaseFilter)
            {
                FilterInfo filterInfo;
                DsError.ThrowExceptionForHR((filter_or_pin as IBaseFilter).QueryFilterInfo(out filterInfo));
                filter_object_name = filterInfo.achName;

                if (filterInfo.pGraph != null)
                {
                    Marshal.ReleaseComObject(filterInfo.pGraph);
                }
            }
            else if (filter_or_pin is IPin)
            {
                PinInfo pinInfo;
                DsError.ThrowExceptionForHR((filter_or_pin as IPin).QueryPinInfo(out pinInfo));
                filter_object_name = pinInfo.name;
            }

            // Get the propertypages from the property bag
            DsCAUUID caGUID;
            DsError.ThrowExceptionForHR(pPropPgs.GetPages(out caGUID));

            object device = filter_or_pin;

            // Create and display the OlePropertyFrame
            // hwndOwner must point to a valid window(handle), do not pass IntPtr.Zero if the dialog is not modal
            DsError.ThrowExceptionForHR(NativeWin32.OleCreatePropertyFrame(hwndOwner, 0, 0, filter_object_name, 1,
                ref device, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero));

            Marshal.FreeCoTaskMem(caGUID.pElems);
            Marshal.ReleaseComObject(pPropPgs);
        }
         /* Generic Device Property Page call */
        public static void DisplayPropertyPage_Device(IMoniker moniker, IntPtr hwndOwner)
        {
            if (moniker == null)
            {
                return;
            }

            // Create a filter instance for the given moniker:
            object filter_source = null;
            Guid iid = typeof(IBaseFilter).GUID;
            moniker.BindToObject(null, null, ref iid, out filter_source);
            IBaseFilter f = (IBaseFilter)filter_source;

            // Display the page
            DisplayPropertyPageFilter(f, hwndOwner);

            // Release instances
            SafeReleaseComObject(f);
        }

        /* Display the property page of the capture filter */
        public void DisplayPropertyPage_CaptureFilter(IntPtr hwndOwner)
        {
            DisplayPropertyPageFilter(_CaptureFilter, hwndOwner);
        }

        /* Display the property page of the source pin output */
        public void DisplayPropertyPage_SourcePinOutput(IntPtr hwndOwner)
        {
            IPin pin_capture = null;
            try
            {
                pin_capture = DsFindPin.ByDirection(_CaptureFilter, PinDirection.Output, 0);
                DisplayPropertyPagePin(pin_capture, hwndOwner);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SafeReleaseComObject(pin_capture);
                pin_capture = null;
            }
        }
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType != null)
            {
                if (mediaType.formatSize != 0)
                {
                    Marshal.FreeCoTaskMem(mediaType.formatPtr);
                    mediaType.formatSize = 0;
                    mediaType.formatPtr = IntPtr.Zero;
                }

                if (mediaType.unkPtr != IntPtr.Zero)
                {
                    Marshal.Release(mediaType.unkPtr);
                    mediaType.unkPtr = IntPtr.Zero;
                }
            }
        }

        /*extract vendor ID*/
        public static int VendorID(string devPath)
        {
            if (String.IsNullOrEmpty(devPath))
            {
                return 0;
            }
            /* sample string format is @device:pnp:\\?\usb#vid_046d&pid_0802#489b6000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global */
            string[] arr = devPath.Split(new Char[] { '#' });
            if (arr.Length >= 2 && !String.IsNullOrEmpty(arr[1]) && arr[1].Contains("vid") && arr[1].Length >= 17)
            {
                return Convert.ToInt32(arr[1].Substring(4, 4), 16);
            }
            return 0;
        }

        /* extract product ID */
        public static int ProductID(string devPath)
        {
            if (String.IsNullOrEmpty(devPath))
            {
                return 0;
            }
            /* sample string format is @device:pnp:\\?\usb#vid_046d&pid_0802#489b6000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global */
            string[] arr = devPath.Split(new Char[] { '#' });
            if (arr.Length >= 2 && !String.IsNullOrEmpty(arr[1]) && arr[1].Contains("pid") && arr[1].Length >= 17)
            {
                return Convert.ToInt32(arr[1].Substring(13, 4), 16);
            }
            return 0;
        }

        /* extract Hub ID from the USB device path */
        public static string USBHubID(string devPath)
        {
            if (String.IsNullOrEmpty(devPath))
            {
                return "";
            }
            /* sample string format is @device:pnp:\\?\usb#vid_046d&pid_0802#489b6000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global */
            string[] arr = devPath.Split(new Char[] { '#' });
            if (arr.Length >= 3 && !String.IsNullOrEmpty(arr[2]))
            {
                // return arr[2] straight
                return arr[2];
            }
            return "";
        }
        public static string DevicePathAlias(string devPath)
        {
            if (String.IsNullOrEmpty(devPath))
            {
                return "";
            }

            string strAlias = "";

            string[] arr = devPath.Split(new Char[] { '#' });// sample device path ----> "@device:pnp:\\\\?\\usb#vid_046d&pid_0802#4515c0c1#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\\global"
            if (arr.Length >= 3 && !String.IsNullOrWhiteSpace(arr[1]) && !String.IsNullOrWhiteSpace(arr[2]))
            {
                strAlias = arr[1] + "#" + arr[2];
            }
            return strAlias;
        }


        private static readonly int DIB_Image_HeaderSize = Marshal.SizeOf(typeof(BitmapInfoHeader));
    }
}
