using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;

namespace CaptureLibrary
{
    public class CaptureClass
    {
        /// <summary>
        /// 듀얼모니터 포함 전체화면 Captuer
        /// </summary>
        /// <returns></returns>
        public Image CaptureScreen()
        {
            // The whole virtual screen, every monitor, uncropped.
            Rectangle bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
            Bitmap img = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(img))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            return img;
        }
        /// <summary>
        /// handle로 지정된 윈도우를 캡쳐
        /// </summary>
        /// <param name="handle">The handle to the window. (In windows forms, this is obtained by the Handle property)</param>
        /// <returns></returns>
        public Image CaptureWindow(IntPtr handle)
        {
            // Only the exact string "Windows 7" takes this branch. Every other result, including
            // the empty string for an unrecognised version, uses the second branch.
            if (GetOSVersion() == "Windows 7")
            {
                // get te hDC of the target window
                IntPtr hdcSrc = User32.GetWindowDC(handle);
                // get the size
                User32.RECT windowRect = new User32.RECT();
                // Width and height come from the window rectangle in screen coordinates. The
                // window device context is later read from its own origin, so only the size is
                // used here.
                User32.GetWindowRect(handle, ref windowRect);
                int width = windowRect.right - windowRect.left;
                int height = windowRect.bottom - windowRect.top;
                // create a device context we can copy to
                IntPtr hdcDest = GDI32.CreateCompatibleDC(hdcSrc);
                // create a bitmap we can copy it to
                IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width - 18, height - 97);
                // select the bitmap object
                IntPtr hOld = GDI32.SelectObject(hdcDest, hBitmap);
                // bitblt over
                GDI32.BitBlt(hdcDest, -11, -89, width, height, hdcSrc, 0, 0, GDI32.SRCCOPY);
                // restore selection
                GDI32.SelectObject(hdcDest, hOld);
                // clean up 
                GDI32.DeleteDC(hdcDest);
                // A DC obtained with GetWindowDC is returned with ReleaseDC against the same
                // window handle. It is not deleted.
                User32.ReleaseDC(handle, hdcSrc);
                // get a .NET image object for it
                Image img = Image.FromHbitmap(hBitmap);
                // free up the Bitmap object
                GDI32.DeleteObject(hBitmap);
                return img;
            }
            else
            {
                // get te hDC of the target window
                IntPtr hdcSrc = User32.GetWindowDC(handle);
                // get the size
                User32.RECT windowRect = new User32.RECT();
                User32.GetWindowRect(handle, ref windowRect);
                int width = windowRect.right - windowRect.left;
                int height = windowRect.bottom - windowRect.top;
                // create a device context we can copy to
                IntPtr hdcDest = GDI32.CreateCompatibleDC(hdcSrc);
                // create a bitmap we can copy it to
                IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width - 18, height - 102);
                // select the bitmap object
                IntPtr hOld = GDI32.SelectObject(hdcDest, hBitmap);
                // bitblt over
                GDI32.BitBlt(hdcDest, -11, -94, width, height, hdcSrc, 0, 0, GDI32.SRCCOPY);
                // restore selection
                GDI32.SelectObject(hdcDest, hOld);
                // clean up 
                GDI32.DeleteDC(hdcDest);
                User32.ReleaseDC(handle, hdcSrc);
                // get a .NET image object for it
                Image img = Image.FromHbitmap(hBitmap);
                // free up the Bitmap object
                GDI32.DeleteObject(hBitmap);
                return img;
            }
        }

        /// <summary>
        /// The result is "Windows " plus a short name, or an empty string when the platform or
        /// version number is not listed below.
        /// </summary>
        private string GetOSVersion()
        {
            OperatingSystem osInfo = Environment.OSVersion;
            
            Version version = osInfo.Version;

            string strNTVersion = "";
            if (osInfo.Platform == PlatformID.Win32Windows)
            {
                // Windows 9x 계열
                switch (version.Minor)
                {
                    // On the 9x platform, the minor version alone selects the name.
                    case 0:
                        strNTVersion = "95";
                        break;
                    case 10:
                        if (version.Revision.ToString() == "2222A")
                            strNTVersion = "98SE";
                        else
                            strNTVersion = "98";
                        break;
                    case 90:
                        strNTVersion = "Me";
                        break;
                    default:
                        break;
                }
            }
            else if (osInfo.Platform == PlatformID.Win32NT)
            {
                // Windows NT 계열
                switch (version.Major)
                {
                    case 3:
                        strNTVersion = "NT 3.51";
                        break;
                    case 4:
                        strNTVersion = "NT 4.0";
                        break;
                    case 5:
                        if (version.Minor == 0)
                            strNTVersion = "2000";
                        else
                            strNTVersion = "XP";
                        break;
                    // Major version 6 covers several releases. Any minor version above 2 is
                    // reported as 8.1.
                    case 6:
                        if (version.Minor == 0)
                            strNTVersion = "Vista";
                        else if (version.Minor == 1)
                            strNTVersion = "7";
                        else if (version.Minor == 2)
                            strNTVersion = "8";
                        else
                            strNTVersion = "8.1";
                        break;
                    case 10:
                        strNTVersion = "10";
                        break;
                    default:
                        break;
                }
            }

            // The prefix is added only when a name matched, so unknown versions stay empty.
            if (strNTVersion != "")
                strNTVersion = "Windows " + strNTVersion;

            return strNTVersion;

        }
        /// <summary>
        /// Captures a screen shot of a specific window, and saves it to a file
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="filename"></param>
        /// <param name="format"></param>
        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format)
        {
            Image img = CaptureWindow(handle);
            img.Save(filename, format);
            img.Dispose();
        }
        /// <summary>
        /// Captures a screen shot of the entire desktop, and saves it to a file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="format"></param>
        public void CaptureScreenToFile(string filename, ImageFormat format)
        {
            Image img = CaptureScreen();
            img.Save(filename, format);
            img.Dispose();
        }

        // Helper class containing Gdi32 API functions
        private class GDI32
        {
            /// <summary>
            /// This raster operation copies source pixels to the destination unchanged.
            /// </summary>
            public const int SRCCOPY = 0x00CC0020; // BitBlt dwRop parameter
            [DllImport("gdi32.dll")]
            public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest,
                int nWidth, int nHeight, IntPtr hObjectSource,
                int nXSrc, int nYSrc, int dwRop);
            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth,
                int nHeight);
            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
            [DllImport("gdi32.dll")]
            public static extern bool DeleteDC(IntPtr hDC);
            [DllImport("gdi32.dll")]
            public static extern bool DeleteObject(IntPtr hObject);
            [DllImport("gdi32.dll")]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        }

        private class User32
        {
            /// <summary>
            /// Sequential layout keeps the four fields in the order that the native RECT expects:
            /// left, top, right, bottom.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
            [DllImport("user32.dll")]
            public static extern IntPtr GetDesktopWindow();
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);
        }
    }
}
