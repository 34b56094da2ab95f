// Stand-in for DirectShowLib (and Windows DirectShow behind it): the USB camera's capture filter,
// together with the decoder DirectShow puts behind it. Its "Capture" and "Preview" pins offer
// MJPG and YUY2 at 640x480, 1280x720 and 1920x1080 through IAMStreamConfig (5 to 30 frames a
// second) and deliver decoded RGB24 or RGB32 frames, bottom-up like a DIB. While the graph runs, a
// thread of its own makes a frame every frame interval: colour bars moving left by 4 pixels a
// frame with the frame number in white on black at the top left. The picture settings
// (IAMVideoProcAmp, IAMCameraControl) are kept within their ranges and read back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace DirectShowLib
{
    internal class CameraFilter : Filter, IAMVideoProcAmp, IAMCameraControl
    {
        internal const long MIN_INTERVAL = 333333;      // 30 frames a second
        internal const long MAX_INTERVAL = 2000000;     // 5 frames a second

        /// <summary>The formats the camera lists, in this order.</summary>
        internal static readonly VideoFormat[] Caps = new[] { MediaSubType.MJPG, MediaSubType.YUY2 }
            .SelectMany(t => new[] { new[] { 640, 480 }, new[] { 1280, 720 }, new[] { 1920, 1080 } }
                .Select(s => new VideoFormat { SubType = t, Width = s[0], Height = s[1], BitCount = t == MediaSubType.YUY2 ? 16 : 24, AvgTimePerFrame = MIN_INTERVAL }))
            .ToArray();

        // property: min, max, step, default
        private static readonly Dictionary<VideoProcAmpProperty, int[]> ProcAmpRanges = new Dictionary<VideoProcAmpProperty, int[]>
        {
            { VideoProcAmpProperty.Brightness, new[] { 0, 100, 1, 49 } },
            { VideoProcAmpProperty.Contrast, new[] { 0, 100, 1, 75 } },
            { VideoProcAmpProperty.Hue, new[] { -180, 180, 1, 0 } },
            { VideoProcAmpProperty.Saturation, new[] { 0, 200, 1, 150 } },
        };
        private static readonly Dictionary<CameraControlProperty, int[]> CameraControlRanges = new Dictionary<CameraControlProperty, int[]>
        {
            { CameraControlProperty.Focus, new[] { 0, 255, 1, 150 } },
        };

        private readonly UsbCamera camera;
        private readonly CameraPin capture, preview;
        internal VideoFormat Current = Caps[0];
        private Thread thread;
        private readonly ManualResetEvent stopping = new ManualResetEvent(false);
        internal int Delivered, Dropped;

        public CameraFilter(UsbCamera camera)
        {
            this.camera = camera;
            capture = new CameraPin(this, "Capture", PinCategory.Capture);
            preview = new CameraPin(this, "Preview", PinCategory.Preview);
        }

        /// <summary>The decoded forms of the current format.</summary>
        internal override IEnumerable<VideoFormat> Offers(Pin output)
        {
            yield return Current.With(MediaSubType.RGB24, 24);
            yield return Current.With(MediaSubType.RGB32, 32);
        }

        internal override void SetState(FilterState state)
        {
            base.SetState(state);
            if (state != FilterState.Stopped && thread == null)
            {
                stopping.Reset();
                Delivered = Dropped = 0;
                thread = new Thread(Stream) { IsBackground = true, Name = "Camera " + camera.Index };
                thread.Start();
            }
            else if (state == FilterState.Stopped && thread != null)
            {
                stopping.Set();
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
                thread = null;
            }
        }

        /// <summary>The streaming thread: one frame each frame interval, handed on while running
        /// and the camera is plugged in; frames it falls behind on are counted as dropped.</summary>
        private void Stream()
        {
            CameraPin[] pins = { capture, preview };
            byte[][] images = new byte[pins.Length][];
            IntPtr[] buffers = new IntPtr[pins.Length];
            Stopwatch clock = Stopwatch.StartNew();
            long interval = Current.AvgTimePerFrame, due = 0, frame = 0;
            try
            {
                while (!stopping.WaitOne(TimeSpan.FromTicks(Math.Max(0, due - clock.Elapsed.Ticks))))
                {
                    long now = clock.Elapsed.Ticks;     // 100 ns
                    if (now - due >= interval)
                    {
                        Dropped += (int)((now - due) / interval);
                        due = now;
                    }
                    due += interval;
                    if (State != FilterState.Running || !camera.IsPlugged)
                    {
                        continue;
                    }
                    for (int i = 0; i < pins.Length; i++)
                    {
                        VideoFormat f = pins[i].Format;
                        if (f == null)
                        {
                            continue;
                        }
                        if (images[i] == null)
                        {
                            images[i] = new byte[f.ImageSize];
                            buffers[i] = Marshal.AllocHGlobal(f.ImageSize);
                        }
                        TestPattern.Draw(images[i], f, frame);
                        Marshal.Copy(images[i], 0, buffers[i], f.ImageSize);
                        pins[i].Deliver(now / 1e7, buffers[i], f.ImageSize);
                    }
                    frame++;
                    Delivered++;
                }
            }
            finally
            {
                foreach (IntPtr b in buffers.Where(b => b != IntPtr.Zero))
                {
                    Marshal.FreeHGlobal(b);
                }
            }
        }

        private static int GetRange<T>(Dictionary<T, int[]> ranges, T property, out int min, out int max, out int step, out int def)
        {
            int[] r;
            bool known = ranges.TryGetValue(property, out r);
            min = known ? r[0] : 0;
            max = known ? r[1] : 0;
            step = known ? r[2] : 0;
            def = known ? r[3] : 0;
            return known ? 0 : DsError.E_INVALIDARG;
        }

        private static int Set<T>(Dictionary<T, int[]> ranges, Dictionary<T, int> values, T property, int value)
        {
            int[] r;
            if (!ranges.TryGetValue(property, out r) || value < r[0] || value > r[1])
            {
                return DsError.E_INVALIDARG;
            }
            lock (values)
            {
                values[property] = value;
            }
            return 0;
        }

        private static int Get<T>(Dictionary<T, int[]> ranges, Dictionary<T, int> values, T property, out int value)
        {
            int[] r;
            value = 0;
            if (!ranges.TryGetValue(property, out r))
            {
                return DsError.E_INVALIDARG;
            }
            lock (values)
            {
                if (!values.TryGetValue(property, out value))
                {
                    value = r[3];
                }
            }
            return 0;
        }

        public int GetRange(VideoProcAmpProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out VideoProcAmpFlags pCapsFlags)
        {
            pCapsFlags = VideoProcAmpFlags.Manual;
            return GetRange(ProcAmpRanges, Property, out pMin, out pMax, out pSteppingDelta, out pDefault);
        }

        public int Set(VideoProcAmpProperty Property, int lValue, VideoProcAmpFlags Flags)
        {
            return Set(ProcAmpRanges, camera.ProcAmp, Property, lValue);
        }

        public int Get(VideoProcAmpProperty Property, out int lValue, out VideoProcAmpFlags Flags)
        {
            Flags = VideoProcAmpFlags.Manual;
            return Get(ProcAmpRanges, camera.ProcAmp, Property, out lValue);
        }

        public int GetRange(CameraControlProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out CameraControlFlags pCapsFlags)
        {
            pCapsFlags = CameraControlFlags.Manual;
            return GetRange(CameraControlRanges, Property, out pMin, out pMax, out pSteppingDelta, out pDefault);
        }

        public int Set(CameraControlProperty Property, int lValue, CameraControlFlags Flags)
        {
            return Set(CameraControlRanges, camera.CameraControl, Property, lValue);
        }

        public int Get(CameraControlProperty Property, out int lValue, out CameraControlFlags Flags)
        {
            Flags = CameraControlFlags.Manual;
            return Get(CameraControlRanges, camera.CameraControl, Property, out lValue);
        }
    }

    /// <summary>An output pin of the camera: sets and lists the camera's formats, counts frames.</summary>
    internal class CameraPin : Pin, IAMStreamConfig, IAMDroppedFrames
    {
        private readonly CameraFilter camera;

        public CameraPin(CameraFilter camera, string name, Guid category) : base(camera, name, PinDirection.Output, category)
        {
            this.camera = camera;
        }

        public int GetFormat(out AMMediaType pmt)
        {
            pmt = camera.Current.ToMediaType();
            return 0;
        }

        /// <summary>Takes a listed format (subtype and size) at a frame interval within its
        /// range; null goes back to the first format. Only while the pins are unconnected.</summary>
        public int SetFormat(AMMediaType pmt)
        {
            if (camera.Pins.Any(p => p.Peer != null))
            {
                return DsError.VFW_E_ALREADY_CONNECTED;
            }
            if (pmt == null)
            {
                camera.Current = CameraFilter.Caps[0];
                return 0;
            }
            VideoFormat f = VideoFormat.From(pmt);
            VideoFormat cap = f == null ? null : CameraFilter.Caps.FirstOrDefault(c => c.SubType == pmt.subType && c.Width == f.Width && c.Height == f.Height);
            if (pmt.majorType != MediaType.Video || cap == null || f.AvgTimePerFrame < CameraFilter.MIN_INTERVAL || f.AvgTimePerFrame > CameraFilter.MAX_INTERVAL)
            {
                return DsError.VFW_E_INVALIDMEDIATYPE;
            }
            camera.Current = cap.With(cap.SubType, cap.BitCount);
            camera.Current.AvgTimePerFrame = f.AvgTimePerFrame;
            return 0;
        }

        public int GetNumberOfCapabilities(out int piCount, out int piSize)
        {
            piCount = CameraFilter.Caps.Length;
            piSize = Marshal.SizeOf(typeof(VideoStreamConfigCaps));
            return 0;
        }

        public int GetStreamCaps(int iIndex, out AMMediaType ppmt, IntPtr pSCC)
        {
            ppmt = null;
            if (iIndex < 0 || iIndex >= CameraFilter.Caps.Length)
            {
                return 1;
            }
            ppmt = CameraFilter.Caps[iIndex].ToMediaType();
            Marshal.StructureToPtr(new VideoStreamConfigCaps { MinFrameInterval = CameraFilter.MIN_INTERVAL, MaxFrameInterval = CameraFilter.MAX_INTERVAL }, pSCC, false);
            return 0;
        }

        public int GetNumDropped(out int plDropped)
        {
            plDropped = camera.Dropped;
            return 0;
        }

        public int GetNumNotDropped(out int plNotDropped)
        {
            plNotDropped = camera.Delivered;
            return 0;
        }
    }
}
