// Stand-in for DirectShowLib (and Windows DirectShow behind it): the filter graph. Filters hold
// pins; an output pin connects to an input pin on the first video format both sides take, and
// hands each sample on to the filter behind it. Run, Pause and Stop reach every filter in the
// graph; the capture graph builder finds pins and interfaces and connects filter chains.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    /// <summary>A video format: subtype, size, bit depth, frame interval (100 ns).</summary>
    internal class VideoFormat
    {
        public Guid SubType;
        public int Width, Height, BitCount;
        public long AvgTimePerFrame;

        public bool IsRgb { get { return SubType == MediaSubType.RGB24 || SubType == MediaSubType.RGB32; } }
        public int Stride { get { return (Width * BitCount + 31) / 32 * 4; } }
        public int ImageSize { get { return Stride * Height; } }

        public VideoFormat With(Guid subType, int bitCount)
        {
            return new VideoFormat { SubType = subType, Width = Width, Height = Height, BitCount = bitCount, AvgTimePerFrame = AvgTimePerFrame };
        }

        /// <summary>A new media type with a VideoInfoHeader in CoTaskMem (the caller frees it).</summary>
        public AMMediaType ToMediaType()
        {
            AMMediaType mt = new AMMediaType();
            Fill(mt);
            return mt;
        }

        public void Fill(AMMediaType mt)
        {
            VideoInfoHeader vih = new VideoInfoHeader();
            vih.AvgTimePerFrame = AvgTimePerFrame;
            vih.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
            vih.BmiHeader.Width = Width;
            vih.BmiHeader.Height = Height;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.BitCount = (short)BitCount;
            vih.BmiHeader.Compression = IsRgb ? 0 : BitConverter.ToInt32(SubType.ToByteArray(), 0);
            vih.BmiHeader.ImageSize = IsRgb ? ImageSize : Width * Height * BitCount / 8;
            mt.majorType = MediaType.Video;
            mt.subType = SubType;
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            mt.formatPtr = Marshal.AllocCoTaskMem(mt.formatSize);
            Marshal.StructureToPtr(vih, mt.formatPtr, false);
        }

        /// <summary>Reads a media type; null when it carries no VideoInfoHeader.</summary>
        public static VideoFormat From(AMMediaType mt)
        {
            if (mt == null || mt.formatPtr == IntPtr.Zero || mt.formatSize < Marshal.SizeOf(typeof(VideoInfoHeader)))
            {
                return null;
            }
            VideoInfoHeader vih = (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));
            return new VideoFormat { SubType = mt.subType, Width = vih.BmiHeader.Width, Height = vih.BmiHeader.Height, BitCount = vih.BmiHeader.BitCount, AvgTimePerFrame = vih.AvgTimePerFrame };
        }
    }

    public class Pin : IPin
    {
        internal readonly Filter Owner;
        internal readonly string Name;
        internal readonly PinDirection Direction;
        internal readonly Guid Category;
        internal Pin Peer;
        internal VideoFormat Format;          // the connected format

        internal Pin(Filter owner, string name, PinDirection direction, Guid category)
        {
            Owner = owner;
            Name = name;
            Direction = direction;
            Category = category;
            owner.Pins.Add(this);
        }

        public int ConnectedTo(out IPin ppPin)
        {
            ppPin = Peer;
            return Peer != null ? 0 : DsError.VFW_E_NOT_CONNECTED;
        }

        public int QueryPinInfo(out PinInfo pInfo)
        {
            pInfo = new PinInfo { filter = Owner, dir = Direction, name = Name };
            return 0;
        }

        internal int Connect(Pin input)
        {
            if (Direction != PinDirection.Output || input.Direction != PinDirection.Input)
            {
                return DsError.VFW_E_INVALID_DIRECTION;
            }
            if (Peer != null || input.Peer != null)
            {
                return DsError.VFW_E_ALREADY_CONNECTED;
            }
            if (Owner.Graph == null || Owner.Graph != input.Owner.Graph)
            {
                return DsError.VFW_E_NOT_IN_GRAPH;
            }
            foreach (VideoFormat f in Owner.Offers(this))
            {
                if (input.Owner.Accepts(input, f))
                {
                    Peer = input;
                    input.Peer = this;
                    Format = input.Format = f;
                    return 0;
                }
            }
            return DsError.VFW_E_NO_ACCEPTABLE_TYPES;
        }

        /// <summary>Hands a sample to the pin this one is connected to.</summary>
        internal void Deliver(double time, IntPtr buffer, int length)
        {
            Pin peer = Peer;
            if (peer != null)
            {
                peer.Owner.Receive(peer, time, buffer, length);
            }
        }
    }

    public abstract class Filter : IBaseFilter
    {
        internal readonly List<Pin> Pins = new List<Pin>();
        internal FilterGraph Graph;
        internal string Name = "";
        internal FilterState State = FilterState.Stopped;

        public int EnumPins(out IEnumPins ppEnum)
        {
            ppEnum = new PinEnum(Pins);
            return 0;
        }

        public int QueryFilterInfo(out FilterInfo pInfo)
        {
            pInfo = new FilterInfo { achName = Name, pGraph = Graph };
            return 0;
        }

        internal Pin FreePin(PinDirection dir, Guid? category)
        {
            return Pins.FirstOrDefault(p => p.Direction == dir && p.Peer == null && (category == null || p.Category == category.Value));
        }

        /// <summary>The formats an output pin can deliver, best first.</summary>
        internal virtual IEnumerable<VideoFormat> Offers(Pin output)
        {
            return Enumerable.Empty<VideoFormat>();
        }

        internal virtual bool Accepts(Pin input, VideoFormat format)
        {
            return false;
        }

        internal virtual void SetState(FilterState state)
        {
            State = state;
        }

        /// <summary>A sample arriving on an input pin (on the streaming thread).</summary>
        internal virtual void Receive(Pin input, double time, IntPtr buffer, int length)
        {
        }
    }

    internal class PinEnum : IEnumPins
    {
        private readonly List<Pin> pins;
        private int next;

        public PinEnum(List<Pin> pins)
        {
            this.pins = pins;
        }

        public int Next(int cPins, IPin[] ppPins, IntPtr pcFetched)
        {
            int n = 0;
            while (n < cPins && next < pins.Count)
            {
                ppPins[n++] = pins[next++];
            }
            if (pcFetched != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcFetched, n);
            }
            return n == cPins ? 0 : 1;
        }

        public int Reset()
        {
            next = 0;
            return 0;
        }
    }

    internal class FilterEnum : IEnumFilters
    {
        private readonly Filter[] filters;
        private int next;

        public FilterEnum(IEnumerable<Filter> filters)
        {
            this.filters = filters.ToArray();
        }

        public int Next(int cFilters, IBaseFilter[] ppFilter, IntPtr pcFetched)
        {
            int n = 0;
            while (n < cFilters && next < filters.Length)
            {
                ppFilter[n++] = filters[next++];
            }
            if (pcFetched != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcFetched, n);
            }
            return n == cFilters ? 0 : 1;
        }
    }

    /// <summary>The filter graph manager. Its video window places the picture of a plain
    /// VideoRenderer in the owner window given.</summary>
    public class FilterGraph : IFilterGraph2, IMediaControl, IMediaEventEx, IVideoWindow
    {
        internal readonly List<Filter> Filters = new List<Filter>();
        private FilterState state = FilterState.Stopped;
        internal IntPtr Owner;
        internal bool Visible = true;
        internal Rectangle? Position;

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            Filter f = pFilter as Filter;
            if (f == null)
            {
                return DsError.E_POINTER;
            }
            if (f.Graph != null)
            {
                return DsError.E_INVALIDARG;
            }
            f.Graph = this;
            // A null name stays empty and a name already in the graph is kept as is; DirectShow
            // generates a unique name for null and alters a duplicate one, returning
            // VFW_S_DUPLICATE_NAME.
            f.Name = pName ?? "";
            Filters.Add(f);
            return 0;
        }

        public int RemoveFilter(IBaseFilter pFilter)
        {
            Filter f = pFilter as Filter;
            if (f == null || !Filters.Remove(f))
            {
                return DsError.VFW_E_NOT_FOUND;
            }
            // Only the removed filter's own pins are cleared, so a pin on another filter keeps
            // this one as its Peer; DirectShow's RemoveFilter breaks both ends of each connection.
            foreach (Pin p in f.Pins)
            {
                Disconnect(p);
            }
            f.SetState(FilterState.Stopped);
            f.Graph = null;
            return 0;
        }

        public int EnumFilters(out IEnumFilters ppEnum)
        {
            ppEnum = new FilterEnum(Filters);
            return 0;
        }

        public int Connect(IPin ppinOut, IPin ppinIn)
        {
            Pin o = ppinOut as Pin, i = ppinIn as Pin;
            if (o == null || i == null)
            {
                return DsError.E_POINTER;
            }
            if (state != FilterState.Stopped)
            {
                return DsError.VFW_E_NOT_STOPPED;
            }
            // Pins are joined directly on a format both sides take, with no intermediate filters
            // inserted, unlike IGraphBuilder.Connect in DirectShow, which falls back to
            // intelligent connect.
            return o.Connect(i);
        }

        /// <summary>Breaks the link on this pin only, as DirectShow does.</summary>
        public int Disconnect(IPin ppin)
        {
            Pin p = ppin as Pin;
            if (p == null)
            {
                return DsError.E_POINTER;
            }
            // The graph state is not checked here; DirectShow refuses with VFW_E_NOT_STOPPED while
            // the graph is active.
            if (p.Peer == null)
            {
                return 1;
            }
            p.Peer = null;
            p.Format = null;
            return 0;
        }

        public int AddSourceFilterForMoniker(IMoniker pMoniker, IBindCtx pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            if (pMoniker == null)
            {
                return DsError.E_POINTER;
            }
            object filter;
            Guid iid = typeof(IBaseFilter).GUID;
            try
            {
                pMoniker.BindToObject(pCtx, null, ref iid, out filter);
            }
            catch (COMException e)
            {
                return e.ErrorCode;
            }
            ppFilter = filter as IBaseFilter;
            if (ppFilter == null)
            {
                return DsError.VFW_E_NOT_FOUND;
            }
            return AddFilter(ppFilter, lpcwstrFilterName);
        }

        /// <summary>This graph writes no log lines, so there is nothing to write into the file.</summary>
        public int SetLogFile(IntPtr hFile)
        {
            return 0;
        }

        private int ChangeState(FilterState to)
        {
            state = to;
            // Filters change state in the order they were added, and Run goes straight from
            // Stopped to Running; DirectShow pauses a stopped graph before running it and changes
            // filters from the renderers upstream.
            foreach (Filter f in Filters.ToArray())
            {
                f.SetState(to);
            }
            return 0;
        }

        public int Run()
        {
            // Run fails with VideoMixingRenderer9.RunError whenever that value is negative and a
            // VideoMixingRenderer9 is in the graph, a failure set by that value rather than by the
            // filters.
            if (VideoMixingRenderer9.RunError < 0 && Filters.OfType<VideoMixingRenderer9>().Any())
            {
                return VideoMixingRenderer9.RunError;
            }
            return ChangeState(FilterState.Running);
        }
        public int Pause() { return ChangeState(FilterState.Paused); }
        public int Stop() { return ChangeState(FilterState.Stopped); }
        /// <summary>
        /// Stops at once, where DirectShow first pauses and waits for the filters to cue data
        /// before stopping.
        /// </summary>
        public int StopWhenReady() { return ChangeState(FilterState.Stopped); }

        public int GetState(int msTimeout, out FilterState pfs)
        {
            // msTimeout is ignored and the state is never intermediate, so
            // VFW_S_STATE_INTERMEDIATE never comes back.
            pfs = state;
            return 0;
        }

        /// <summary>This graph raises no events: the queue is always empty (E_ABORT).</summary>
        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            lEventCode = 0;
            lParam1 = lParam2 = IntPtr.Zero;
            return unchecked((int)0x80004004);
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2) { return 0; }
        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData) { return 0; }

        /// <summary>
        /// The window style and message drain are accepted and dropped.
        /// </summary>
        public int put_WindowStyle(WindowStyle WindowStyle) { return 0; }
        public int put_MessageDrain(IntPtr Drain) { return 0; }

        public int put_Visible(OABool Visible)
        {
            this.Visible = Visible != OABool.False;
            return 0;
        }

        public int put_Owner(IntPtr Owner)
        {
            this.Owner = Owner;
            return 0;
        }

        public int SetWindowPosition(int Left, int Top, int Width, int Height)
        {
            Position = new Rectangle(Left, Top, Width, Height);
            return 0;
        }
    }

    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph graph;

        public int SetFiltergraph(IGraphBuilder pfg)
        {
            graph = pfg as FilterGraph;
            return graph != null ? 0 : DsError.E_POINTER;
        }

        /// <summary>No file writer (AVI mux) is available here.</summary>
        public int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppbf, out IFileSinkFilter ppSink)
        {
            ppbf = null;
            ppSink = null;
            return DsError.E_NOTIMPL;
        }

        /// <summary>Looks upstream of the filter (FindDirection.UpstreamOnly), or on its pin of the
        /// category and then the filter itself.</summary>
        public int FindInterface(Guid? pCategory, Guid? pType, IBaseFilter pbf, Guid riid, out object ppint)
        {
            ppint = null;
            Filter f = pbf as Filter;
            if (f == null)
            {
                return DsError.E_POINTER;
            }
            List<object> places = new List<object>();
            // pType is ignored, and outside UpstreamOnly the search stops at this filter's pins
            // and the filter itself, while the real builder also walks the graph upstream and
            // downstream.
            if (pCategory == FindDirection.UpstreamOnly)
            {
                Upstream(f, places);
            }
            else
            {
                places.AddRange(f.Pins.Where(p => pCategory == null || p.Category == pCategory.Value));
                places.Add(f);
            }
            ppint = places.FirstOrDefault(o => o.GetType().GetInterfaces().Any(i => i.GUID == riid));
            return ppint != null ? 0 : DsError.E_NOINTERFACE;
        }

        private static void Upstream(Filter f, List<object> places)
        {
            foreach (Pin p in f.Pins.Where(p => p.Direction == PinDirection.Input && p.Peer != null))
            {
                places.Add(p.Peer.Owner);
                Upstream(p.Peer.Owner, places);
            }
        }

        /// <summary>Connects the source's free pin of the category through the compressor (if
        /// any) to the renderer (if any).</summary>
        public int RenderStream(Guid? PinCategory, Guid? MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
        {
            if (graph == null)
            {
                return DsError.VFW_E_NOT_IN_GRAPH;
            }
            // Only video, or no type, is handled; DirectShow also renders other media types such
            // as audio.
            if (MediaType != null && MediaType.Value != Guid.Empty && MediaType.Value != DirectShowLib.MediaType.Video)
            {
                return DsError.VFW_E_NOT_FOUND;
            }
            Pin from = pSource as Pin ?? (pSource is Filter ? ((Filter)pSource).FreePin(PinDirection.Output, PinCategory) : null);
            // A null renderer connects nothing, whereas the real RenderStream adds a default
            // renderer.
            foreach (Filter next in new[] { pfCompressor as Filter, pfRenderer as Filter })
            {
                if (next == null)
                {
                    continue;
                }
                Pin to = next.FreePin(PinDirection.Input, null);
                if (from == null || to == null)
                {
                    return DsError.VFW_E_NOT_FOUND;
                }
                int hr = graph.Connect(from, to);
                if (hr < 0)
                {
                    return hr;
                }
                from = next.FreePin(PinDirection.Output, null);
            }
            return 0;
        }
    }
}
