/*
 * Shared constants, mutable settings and helpers for scope naming, media file naming, image
 * metadata and ruler calibration. MediaNameBuild names media files as dash-separated numeric
 * fields under a prefix/year/month/day tree. MediaNameValidate, MediaNameParse and BuildAlias read
 * those fields back, and the lens driver is folded into the top two bits of the type field on the
 * way out and unfolded on the way in. Camera state travels as a slash-separated KEY:value string.
 * encodeCamInfoTag and decodeCamInfoTag convert it, ImageAddMetadata can store a tag string in the
 * EXIF ImageUniqueID tag, and MetaCamInfo reads that tag back, which then overrides what the file
 * name says. FocusToRuler turns a focus reading into a ruler distance: it picks a table by lens
 * driver, a row by lens group and a column by scope mode, then interpolates between focus
 * thresholds.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace CommonUtilsLib
{
    /// <summary>
    /// Nothing here is instantiated. Every mutable static field is one process-wide value that all
    /// callers read and write directly, with no locking.
    /// </summary>
    public static class CommonClass
    {
        #region SybeVia Constant
        public const int EVA_PID_BASE = 88;
        public const int EVA_PID_COUNT = 8;
        public const int MAX_CHANNEL = 4;
        /// <summary>
        /// Scope mode codes as they appear in file names and camera info. The values skip 3 and 6,
        /// so ScopeModeIndex maps them onto ruler table columns 0 to 3 instead of using them as
        /// indices.
        /// </summary>
        public const int G_SCOPE_X40_MODE = 0;
        public const int G_SCOPE_X250_MODE = 1;
        public const int G_SCOPE_X180_MODE = 2;
        public const int G_SCOPE_X100_MODE = 4;
        public const int G_SCOPE_TEMP_MODE = 5;
        public const int G_SCOPE_X100_E_MODE = 7;
        public const int G_SCOPE_X40_E_MODE = 8;
        public const int G_SCOPE_X40_EYE_E_MODE = 9;
        public const int G_SCOPE_X250_M_MODE = 10;
        public const int G_SCOPE_UNDEF = -1;

        public static bool USE_DX_VMR7 = false;
        public static bool USE_DX_XBAR = true;

        #endregion

        #region Camera Constant
        public const int PU_BRIGHTNESS = 0;
        public const int PU_CONTRAST = 1;
        public const int PU_HUE = 2;
        public const int PU_SATURATION = 3;
        #endregion

        #region Valmelin Constant
        public const int RULER_WIDTH_MIN = 1;
        public const int RULER_WIDTH_MAX = 10;
        public const int RULER_LENGTH_MIN = 1;
        public const int RULER_LENGTH_MAX = 50;
        public const int EXIF_CAM_INFO_CUSTOM = 0xEF01;
        /// <summary>
        /// Six is the default minimum field count in MediaNameValidate, covering the date and time
        /// fields; names built by MediaNameBuild have ten fields.
        /// </summary>
        public const int MEDIA_NAME_TOKEN_MIN = 6;
        public const int MEDIA_NAME_TOKEN_MAX = 10;
        public const int SERIAL_NO_MAX = 15;
        /// <summary>
        /// Starting values copied into the user effect and recording settings further down.
        /// </summary>
        public const int DEF_REC_BITRATE = 2000;
        public const int DEF_BRIGHTNESS = 49;
        public const int DEF_CONTRAST = 75;
        public const int DEF_HUE = 0;
        public const int DEF_SATURATION = 150;

        #endregion

        #region Public Constant
        public static string PROGRAM_NAME = "Valmelin";
        public static string DEVICE_NAME = "Valmelin";
        public static string PROGRAM_VERSION = "2.2.7";
        /// <summary>
        /// Built once when the class is initialized, so assigning PROGRAM_NAME or PROGRAM_VERSION
        /// later does not change the title.
        /// </summary>
        public static string PROGRAM_TITLE = (PROGRAM_NAME + " - " + PROGRAM_VERSION);
        #endregion

        #region Path Constant
        public static string RESOURCEDIR_NAME = "Resource";
        public static string MEDIADIR_NAME = "Valmelin";
        public static string IMAGEDIR_NAME = "Image";
        public static string VIDEODIR_NAME = "Video";
        public static string DEF_IMAGE_EXT = ".png";

        /// <summary>
        /// Resolved once from the executable's directory at class initialization. This path uses
        /// forward slashes while the media paths use backslashes, and each path ends with a
        /// separator so a file name can be appended directly.
        /// </summary>
        public static string ResourceDirPath = Application.StartupPath + "/" + RESOURCEDIR_NAME + "/";
        public static string MediaDirPath = Application.StartupPath + "\\" + MEDIADIR_NAME + "\\";
        /// <summary>
        /// Depends on MediaDirPath already being set. Static initializers run in textual order, and
        /// a null MediaDirPath would concatenate as empty, leaving a relative path that starts with
        /// the image folder name.
        /// </summary>
        public static string ImageDirPath = MediaDirPath + IMAGEDIR_NAME + "\\";
        public static string VideoDirPath = MediaDirPath + VIDEODIR_NAME + "\\";

        public static string BACKGROUND_IMAGE = "valmelin_bg.png";

        public static string REC_PROC_NAME = "G-MediaRecorder.exe";
        public static string REC_LEGACY_PROC_NAME = "Valmelin.exe";
        #endregion

        #region Name Constant
        public static string TEXT_DISCONN = "Disconnected";
        public static string GT_PROD_NAME_G1 = "G1";
        public static string GT_PROD_NAME_G2 = "G2";
        public static string GT_PROD_NAME_G3 = "G3";
        public static string GT_PROD_NAME_G4 = "G4";
        public static string GT_PROD_NAME_G5 = "G5";
        public static string GT_PROD_NAME_G6 = "G6";
        public static string GT_PROD_NAME_G7 = "G7";
        /// <summary>
        /// ScopeName(string) matches these as substrings of a device ID string, tested from G1 to
        /// G7, so the first match wins.
        /// </summary>
        public static string GT_PROD_EID_G1 = "vid_636c&pid_9059";
        public static string GT_PROD_EID_G2 = "vid_636c&pid_905a";
        public static string GT_PROD_EID_G3 = "vid_636c&pid_905b";
        public static string GT_PROD_EID_G4 = "vid_636c&pid_905c";
        public static string GT_PROD_EID_G5 = "vid_636c&pid_905d";
        public static string GT_PROD_EID_G6 = "vid_636c&pid_905e";
        public static string GT_PROD_EID_G7 = "vid_636c&pid_905f";
        #endregion

        #region String Constant
        public static string G_SCOPE_Select_Image = "";
        #endregion

        #region Ruler Constant
        public static double MeasureUnitMm = 1;
        public static Color RULER_COLOR = Color.FromArgb(255, 0, 0);
        public static float RULER_WIDTH = 2;
        public static int RULER_LENGTH = 3;
        public static int RULER_MODE = 0;
        public static bool IsManualMeasure = false;
        public static bool IsManualUnitApplied = false;
        public static bool IsMeasureForImage = false;
        /// <summary>
        /// Per-channel ruler state indexed by channel 0 to MAX_CHANNEL - 1. Elements start as
        /// false, Color.Empty, 0 and 0 until other code fills them.
        /// </summary>
        public static bool[] IsRotated = new bool[MAX_CHANNEL];
        public static Color[] rulerColor = new Color[MAX_CHANNEL];
        public static float[] rulerWidth = new float[MAX_CHANNEL];
        public static int[] rulerLength = new int[MAX_CHANNEL];
        public static int[] capRulerMode = new int[MAX_CHANNEL];
        #endregion

        #region User Effect Constant
        public static bool IsUserEffectDefault = true;
        public static int iUserBrightness = DEF_BRIGHTNESS;
        public static int iUserContrast = DEF_CONTRAST;
        public static int iUserHue = DEF_HUE;
        public static int iUserSaturation = DEF_SATURATION;
        #endregion
        #region User Rect Constant
        public struct UserRect
        {
            public int ItemId;
            public int X;
            public int Y;
            public int Width;
            public int Height;
        }
        #endregion
        #region Option Constant
        // Values as the options dialogs use them: capillary (10) and slab (1) scope modes, the
        // capillary ruler mask bits, and the first entries of the orientation, quality and
        // encoder lists.
        public enum PrintLevel
        {
            SHOW_ALL_MSG
        }
        public enum ScopeMode
        {
            SLAB = 1,
            CAPILLARY = 10
        }
        public enum RulerMask
        {
            BOTTOM = 1,
            DISABLE = 2
        }
        public enum CapOrientation
        {
            ROTATE = 0
        }
        public enum RecQuality
        {
            NORMAL = 0
        }
        public enum RecEncoder
        {
            H264 = 0
        }
        #endregion
        #region Encoder Constant
        /// <summary>
        /// Zero matches RecEncoder.H264 and RecQuality.NORMAL; the bitrate starts at
        /// DEF_REC_BITRATE.
        /// </summary>
        public static int iRecEncoder = 0;
        public static int iRecBitrate = DEF_REC_BITRATE;
        public static int iRecQuality = 0;
        public static bool IsRecCBR = false;
        #endregion
        #region Text Draw Constant
        public static string strDrawText_1 = "";
        public static string strDrawText_2 = "";
        public static string strDrawText_3 = "";
        public static string strDrawText_4 = "";
        public static string strDrawText_5 = "";
        public static string strDrawText_6 = "";
        public static string strDrawText_7 = "";
        public static string strDrawText_8 = "";
        public static string strDrawText_9 = "";
        public static string strDrawText_10 = "";
        public static int iDrawText = 1;
        #endregion
        public static bool bNewDraw = false;
        public static bool bNewMouse = false;
        public static bool bMouseDown = false;
        /// <summary>
        /// Read by ImageSave: JPEG quality is 100 when this is set and 92 otherwise.
        /// </summary>
        public static bool IsHighQualImage = false;
        public static bool IsImageSavePng = false;

        /// <summary>
        /// Each entry's index equals its type, but LensGroupName searches by type rather than
        /// indexing. When no type matches it falls back to entry 0, whose name is empty.
        /// </summary>
        public static LensGroupInfo[] LensGroupTable =
        {
            new LensGroupInfo{type = 0, name = ""},
            new LensGroupInfo{type = 1, name = "Sup"},
            new LensGroupInfo{type = 2, name = "Max"},
            new LensGroupInfo{type = 3, name = "Max1"},
            new LensGroupInfo{type = 4, name = "Max2"},
            new LensGroupInfo{type = 5, name = "Max3"},
            new LensGroupInfo{type = 6, name = "Max4"},
            new LensGroupInfo{type = 7, name = "Max5"},
            new LensGroupInfo{type = 8, name = "Sup1"},
            new LensGroupInfo{type = 9, name = "Sup2"},
            new LensGroupInfo{type = 10, name = "Sup3"},
            new LensGroupInfo{type = 11, name = "Sup4"},
            new LensGroupInfo{type = 12, name = "Sup5"},
            new LensGroupInfo{type = 13, name = "Max6"},
            new LensGroupInfo{type = 14, name = "Max7"},
            new LensGroupInfo{type = 15, name = "Max8"},
            new LensGroupInfo{type = 16, name = "Max9"},
            new LensGroupInfo{type = 17, name = "Max10"},
            new LensGroupInfo{type = 18, name = "Max11"},
            new LensGroupInfo{type = 19, name = "Max12"},
            new LensGroupInfo{type = 20, name = "Max13"},
            new LensGroupInfo{type = 21, name = "Max14"},
            new LensGroupInfo{type = 22, name = "Max15"},
            new LensGroupInfo{type = 23, name = "Max16"},
            new LensGroupInfo{type = 24, name = "Max17"},
            new LensGroupInfo{type = 25, name = "Max18"}
        };

        /// <summary>
        /// Maps a numeric product ID to a display name: 89 to 95 select G1 to G7, and any other
        /// value returns an empty string.
        /// </summary>
        public static string ScopeName(int pid)
        {
            String model = "";
            if (pid == 89)
                model = GT_PROD_NAME_G1;
            else if (pid == 90)
                model = GT_PROD_NAME_G2;
            else if (pid == 91)
                model = GT_PROD_NAME_G3;
            else if (pid == 92)
                model = GT_PROD_NAME_G4;
            else if (pid == 93)
                model = GT_PROD_NAME_G5;
            else if (pid == 94)
                model = GT_PROD_NAME_G6;
            else if (pid == 95)
                model = GT_PROD_NAME_G7;

            if (String.IsNullOrEmpty(model))
                return "";

            // With PROGRAM_NAME at its initial value this branch runs, so a known pid yields just
            // the program name and the model is dropped. Program name plus model is returned only
            // when PROGRAM_NAME lacks that word.
            if (PROGRAM_NAME.Contains("Valmelin"))
            {
                return (PROGRAM_NAME.Trim());
            }

            return (PROGRAM_NAME + " " + model).Trim();
        }

        /// <summary>
        /// Searches strId for each product ID substring and returns DEVICE_NAME plus the model,
        /// e.g. "Valmelin G3" for an ID containing the G3 string. No match gives an empty string,
        /// and a null strId throws from Contains.
        /// </summary>
        public static string ScopeName(string strId)
        {
            String model = "";
            if (strId.Contains(GT_PROD_EID_G1))
                model = GT_PROD_NAME_G1;
            else if (strId.Contains(GT_PROD_EID_G2))
                model = GT_PROD_NAME_G2;
            else if (strId.Contains(GT_PROD_EID_G3))
                model = GT_PROD_NAME_G3;
            else if (strId.Contains(GT_PROD_EID_G4))
                model = GT_PROD_NAME_G4;
            else if (strId.Contains(GT_PROD_EID_G5))
                model = GT_PROD_NAME_G5;
            else if (strId.Contains(GT_PROD_EID_G6))
                model = GT_PROD_NAME_G6;
            else if (strId.Contains(GT_PROD_EID_G7))
                model = GT_PROD_NAME_G7;

            if (String.IsNullOrEmpty(model))
                return "";

            return (DEVICE_NAME + " " + model).Trim();
        }

        /// <summary>
        /// Builds the label for a scope mode. Magnification modes get the resolution alias for
        /// width appended, e.g. mode 0 with width 1920 gives "x40 / FHD". The other known modes
        /// have fixed names, and unknown codes give an empty string.
        /// </summary>
        public static string ScopeModeName(int scopeMode, int width)
        {
            String sName = "";
            String sAlias = "";

            // With width 0 or less the alias stays empty, so magnification modes come out as "x40
            // / " with a trailing separator; the one-argument overload always takes this path.
            if (width > 0)
            {
                sAlias = ResolutionAlias(width);
            }

            switch (scopeMode)
            {
                case G_SCOPE_X40_MODE:
                    sName = "x40 / " + sAlias;
                    break;
                case G_SCOPE_X100_MODE:
                    sName = "x100 / " + sAlias;
                    break;
                case G_SCOPE_X180_MODE:
                    sName = "x180 / " + sAlias;
                    break;
                case G_SCOPE_X250_MODE:
                    sName = "x250 / " + sAlias;
                    break;
                // The remaining named modes ignore width entirely.
                case G_SCOPE_X40_E_MODE:
                    sName = "OtoScope";
                    break;
                case G_SCOPE_X100_E_MODE:
                    sName = "OtoScope: 100X";
                    break;
                case G_SCOPE_X40_EYE_E_MODE:
                    sName = "EyeScope";
                    break;
                case G_SCOPE_X250_M_MODE:
                    sName = "Capillary";
                    break;
                case G_SCOPE_TEMP_MODE:
                    sName = "Temperature";
                    break;
                default:
                    sName = "";
                    break;
            }

            return sName;
        }

        public static string ScopeModeName(int scopeMode)
        {
            return ScopeModeName(scopeMode, 0);
        }        

        /// <summary>
        /// Maps a scope mode code to a ruler table column 0 to 3. Variant modes share their base
        /// mode's column: x40 E and x40 eye E use 0, x250 M uses 1, x100 E uses 3. TEMP, UNDEF and
        /// any unknown code fall through to 0.
        /// </summary>
        public static int ScopeModeIndex(int scopeMode)
        {
            int modeIndex = 0;

            if (scopeMode == G_SCOPE_X40_MODE)
            {
                modeIndex = 0;
            }
            else if (scopeMode == G_SCOPE_X250_MODE)
            {
                modeIndex = 1;
            }
            else if (scopeMode == G_SCOPE_X180_MODE)
            {
                modeIndex = 2;
            }
            else if (scopeMode == G_SCOPE_X100_MODE)
            {
                modeIndex = 3;
            }
            else if (scopeMode == G_SCOPE_X40_E_MODE)
            {
                modeIndex = 0;
            }
            else if (scopeMode == G_SCOPE_X40_EYE_E_MODE)
            {
                modeIndex = 0;
            }
            else if (scopeMode == G_SCOPE_X250_M_MODE)
            {
                modeIndex = 1;
            }
            else if (scopeMode == G_SCOPE_X100_E_MODE)
            {
                modeIndex = 3;
            }

            return modeIndex;
        }

        /// <summary>
        /// Turns a lens driver and type into a short name using only the driver bits from bit 4 up.
        /// Model 0 looks the type up in LensGroupTable, 2 gives "M" plus the type, 3 gives "L" plus
        /// the type, and any other model gives "S". For example, driver 0x20 with type 5 gives "M5"
        /// and driver 0x10 gives "S5".
        /// </summary>
        public static string LensGroupName(int driver, int type)
        {
            LensGroupInfo[] pGroup = null;
            int lensModel;

            lensModel = driver >> 4;
            if (lensModel == 0)
            {
                pGroup = LensGroupTable;
                foreach (LensGroupInfo grpInfo in pGroup)
                {
                    if (grpInfo.type == type)
                    {
                        return grpInfo.name;
                    }
                }

                // No entry matched, so entry 0 supplies the empty name.
                return (pGroup[0].name);
            }
            else if (lensModel == 2)
            {
                return ("M" + type);
            }
            else if (lensModel == 3)
            {
                return ("L" + type);
            }
            else
            {
                return ("S" + type);
            }
        }

        /// <summary>
        /// Returns the alias for the first threshold, from 1920 downward, that width reaches; 1366
        /// maps to "HD" and anything under 640 to "QVGA".
        /// </summary>
        private static string ResolutionAlias(int width)
        {
            if (width >= 1920)
            {
                return ("FHD");
            }
            else if (width >= 1600)
            {
                return ("UXGA");
            }
            else if (width >= 1440)
            {
                return ("SXGA");
            }
            else if (width >= 1280)
            {
                return ("HD");
            }
            else if (width >= 1024)
            {
                return ("XGA");
            }
            else if (width >= 800)
            {
                return ("SVGA");
            }
            else if (width >= 720)
            {
                return ("WVGA");
            }
            else if (width >= 640)
            {
                return ("VGA");
            }
            else
            {
                return ("QVGA");
            }
        }

        // Media/YYYY/MM/DD/{YYYY}-{MM}-{DD}-{HH}-{mm}-{ss}-{Type}-{Focus}-{Mode}-{Count}.{Ext}
        // {HH} Hour(24 Hour Format)
        // {Type} Lens length infomation
        // {Focus} Lens focus
        // {Mode} Scope Mode
        // {Count} Counter
        public static bool MediaNameValidate(string path, int minToken = MEDIA_NAME_TOKEN_MIN)
        {
            // Only a null or empty path leaves this false; once it is set to true, each failed
            // check below returns false directly.
            bool bValidName = false;

            if (!String.IsNullOrEmpty(path))
            {
                bValidName = true;
                // The directory and extension are dropped, so only the bare file name is checked;
                // a name that is only an extension fails.
                String strFname = Path.GetFileNameWithoutExtension(path);
                if (String.IsNullOrEmpty(strFname))
                {
                    return false;
                }
                String[] listToken = strFname.Split(new Char[] { '-' });
                int tokenCount = listToken.Length;

                // Check token size
                if (tokenCount < minToken)
                {
                    return false;
                }

                // Check values
                foreach (String token in listToken)
                {
                    // Every field must pass int.TryParse: empty fields from doubled dashes and
                    // other rejected text fail. A field can never carry a minus sign because '-'
                    // is the separator.
                    int val = 0;
                    if (!int.TryParse(token, out val))
                    {
                        return false;
                    }
                }
            }

            return bValidName;
        }

        /// <summary>
        /// True when MetaCamInfo returns a non-empty ImageUniqueID tag; unreadable files count as
        /// false because MetaCamInfo swallows its errors.
        /// </summary>
        public static bool MetaDataValidate(String path)
        {
            String sMsg = MetaCamInfo(path);
            if (String.IsNullOrEmpty(sMsg))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills mInfo from a media file name and, when present, its embedded camera info. Returns
        /// -1 without touching mInfo when the name fails MediaNameValidate, otherwise 0 with mInfo
        /// replaced by a new MediaFileInfo.
        /// </summary>
        public static int MediaNameParse(String fileName, ref MediaFileInfo mInfo)
        {
            int iYear = 0, iMonth = 0, iDay = 0;
            int iHour = 0, iMinite = 0, iSecond = 0;

            int iLensGroup = 0, iLensFocus = 0, iScopeMode = 0, iLensDriver = 0;
            int iWidth = 0, iHeight = 0;
            float fDist = 0.0f;

            int iSerial = 0;

            if (!MediaNameValidate(fileName))
            {
                return -1;
            }

            // Get common informations
            String sFname = Path.GetFileNameWithoutExtension(fileName);
            // The first six fields are year, month, day, hour, minute and second; validation
            // already guarantees at least six integer fields, so these conversions do not fail.
            String[] listToken = sFname.Split(new Char[] { '-' });
            int tokenCount = listToken.Length;
            if ((tokenCount > 0) && (!String.IsNullOrEmpty(listToken[0])))
                iYear = Convert.ToInt32(listToken[0]);
            if ((tokenCount > 1) && (!String.IsNullOrEmpty(listToken[1])))
                iMonth = Convert.ToInt32(listToken[1]);
            if ((tokenCount > 2) && (!String.IsNullOrEmpty(listToken[2])))
                iDay = Convert.ToInt32(listToken[2]);
            if ((tokenCount > 3) && (!String.IsNullOrEmpty(listToken[3])))
                iHour = Convert.ToInt32(listToken[3]);
            if ((tokenCount > 4) && (!String.IsNullOrEmpty(listToken[4])))
                iMinite = Convert.ToInt32(listToken[4]);
            if ((tokenCount > 5) && (!String.IsNullOrEmpty(listToken[5])))
                iSecond = Convert.ToInt32(listToken[5]);

            // Get Camera Information
            if (tokenCount == 10)
            {
                // Only a ten-field name, as MediaNameBuild writes, carries lens group, focus,
                // scope mode and counter in fields 6 to 9.
                if ((tokenCount > 6) && (!String.IsNullOrEmpty(listToken[6])))
                    iLensGroup = Convert.ToInt32(listToken[6]);
                if ((tokenCount > 7) && (!String.IsNullOrEmpty(listToken[7])))
                    iLensFocus = Convert.ToInt32(listToken[7]);
                if ((tokenCount > 8) && (!String.IsNullOrEmpty(listToken[8])))
                    iScopeMode = Convert.ToInt32(listToken[8]);
                if ((tokenCount > 9) && (!String.IsNullOrEmpty(listToken[9])))
                    iSerial = Convert.ToInt32(listToken[9]);

                // The lens driver sits in the top two bits of the group field. A field of 133
                // (0x85) has bits 6-7 equal to 2, giving driver 0x20 and group 5; MediaNameBuild
                // does the reverse.
                if ((iLensGroup & 0xC0) != 0)
                {
                    iLensDriver = ((iLensGroup >> 6) & 0x03) << 4;
                    iLensGroup = iLensGroup & 0x3F;
                }
                else
                {
                    iLensDriver = 0;
                }
            }
            else if ((tokenCount > 6) && (!String.IsNullOrEmpty(listToken[6])))
            {
                // Any other count above six, such as 7 to 9 fields, reads field 6 as the counter
                // and leaves the lens fields at zero.
                iSerial = Convert.ToInt32(listToken[6]);
            }

            // Get camera information from MetaData
            CommonUtils.PrintLine(">>> " + fileName);
            // Camera info from the file's ImageUniqueID tag wins over the name: group, focus, mode
            // and driver are overwritten, and pixel width, height and distance come only from
            // here. The counter and the date stay as parsed from the name.
            String sMsg = MetaCamInfo(fileName);
            if (!String.IsNullOrEmpty(sMsg))
            {
                DeviceStatus dStatus = decodeCamInfoTag(sMsg);
                iLensGroup = dStatus.lensGroup;
                iLensFocus = dStatus.lensFocus;
                iScopeMode = dStatus.scopeMode;
                iLensDriver = dStatus.lensDriver;
                iWidth = dStatus.pixWidth;
                iHeight = dStatus.pixHeight;
                fDist = dStatus.pixDist;
            }

            // Field values outside valid date and time ranges, such as month 13 or hour 25, make
            // the DateTime constructor throw, because validation only checks that fields are
            // integers.
            mInfo = new MediaFileInfo(new DateTime(iYear, iMonth, iDay, iHour, iMinite, iSecond), iLensDriver, iLensGroup,
                                        iLensFocus, iScopeMode, iSerial);
            mInfo.pixwidth = iWidth;
            mInfo.pixheight = iHeight;
            mInfo.pixdist = fDist;

            return 0;
        }

        // Build from mediaBaseDir, PrefixName, MediaInfo
        public static String MediaNameBuild(String mediaDir, String prefix, MediaFileInfo mInfo)
        {
            // Builds the full path for a media file without creating anything:
            // mediaDir\prefix\YYYY\MM\DD, then the timestamp, type, focus, mode and counter joined
            // by dashes. This is the layout MediaNameParse reads back. Doubled backslashes, e.g.
            // from a mediaDir ending in one, are collapsed before returning.
            String fullName;
            String dir;
            int type;
            String ext = DEF_IMAGE_EXT;

            // Create Dirctory and Filename
            dir = mediaDir + "\\" + prefix + "\\"
                + mInfo.dateTime.Year.ToString("D4") + "\\"
                + mInfo.dateTime.Month.ToString("D2") + "\\"
                + mInfo.dateTime.Day.ToString("D2");
            // A driver with no bits in its upper nibble writes the type unchanged. Otherwise
            // driver bits 4 and 5 move into bits 6 and 7 of the type, e.g. driver 0x20 with type 5
            // gives 0x80 | 5 = 133, which MediaNameParse splits apart again.
            if ((mInfo.driver & 0xF0) == 0)
            {
                type = mInfo.type;
            }
            else
            {
                type = ((mInfo.driver & 0x30) << 2) | (mInfo.type & 0x3F);
            }

            if (prefix == VIDEODIR_NAME)
            {
                ext = ".png";
            }

            // The timestamp contributes six fields, so the name has ten dash-separated fields as
            // long as type, focus, mode and count are not negative; a minus sign would add an
            // extra field.
            fullName = dir + "\\"
                + mInfo.dateTime.ToString("yyyy-MM-dd-HH-mm-ss") + "-"
                + type.ToString() + "-"
                + mInfo.focus.ToString() + "-"
                + mInfo.mode.ToString() + "-"
                + mInfo.count.ToString() + ext;

            // fullPath: Replace "\\" to "\"
            return (fullName.Replace("\\\\", "\\"));
        }

        /// <summary>
        /// Turns a media file name into a two-line label: the date as YYYY/MM/DD, a CRLF, then a
        /// 12-hour time with AM or PM and, for counters 1 to 99, a two-digit suffix. Names failing
        /// MediaNameValidate give an empty string.
        /// </summary>
        public static String BuildAlias(String name)
        {
            String alias;

            if (!MediaNameValidate(name))
            {
                return "";
            }
            String amPm = "AM";

            if (String.IsNullOrEmpty(name))
            {
                alias = amPm + " 00:00:00";
                return alias;
            }

            String[] listToken = Path.GetFileNameWithoutExtension(name).Split(new Char[] { '-' });
            int tokenCount = listToken.Length;
            int iYear = 0, iMonth = 0, iDay = 0;
            int iHour = 0, iMinute = 0, iSecond = 0;
            if (tokenCount > 0 && (!String.IsNullOrEmpty(listToken[0])))
                iYear = Convert.ToInt32(listToken[0]);
            if (tokenCount > 1 && (!String.IsNullOrEmpty(listToken[1])))
                iMonth = Convert.ToInt32(listToken[1]);
            if (tokenCount > 2 && (!String.IsNullOrEmpty(listToken[2])))
                iDay = Convert.ToInt32(listToken[2]);
            if (tokenCount > 3 && (!String.IsNullOrEmpty(listToken[3])))
                iHour = Convert.ToInt32(listToken[3]);
            // An hour outside 0 to 24, or a minute or second outside 0 to 60, falls back to 0.
            if (iHour < 0 || iHour > 24)
            {
                iHour = 0;
            }
            if (tokenCount > 4 && (!String.IsNullOrEmpty(listToken[4])))
                iMinute = Convert.ToInt32(listToken[4]);
            if (iMinute < 0 || iMinute > 60)
            {
                iMinute = 0;
            }
            if (tokenCount > 5 && (!String.IsNullOrEmpty(listToken[5])))
                iSecond = Convert.ToInt32(listToken[5]);
            if (iSecond < 0 || iSecond > 60)
            {
                iSecond = 0;
            }

            int iSerial = 0;
            if (tokenCount > 9 && (!String.IsNullOrEmpty(listToken[9])))
                iSerial = Convert.ToInt32(listToken[9]);
            // The counter comes from field 9, so only names with ten or more fields can have a
            // suffix; 0, negative values or 100 and above leave it off.
            if (iSerial < 0 || iSerial >= 100)
            {
                iSerial = 0;
            }
            String serial = "";
            if (iSerial > 0)
            {
                serial = "_" + iSerial.ToString("D2");
            }

            // Hours 13 to 23 lose 12 and become PM, 12 stays 12 PM, and 0 shows as 00 AM. For
            // example, hour 15, minute 4, second 9 and counter 7 give "PM 03:04:09_07" on the
            // second line.
            if (iHour >= 12)
            {
                if (iHour > 12)
                    iHour -= 12;
                amPm = "PM";
            }

            alias = iYear.ToString("D4") + "/" + iMonth.ToString("D2") + "/" + iDay.ToString("D2")
                        + "\r\n" + amPm + " " + iHour.ToString("D2") + ":" + iMinute.ToString("D2") + ":" + iSecond.ToString("D2") + serial;
            // Result!
            return alias;
        }

        /// <summary>
        /// True when Path.GetFullPath accepts the path; the resolved path is discarded.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            string result = string.Empty;
            return TryGetFullPath(path, out result);
        }

        /// <summary>
        /// Resolves path to an absolute path. Null, empty or whitespace input gives false, and so
        /// does any of the four caught exception types, which are logged through PrintLine; in
        /// every false case result stays empty.
        /// </summary>
        public static bool TryGetFullPath(string path, out string result)
        {
            result = string.Empty;

            if (string.IsNullOrWhiteSpace(path))
                return false;

            bool status = false;

            try
            {
                result = Path.GetFullPath(path);
                status = true;
            }
            catch (ArgumentException ex)
            {
                CommonUtils.PrintLine(">>> ArgumentException: " + ex.ToString());
            }
            catch (System.Security.SecurityException ex)
            {
                CommonUtils.PrintLine(">>> SecurityException: " + ex.ToString());
            }
            catch (NotSupportedException ex)
            {
                CommonUtils.PrintLine(">>> NotSupportedException: " + ex.ToString());
            }
            catch (PathTooLongException ex)
            {
                CommonUtils.PrintLine(">>> PathTooLongException: " + ex.ToString());
            }

            return status;
        }

        /// <summary>
        /// Creates the mediaBaseDir\prefix\YYYY\MM\DD directory for dateTime if it is missing and
        /// returns its path with no trailing separator. The layout matches the directory part of
        /// MediaNameBuild.
        /// </summary>
        public static String MediaDirCreate(String mediaBaseDir, String mediaPrefix, DateTime dateTime)
        {
            // Create Dirctory
            String dir = mediaBaseDir + "\\" + mediaPrefix + "\\" + String.Format("{0:0000}", dateTime.Year) + "\\"
                                                            + String.Format("{0:00}", dateTime.Month) + "\\"
                                                            + String.Format("{0:00}", dateTime.Day);
            Directory.CreateDirectory(dir);

            return dir;
        }

        /// <summary>
        /// Swaps the extension of filePath. Pass ext without a leading dot because one is inserted,
        /// so ("C:\a\b.png", "jpg") gives "C:\a\b.jpg".
        /// </summary>
        public static String MediaChangePathExtension(String filePath, String ext)
        {
            String fileName = Path.GetDirectoryName(filePath) + "\\"
                                + Path.GetFileNameWithoutExtension(filePath) + "."
                                + ext;

            return fileName;
        }

        /// <summary>
        /// Returns the installed GDI+ encoder whose format ID matches, or null when there is none.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Non-JPEG formats are saved with the default encoder and no parameters. JPEG goes through
        /// the JPEG encoder with an explicit quality of 92, or 100 when IsHighQualImage is set.
        /// </summary>
        public static void ImageSave(Image image, string path, ImageFormat imgFmt)
        {
            if (imgFmt != ImageFormat.Jpeg)
            {
                image.Save(path, imgFmt);
                return;
            }

            // JPEG Image Quality => 92
            long quality = 92;
            if (IsHighQualImage)
            {
                quality = 100;
            }

            // Get the ImageCodecInfo object that represents the JPEG codec.
            ImageCodecInfo imageEncoder = GetEncoder(imgFmt);

            // Create an Encoder object based on the GUID
            System.Drawing.Imaging.Encoder imgEnc = System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects.
            EncoderParameters imageParams = new EncoderParameters(1);

            // Save the image as a JPEG file with the selected quality level.
            EncoderParameter imgEncParam = new EncoderParameter(imgEnc, quality);
            // A single quality parameter is passed; the EncoderParameter constructor used here
            // takes a long, which is why quality is declared long.
            imageParams.Param[0] = imgEncParam;
            image.Save(path, imageEncoder, imageParams);
        }

        /// <summary>
        /// Defaults to JPEG, so callers get the quality handling above.
        /// </summary>
        public static void ImageSave(Image image, string path)
        {
            ImageSave(image, path, ImageFormat.Jpeg);
        }

        // Read MetaData
        public static String MetaCamInfo(String path)
        {
            // Returns the ASCII ImageUniqueID tag of the file at path. Every exception is
            // swallowed, so the result is an empty string when the file cannot be opened or
            // parsed; callers treat an empty result as no camera info.
            String sMsg = "";
            try
            {
                CompactExifLib.ExifData tiffMetaData = new CompactExifLib.ExifData(path);
                tiffMetaData.GetTagValue(CompactExifLib.ExifTag.ImageUniqueId, out sMsg, CompactExifLib.StrCoding.UsAscii);
            }
            catch (Exception)
            {
            }

            return sMsg;
        }

        /// <summary>
        /// Writes camera state as nine slash-separated KEY:value pairs, e.g.
        /// "SM:0/LF:120/.../PD:2.500", the format decodeCamInfoTag parses.
        /// </summary>
        public static String encodeCamInfoTag(DeviceStatus focusInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SM:" + focusInfo.scopeMode);
            sb.Append("/");
            sb.Append("LF:" + focusInfo.lensFocus);
            sb.Append("/");
            sb.Append("OR:" + focusInfo.outRange);
            sb.Append("/");
            sb.Append("DZ:" + focusInfo.digiZoom);
            sb.Append("/");
            sb.Append("LD:" + focusInfo.lensDriver);
            sb.Append("/");
            sb.Append("LT:" + focusInfo.lensGroup);
            sb.Append("/");
            sb.Append("PW:" + focusInfo.pixWidth);
            sb.Append("/");
            sb.Append("PH:" + focusInfo.pixHeight);
            sb.Append("/");
            // The pixel distance is written with three decimals, so finer values are rounded.
            sb.Append("PD:" + focusInfo.pixDist.ToString("F3"));
            return sb.ToString();
        }

        /// <summary>
        /// Parses a string from encodeCamInfoTag: the first two characters of each slash-separated
        /// token pick the field, and the value starts after the colon at index 3. Keys may come in
        /// any order, unknown keys are skipped and missing ones keep the DeviceStatus defaults. An
        /// empty string, a token shorter than two characters, a known key without a value, or a
        /// non-numeric value throws.
        /// </summary>
        public static DeviceStatus decodeCamInfoTag(String sMsg)
        {
            DeviceStatus focusInfo = new DeviceStatus();

            CommonUtils.PrintLine(">>> " + sMsg);

            String[] sToken = sMsg.Split(new Char[] { '/' });
            for (int i = 0; i < sToken.Length; i++)
            {
                String sCode = sToken[i].Substring(0, 2);
                CommonUtils.PrintLine(">>> " + sCode);
                if (sCode.Equals("SM"))
                {
                    focusInfo.scopeMode = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("LF"))
                {
                    focusInfo.lensFocus = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("OR"))
                {
                    focusInfo.outRange = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("DZ"))
                {
                    focusInfo.digiZoom = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("LD"))
                {
                    focusInfo.lensDriver = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("LT"))
                {
                    focusInfo.lensGroup = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("PD"))
                {
                    focusInfo.pixDist = Convert.ToSingle(sToken[i].Substring(3));
                } else if (sCode.Equals("PW"))
                {
                    focusInfo.pixWidth = Convert.ToInt32(sToken[i].Substring(3));
                } else if (sCode.Equals("PH"))
                {
                    focusInfo.pixHeight = Convert.ToInt32(sToken[i].Substring(3));
                }
            }
            return focusInfo;
        }

        /// <summary>
        /// Describes the imaged area in millimetres as pixel count times pixDist divided by 1000,
        /// which treats pixDist as micrometres per pixel. For example, 1920 pixels at 2.5 gives
        /// "Image width: 4.800 mm".
        /// </summary>
        public static String encodeUserInfoTag(DeviceStatus focusInfo)
        {
            StringBuilder sb = new StringBuilder();
            double distance = 0.0f;

            distance = focusInfo.pixWidth * focusInfo.pixDist / 1000.0;
            sb.Append("Image width: " + distance.ToString("F3") + " mm");
            distance = focusInfo.pixHeight * focusInfo.pixDist / 1000.0;
            sb.Append(", height: " + distance.ToString("F3") + " mm");

            return sb.ToString();
        }

        public static Image ImageAddMetadata(Image image, DateTime dateTime, String sTag, String sComment = null)
        {
            Image tmpImage = null;

            // Convert Image to tiff in memory
            MemoryStream ms = new MemoryStream();
            // The input image is re-encoded as TIFF into memory and then disposed. Callers must
            // not use it afterwards and must switch to the returned image.
            image.Save(ms, ImageFormat.Tiff);
            image.Dispose();
            ms.Seek(0, SeekOrigin.Begin);
            // The returned image reads from ms, which is left open because an Image loaded from a
            // stream needs that stream for its lifetime.
            tmpImage = Image.FromStream(ms);

            // Add Comment to image
            CommonUtils.SetMetaValue(tmpImage, 0x10F, 2, "(c)BelriRel");
            // Fixed text and the date string go into ASCII tags; the date uses the current
            // culture's default DateTime format.
            CommonUtils.SetMetaValue(tmpImage, 0x132, 2, dateTime.ToString());
            if (!String.IsNullOrEmpty(sTag))
            {
                // sTag goes into tag 0xA420, the ImageUniqueID tag that MetaCamInfo reads back.
                // Camera info must be stored here for MediaNameParse and MetaDataValidate to find
                // it.
                CommonUtils.SetMetaValue(tmpImage, 0xA420, 2, sTag);
            }
            if (!String.IsNullOrEmpty(sComment))
            {
                CommonUtils.SetMetaValue(tmpImage, 0x9286, 2, sComment);
            }

            return tmpImage;
        }

        /// <summary>
        /// Encodes a decimal degree value as three rationals, each a 4-byte numerator and 4-byte
        /// denominator in machine byte order: degrees/1, minutes/1 and seconds*100/100. For 10.2525
        /// this gives 10/1, 15/1 and 900/100.
        /// </summary>
        public static byte[] ConvertToRationalTriplet(double value)
        {
            int degrees = (int)Math.Floor(value);
            value = (value - degrees) * 60;
            int minutes = (int)Math.Floor(value);
            value = (value - minutes) * 60 * 100;
            int seconds = (int)Math.Round(value);

            byte[] bytes = new byte[3 * 2 * 4];
            int i = 0;

            Array.Copy(BitConverter.GetBytes(degrees), 0, bytes, i, 4); i += 4;
            Array.Copy(BitConverter.GetBytes(1), 0, bytes, i, 4); i += 4;

            Array.Copy(BitConverter.GetBytes(minutes), 0, bytes, i, 4); i += 4;
            Array.Copy(BitConverter.GetBytes(1), 0, bytes, i, 4); i += 4;

            Array.Copy(BitConverter.GetBytes(seconds), 0, bytes, i, 4); i += 4;
            Array.Copy(BitConverter.GetBytes(100), 0, bytes, i, 4);

            return bytes;
        }

        /// <summary>
        /// Straight-line distance between two points; (0,0) to (3,4) gives 5.
        /// </summary>
        public static double GetDistance(double x1, double y1, double x2, double y2)
        {
            return (Math.Sqrt(Math.Pow(x2 - x1, 2.0) + Math.Pow(y2 - y1, 2.0)));
        }

        /// <summary>
        /// Chooses the ruler table from bits 4 and 5 of the lens driver: 0x10 and 0x20 select the
        /// two driver-specific tables, and 0x00 or 0x30 the legacy table. RulerRangeTable uses the
        /// same selection so rulers and ranges stay paired.
        /// </summary>
        public static double[,,] RulerSelectTable(int lensDriver)
        {
            double[,,] pRulerTable = null;
            switch ((lensDriver >> 4) & 0x03)
            {
                case 0x01:
                    pRulerTable = SybeVia.RulerTable.RULERS_SUPERTEX_01;
                    break;
                case 0x02:
                    pRulerTable = SybeVia.RulerTable.RULERS_MAXIM_01;
                    break;
                case 0x00:
                default:
                    pRulerTable = SybeVia.RulerTable.RULERS_LEGACY;
                    break;
            }

            return pRulerTable;
        }

        /// <summary>
        /// Range-table counterpart of RulerSelectTable, selected by the same driver bits.
        /// </summary>
        public static int[,] RulerRangeTable(int lensDriver)
        {
            int[,] pRangeTable = null;

            switch ((lensDriver >> 4) & 0x03)
            {
                case 0x01:
                    pRangeTable = SybeVia.RulerTable.RANGE_SUPERTEX_01;
                    break;
                case 0x02:
                    pRangeTable = SybeVia.RulerTable.RANGE_MAXIM_01;
                    break;
                default:
                    pRangeTable = SybeVia.RulerTable.RANGE_LEGACY;
                    break;
            }

            return pRangeTable;
        }

        /// <summary>
        /// True when the 1-based lensGroup names a row of the driver's ruler table; with a five-row
        /// table, groups 1 to 5 pass and 0 or 6 fail. FocusToRuler makes the same check and returns
        /// 0.0 where this returns false.
        /// </summary>
        public static bool CheckRulerTable(int lensDriver, int lensGroup)
        {
            int rulerClip = RulerSelectTable(lensDriver).GetUpperBound(0) + 1;
            int lensType = lensGroup - 1;
            if (lensType < 0 || lensType >= rulerClip)
            {
                return false;
            }
            return true;
        }

        // focus Index In PGA
        public static bool RulerCheckRange(int mode, int driver, int focus)
        {
            // Range rows are indexed by the column number ScopeModeIndex gives. Each row holds an
            // inclusive minimum at column 0 and maximum at column 1.
            int[,] pRangeTable = RulerRangeTable(driver);
            int rangeClip = pRangeTable.GetUpperBound(0) + 1;
            int index = ScopeModeIndex(mode);

            bool inRange = true;
            // Only the four plain magnification modes are range-checked; every other mode counts
            // as in range.
            if (mode == G_SCOPE_X40_MODE || mode == G_SCOPE_X100_MODE || mode == G_SCOPE_X180_MODE || mode == G_SCOPE_X250_MODE)
            {
                if (index < 0 || index >= rangeClip || focus < pRangeTable[index, 0] || focus > pRangeTable[index, 1])
                {
                    inRange = false;
                }
            }

            if (inRange == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a focus reading into a ruler distance. The lens driver picks the table,
        /// lensGroup - 1 picks the row and the scope mode picks the column. The focus reading then
        /// selects a step in FOCUS_VALUE, and that step's value is adjusted toward the previous
        /// step in proportion to where focus lies between the two thresholds. Returns 0.0 when
        /// lensGroup has no row.
        /// </summary>
        public static double FocusToRuler(int lensDriver, int lensGroup, int scopeMode, int focus)
        {
            double[,,] pRulerTable = RulerSelectTable(lensDriver);
            int[] pFocusTable = SybeVia.RulerTable.FOCUS_VALUE;
            int iRuler;
            int iIndex = 0;
            // GetUpperBound(0) + 1 is the length of the first dimension, the number of lens group
            // rows.
            int rulerClip = pRulerTable.GetUpperBound(0) + 1;
            iRuler = lensGroup - 1;
            if (iRuler < 0 || iRuler >= rulerClip)
            {
                // Error
                return 0.0;
            }
            // Scope modes that ScopeModeIndex does not list map to column 0 here.
            iIndex = ScopeModeIndex(scopeMode);

            int i;
            // Stops at the first threshold that focus reaches. If none is reached, i ends at the
            // last index, so i stays a valid step index.
            for (i = 0; (i < pFocusTable.Length - 1); i++)
            {
                if (focus >= pFocusTable[i])
                {
                    break;
                }
            }
            // i means interval.
            double modeDist = pRulerTable[iRuler, iIndex, i];
            // When i is 0 nothing is interpolated and the first step's value is returned as is.
            double weightR = 0.0;
            if (i > 0)
            {
                // Get weight to next level
                double magRatio = (double)(focus - pFocusTable[i]) / (double)(pFocusTable[i] - pFocusTable[i - 1]);
                double prevModeDist = pRulerTable[iRuler, iIndex, i - 1];
                // Interpolates along the line through the two steps. With thresholds 300 then 200,
                // table values d0 and d1 and focus 250, i is 1 and the ratio is (250 - 200) / (200
                // - 300) = -0.5, so the result is d1 - 0.5 * (d1 - d0), halfway between them.
                weightR = (modeDist - prevModeDist) * magRatio;
            }

            return (modeDist + weightR);
        }
    }
}
