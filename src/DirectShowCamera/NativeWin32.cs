/*
 * Declares the native Win32 functions the camera code calls, with the structures they fill, and
 * wraps two calls that need managed preparation. SendWndMessage copies a structure into unmanaged
 * memory and sends it as lParam. It then copies the block back into the caller's variable and
 * frees both the marshalled fields and the block. GlobalMemoryStatus sets the size field that the
 * memory-status call requires before calling it. Window, GDI and file handles come back as plain
 * IntPtr values, so the caller releases each one with its matching function.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DirectShowCamera
{
    /// <summary>
    /// The Win32 entry points DsCamera and the recorder call: windows and messages (user32),
    /// device contexts and bitmaps (gdi32), files, memory and console (kernel32), property
    /// frames (oleaut32).
    /// </summary>
    public static class NativeWin32
    {
        /// <summary>
        /// Same field order as the Win32 RECT. GetClientRect gives left and top 0, so right and
        /// bottom are the client width and height, while GetWindowRect gives screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// lpData is marshalled as a pointer to an ANSI copy of the string, and cbData is not
        /// derived from it, so the caller sets the byte count itself.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        /* user32 */
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// The device context covers the whole window, title and borders included, and is given
        /// back with ReleaseDC rather than DeleteDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Posts the show state to the window's thread and returns without waiting for it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Blocks until the target window has handled the message; outside this class it is reached
        /// only through SendWndMessage.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends a message whose lParam points at a copy of the structure given.
        /// </summary>
        public static IntPtr SendWndMessage<T>(IntPtr hWnd, int msg, IntPtr wParam, ref T lParam) where T : struct
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                // false because the block is new, so there are no old field allocations to free.
                Marshal.StructureToPtr(lParam, p, false);
                IntPtr result = SendMessage(hWnd, msg, wParam, p);
                // Reading back lets changes the receiver made reach the caller's ref argument. It
                // must come before DestroyStructure, which frees the memory that fields such as
                // lpData point to.
                lParam = (T)Marshal.PtrToStructure(p, typeof(T));
                Marshal.DestroyStructure(p, typeof(T));
                return result;
            }
            finally
            {
                // Runs whether the send succeeds or throws, so the block itself is always
                // released.
                Marshal.FreeHGlobal(p);
            }
        }

        /* gdi32 */
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// Pass the window or screen DC here, not a fresh memory DC, whose default one-pixel bitmap
        /// would make the result monochrome.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        /// <summary>
        /// Returns the object previously selected, which has to be selected back before DeleteDC,
        /// or before DeleteObject on the new one.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /* kernel32 */
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CreateFile(string lpFileName,
            [MarshalAs(UnmanagedType.U4)] FileAccess dwDesiredAccess,
            [MarshalAs(UnmanagedType.U4)] FileShare dwShareMode,
            IntPtr lpSecurityAttributes,
            [MarshalAs(UnmanagedType.U4)] FileMode dwCreationDisposition,
            [MarshalAs(UnmanagedType.U4)] FileAttributes dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        /// <summary>
        /// dwMoveMethod counts from the start, the current position or the end of the file (0, 1,
        /// 2). lpNewFilePointer may be IntPtr.Zero when the new position is not wanted.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetFilePointerEx(IntPtr hFile, long liDistanceToMove, IntPtr lpNewFilePointer, uint dwMoveMethod);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);

        /// <summary>
        /// The memory status (ullTotalPhys is the physical memory in bytes).
        /// </summary>
        public static MEMORYSTATUSEX GlobalMemoryStatus()
        {
            MEMORYSTATUSEX status = new MEMORYSTATUSEX();
            // The call requires dwLength to hold the structure's size before it fills in the rest.
            status.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            GlobalMemoryStatusEx(ref status);
            return status;
        }

        /* oleaut32 */
        [DllImport("oleaut32.dll")]
        public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y,
            [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects,
            [MarshalAs(UnmanagedType.Interface, ArraySubType = UnmanagedType.IUnknown)] ref object ppUnk,
            int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
    }
}
