// Stand-in for DirectShowLib (and Windows DirectShow behind it): the enums, structures, GUID
// holders and helpers the program uses. The structures that travel behind pointers
// (VideoInfoHeader, BitmapInfoHeader, VideoStreamConfigCaps) are laid out for Marshal.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public enum PhysicalConnectorType
    {
        Video_VideoDecoder = 0x1000
    }

    public enum PinDirection
    {
        Input,
        Output
    }

    public enum FilterState
    {
        Stopped,
        Paused,
        Running
    }

    /// <summary>Graph events; this graph raises none.</summary>
    public enum EventCode
    {
    }

    public enum OABool
    {
        False = 0,
        True = -1
    }

    [Flags]
    public enum WindowStyle
    {
        ClipSiblings = 0x04000000,
        Child = 0x40000000
    }

    public enum VMR9Mode
    {
        Windowed = 1,
        Windowless = 2
    }

    public enum VMR9AspectRatioMode
    {
        None
    }

    [Flags]
    public enum VMR9AlphaBitmapFlags
    {
        Disable = 0x01,
        hDC = 0x02,
        SrcColorKey = 0x08,
        FilterMode = 0x20
    }

    public enum VMRMixerPrefs
    {
        PointFiltering = 0x2000
    }

    public enum VfwCompressDialogs
    {
        Config = 1
    }

    public enum VideoProcAmpProperty
    {
        Brightness,
        Contrast,
        Hue,
        Saturation
    }

    [Flags]
    public enum VideoProcAmpFlags
    {
        None = 0,
        Manual = 2
    }

    public enum CameraControlProperty
    {
        Focus = 6
    }

    [Flags]
    public enum CameraControlFlags
    {
        None = 0,
        Manual = 2
    }

    /// <summary>A media type; formatPtr points at formatSize bytes from CoTaskMem.</summary>
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        /// <summary>
        /// DirectShowLib's AMMediaType also has fixedSizeSamples, temporalCompression, sampleSize
        /// and formatType between subType and unkPtr; this stub leaves them out, so no format type
        /// travels with a media type here.
        /// </summary>
        public IntPtr unkPtr;
        public int formatSize;
        public IntPtr formatPtr;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int ImageSize;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        /// <summary>
        /// DirectShowLib's VideoInfoHeader starts with SrcRect, TargetRect, BitRate and
        /// BitErrorRate before AvgTimePerFrame; this stub has only the last two fields, so its
        /// marshalled layout differs from the real VIDEOINFOHEADER.
        /// </summary>
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader = new BitmapInfoHeader();
    }

    /// <summary>What GetStreamCaps writes beside each format: the frame interval range (100 ns).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VideoStreamConfigCaps
    {
        /// <summary>
        /// The real VideoStreamConfigCaps carries many more fields (sizes, cropping, granularity,
        /// bit rates) around these two frame interval bounds; this stub keeps only the two, so its
        /// marshalled size and offsets differ.
        /// </summary>
        public long MinFrameInterval;
        public long MaxFrameInterval;
    }

    public class DsRect
    {
        public int left, top, right, bottom;

        public DsRect(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public static DsRect FromRectangle(Rectangle r)
        {
            return new DsRect(r.Left, r.Top, r.Right, r.Bottom);
        }

        internal Rectangle ToRectangle()
        {
            return Rectangle.FromLTRB(left, top, right, bottom);
        }
    }

    public struct NormalizedRect
    {
        public float left, top, right, bottom;

        public NormalizedRect(float left, float top, float right, float bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }

    public struct VMR9AlphaBitmap
    {
        public VMR9AlphaBitmapFlags dwFlags;
        public IntPtr hdc;
        /// <summary>
        /// DirectShowLib's VMR9AlphaBitmap has a pDDS surface pointer between hdc and rSrc; this
        /// stub has none.
        /// </summary>
        public DsRect rSrc;
        public NormalizedRect rDest;
        public float fAlpha;
        public int clrSrcKey;
        public VMRMixerPrefs dwFilterMode;
    }

    public struct PinInfo
    {
        public IBaseFilter filter;
        public PinDirection dir;
        public string name;
    }

    public struct FilterInfo
    {
        public string achName;
        public IGraphBuilder pGraph;
    }

    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860bb310-5d01-11d0-bd3b-00a0c911ce86");
        public static readonly Guid AudioInputDevice = new Guid("33d9a762-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid VideoCompressorCategory = new Guid("33d9a760-90c8-11d0-bd43-00a0c911ce86");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
    }

    public static class FindDirection
    {
        public static readonly Guid UpstreamOnly = new Guid("ac798be0-98e3-11d1-b3f1-00aa003761c5");
    }

    /// <summary>Major types; the ones named by a four-character code carry it in Data1.</summary>
    public static class MediaType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid Video = MediaSubType.FourCC("vids");
        public static readonly Guid Audio = MediaSubType.FourCC("auds");
        public static readonly Guid Interleaved = MediaSubType.FourCC("iavs");
        public static readonly Guid Midi = MediaSubType.FourCC("mids");
        public static readonly Guid Texts = MediaSubType.FourCC("txts");
        public static readonly Guid File = MediaSubType.FourCC("file");
        public static readonly Guid ScriptCommand = MediaSubType.FourCC("scmd");
        public static readonly Guid LMRT = MediaSubType.FourCC("lmrt");
        public static readonly Guid URLStream = MediaSubType.FourCC("urls");
        public static readonly Guid Stream = new Guid("e436eb83-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid AnalogVideo = new Guid("0482dde1-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogAudio = new Guid("0482dee1-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid Timecode = new Guid("0482dee3-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AuxLine21Data = new Guid("670aea80-3a82-11d0-b79b-00aa003767a7");
        public static readonly Guid Mpeg2Sections = new Guid("455f176c-4b06-47ce-9aef-8caef73df7b5");
    }

    /// <summary>Subtypes; the ones named by a four-character code carry it in Data1, as
    /// BitmapInfoHeader.Compression does.</summary>
    public static class MediaSubType
    {
        public static readonly Guid RGB1 = new Guid("e436eb78-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB4 = new Guid("e436eb79-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB8 = new Guid("e436eb7a-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB565 = new Guid("e436eb7b-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB555 = new Guid("e436eb7c-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB32 = new Guid("e436eb7e-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid Avi = new Guid("e436eb88-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid ARGB1555 = new Guid("297c55af-e209-4cb3-b757-c76d6b9c88a8");
        public static readonly Guid ARGB4444 = new Guid("6e6415e6-5c24-425f-93cd-80102b3d1cca");
        public static readonly Guid ARGB32 = new Guid("773c9ac0-3274-11d0-b724-00aa006c1a01");
        public static readonly Guid A2R10G10B10 = new Guid("2f8bb76d-b644-4550-acf3-d30caa65d5c5");
        public static readonly Guid A2B10G10R10 = new Guid("576f7893-bdf6-48c4-875f-ae7b81834567");
        public static readonly Guid MJPG = FourCC("MJPG");
        public static readonly Guid AYUV = FourCC("AYUV");
        public static readonly Guid UYVY = FourCC("UYVY");
        public static readonly Guid Y411 = FourCC("Y411");
        public static readonly Guid Y41P = FourCC("Y41P");
        public static readonly Guid Y211 = FourCC("Y211");
        public static readonly Guid YUY2 = FourCC("YUY2");
        public static readonly Guid YVYU = FourCC("YVYU");
        public static readonly Guid YUYV = FourCC("YUYV");
        public static readonly Guid RGB32_D3D_DX7_RT = FourCC("7R32");
        public static readonly Guid RGB16_D3D_DX7_RT = FourCC("7R16");
        public static readonly Guid ARGB32_D3D_DX7_RT = FourCC("7888");
        public static readonly Guid ARGB4444_D3D_DX7_RT = FourCC("7444");
        public static readonly Guid ARGB1555_D3D_DX7_RT = FourCC("7555");
        public static readonly Guid RGB32_D3D_DX9_RT = FourCC("9R32");
        public static readonly Guid RGB16_D3D_DX9_RT = FourCC("9R16");
        public static readonly Guid ARGB32_D3D_DX9_RT = FourCC("9888");
        public static readonly Guid ARGB4444_D3D_DX9_RT = FourCC("9444");
        public static readonly Guid ARGB1555_D3D_DX9_RT = FourCC("9555");

        internal static Guid FourCC(string code)
        {
            int cc = code[0] | code[1] << 8 | code[2] << 16 | code[3] << 24;
            return new Guid(cc, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71);
        }
    }

    /// <summary>The HRESULTs this stand-in answers with, and their texts.</summary>
    public static class DsError
    {
        internal const int E_NOTIMPL = unchecked((int)0x80004001);
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int E_POINTER = unchecked((int)0x80004003);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int VFW_E_INVALIDMEDIATYPE = unchecked((int)0x80040200);
        internal const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
        internal const int VFW_E_NO_ACCEPTABLE_TYPES = unchecked((int)0x80040207);
        internal const int VFW_E_INVALID_DIRECTION = unchecked((int)0x80040208);
        internal const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
        internal const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        internal const int VFW_E_NOT_STOPPED = unchecked((int)0x80040224);
        internal const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);
        internal const int VFW_E_NOT_IN_GRAPH = unchecked((int)0x8004025F);

        public static string GetErrorText(int hr)
        {
            // DirectShowLib asks DirectShow's AMGetErrorText for the text; this stub answers from
            // a fixed table, and any code not in it gets an "Unknown error" text with its hex
            // value.
            switch (hr)
            {
                case 0: return "No error.";
                case 1: return "False (S_FALSE).";
                case E_NOTIMPL: return "Not implemented.";
                case E_NOINTERFACE: return "No such interface supported.";
                case E_POINTER: return "Invalid pointer.";
                case E_INVALIDARG: return "The parameter is incorrect.";
                case VFW_E_INVALIDMEDIATYPE: return "The specified media type is invalid.";
                case VFW_E_ALREADY_CONNECTED: return "The pin is already connected.";
                case VFW_E_NO_ACCEPTABLE_TYPES: return "No combination of media types was found for the connection.";
                case VFW_E_INVALID_DIRECTION: return "The pins have the wrong directions for the connection.";
                case VFW_E_NOT_CONNECTED: return "The pin is not connected.";
                case VFW_E_NOT_FOUND: return "No pin or filter was found for the request.";
                case VFW_E_NOT_STOPPED: return "The operation needs the graph stopped.";
                case VFW_E_WRONG_STATE: return "The operation is not valid in the current state.";
                case VFW_E_NOT_IN_GRAPH: return "The filter is not in a filter graph.";
                default: return "Unknown error 0x" + hr.ToString("X8") + ".";
            }
        }

        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                throw new COMException(GetErrorText(hr), hr);
            }
        }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            // Only formatPtr is freed; DirectShowLib's FreeAMMediaType also releases a non-zero
            // unkPtr and clears it, which this stub ignores.
            if (mediaType != null && mediaType.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mediaType.formatPtr);
                mediaType.formatPtr = IntPtr.Zero;
                mediaType.formatSize = 0;
            }
        }

        /// <summary>A PinInfo holds no unmanaged memory here.</summary>
        public static void FreePinInfo(PinInfo pinInfo)
        {
        }
    }

    public static class DsFindPin
    {
        public static IPin ByDirection(IBaseFilter filter, PinDirection dir, int index)
        {
            return Find(filter, p => p.Direction == dir, index);
        }

        public static IPin ByName(IBaseFilter filter, string name)
        {
            return Find(filter, p => p.Name == name, 0);
        }

        public static IPin ByCategory(IBaseFilter filter, Guid category, int index)
        {
            return Find(filter, p => p.Category == category, index);
        }

        private static IPin Find(IBaseFilter filter, Func<Pin, bool> match, int index)
        {
            // A filter that is not this stub's Filter gives null; DirectShowLib walks the pins of
            // any IBaseFilter through EnumPins, and its ByCategory reads each pin's category
            // through IKsPropertySet.
            Filter f = filter as Filter;
            if (f == null)
            {
                return null;
            }
            foreach (Pin p in f.Pins)
            {
                if (match(p) && index-- == 0)
                {
                    return p;
                }
            }
            return null;
        }
    }
}
