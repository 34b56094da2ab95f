/*
 * Gives the overlay's X window the shape of its non-key pixels when running under Mono on X11, and
 * does nothing elsewhere. ApplyShape scans the rendered overlay row by row and turns every run of
 * non-key pixels into a one-pixel-high rectangle. It then sets the union of these rectangles as
 * the bounding shape of the form's top-level X window. One display connection is opened on first
 * use and shared by all AlphaForm instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PerPixelAlphaForm
{
    /// <summary>
    /// Windows hides the key-coloured pixels through TransparencyKey. Mono on X11 does not, so
    /// there the X window is given the shape of the pixels that are shown (X SHAPE extension),
    /// which also lets mouse clicks through everywhere else.
    /// </summary>
    public partial class AlphaForm
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct XRectangle
        {
            public short x, y;
            public ushort width, height;
        }

        /// <summary>
        /// X SHAPE constants. The bounding shape is replaced, not combined, with rectangles
        /// promised in YX-banded order, and one-row rectangles collected top to bottom and left to
        /// right meet that promise.
        /// </summary>
        private const int ShapeBounding = 0;
        private const int ShapeSet = 0;
        private const int YXBanded = 3;

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr display_name);

        [DllImport("libX11.so.6")]
        private static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root_return, out IntPtr parent_return, out IntPtr children_return, out int nchildren_return);

        [DllImport("libX11.so.6")]
        private static extern int XFree(IntPtr data);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libXext.so.6")]
        private static extern void XShapeCombineRectangles(IntPtr display, IntPtr dest, int dest_kind, int x_off, int y_off, XRectangle[] rectangles, int n_rects, int op, int ordering);

        /// <summary>
        /// Worked out once per process: true only on Mono, on a Unix platform, with a non-empty
        /// DISPLAY.
        /// </summary>
        private static readonly bool IsMonoX11 = Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix
                                                 && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));
        private static IntPtr XDisplay = IntPtr.Zero;

        private void ApplyShape(Bitmap image, Color key)
        {
            if (!IsMonoX11)
            {
                return;
            }
            if (XDisplay == IntPtr.Zero)
            {
                XDisplay = XOpenDisplay(IntPtr.Zero);
            }

            // One rectangle per run of shown pixels in each row.
            List<XRectangle> rects = new List<XRectangle>();
            // Compared as full 32-bit ARGB values, so a pixel matches only if its alpha matches
            // the key's too.
            int keyArgb = key.ToArgb();
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] row = new int[image.Width];
            for (int y = 0; y < image.Height; y++)
            {
                // Rows start at multiples of Stride, which can exceed Width times four.
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                for (int x = 0; x < row.Length; x++)
                {
                    if (row[x] == keyArgb) continue;
                    // Example: a row key,A,A,key,B gives rectangles at x 1 width 2 and at x 4
                    // width 1. The inner loop stops on a key pixel or the row end, and the for
                    // loop's x++ steps past it.
                    int start = x;
                    while (x < row.Length && row[x] != keyArgb) x++;
                    rects.Add(new XRectangle { x = (short)start, y = (short)y, width = (ushort)(x - start), height = 1 });
                }
            }
            image.UnlockBits(data);

            // Mono's Handle is the client window; its parent is the form's top-level window.
            IntPtr root, parent, children;
            int count;
            // XQueryTree allocates the child list, which is freed at once because only the parent
            // is used.
            XQueryTree(XDisplay, Handle, out root, out parent, out children, out count);
            if (children != IntPtr.Zero) XFree(children);
            // The client origin on screen minus the form's position is the client area's offset
            // inside the top-level window, where the rectangles, given in client coordinates, must
            // land.
            Point offset = PointToScreen(Point.Empty);
            XShapeCombineRectangles(XDisplay, parent, ShapeBounding, offset.X - Left, offset.Y - Top, rects.ToArray(), rects.Count, ShapeSet, YXBanded);
            // Xlib buffers requests, so the new shape takes effect only once they are flushed.
            XFlush(XDisplay);
        }
    }
}
