namespace FFmpegManagerLib
{
    /// <summary>
    /// What FFmpegManager.Start records: the MP4 file, the frame size and rate, the encoder index
    /// (0 H.264, 1 H.265, 2 X264), the bitrate in kbps (above 0: constant bitrate) or else the
    /// quality (0 Normal, 1 Good, 2 Best), and rotate (not 0: turned 180 degrees).
    /// </summary>
    public struct EncodeInfo
    {
        public string filepath;
        public int width;
        public int height;
        public int fps;
        public int encoder;
        public int bitrate;
        public int qualopt;
        public int rotate;
    }
}
