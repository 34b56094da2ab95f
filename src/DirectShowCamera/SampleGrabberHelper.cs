using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using CommonUtilsLib;

namespace DirectShowCamera
{
    /// <summary>
    /// Receives each frame: sampling time [ms], the frame buffer and its length in bytes.
    /// </summary>
    public delegate void NewFrameDelegate(double sampleTime, IntPtr buffer, int bufLen);

    /// <summary>
    /// The sample grabber's callback. ConfigureMode asks the grabber for RGB24 video before the
    /// pins are connected and SaveMode reads the connected format afterwards. Every sample is
    /// counted and handed to FrameDelegate on the streaming thread. GetFrameImage turns a sample
    /// (rows bottom-up, as in a DIB) into a Bitmap, turned 180 degrees while IsRotateEnabled.
    /// </summary>
    internal class SampleGrabberHelper : ISampleGrabberCB, IDisposable
    {
        private const int SNAPSHOT_TIMEOUT = 2000;          // ms to wait for the next frame

        private ISampleGrabber _SampleGrabber;
        private bool _bBufferSamples;                       // the grabber keeps the last sample [ON | OFF]
        private int _Width, _Height, _Stride, _BitCount;    // the connected format
        private uint _FrameCount;
        private int _LastFrameTick;
        private object _SnapshotLock = new object();
        private bool _bSnapshotWanted;
        private Bitmap _Snapshot;
        private ManualResetEvent _SnapshotTaken = new ManualResetEvent(false);

        public NewFrameDelegate FrameDelegate { get; set; }
        public bool IsRotateEnabled { get; set; }

        /// <summary>
        /// True while frames keep arriving (the last one less than a second ago).
        /// </summary>
        public bool IsSteaming
        {
            get { return _FrameCount > 0 && unchecked(Environment.TickCount - _LastFrameTick) < 1000; }
        }
        public uint FrameCount
        {
            get { return _FrameCount; }
        }
        public int BitCount
        {
            get { return _BitCount; }
        }

        public SampleGrabberHelper(ISampleGrabber sampleGrabber, bool bufferSamples)
        {
            _SampleGrabber = sampleGrabber;
            _bBufferSamples = bufferSamples;
        }

        public void ConfigureMode()
        {
            AMMediaType media = new AMMediaType();
            media.majorType = MediaType.Video;
            media.subType = MediaSubType.RGB24;
            int hr = _SampleGrabber.SetMediaType(media);
            DsUtils.FreeAMMediaType(media);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
            }
            _SampleGrabber.SetBufferSamples(_bBufferSamples);
            hr = _SampleGrabber.SetCallback(this, 1);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
            }
        }

        public void SaveMode()
        {
            AMMediaType media = new AMMediaType();
            int hr = _SampleGrabber.GetConnectedMediaType(media);
            if (hr < 0)
            {
                CommonUtils.PrintLine(DsError.GetErrorText(hr));
                return;
            }
            VideoInfoHeader videoInfo = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
            _Width = videoInfo.BmiHeader.Width;
            _Height = videoInfo.BmiHeader.Height;
            _BitCount = videoInfo.BmiHeader.BitCount;
            // DIB rows are padded to whole 32-bit words.
            _Stride = (_Width * _BitCount + 31) / 32 * 4;
            DsUtils.FreeAMMediaType(media);
            CommonUtils.PrintLine("Sample grabber: " + _Width + "x" + _Height + " " + _BitCount + " bits");
        }

        public int BufferCB(double sampleTime, IntPtr buffer, int bufLen)
        {
            _FrameCount++;
            _LastFrameTick = Environment.TickCount;

            lock (_SnapshotLock)
            {
                if (_bSnapshotWanted)
                {
                    _bSnapshotWanted = false;
                    _Snapshot = GetFrameImage(buffer, bufLen);
                    _SnapshotTaken.Set();
                }
            }

            NewFrameDelegate frameDelegate = FrameDelegate;
            if (frameDelegate != null)
            {
                frameDelegate(sampleTime * 1000, buffer, bufLen);
            }
            return 0;
        }

        /// <summary>
        /// A top-down copy of the frame; null when the buffer is short or the depth unsupported.
        /// </summary>
        public Bitmap GetFrameImage(IntPtr buffer, int bufLen)
        {
            PixelFormat pixfmt;
            if (buffer == IntPtr.Zero || _Width <= 0 || bufLen < _Stride * _Height || DsCamera.GetPixelFormat(_BitCount, out pixfmt) < 0)
            {
                return null;
            }

            Bitmap bitmap = new Bitmap(_Width, _Height, pixfmt);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, _Width, _Height), ImageLockMode.WriteOnly, pixfmt);
            byte[] row = new byte[Math.Min(_Stride, data.Stride)];
            for (int y = 0; y < _Height; y++)
            {
                // The last row of the buffer is the top of the picture.
                Marshal.Copy(buffer + (_Height - 1 - y) * _Stride, row, 0, row.Length);
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bitmap.UnlockBits(data);

            if (IsRotateEnabled)
            {
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            return bitmap;
        }

        /// <summary>
        /// Waits for the next frame and returns it as a Bitmap; null when none comes in time.
        /// </summary>
        public Bitmap SnapshotNextFrame()
        {
            lock (_SnapshotLock)
            {
                _Snapshot = null;
                _SnapshotTaken.Reset();
                _bSnapshotWanted = true;
            }
            bool taken = _SnapshotTaken.WaitOne(SNAPSHOT_TIMEOUT);
            lock (_SnapshotLock)
            {
                _bSnapshotWanted = false;
                if (!taken)
                {
                    CommonUtils.PrintLine("No frame arrived for the snapshot.");
                }
                return _Snapshot;
            }
        }

        public void Dispose()
        {
            FrameDelegate = null;
            if (_SampleGrabber != null)
            {
                _SampleGrabber.SetCallback(null, 1);
                _SampleGrabber = null;
            }
        }
    }
}
