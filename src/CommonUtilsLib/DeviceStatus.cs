namespace CommonUtilsLib
{
    /// <summary>
    /// Snapshot of a camera's state as the extension unit reports it: scope mode, lens
    /// driver/group/focus, digital zoom, out-of-range flag and the pixel size and scale.
    /// </summary>
    public struct DeviceStatus
    {
        public int scopeMode;
        public int lensFocus;
        public int outRange;
        public int digiZoom;
        public int lensDriver;
        public int lensGroup;
        public int pixWidth;
        public int pixHeight;
        public float pixDist;
    }

    public class LensGroupInfo
    {
        public int type;
        public string name;
    }
}
