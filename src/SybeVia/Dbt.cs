/*
 * Registers a window with the user32 device notification call, so that it gets WM_DEVICECHANGE
 * messages for the devices of one interface class GUID. The handle that RegisterNotification
 * returns must be kept and later passed to UnregisterNotification to end the messages. The message
 * constants let the window's message handler tell an arrival from a removal.
 */
using System;
using System.Runtime.InteropServices;

namespace SybeVia
{
    /// <summary>
    /// Device notifications: registers a window for WM_DEVICECHANGE messages about the devices of
    /// an interface class (the capture devices here).
    /// </summary>
    public static class Dbt
    {
        public const int WM_DEVICECHANGE = 0x0219;
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;

        /// <summary>
        /// Sequential layout keeps the fields in the order and packing of the native broadcast
        /// header, which Windows reads from the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll")]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        public static IntPtr RegisterNotification(IntPtr windowHandle, Guid classGuid)
        {
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            // The size is taken from the marshalled struct, because Windows checks dbcc_size
            // against the filter type it expects.
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            filter.dbcc_classguid = classGuid;
            // The filter is copied into unmanaged memory for the native call, and the buffer is
            // freed as soon as that call returns.
            IntPtr buffer = Marshal.AllocHGlobal(filter.dbcc_size);
            Marshal.StructureToPtr(filter, buffer, false);
            // A flag of 0 says the recipient is a window handle. If the call fails it returns
            // IntPtr.Zero, and SetLastError lets Marshal.GetLastWin32Error report why.
            IntPtr handle = RegisterDeviceNotification(windowHandle, buffer, DEVICE_NOTIFY_WINDOW_HANDLE);
            Marshal.FreeHGlobal(buffer);
            return handle;
        }

        public static void UnregisterNotification(IntPtr handle)
        {
            // A zero handle from a failed registration is skipped.
            if (handle != IntPtr.Zero)
            {
                UnregisterDeviceNotification(handle);
            }
        }
    }
}
