using System;

namespace CommonUtilsLib
{
    /// <summary>
    /// Mutable struct, so assignment copies every field; editing a copy taken from an array element
    /// or a property does not change the stored value.
    /// </summary>
    public struct MediaFileInfo
    {
        public DateTime dateTime;	// file name (date and time)
        public int driver;	// file name (driver index)
        public int type;	// file name (0: image, 1: video)
        public int focus;	// file name (Z position)
        public int mode;	// file name (capture/playback mode
                            // 0: target, 1: reference, 2: processed, 3: decomposed
        public int count;	// file name (image frame count 0 ~ 999999 or video frame count 0 ~ 9999)
        public int pixwidth;	// pixel width
        public int pixheight;	// pixel height
        public float pixdist;	// pixel distance
        public MediaFileInfo(DateTime dateTime, int driver, int type, int focus, int mode, int count)
        {
            this.dateTime = dateTime;
            this.driver = driver;
            this.type = type;
            this.focus = focus;
            this.mode = mode;
            this.count = count;
            // A struct constructor must assign every field before returning, so the pixel fields
            // start at zero here.
            pixwidth = 0;
            pixheight = 0;
            pixdist = 0;
        }
    }
}
