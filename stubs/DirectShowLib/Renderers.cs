// Stand-in for DirectShowLib (and Windows DirectShow behind it): the video renderers. Each takes
// RGB24 or RGB32 frames, keeps the last one and draws it into the window it was given, on that
// window's own thread: the VMR9 in windowless mode into its clipping window at the video position
// (through the mixer's output rectangle, which zooms and mirrors), the plain Video Renderer into
// the owner and position of the graph's video window. The VMR9 keeps the mixer bitmap parameters
// it is given and reads them back; it mixes no overlay into the picture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DirectShowLib
{
    public abstract class Renderer : Filter
    {
        private readonly Pin input;
        private readonly object sync = new object();
        private Bitmap image;                   // the last frame, top-down
        private int paintQueued;

        internal Renderer()
        {
            input = new Pin(this, "Input", PinDirection.Input, Guid.Empty);
        }

        internal VideoFormat Format { get { return input.Format; } }

        /// <summary>The window to draw into, or IntPtr.Zero for none.</summary>
        internal abstract IntPtr Window { get; }

        /// <summary>Where the picture goes in the window's client area.</summary>
        internal abstract Rectangle Destination(Rectangle client);

        internal virtual void DrawPicture(Graphics g, Bitmap picture, Rectangle dest)
        {
            g.DrawImage(picture, dest);
        }

        internal override bool Accepts(Pin pin, VideoFormat format)
        {
            return format.IsRgb;
        }

        internal override void Receive(Pin pin, double time, IntPtr buffer, int length)
        {
            VideoFormat f = pin.Format;
            if (f == null || length < f.ImageSize)
            {
                return;
            }
            lock (sync)
            {
                if (image == null || image.Width != f.Width || image.Height != f.Height)
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    image = new Bitmap(f.Width, f.Height, f.BitCount == 32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb);
                }
                BitmapData d = image.LockBits(new Rectangle(0, 0, f.Width, f.Height), ImageLockMode.WriteOnly, image.PixelFormat);
                byte[] row = new byte[Math.Min(f.Stride, d.Stride)];
                for (int y = 0; y < f.Height; y++)
                {
                    Marshal.Copy(buffer + (f.Height - 1 - y) * f.Stride, row, 0, row.Length);
                    Marshal.Copy(row, 0, d.Scan0 + y * d.Stride, row.Length);
                }
                image.UnlockBits(d);
            }
            QueuePaint();
        }

        /// <summary>Asks the window's thread to draw the last frame (one request at a time).</summary>
        internal void QueuePaint()
        {
            IntPtr window = Window;
            Control c = window != IntPtr.Zero ? Control.FromHandle(window) : null;
            if (c == null || !c.IsHandleCreated || Interlocked.Exchange(ref paintQueued, 1) == 1)
            {
                return;
            }
            try
            {
                c.BeginInvoke(new MethodInvoker(() =>
                {
                    paintQueued = 0;
                    if (!c.IsDisposed && c.IsHandleCreated && c.Handle == Window)
                    {
                        using (Graphics g = c.CreateGraphics())
                        {
                            Paint(g, c.ClientRectangle);
                        }
                    }
                }));
            }
            catch (InvalidOperationException)
            {
                paintQueued = 0;
            }
        }

        internal void Paint(Graphics g, Rectangle client)
        {
            lock (sync)
            {
                Rectangle dest = Destination(client);
                if (image != null && Graph != null && input.Peer != null && dest.Width > 0 && dest.Height > 0)
                {
                    DrawPicture(g, image, dest);
                }
            }
        }

        /// <summary>The last frame as a packed DIB (header and bottom-up rows) in CoTaskMem.</summary>
        internal int GetDib(out IntPtr dib)
        {
            dib = IntPtr.Zero;
            lock (sync)
            {
                if (image == null)
                {
                    return DsError.VFW_E_WRONG_STATE;
                }
                BitmapData d = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, image.PixelFormat);
                int bits = image.PixelFormat == PixelFormat.Format32bppRgb ? 32 : 24;
                int stride = (image.Width * bits + 31) / 32 * 4, header = Marshal.SizeOf(typeof(BitmapInfoHeader));
                dib = Marshal.AllocCoTaskMem(header + stride * image.Height);
                Marshal.StructureToPtr(new BitmapInfoHeader { Size = header, Width = image.Width, Height = image.Height, Planes = 1, BitCount = (short)bits, ImageSize = stride * image.Height }, dib, false);
                byte[] row = new byte[Math.Min(stride, d.Stride)];
                for (int y = 0; y < image.Height; y++)
                {
                    Marshal.Copy(d.Scan0 + y * d.Stride, row, 0, row.Length);
                    Marshal.Copy(row, 0, dib + header + (image.Height - 1 - y) * stride, row.Length);
                }
                image.UnlockBits(d);
            }
            return 0;
        }
    }

    /// <summary>The Video Mixing Renderer 9; only windowless mode draws here.</summary>
    public class VideoMixingRenderer9 : Renderer, IVMRFilterConfig9, IVMRWindowlessControl9, IVMRMixerBitmap9, IVMRMixerControl9
    {
        private VMR9Mode mode = VMR9Mode.Windowed;
        private IntPtr clippingWindow;
        private DsRect source, destination;
        private NormalizedRect output = new NormalizedRect(0, 0, 1, 1);
        private VMR9AlphaBitmap alphaBitmap = new VMR9AlphaBitmap { dwFlags = VMR9AlphaBitmapFlags.Disable };

        /// <summary>Set by a test: a graph holding a VMR9 fails to run with this HRESULT, as on a
        /// display with no Direct3D device; 0 runs.</summary>
        public static int RunError;

        internal override IntPtr Window
        {
            get { return mode == VMR9Mode.Windowless ? clippingWindow : IntPtr.Zero; }
        }

        internal override Rectangle Destination(Rectangle client)
        {
            return destination != null ? destination.ToRectangle() : client;
        }

        /// <summary>The output rectangle maps the picture onto the destination (0..1 each way);
        /// swapped edges mirror it, a larger one zooms in.</summary>
        internal override void DrawPicture(Graphics g, Bitmap picture, Rectangle dest)
        {
            Rectangle src = source != null ? source.ToRectangle() : new Rectangle(0, 0, picture.Width, picture.Height);
            Func<float, float, PointF> at = (x, y) => new PointF(dest.X + x * dest.Width, dest.Y + y * dest.Height);
            g.SetClip(dest);
            g.DrawImage(picture, new[] { at(output.left, output.top), at(output.right, output.top), at(output.left, output.bottom) }, src, GraphicsUnit.Pixel);
            g.ResetClip();
        }

        public int SetRenderingMode(VMR9Mode Mode)
        {
            if (Format != null)
            {
                return DsError.VFW_E_WRONG_STATE;
            }
            mode = Mode;
            return 0;
        }

        public int SetVideoClippingWindow(IntPtr hwnd)
        {
            clippingWindow = hwnd;
            return 0;
        }

        public int SetAspectRatioMode(VMR9AspectRatioMode AspectRatioMode)
        {
            return 0;
        }

        public int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect)
        {
            if (lpSRCRect == null && lpDSTRect == null)
            {
                return DsError.E_POINTER;
            }
            source = lpSRCRect;
            destination = lpDSTRect ?? destination;
            Control c = Control.FromHandle(Window);
            if (c != null && !c.InvokeRequired)
            {
                c.Invalidate();
            }
            QueuePaint();
            return 0;
        }

        public int GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight)
        {
            VideoFormat f = Format;
            lpWidth = lpARWidth = f != null ? f.Width : 0;
            lpHeight = lpARHeight = f != null ? f.Height : 0;
            return f != null ? 0 : DsError.VFW_E_NOT_CONNECTED;
        }

        public int RepaintVideo(IntPtr hwnd, IntPtr hdc)
        {
            Control c = Control.FromHandle(hwnd);
            if (c == null)
            {
                return DsError.E_INVALIDARG;
            }
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                Paint(g, c.ClientRectangle);
            }
            return 0;
        }

        public int DisplayModeChanged()
        {
            return 0;
        }

        public int GetCurrentImage(out IntPtr lpDib)
        {
            return GetDib(out lpDib);
        }

        public int SetAlphaBitmap(ref VMR9AlphaBitmap pBmpParms)
        {
            alphaBitmap = pBmpParms;
            return 0;
        }

        public int UpdateAlphaBitmapParameters(ref VMR9AlphaBitmap pBmpParms)
        {
            alphaBitmap = pBmpParms;
            return 0;
        }

        public int GetAlphaBitmapParameters(out VMR9AlphaBitmap pBmpParms)
        {
            pBmpParms = alphaBitmap;
            return 0;
        }

        public int SetOutputRect(int dwStreamID, ref NormalizedRect pRect)
        {
            if (dwStreamID != 0)
            {
                return DsError.E_INVALIDARG;
            }
            output = pRect;
            QueuePaint();
            return 0;
        }

        public int GetOutputRect(int dwStreamID, out NormalizedRect pRect)
        {
            pRect = output;
            return dwStreamID == 0 ? 0 : DsError.E_INVALIDARG;
        }
    }

    /// <summary>The plain Video Renderer: draws into the graph's video window.</summary>
    public class VideoRenderer : Renderer
    {
        internal override IntPtr Window
        {
            get { return Graph != null && Graph.Visible ? Graph.Owner : IntPtr.Zero; }
        }

        internal override Rectangle Destination(Rectangle client)
        {
            return Graph != null && Graph.Position.HasValue ? Graph.Position.Value : client;
        }
    }
}
