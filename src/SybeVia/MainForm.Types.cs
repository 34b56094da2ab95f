/*
 * Declares the nested data types MainForm uses: per-channel camera state, a record for a
 * disconnected device, media file entries, ListView comparers, menu flags, and the job and UI id
 * enums. EventWorker turns a UIItemId and two integers into a WorkEventArgs and raises it through
 * its eventHandler event, logging any exception instead of passing it on. VideoChannel owns a
 * DsCamera and an extension-unit id, and its Initialize returns most fields to their starting
 * values so one object can describe another device after a reset. The two static objects are
 * shared by all MainForm instances.
 */
using DirectShowCamera;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Carry no data; being static, each is a single object shared by every MainForm instance
        /// and every thread.
        /// </summary>
        private static object deviceObject = new object();
        private static object thumbObject = new object();

        /// <summary>
        /// Payload for EventWorker.eventHandler: workId holds a UIItemId cast to int, and wParam
        /// and lParam carry whatever integers the raiser passed.
        /// </summary>
        public class WorkEventArgs : EventArgs
        {
            public int workId { get; set; }
            public int wParam { get; set; }
            public int lParam { get; set; }
        }

        public class EventWorker
        {
            public event EventHandler<MainForm.WorkEventArgs> eventHandler;

            /// <summary>
            /// Builds a new WorkEventArgs on each call and invokes the subscribers synchronously on
            /// the caller's thread. With no subscriber eventHandler is null, so the call throws
            /// NullReferenceException; that is caught and logged like any exception thrown by a
            /// handler, so nothing reaches the caller.
            /// </summary>
            public void RaiseEvent(MainForm.UIItemId workId, int wParam, int lParam)
            {
                try
                {
                    MainForm.WorkEventArgs evt = new MainForm.WorkEventArgs();
                    evt.workId = (int)workId;
                    evt.wParam = wParam;
                    evt.lParam = lParam;
                    eventHandler(this, evt);
                }
                catch (Exception e)
                {
                    CommonUtilsLib.CommonUtils.PrintLine(e.ToString(), 126, "RaiseEvent");
                }
            }

            /// <summary>
            /// Leaves the loop only through an exception. On ThreadAbortException,
            /// Thread.ResetAbort cancels the automatic re-throw so the thread returns normally, and
            /// the logged text is the state object given to Thread.Abort, cast to string and null
            /// when none was given.
            /// </summary>
            public void DoWork()
            {
                try
                {
                    while (true)
                    {
                    }
                }
                catch (ThreadAbortException ex)
                {
                    Thread.ResetAbort();
                    CommonUtilsLib.CommonUtils.PrintLine((string)ex.ExceptionState, 146, "DoWork");
                }
                catch (Exception e)
                {
                    CommonUtilsLib.CommonUtils.PrintLine(e.ToString(), 154, "DoWork");
                }
            }
        }

        /// <summary>
        /// Describes one media entry; the three string properties start as empty strings rather
        /// than null, while type, size and date start at their defaults of 0 and DateTime.MinValue.
        /// </summary>
        private class MediaFile
        {
            #region 변수 및 프로퍼티
            public string name {
                get;
                set;
            } = "";

            public int type
            {
                get;
                set;
            }

            public int size
            {
                get;
                set;
            }

            public DateTime date
            {
                get;
                set;
            }

            public string alias
            {
                get;
                set;
            } = "";
            public string path
            {
                get;
                set;
            } = "";

            #endregion
        }
        /// <summary>
        /// Holds what is known about one camera channel: device identity, format and resolution
        /// indices, image-effect values, lens and ruler settings, and the preview and overlay
        /// controls it draws into.
        /// </summary>
        private class VideoChannel
        {
            #region 변수 및 프로퍼티

            public int eid
            {
                get;
                set;
            }

            public string name
            {
                get;
                set;
            }

            public string devName
            {
                get;
                set;
            }

            public string devPath
            {
                get;
                set;
            }

            public string devAlias
            {
                get;
                set;
            }

            public string prodsn
            {
                get;
                set;
            }

            /// <summary>
            /// Wrapper over the public field _ElapseSeconds, so a write through either one shows in
            /// the other; Initialize sets it back to 0.
            /// </summary>
            public uint ElapsedSeconds
            {
                get
                {
                    return _ElapseSeconds;
                }
                set
                {
                    _ElapseSeconds = value;
                }
            }
            #endregion

            public DirectShowCamera.DsCamera Camera = null;

            public PictureBox PreviewCtrl = null;

            public PerPixelAlphaForm.AlphaForm osdCtrl = null;
            public PerPixelAlphaForm.AlphaForm osdRuler = null;

            /// <summary>
            /// The initializer value 1 never survives construction, because the constructor calls
            /// Initialize, which sets lensDriver to 0.
            /// </summary>
            public int lensDriver = 1;

            public bool IsImageView = false;
            public string ImagePath = "";

            /// <summary>
            /// Initialize does not touch these or savedFmtIdx and savedResIdx, so all four keep
            /// their values across a reset.
            /// </summary>
            public int fmtIdx = 0;
            public int resIdx = 0;

            public int savedFmtIdx = 0;
            public int savedResIdx = 0;

            public bool isConnectedByScan = false;

            public bool isEffectMod = false;
            public bool isEffectSet = false;
            public bool isEffectLoaded = false;
            public bool isEffectFromDevice = false;

            public int iBrightness;
            public int iContrast;
            public int iHue;
            public int iSaturation;

            public int version = 0;
            public int reldate = 0;
            public int proddate = 0;
            public bool eidReq = false;

            public int scopeMode;
            public int lensGroup = 0;
            public int lensFocus;
            public int digiZoom;
            public bool bRulerOut = false;
            public int pixWidth = 0;
            public int pixHeight = 0;
            public float pixDist = 0;
            public bool bCapture = false;
            public bool bLed = true;
            public int rulerMode = 0;
            public bool bDateSet = false;

            public bool bTempSensor = false;
            public bool bTempSensorCheck = false;

            public bool isDeviceInit = false;
            public bool isDisconnected = false;
            public bool isRecording = false;

            /// <summary>
            /// Ruler style starts from the shared CommonClass defaults; Initialize resets neither
            /// these nor the preview and overlay control references.
            /// </summary>
            public System.Drawing.Color rulerColor = CommonUtilsLib.CommonClass.RULER_COLOR;
            public float rulerWidth = CommonUtilsLib.CommonClass.RULER_WIDTH;
            public int rulerLength = CommonUtilsLib.CommonClass.RULER_LENGTH;

            public int initCount = 0;
            public int activeCount = 0;

            public uint _ElapseSeconds = 0;

            /// <summary>
            /// Initialize runs after the camera is created, so its last step calls Dispose on this
            /// new DsCamera, and the Camera field keeps referring to that same object.
            /// </summary>
            public VideoChannel()
            {
                Camera = new DsCamera();

                Initialize();
            }

            /// <summary>
            /// Returns the channel to its starting values. A nonzero eid is handed back through
            /// ExUnit.ReleaseExUnitInstance before being set to 0, so calling this twice releases
            /// the id only once.
            /// </summary>
            public void Initialize()
            {
                if (this.eid != 0)
                {
                    ExtensionUnitLib.ExUnit.ReleaseExUnitInstance(this.eid);
                    this.eid = 0;
                }

                this.eidReq = false;
                IsImageView = false;
                ImagePath = "";

                isEffectMod = false;
                isEffectSet = false;
                isEffectLoaded = false;
                isEffectFromDevice = false;

                this.isConnectedByScan = false;

                // Starting image-effect values, restored on every reset together with the cleared
                // effect flags above.
                this.iBrightness = 49;
                this.iContrast = 75;
                this.iHue = 0;
                this.iSaturation = 150;

                this.name = "";
                this.devName = "";
                this.devPath = "";
                this.devAlias = "";
                this.version = 0;
                this.reldate = 0;
                this.proddate = 0;
                this.prodsn = "";
                this.lensDriver = 0;
                this.lensGroup = 0;
                this.scopeMode = 0;
                this.lensFocus = 0;
                this.digiZoom = 0;
                this.bRulerOut = false;
                this.pixWidth = 0;
                this.pixHeight = 0;
                this.pixDist = 0;
                this.bCapture = false;
                this.bLed = true;
                this.rulerMode = 0;
                this.bDateSet = false;
                this.bTempSensor = false;
                this.bTempSensorCheck = false;
                this.isDeviceInit = false;
                this.isDisconnected = false;
                this.isRecording = false;
                this.initCount = 0;
                this.activeCount = 0;
                _ElapseSeconds = 0;


                // The camera is disposed, but the field is neither cleared nor replaced here.
                if (this.Camera != null)
                {
                    this.Camera.Dispose();
                }
            }
        }

        /// <summary>
        /// Keeps only name, device name, path and alias, scope mode and the format and resolution
        /// indices, the same names VideoChannel uses; the constructor runs Initialize, which sets
        /// every one to an empty string or 0.
        /// </summary>
        private class DisconnChannel
        {
            public string name
            {
                get;
                set;
            }

            public string devName
            {
                get;
                set;
            }

            public string devPath
            {
                get;
                set;
            }

            public string devAlias
            {
                get;
                set;
            }

            public int scopeMode
            {
                get;
                set;
            }

            public int fmtIdx
            {
                get;
                set;
            }

            public int resIdx
            {
                get;
                set;
            }

            public DisconnChannel()
            {
                Initialize();
            }

            public void Initialize()
            {
                this.name = "";
                this.devName = "";
                this.devPath = "";
                this.devAlias = "";
                this.scopeMode = 0;
                this.fmtIdx = 0;
                this.resIdx = 0;
            }
        }

        //	IComparer를 상속
        class ListViewIndexComparer : System.Collections.IComparer
        {
            //		IComparer의 메소드
            public int Compare(object x, object y)
            {
                // Orders items by their current position in the ListView; Index values stay small,
                // so the subtraction cannot overflow. An argument that is not a ListViewItem
                // throws InvalidCastException.
                return (((ListViewItem)x).Index - ((ListViewItem)y).Index);
            }
        }

        /*
         * 리스트뷰 정렬처리
         */
        private class ListViewAscendingComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Compares item Text with String.Compare, which is case-sensitive and uses the current
            /// culture; the initial -1 is overwritten on the next line.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnValue = -1;
                returnValue = String.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);

                return returnValue;
            }
        }

        private class ListViewDescendingComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                int returnValue = -1;
                // Same comparison with the arguments swapped, which reverses the order, so "b"
                // sorts before "a".
                returnValue = String.Compare(((ListViewItem)y).Text, ((ListViewItem)x).Text);

                return returnValue;
            }
        }

        #region Window Menu Enum
        /// <summary>
        /// Menu flag values combined bitwise; mfUnchecked, mfString and mfByCommand are all 0, so
        /// they mean the absence of other bits and cannot be detected by masking.
        /// </summary>
        public enum ItemFlags : int
        {
            mfUnchecked = 0,
            mfString = 0,
            mfDisabled = 2,
            mfGrayed = 1,
            mfChecked = 8,
            mfPopup = 16,
            mfBarBreak = 32,
            mfBreak = 64,
            mfByPosition = 1024,
            mfByCommand = 0,
            mfSeparator = 2048
        }
        #endregion

        /// <summary>
        /// One job request: no names the job, and wParam and lParam carry its two integer
        /// arguments.
        /// </summary>
        public struct JobItem
        {
            public JobItemId no;
            public int wParam;
            public int lParam;
        }

        /// <summary>
        /// Status items take 0 to 5; JOB_AUTO_FOCUS is set to 32, so the command items after it
        /// take 33 upward and JOB_ITEM_END ends at 44.
        /// </summary>
        public enum JobItemId
        {
            JOB_ITEM_NONE,
            JOB_STAT_VERSION,
            JOB_STAT_DEVTYPE,
            JOB_STAT_CAMERA,
            JOB_STAT_CAPTURE,
            JOB_STAT_TEMP,
            JOB_AUTO_FOCUS = 32,
            JOB_NEAR_FOCUS,
            JOB_FAR_FOCUS,
            JOB_MANUAL_FOCUS,
            JOB_LED_ON,
            JOB_LED_OFF,
            JOB_EFFECT_SET,
            JOB_EFFECT_DEFAULT,
            JOB_SET_DATE,
            JOB_SET_TIME,
            JOB_INIT_EFFECT,
            JOB_OCR_CHECK,
            JOB_ITEM_END
        }

        /// <summary>
        /// Values run 0 to 10 in order; EventWorker.RaiseEvent stores them as int in
        /// WorkEventArgs.workId, so a handler casts back to compare.
        /// </summary>
        public enum UIItemId
        {
            UI_ITEM_NONE,
            UI_ITEM_STAT_SCOPE,
            UI_ITEM_STAT_DEVICE,
            UI_ITEM_STAT_CAPTURE,
            UI_ITEM_STAT_AUTOFOCUS,
            UI_ITEM_STAT_EFFECT,
            UI_ITEM_UPDATE_DEVICE,
            UI_ITEM_VALMELIN_START,
            UI_ITEM_VALMELIN_STOP,
            UI_ITEM_CONFIG_RESOL,
            UI_ITEM_END
        }

    }
}
