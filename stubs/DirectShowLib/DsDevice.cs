// Stand-in for DirectShowLib (and Windows DirectShow behind it): the system device enumerator.
// It lists the virtual USB cameras plugged in, VALMELIN_CAMERAS of them (0 to 4, default 1), as
// video input devices; there are no audio input devices or video compressors here. Camera i is
// a UVC device VID 636C PID 9059 (model G1) with the moniker display name
// @device:pnp:\\?\usb#vid_636c&pid_9059&mi_00#7&1d2c3b4a&0&000<i>#{65e8773d-...}\global,
// the same device path stubs/native/ExUnitProc.c answers for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public class DsDevice
    {
        private readonly UsbCamera camera;

        internal DsDevice(UsbCamera camera)
        {
            this.camera = camera;
            Mon = new DeviceMoniker(camera);
        }

        public IMoniker Mon { get; private set; }
        /// <summary>
        /// Every camera reports the same name, G1, whereas DirectShowLib reads each device's
        /// FriendlyName from its property bag.
        /// </summary>
        public string Name { get { return camera.Name; } }
        public string DevicePath { get { return camera.DisplayName; } }

        public static DsDevice[] GetDevicesOfCat(Guid FilterCategory)
        {
            // Only the video input category lists devices here; DirectShowLib asks the system
            // enumerator, so audio inputs, compressors and other categories can list devices
            // there, while in this stub they always give an empty array.
            if (FilterCategory != DirectShowLib.FilterCategory.VideoInputDevice)
            {
                return new DsDevice[0];
            }
            return UsbCamera.Plugged().Select(c => new DsDevice(c)).ToArray();
        }
    }

    /// <summary>A plugged-in camera: its identity and the picture settings it keeps while
    /// plugged in (the same for every filter bound to it).</summary>
    internal class UsbCamera
    {
        public const int MAX_CAMERAS = 4;
        private static readonly UsbCamera[] cameras = new UsbCamera[MAX_CAMERAS];

        public readonly int Index;
        public readonly Dictionary<VideoProcAmpProperty, int> ProcAmp = new Dictionary<VideoProcAmpProperty, int>();
        public readonly Dictionary<CameraControlProperty, int> CameraControl = new Dictionary<CameraControlProperty, int>();

        private UsbCamera(int index)
        {
            Index = index;
        }

        public string Name { get { return "G1"; } }

        public string DisplayName
        {
            get { return @"@device:pnp:\\?\usb#vid_636c&pid_9059&mi_00#7&1d2c3b4a&0&000" + Index + @"#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global"; }
        }

        public static int Count
        {
            get
            {
                int n;
                if (!int.TryParse(Environment.GetEnvironmentVariable("VALMELIN_CAMERAS"), out n))
                {
                    n = 1;
                }
                return Math.Max(0, Math.Min(MAX_CAMERAS, n));
            }
        }

        public static List<UsbCamera> Plugged()
        {
            List<UsbCamera> list = new List<UsbCamera>();
            lock (cameras)
            {
                for (int i = 0; i < Count; i++)
                {
                    list.Add(cameras[i] ?? (cameras[i] = new UsbCamera(i)));
                }
            }
            return list;
        }

        public bool IsPlugged { get { return Index < Count; } }
    }

    /// <summary>The device moniker: names the camera and binds a capture filter to it.</summary>
    internal class DeviceMoniker : IMoniker
    {
        private readonly UsbCamera camera;

        public DeviceMoniker(UsbCamera camera)
        {
            this.camera = camera;
        }

        public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName)
        {
            ppszDisplayName = camera.DisplayName;
        }

        /// <summary>A new capture filter on the camera; fails once the camera is unplugged.</summary>
        public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult)
        {
            if (!camera.IsPlugged)
            {
                throw new COMException("The device is not connected.", unchecked((int)0x8007048F));
            }
            // riidResult is ignored: a CameraFilter comes back whatever interface was asked for,
            // where a real device moniker hands out the requested interface or fails with
            // E_NOINTERFACE.
            ppvResult = new CameraFilter(camera);
        }

        public override string ToString()
        {
            return camera.DisplayName;
        }

        // The rest of IMoniker is not used by the program.
        public void GetClassID(out Guid pClassID) { throw new NotSupportedException(); }
        public int IsDirty() { throw new NotSupportedException(); }
        public void Load(IStream pStm) { throw new NotSupportedException(); }
        public void Save(IStream pStm, bool fClearDirty) { throw new NotSupportedException(); }
        public void GetSizeMax(out long pcbSize) { throw new NotSupportedException(); }
        public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj) { throw new NotSupportedException(); }
        public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) { throw new NotSupportedException(); }
        public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) { throw new NotSupportedException(); }
        public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) { throw new NotSupportedException(); }
        public int IsEqual(IMoniker pmkOtherMoniker) { throw new NotSupportedException(); }
        public void Hash(out int pdwHash) { throw new NotSupportedException(); }
        public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) { throw new NotSupportedException(); }
        public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out System.Runtime.InteropServices.ComTypes.FILETIME pFileTime) { throw new NotSupportedException(); }
        public void Inverse(out IMoniker ppmk) { throw new NotSupportedException(); }
        public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) { throw new NotSupportedException(); }
        public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) { throw new NotSupportedException(); }
        public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) { throw new NotSupportedException(); }
        public int IsSystemMoniker(out int pdwMksys) { throw new NotSupportedException(); }
    }

    /// <summary>The system device enumerator: the monikers of a category's devices.</summary>
    public class CreateDevEnum : ICreateDevEnum
    {
        /// <summary>S_FALSE and no enumerator when the category has no device.</summary>
        public int CreateClassEnumerator(Guid pType, out IEnumMoniker ppEnumMoniker, int dwFlags)
        {
            // dwFlags is ignored here, while the system enumerator uses it to narrow which devices
            // it lists.
            IMoniker[] monikers = DsDevice.GetDevicesOfCat(pType).Select(d => d.Mon).ToArray();
            ppEnumMoniker = monikers.Length > 0 ? new MonikerEnum(monikers, 0) : null;
            return monikers.Length > 0 ? 0 : 1;
        }

        private class MonikerEnum : IEnumMoniker
        {
            private readonly IMoniker[] monikers;
            private int next;

            public MonikerEnum(IMoniker[] monikers, int next)
            {
                this.monikers = monikers;
                this.next = next;
            }

            public int Next(int celt, IMoniker[] rgelt, IntPtr pceltFetched)
            {
                int n = 0;
                while (n < celt && next < monikers.Length)
                {
                    rgelt[n++] = monikers[next++];
                }
                if (pceltFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pceltFetched, n);
                }
                return n == celt ? 0 : 1;
            }

            public int Skip(int celt)
            {
                next = Math.Min(monikers.Length, next + celt);
                return next < monikers.Length ? 0 : 1;
            }

            public void Reset()
            {
                next = 0;
            }

            public void Clone(out IEnumMoniker ppenum)
            {
                ppenum = new MonikerEnum(monikers, next);
            }
        }
    }
}
