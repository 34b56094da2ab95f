// Stand-in for DirectShowLib (and Windows DirectShow behind it): the DirectShow interfaces, with
// the members the program calls, as plain C# interfaces. Every method answers an HRESULT
// (0 = S_OK, 1 = S_FALSE, negative = failure; see DsError).
using System;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    /// <summary>
    /// These interfaces carry no Guid attribute, so typeof(IBaseFilter).GUID and the like are GUIDs
    /// the runtime derives, not the DirectShow IIDs that DirectShowLib declares; FindInterface in
    /// this stub matches riid against such derived values.
    /// </summary>
    public interface IBaseFilter
    {
        int EnumPins(out IEnumPins ppEnum);
        int QueryFilterInfo(out FilterInfo pInfo);
    }

    public interface IPin
    {
        int ConnectedTo(out IPin ppPin);
        int QueryPinInfo(out PinInfo pInfo);
    }

    public interface IEnumPins
    {
        int Next(int cPins, IPin[] ppPins, IntPtr pcFetched);
        int Reset();
    }

    public interface IEnumFilters
    {
        int Next(int cFilters, IBaseFilter[] ppFilter, IntPtr pcFetched);
    }

    public interface IGraphBuilder
    {
        int AddFilter(IBaseFilter pFilter, string pName);
        int RemoveFilter(IBaseFilter pFilter);
        int EnumFilters(out IEnumFilters ppEnum);
        int Connect(IPin ppinOut, IPin ppinIn);
        int Disconnect(IPin ppin);
    }

    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilterForMoniker(IMoniker pMoniker, IBindCtx pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter);
        int SetLogFile(IntPtr hFile);
    }

    /// <summary>The category and type arguments may be null (any).</summary>
    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder pfg);
        int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppbf, out IFileSinkFilter ppSink);
        int FindInterface(Guid? pCategory, Guid? pType, IBaseFilter pbf, Guid riid, out object ppint);
        int RenderStream(Guid? PinCategory, Guid? MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
    }

    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
        int GetState(int msTimeout, out FilterState pfs);
        int StopWhenReady();
    }

    public interface IMediaEventEx
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);
        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    public interface IVideoWindow
    {
        int put_WindowStyle(WindowStyle WindowStyle);
        int put_Visible(OABool Visible);
        int put_Owner(IntPtr Owner);
        int put_MessageDrain(IntPtr Drain);
        int SetWindowPosition(int Left, int Top, int Width, int Height);
    }

    public interface ISampleGrabber
    {
        int SetMediaType(AMMediaType pType);
        int GetConnectedMediaType(AMMediaType pType);
        int SetBufferSamples(bool BufferThem);
        int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer);
        int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    /// <summary>Called on the streaming thread with each sample (WhichMethodToCallback 1).</summary>
    public interface ISampleGrabberCB
    {
        /// <summary>
        /// Only BufferCB is declared; the DirectShow interface also has SampleCB, called for
        /// WhichMethodToCallback 0.
        /// </summary>
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface IVMRFilterConfig9
    {
        int SetRenderingMode(VMR9Mode Mode);
    }

    public interface IVMRWindowlessControl9
    {
        int GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight);
        int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect);
        int SetAspectRatioMode(VMR9AspectRatioMode AspectRatioMode);
        int SetVideoClippingWindow(IntPtr hwnd);
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);
        int DisplayModeChanged();
        int GetCurrentImage(out IntPtr lpDib);
    }

    public interface IVMRMixerBitmap9
    {
        int SetAlphaBitmap(ref VMR9AlphaBitmap pBmpParms);
        int UpdateAlphaBitmapParameters(ref VMR9AlphaBitmap pBmpParms);
        int GetAlphaBitmapParameters(out VMR9AlphaBitmap pBmpParms);
    }

    public interface IVMRMixerControl9
    {
        int SetOutputRect(int dwStreamID, ref NormalizedRect pRect);
        int GetOutputRect(int dwStreamID, out NormalizedRect pRect);
    }

    public interface IAMCrossbar
    {
        int get_PinCounts(out int OutputPinCount, out int InputPinCount);
        int CanRoute(int OutputPinIndex, int InputPinIndex);
        int Route(int OutputPinIndex, int InputPinIndex);
        int get_IsRoutedTo(int OutputPinIndex, out int InputPinIndex);
        int get_CrossbarPinInfo(bool IsInputPin, int PinIndex, out int PinIndexRelated, out PhysicalConnectorType PhysicalType);
    }

    public interface IAMDroppedFrames
    {
        int GetNumDropped(out int plDropped);
        int GetNumNotDropped(out int plNotDropped);
    }

    public interface IAMStreamConfig
    {
        int SetFormat(AMMediaType pmt);
        int GetFormat(out AMMediaType pmt);
        int GetNumberOfCapabilities(out int piCount, out int piSize);
        int GetStreamCaps(int iIndex, out AMMediaType ppmt, IntPtr pSCC);
    }

    public interface IAMVideoProcAmp
    {
        int GetRange(VideoProcAmpProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out VideoProcAmpFlags pCapsFlags);
        int Set(VideoProcAmpProperty Property, int lValue, VideoProcAmpFlags Flags);
        int Get(VideoProcAmpProperty Property, out int lValue, out VideoProcAmpFlags Flags);
    }

    public interface IAMCameraControl
    {
        int GetRange(CameraControlProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out CameraControlFlags pCapsFlags);
        int Set(CameraControlProperty Property, int lValue, CameraControlFlags Flags);
        int Get(CameraControlProperty Property, out int lValue, out CameraControlFlags Flags);
    }

    public interface IKsPropertySet
    {
        int Set(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData);
        int Get(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData, out int pcbReturned);
    }

    public interface ICreateDevEnum
    {
        int CreateClassEnumerator(Guid pType, out IEnumMoniker ppEnumMoniker, int dwFlags);
    }

    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pPages);
    }

    public interface IAMVfwCompressDialogs
    {
        int ShowDialog(VfwCompressDialogs iDialog, IntPtr hwnd);
    }

    /// <summary>
    /// Empty here; the DirectShow interface has SetFileName and GetCurFile.
    /// </summary>
    public interface IFileSinkFilter
    {
    }
}
