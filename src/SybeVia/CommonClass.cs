/*
 * Shared static settings and helpers for the scope camera program, including paths, device and
 * lens naming, media file naming, EXIF metadata and ruler calibration. MediaNameBuild writes a
 * dash-separated name of timestamp, lens code, focus, mode and count under a year/month/day
 * directory. MediaNameValidate and MediaNameParse read that name back. An EXIF ImageUniqueId
 * string built by encodeCamInfoTag and read by decodeCamInfoTag overrides the lens and mode fields
 * when present. The ruler helpers pick RulerTable arrays from bits of the lens driver and
 * interpolate a ruler value from the focus, with ScopeModeIndex choosing the table column.
 */
using CompactExifLib;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tesseract;

namespace SybeVia
{
  public static partial class CommonClass
  {
    public static bool USE_DX_VMR7 = false;
    public static bool USE_DX_XBAR = true;
    public static string PROGRAM_NAME = "Valmelin";
    public static string DEVICE_NAME = "Valmelin";
    public static string PROGRAM_VERSION = "2.1.4";
    /// <summary>
    /// Static field initializers run in textual order, so PROGRAM_NAME must stay declared above
    /// this line or the title would be built from null.
    /// </summary>
    public static string PROGRAM_TITLE = CommonClass.PROGRAM_NAME + " - " + CommonClass.PROGRAM_VERSION;
    public static string RESOURCEDIR_NAME = "Resource";
    public static string MEDIADIR_NAME = "Valmelin";
    public static string IMAGEDIR_NAME = "Image";
    public static string VIDEODIR_NAME = "Video";
    public static string DEF_IMAGE_EXT = ".jpg";
    /// <summary>
    /// Each directory path ends with a backslash. ImageDirPath and VideoDirPath concatenate onto
    /// MediaDirPath, so MediaDirPath must be initialized before them.
    /// </summary>
    public static string ResourceDirPath = Application.StartupPath + "\\" + CommonClass.RESOURCEDIR_NAME + "\\";
    public static string MediaDirPath = Application.StartupPath + "\\" + CommonClass.MEDIADIR_NAME + "\\";
    public static string ImageDirPath = CommonClass.MediaDirPath + CommonClass.IMAGEDIR_NAME + "\\";
    public static string VideoDirPath = CommonClass.MediaDirPath + CommonClass.VIDEODIR_NAME + "\\";
    public static string BACKGROUND_IMAGE = "valmelin_bg.png";
    public static string REC_PROC_NAME = "Valmelin.exe";
    public static string TEXT_DISCONN = "Disconnected";
    public static string GT_PROD_NAME_G1 = "G1";
    public static string GT_PROD_NAME_G2 = "G2";
    public static string GT_PROD_NAME_G3 = "G3";
    public static string GT_PROD_NAME_G4 = "G4";
    public static string GT_PROD_NAME_G5 = "G5";
    public static string GT_PROD_NAME_G6 = "G6";
    public static string GT_PROD_NAME_G7 = "G7";
    /// <summary>
    /// ScopeName(string) matches these as case-sensitive substrings of a device id and tests them
    /// in G1 to G7 order.
    /// </summary>
    public static string GT_PROD_EID_G1 = "vid_636c&pid_9059";
    public static string GT_PROD_EID_G2 = "vid_636c&pid_905a";
    public static string GT_PROD_EID_G3 = "vid_636c&pid_905b";
    public static string GT_PROD_EID_G4 = "vid_636c&pid_905c";
    public static string GT_PROD_EID_G5 = "vid_636c&pid_905d";
    public static string GT_PROD_EID_G6 = "vid_636c&pid_905e";
    public static string GT_PROD_EID_G7 = "vid_636c&pid_905f";
    public static string G_SCOPE_Select_Image = "";
    public static double MeasureUnitMm = 1.0;
    public static Color RULER_COLOR = Color.FromArgb(255, 0, 0);
    public static float RULER_WIDTH = 2f;
    public static int RULER_LENGTH = 3;
    public static bool IsManualMeasure = false;
    public static bool IsManualUnitApplied = false;
    public static bool IsMeasureForImage = false;
    /// <summary>
    /// Per-channel state with one element per channel index 0 to MAX_CHANNEL-1. The const is usable
    /// here regardless of declaration order because it is a compile-time constant.
    /// </summary>
    public static bool[] IsRotated = new bool[CommonClass.MAX_CHANNEL];
    public static Color[] rulerColor = new Color[CommonClass.MAX_CHANNEL];
    public static float[] rulerWidth = new float[CommonClass.MAX_CHANNEL];
    public static int[] rulerLength = new int[CommonClass.MAX_CHANNEL];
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
    public static bool bNewDraw = false;
    public static bool bNewMouse = false;
    public static bool bMouseDown = false;
    /// <summary>
    /// Each entry's type equals its array index. Entry 0, with an empty name, is the fallback
    /// LensTypeName returns when no type matches.
    /// </summary>
    public static CommonClass.LensTypeInfo[] LensTypeTable = new CommonClass.LensTypeInfo[26]
    {
      new CommonClass.LensTypeInfo() { type = 0, name = "" },
      new CommonClass.LensTypeInfo() { type = 1, name = "Sup" },
      new CommonClass.LensTypeInfo() { type = 2, name = "Max" },
      new CommonClass.LensTypeInfo() { type = 3, name = "Max1" },
      new CommonClass.LensTypeInfo() { type = 4, name = "Max2" },
      new CommonClass.LensTypeInfo() { type = 5, name = "Max3" },
      new CommonClass.LensTypeInfo() { type = 6, name = "Max4" },
      new CommonClass.LensTypeInfo() { type = 7, name = "Max5" },
      new CommonClass.LensTypeInfo() { type = 8, name = "Sup1" },
      new CommonClass.LensTypeInfo() { type = 9, name = "Sup2" },
      new CommonClass.LensTypeInfo() { type = 10, name = "Sup3" },
      new CommonClass.LensTypeInfo() { type = 11, name = "Sup4" },
      new CommonClass.LensTypeInfo() { type = 12, name = "Sup5" },
      new CommonClass.LensTypeInfo() { type = 13, name = "Max6" },
      new CommonClass.LensTypeInfo() { type = 14, name = "Max7" },
      new CommonClass.LensTypeInfo() { type = 15, name = "Max8" },
      new CommonClass.LensTypeInfo() { type = 16, name = "Max9" },
      new CommonClass.LensTypeInfo() { type = 17, name = "Max10" },
      new CommonClass.LensTypeInfo() { type = 18, name = "Max11" },
      new CommonClass.LensTypeInfo() { type = 19, name = "Max12" },
      new CommonClass.LensTypeInfo() { type = 20, name = "Max13" },
      new CommonClass.LensTypeInfo() { type = 21, name = "Max14" },
      new CommonClass.LensTypeInfo() { type = 22, name = "Max15" },
      new CommonClass.LensTypeInfo() { type = 23, name = "Max16" },
      new CommonClass.LensTypeInfo() { type = 24, name = "Max17" },
      new CommonClass.LensTypeInfo() { type = 25, name = "Max18" }
    };
    public const int DEBUG_LEVEL = 0;
    /// <summary>
    /// ScopeName(int) recognizes pids 89 to 95, which are EVA_PID_BASE plus 1 to 7.
    /// </summary>
    public const int EVA_PID_BASE = 88;
    public const int EVA_PID_COUNT = 8;
    public const int MAX_CHANNEL = 4;
    /// <summary>
    /// Mode codes 3 and 6 are unused. ScopeModeIndex folds these codes into ruler-table columns 0
    /// to 3.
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
    public const int PU_BRIGHTNESS = 0;
    public const int PU_CONTRAST = 1;
    public const int PU_HUE = 2;
    public const int PU_SATURATION = 3;
    public const int RULER_WIDTH_MIN = 1;
    public const int RULER_WIDTH_MAX = 10;
    public const int RULER_LENGTH_MIN = 1;
    public const int RULER_LENGTH_MAX = 50;
    public const int EXIF_CAM_INFO_CUSTOM = 61185;
    /// <summary>
    /// Six tokens carry only the date and time. Ten tokens form the full layout that MediaNameBuild
    /// writes.
    /// </summary>
    public const int MEDIA_NAME_TOKEN_MIN = 6;
    public const int MEDIA_NAME_TOKEN_MAX = 10;

    /// <summary>
    /// Maps pids 89 to 95 to a model suffix and returns an empty string for any other pid.
    /// </summary>
    public static string ScopeName(int pid)
    {
      string s = "";
      if (pid == 89)
        s = CommonClass.GT_PROD_NAME_G1;
      else if (pid == 90)
        s = CommonClass.GT_PROD_NAME_G2;
      else if (pid == 91)
        s = CommonClass.GT_PROD_NAME_G3;
      else if (pid == 92)
        s = CommonClass.GT_PROD_NAME_G4;
      else if (pid == 93)
        s = CommonClass.GT_PROD_NAME_G5;
      else if (pid == 94)
        s = CommonClass.GT_PROD_NAME_G6;
      else if (pid == 95)
        s = CommonClass.GT_PROD_NAME_G7;
      // When PROGRAM_NAME contains "Valmelin", the model suffix is dropped and only the trimmed
      // program name is returned.
      return string.IsNullOrEmpty(s) ? "" : (CommonClass.PROGRAM_NAME.Contains("Valmelin") ? CommonClass.PROGRAM_NAME.Trim() : (CommonClass.PROGRAM_NAME + " " + s).Trim());
    }

    /// <summary>
    /// The first EID contained in strId wins. Unlike the int overload, the result is prefixed with
    /// DEVICE_NAME and has no special case. A null strId throws.
    /// </summary>
    public static string ScopeName(string strId)
    {
      string s = "";
      if (strId.Contains(CommonClass.GT_PROD_EID_G1))
        s = CommonClass.GT_PROD_NAME_G1;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G2))
        s = CommonClass.GT_PROD_NAME_G2;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G3))
        s = CommonClass.GT_PROD_NAME_G3;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G4))
        s = CommonClass.GT_PROD_NAME_G4;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G5))
        s = CommonClass.GT_PROD_NAME_G5;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G6))
        s = CommonClass.GT_PROD_NAME_G6;
      else if (strId.Contains(CommonClass.GT_PROD_EID_G7))
        s = CommonClass.GT_PROD_NAME_G7;
      return string.IsNullOrEmpty(s) ? "" : (CommonClass.DEVICE_NAME + " " + s).Trim();
    }

    /// <summary>
    /// Only the four magnification modes append the resolution alias; for example, mode 1 with
    /// width 1280 gives "x250 / HD". Unknown modes return an empty string.
    /// </summary>
    public static string ScopeModeName(int scopeMode, int width)
    {
      string name = "";
      string resolution = "";
      if (width > 0)
        resolution = CommonClass.ResolutionAlias(width);
      switch (scopeMode)
      {
        case CommonClass.G_SCOPE_X40_MODE:
          name = "x40 / " + resolution;
          break;
        case CommonClass.G_SCOPE_X250_MODE:
          name = "x250 / " + resolution;
          break;
        case CommonClass.G_SCOPE_X180_MODE:
          name = "x180 / " + resolution;
          break;
        case CommonClass.G_SCOPE_X100_MODE:
          name = "x100 / " + resolution;
          break;
        case CommonClass.G_SCOPE_TEMP_MODE:
          name = "Temperature";
          break;
        case CommonClass.G_SCOPE_X100_E_MODE:
          name = "OtoScope: 100X";
          break;
        case CommonClass.G_SCOPE_X40_E_MODE:
          name = "OtoScope";
          break;
        case CommonClass.G_SCOPE_X40_EYE_E_MODE:
          name = "EyeScope";
          break;
        case CommonClass.G_SCOPE_X250_M_MODE:
          name = "Capillary";
          break;
        default:
          return "";
      }
      return name;
    }

    /// <summary>
    /// Passes width 0, so magnification labels end in "/ " with no alias.
    /// </summary>
    public static string ScopeModeName(int scopeMode) => CommonClass.ScopeModeName(scopeMode, 0);

    /// <summary>
    /// The returned index is the second dimension of the ruler and range tables. The E, EYE and M
    /// variants share a column with their base magnification. The x40 mode, the temperature mode
    /// and unknown modes all give 0.
    /// </summary>
    public static int ScopeModeIndex(int scopeMode)
    {
      int index = 0;
      if (scopeMode == CommonClass.G_SCOPE_X100_MODE)
        index = 3;
      else if (scopeMode == CommonClass.G_SCOPE_X180_MODE)
        index = 2;
      else if (scopeMode == CommonClass.G_SCOPE_X250_MODE)
        index = 1;
      else if (scopeMode == CommonClass.G_SCOPE_X40_E_MODE)
        index = 0;
      else if (scopeMode == CommonClass.G_SCOPE_X40_EYE_E_MODE)
        index = 0;
      else if (scopeMode == CommonClass.G_SCOPE_X250_M_MODE)
        index = 1;
      else if (scopeMode == CommonClass.G_SCOPE_X100_E_MODE)
        index = 3;
      return index;
    }

    /// <summary>
    /// When the upper nibble of driver is nonzero, the name is a letter plus the type number: 2
    /// gives "M", 3 gives "L" and any other nonzero value gives "S". For example, driver 0x20 with
    /// type 5 gives "M5". Otherwise the type is looked up in LensTypeTable, and an unknown type
    /// gives an empty name.
    /// </summary>
    public static string LensTypeName(int driver, int type)
    {
      if (driver >> 4 != 0)
        return driver >> 4 != 2 ? (driver >> 4 != 3 ? "S" + type.ToString() : "L" + type.ToString()) : "M" + type.ToString();
      foreach (CommonClass.LensTypeInfo lensTypeInfo in CommonClass.LensTypeTable)
      {
        if (lensTypeInfo.type == type)
          return lensTypeInfo.name;
      }
      return CommonClass.LensTypeTable[0].name;
    }

    /// <summary>
    /// Appends a timestamped line to a per-day file named "LOG" plus the yyyyMMdd date plus ".LOG"
    /// in the base's parent directory.
    /// </summary>
    public static void Log(string strMsg)
    {
      string logBase = "C:\\LOG\\PROJECT\\LOG";
      string logExt = ".LOG";
      DateTime now = DateTime.Now;
      string date = now.ToString("yyyyMMdd");
      string logPath = string.Format("{0}{1}{2}", logBase, date, logExt);
      string directoryName = Path.GetDirectoryName(logPath);
      DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
      if (!directoryInfo.Exists)
      {
        directoryInfo.Create();
        // A fresh DirectoryInfo is built so Exists reflects the directory after Create. If it
        // still does not exist, the message is dropped.
        directoryInfo = new DirectoryInfo(directoryName);
      }
      if (!directoryInfo.Exists)
        return;
      // File.AppendText creates the file on first use each day and appends on later calls.
      StreamWriter streamWriter = File.AppendText(logPath);
      string line = string.Format("{0}: {1}", now.ToString("hhmmss"), strMsg);
      streamWriter.WriteLine(line);
      streamWriter.Close();
    }

    /// <summary>
    /// Compares ProcessName exactly and case-sensitively. An exception from any Kill ends the loop,
    /// so later matching processes are left running, and the error is printed.
    /// </summary>
    public static void KillProcessByName(string strPro)
    {
      try
      {
        foreach (Process process in Process.GetProcesses())
        {
          if (process.ProcessName == strPro)
            process.Kill();
        }
      }
      catch (Exception ex)
      {
        CommonClass.PrintLine(ex.Message);
      }
    }

    /// <summary>
    /// GetProcessById throws when no process has that id; the catch prints the message instead of
    /// propagating it.
    /// </summary>
    public static void KillProcessById(int pid)
    {
      try
      {
        Process process = Process.GetProcessById(pid);
        if (process == null)
          return;
        process.Kill();
      }
      catch (Exception ex)
      {
        CommonClass.PrintLine(ex.Message);
      }
    }

    /// <summary>
    /// Stops at the first exact name match. Any enumeration error leaves the result false.
    /// </summary>
    public static bool IsProcessRunning(string strPro)
    {
      bool isRunning = false;
      try
      {
        foreach (Process process in Process.GetProcesses())
        {
          if (process.ProcessName == strPro)
          {
            isRunning = true;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        CommonClass.PrintLine(ex.Message);
      }
      return isRunning;
    }

    /// <summary>
    /// Takes the second '#'-separated segment of the moniker and reads 4 characters at offset 4 as
    /// the vid and 4 at offset 13 as the pid. For example, "vid_ABCD&amp;pid_1234" gives "ABCD" and
    /// "1234". A moniker with no '#' throws.
    /// </summary>
    public static void GetDeviceId(string sMonikerString, ref string sVid, ref string sPid)
    {
      string[] parts = sMonikerString.Split('#');
      sVid = parts[1].Substring(4, 4);
      sPid = parts[1].Substring(13, 4);
      Trace.WriteLine(parts[1] + "," + sVid + "," + sPid);
    }

    /// <summary>
    /// Thresholds are tested from largest to smallest, and the first match wins: 1366 gives "HD",
    /// 1000 gives "SVGA" and anything under 640 gives "QVGA".
    /// </summary>
    private static string ResolutionAlias(int width)
    {
      if (width >= 1920)
        return "FHD";
      if (width >= 1600)
        return "UXGA";
      if (width >= 1440)
        return "SXGA";
      if (width >= 1280)
        return "HD";
      if (width >= 1024)
        return "XGA";
      if (width >= 800)
        return "SVGA";
      if (width >= 720)
        return "WVGA";
      return width >= 640 ? "VGA" : "QVGA";
    }

    /// <summary>
    /// Only the file name without extension is checked. It needs at least minToken dash-separated
    /// parts, and every part must parse as an int. An empty part, such as from a double dash,
    /// fails, and there is no upper limit on the part count.
    /// </summary>
    public static bool MediaNameValidate(string path, int minToken = CommonClass.MEDIA_NAME_TOKEN_MIN)
    {
      if (string.IsNullOrEmpty(path))
        return false;
      string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
      if (string.IsNullOrEmpty(fileNameWithoutExtension))
        return false;
      string[] tokens = fileNameWithoutExtension.Split('-');
      if (tokens.Length < minToken)
        return false;
      foreach (string s in tokens)
      {
        int result = 0;
        if (!int.TryParse(s, out result))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Reads the EXIF ImageUniqueId tag as ASCII. Any exception, such as a missing or non-EXIF
    /// file, leaves the result as the empty string.
    /// </summary>
    public static string MetaCamInfo(string path)
    {
      string val = "";
      try
      {
        new ExifData(path).GetTagValue(ExifTag.ImageUniqueId, out val, StrCoding.UsAscii);
      }
      catch (Exception)
      {
      }
      return val;
    }

    /// <summary>
    /// True only when MetaCamInfo finds a non-empty tag.
    /// </summary>
    public static bool MetaDataValidate(string path) => !string.IsNullOrEmpty(CommonClass.MetaCamInfo(path));

    /// <summary>
    /// Returns -1 when the name fails MediaNameValidate and 0 after filling mInfo. An impossible
    /// date such as month 13 makes the DateTime constructor throw, and that is not caught here.
    /// </summary>
    public static int MediaNameParse(string fileName, ref CommonClass.MediaFileInfo mInfo)
    {
      if (!CommonClass.MediaNameValidate(fileName))
        return -1;
      int year = 0;
      int month = 0;
      int day = 0;
      int hour = 0;
      int minute = 0;
      int second = 0;
      int lensType = 0;
      int lensFocus = 0;
      int scopeMode = 0;
      int count = 0;
      int lensDriver = 0;
      int pixwidth = 0;
      int pixheight = 0;
      float pixdist = 0.0f;
      string[] tokens = Path.GetFileNameWithoutExtension(fileName).Split('-');
      int length = tokens.Length;
      if (length > 0 && !string.IsNullOrEmpty(tokens[0]))
        year = Convert.ToInt32(tokens[0]);
      if (length > 1 && !string.IsNullOrEmpty(tokens[1]))
        month = Convert.ToInt32(tokens[1]);
      if (length > 2 && !string.IsNullOrEmpty(tokens[2]))
        day = Convert.ToInt32(tokens[2]);
      if (length > 3 && !string.IsNullOrEmpty(tokens[3]))
        hour = Convert.ToInt32(tokens[3]);
      if (length > 4 && !string.IsNullOrEmpty(tokens[4]))
        minute = Convert.ToInt32(tokens[4]);
      if (length > 5 && !string.IsNullOrEmpty(tokens[5]))
        second = Convert.ToInt32(tokens[5]);
      // Only the full ten-token layout carries lens code, focus, mode and count. Names with seven
      // to nine tokens take token 6 as the count.
      if (length == 10)
      {
        if (length > 6 && !string.IsNullOrEmpty(tokens[6]))
          lensType = Convert.ToInt32(tokens[6]);
        if (length > 7 && !string.IsNullOrEmpty(tokens[7]))
          lensFocus = Convert.ToInt32(tokens[7]);
        if (length > 8 && !string.IsNullOrEmpty(tokens[8]))
          scopeMode = Convert.ToInt32(tokens[8]);
        if (length > 9 && !string.IsNullOrEmpty(tokens[9]))
          count = Convert.ToInt32(tokens[9]);
        // Reverses MediaNameBuild's packing, where bits 6 to 7 of the lens code hold the driver.
        // For example, code 133 (128 + 5) gives driver (2 << 4) = 32 and type 5.
        if ((lensType & 192) != 0)
        {
          lensDriver = (lensType >> 6 & 3) << 4;
          lensType &= 63;
        }
        else
          lensDriver = 0;
      }
      else if (length > 6 && !string.IsNullOrEmpty(tokens[6]))
        count = Convert.ToInt32(tokens[6]);
      // When the EXIF tag is present, it replaces the lens, focus, mode and driver values parsed
      // from the name and adds pixel width, height and distance, which the name cannot hold. Time
      // and count still come from the name.
      string camInfo = CommonClass.MetaCamInfo(fileName);
      if (!string.IsNullOrEmpty(camInfo))
      {
        CommonClass.DeviceStatus deviceStatus = CommonClass.decodeCamInfoTag(camInfo);
        lensType = deviceStatus.lensType;
        lensFocus = deviceStatus.lensFocus;
        scopeMode = deviceStatus.scopeMode;
        lensDriver = deviceStatus.lensDriver;
        pixwidth = deviceStatus.pixWidth;
        pixheight = deviceStatus.pixHeight;
        pixdist = deviceStatus.pixDist;
      }
      mInfo = new CommonClass.MediaFileInfo(new DateTime(year, month, day, hour, minute, second), lensDriver, lensType, lensFocus, scopeMode, count)
      {
        pixwidth = pixwidth,
        pixheight = pixheight,
        pixdist = pixdist
      };
      return 0;
    }

    /// <summary>
    /// Builds mediaDir\prefix\yyyy\MM\dd\yyyy-MM-dd-HH-mm-ss-lens-focus-mode-count plus extension,
    /// the ten-token layout MediaNameParse reads.
    /// </summary>
    public static string MediaNameBuild(
      string mediaDir,
      string prefix,
      CommonClass.MediaFileInfo mInfo)
    {
      string extension = CommonClass.DEF_IMAGE_EXT;
      int lensCode = 0;
      string directory = mediaDir + "\\" + prefix + "\\" + mInfo.dateTime.Year.ToString("D4") + "\\" + mInfo.dateTime.Month.ToString("D2") + "\\" + mInfo.dateTime.Day.ToString("D2");
      // With a zero driver upper nibble, the type is written as is. Otherwise bits 4 to 5 of the
      // driver move to bits 6 to 7 above the low 6 bits of type; for example, driver 32 and type 5
      // give 128 | 5 = 133.
      if ((mInfo.driver & 240) == 0)
        lensCode = mInfo.type;
      else
        lensCode = (mInfo.driver & 48) << 2 | mInfo.type & 63;
      // The video prefix is the only case that uses ".png"; every other prefix gets DEF_IMAGE_EXT.
      if (prefix == CommonClass.VIDEODIR_NAME)
        extension = ".png";
      // The Replace collapses the doubled separator produced when mediaDir already ends with a
      // backslash.
      return (directory + "\\" + mInfo.dateTime.ToString("yyyy-MM-dd-HH-mm-ss") + "-" + lensCode + "-" + mInfo.focus + "-" + mInfo.mode + "-" + mInfo.count.ToString() + extension).Replace("\\\\", "\\");
    }

    /// <summary>
    /// Returns "yyyy/MM/dd", CRLF, then a 12-hour "AM hh:mm:ss" line with an optional "_NN" count
    /// suffix. Names failing MediaNameValidate give an empty string.
    /// </summary>
    public static string BuildAlias(string name)
    {
      if (!CommonClass.MediaNameValidate(name))
        return "";
      string ampm = "AM";
      if (string.IsNullOrEmpty(name))
        return ampm + " 00:00:00";
      string[] tokens = Path.GetFileNameWithoutExtension(name).Split('-');
      int length = tokens.Length;
      int year = 0;
      if (length > 0 && !string.IsNullOrEmpty(tokens[0]))
        year = Convert.ToInt32(tokens[0]);
      int month = 0;
      if (length > 1 && !string.IsNullOrEmpty(tokens[1]))
        month = Convert.ToInt32(tokens[1]);
      int day = 0;
      if (length > 2 && !string.IsNullOrEmpty(tokens[2]))
        day = Convert.ToInt32(tokens[2]);
      int hour = 0;
      if (length > 3 && !string.IsNullOrEmpty(tokens[3]))
        hour = Convert.ToInt32(tokens[3]);
      // Hour, minute and second values outside their checked ranges are shown as 0 instead of
      // failing.
      if (hour < 0 || hour > 24)
        hour = 0;
      int minute = 0;
      if (length > 4 && !string.IsNullOrEmpty(tokens[4]))
        minute = Convert.ToInt32(tokens[4]);
      if (minute < 0 || minute > 60)
        minute = 0;
      int second = 0;
      if (length > 5 && !string.IsNullOrEmpty(tokens[5]))
        second = Convert.ToInt32(tokens[5]);
      if (second < 0 || second > 60)
        second = 0;
      int count = 0;
      // The count is read only from token 9, so names with fewer than ten tokens never get a
      // suffix.
      if (length > 9 && !string.IsNullOrEmpty(tokens[9]))
        count = Convert.ToInt32(tokens[9]);
      // A count of 0, a negative count or a count of 100 or more produces no suffix.
      if (count < 0 || count >= 100)
        count = 0;
      string suffix = "";
      if (count > 0)
        suffix = "_" + count.ToString("D2");
      // Hour 12 is PM 12 and hours 13 to 24 become PM 1 to 12. For example, tokens 15-04-09
      // with count 3 render as "PM 03:04:09_03".
      if (hour >= 12)
      {
        if (hour > 12)
          hour -= 12;
        ampm = "PM";
      }
      return year.ToString("D4") + "/" + month.ToString("D2") + "/" + day.ToString("D2") + "\r\n" + ampm + " " + hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2") + suffix;
    }

    /// <summary>
    /// Creates every level of mediaBaseDir\mediaPrefix\yyyy\MM\dd one segment at a time and returns
    /// the final directory's full path.
    /// </summary>
    public static string MediaDirCreate(string mediaBaseDir, string mediaPrefix, DateTime dateTime)
    {
      string path = mediaBaseDir + "\\" + mediaPrefix + "\\" + string.Format("{0:0000}", dateTime.Year) + "\\" + string.Format("{0:00}", dateTime.Month) + "\\" + string.Format("{0:00}", dateTime.Day);
      string[] parts = path.Split('\\');
      for (int index = 0; index < parts.Length; ++index)
      {
        // A drive-letter first segment becomes an extended-length root, so "C:" turns into
        // "\\?\C:\", and each later level is combined onto the previous one. A first segment
        // without a colon is kept as is.
        if (index == 0 && parts[index].Contains(":"))
          parts[index] = "\\\\?\\" + parts[index] + "\\";
        else if (index > 0)
          parts[index] = Path.Combine(parts[index - 1], parts[index]);
        if (!Directory.Exists(parts[index]))
          Directory.CreateDirectory(parts[index]);
      }
      // The returned path is built from the plain path without the "\\?\" prefix, with doubled
      // backslashes collapsed.
      return new DirectoryInfo(path).FullName.Replace("\\\\", "\\");
    }

    /// <summary>
    /// ext is given without a dot, so ("a\b.jpg", "png") gives "a\b.png". The backslash is always
    /// used as the separator.
    /// </summary>
    public static string MediaChangePathExtension(string filePath, string ext) => Path.GetDirectoryName(filePath) + "\\" + Path.GetFileNameWithoutExtension(filePath) + "." + ext;

    /// <summary>
    /// Produces slash-separated CODE:value pairs, such as "SM:1/LF:..../PD:0.125". PD has three
    /// decimals formatted with the current culture, which decodeCamInfoTag also uses to read it
    /// back.
    /// </summary>
    public static string encodeCamInfoTag(CommonClass.DeviceStatus focusInfo)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("SM:" + focusInfo.scopeMode.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("LF:" + focusInfo.lensFocus.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("OR:" + focusInfo.outRange.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("DZ:" + focusInfo.digiZoom.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("LD:" + focusInfo.lensDriver.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("LT:" + focusInfo.lensType.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("PW:" + focusInfo.pixWidth.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("PH:" + focusInfo.pixHeight.ToString());
      stringBuilder.Append("/");
      stringBuilder.Append("PD:" + focusInfo.pixDist.ToString("F3"));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Pairs may appear in any order. The first two characters are the code, and the value starts
    /// at index 3 after the colon. Unknown codes are ignored and absent codes stay 0. A token
    /// shorter than two characters or a non-numeric value throws.
    /// </summary>
    public static CommonClass.DeviceStatus decodeCamInfoTag(string sMsg)
    {
      CommonClass.DeviceStatus deviceStatus = default(CommonClass.DeviceStatus);
      string[] tokens = sMsg.Split('/');
      for (int index = 0; index < tokens.Length; ++index)
      {
        string code = tokens[index].Substring(0, 2);
        if (code.Equals("SM"))
          deviceStatus.scopeMode = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("LF"))
          deviceStatus.lensFocus = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("OR"))
          deviceStatus.outRange = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("DZ"))
          deviceStatus.digiZoom = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("LD"))
          deviceStatus.lensDriver = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("LT"))
          deviceStatus.lensType = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("PD"))
          deviceStatus.pixDist = Convert.ToSingle(tokens[index].Substring(3));
        else if (code.Equals("PW"))
          deviceStatus.pixWidth = Convert.ToInt32(tokens[index].Substring(3));
        else if (code.Equals("PH"))
          deviceStatus.pixHeight = Convert.ToInt32(tokens[index].Substring(3));
      }
      return deviceStatus;
    }

    public static string FilePathToFileUrl(string filePath)
    {
      StringBuilder stringBuilder = new StringBuilder();
      for (int index = 0; index < filePath.Length; ++index)
      {
        char ch = filePath[index];
        if (ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch >= '0' && ch <= '9' || ch == '+' || ch == '/' || ch == ':' || ch == '.' || ch == '-' || ch == '_' || ch == '~' || ch > 255)
        {
          stringBuilder.Append(ch);
        }
        else
        {
          if (ch == Path.DirectorySeparatorChar || ch == Path.AltDirectorySeparatorChar)
            stringBuilder.Append('/');
          else
            stringBuilder.Append(string.Format("%{0:X2}", (int) ch));
        }
      }
      if (stringBuilder.Length >= 2 && stringBuilder[0] == '/' && stringBuilder[1] == '/')
        stringBuilder.Insert(0, "file:");
      else
        stringBuilder.Insert(0, "file:///");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Mails the file at AppLogPath as an application/octet-stream attachment, copying its
    /// creation, write and access times into the content disposition. The SMTP client uses the
    /// default network credentials, and send errors go to the console before the attachment is
    /// disposed.
    /// </summary>
    public static void CreateMessageWithAttachment(string server)
    {
      string attachmentpath = CommonClass.AppLogPath;
      MailMessage message = new MailMessage("jane@contoso.com", "ben@contoso.com", "Quarterly data report.", "See the attached spreadsheet.");
      Attachment attachment = new Attachment(attachmentpath, "application/octet-stream");
      ContentDisposition contentDisposition = attachment.ContentDisposition;
      contentDisposition.CreationDate = File.GetCreationTime(attachmentpath);
      contentDisposition.ModificationDate = File.GetLastWriteTime(attachmentpath);
      contentDisposition.ReadDate = File.GetLastAccessTime(attachmentpath);
      message.Attachments.Add(attachment);
      SmtpClient smtpClient = new SmtpClient(server);
      smtpClient.Credentials = CredentialCache.DefaultNetworkCredentials;
      try
      {
        smtpClient.Send(message);
      }
      catch (Exception ex)
      {
        Console.WriteLine("Exception caught in CreateMessageWithAttachment(): {0}", ex.ToString());
      }
      attachment.Dispose();
    }

    /// <summary>
    /// Bits 4 to 5 of lensDriver select the table: 1 gives RULER_SUPERTEX_01, 2 gives
    /// RULER_MAXIM_01, and 0 or 3 gives RULERS_LEGACY.
    /// </summary>
    public static double[,,] RulerSelectTable(int lensDriver)
    {
      switch (lensDriver >> 4 & 3)
      {
        case 1:
          return RulerTable.RULER_SUPERTEX_01;
        case 2:
          return RulerTable.RULER_MAXIM_01;
        default:
          return RulerTable.RULERS_LEGACY;
      }
    }

    /// <summary>
    /// Uses the same driver bits as RulerSelectTable, so ruler and range tables always come from
    /// the same family.
    /// </summary>
    public static int[,] RulerRangeTable(int lensDriver)
    {
      switch (lensDriver >> 4 & 3)
      {
        case 1:
          return RulerTable.RANGE_SUPERTEX_01;
        case 2:
          return RulerTable.RANGE_MAXIM_01;
        default:
          return RulerTable.RANGE_LEGACY;
      }
    }

    /// <summary>
    /// lensType is a 1-based row of the selected ruler table, so type 0 or any type beyond the row
    /// count is rejected.
    /// </summary>
    public static bool CheckRulerTable(int lensDriver, int lensType)
    {
      int count = CommonClass.RulerSelectTable(lensDriver).GetUpperBound(0) + 1;
      int index = lensType - 1;
      return index >= 0 && index < count;
    }

    /// <summary>
    /// Only modes 0, 1, 2 and 4 are checked. Any other mode counts as in range. Columns 0 and 1 of
    /// the range row are the inclusive minimum and maximum focus.
    /// </summary>
    public static bool RulerCheckRange(int mode, int driver, int focus)
    {
      int[,] rangeTable = CommonClass.RulerRangeTable(driver);
      int count = rangeTable.GetUpperBound(0) + 1;
      int index = CommonClass.ScopeModeIndex(mode);
      bool outOfRange = false;
      if (mode >= 0 && mode <= 2 || mode == 4)
      {
        if (index < 0 || index >= count || focus < rangeTable[index, 0] || focus > rangeTable[index, 1])
          outOfRange = true;
      }
      return !outOfRange;
    }

    /// <summary>
    /// Returns 0.0 when lensType has no row in the selected table. Otherwise it interpolates the
    /// ruler value for the focus within the row and ScopeModeIndex column.
    /// </summary>
    public static double FocusToRuler(int lensDriver, int lensType, int scopeMode, int focus)
    {
      double[,,] rulerTable = CommonClass.RulerSelectTable(lensDriver);
      int[] focusValue = RulerTable.FOCUS_VALUE;
      int count = rulerTable.GetUpperBound(0) + 1;
      int typeIndex = lensType - 1;
      if (typeIndex < 0 || typeIndex >= count)
        return 0.0;
      int modeIndex = CommonClass.ScopeModeIndex(scopeMode);
      int focusIndex = 0;
      // Advances while focus is below the current FOCUS_VALUE entry, stopping at the first entry
      // not above focus or at the last entry.
      while (focusIndex < focusValue.Length - 1 && focus < focusValue[focusIndex])
        ++focusIndex;
      double ruler = rulerTable[typeIndex, modeIndex, focusIndex];
      double delta = 0.0;
      if (focusIndex > 0)
      {
        // With entries 200 then 100 and focus 150, the ratio is 50 / -100 = -0.5, so the result is
        // the midpoint of the two ruler values. Index 0 returns the first value unchanged, and a
        // focus below the last entry extrapolates past it.
        double ratio = (double) (focus - focusValue[focusIndex]) / (focusValue[focusIndex] - focusValue[focusIndex - 1]);
        double previous = rulerTable[typeIndex, modeIndex, focusIndex - 1];
        delta = (ruler - previous) * ratio;
      }
      return ruler + delta;
    }

    /// <summary>
    /// Euclidean distance between the two points.
    /// </summary>
    public static double GetDistance(double x1, double y1, double x2, double y2) => Math.Sqrt(Math.Pow(x2 - x1, 2.0) + Math.Pow(y2 - y1, 2.0));

    /// <summary>
    /// Two lowercase hex digits per byte with no separators; for example, {0x0A, 0xFF} gives
    /// "0aff".
    /// </summary>
    public static string ByteArrayToString(byte[] arr)
    {
      StringBuilder stringBuilder = new StringBuilder(arr.Length * 2);
      foreach (byte value in arr)
        stringBuilder.AppendFormat("{0:x2}", value);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Either hex case is accepted. An odd-length string throws on the final single-character
    /// Substring.
    /// </summary>
    public static byte[] StringToByteArray(string hex)
    {
      int length = hex.Length;
      byte[] byteArray = new byte[length / 2];
      for (int startIndex = 0; startIndex < length; startIndex += 2)
        byteArray[startIndex / 2] = Convert.ToByte(hex.Substring(startIndex, 2), 16);
      return byteArray;
    }

    /// <summary>
    /// BlockCopy copies raw memory, so each int is laid out in the machine's byte order, which is
    /// little-endian on x86, making 1 into 01 00 00 00.
    /// </summary>
    public static byte[] ArrayIntToByte(int[] arr)
    {
      byte[] bytes = new byte[arr.Length * 4];
      Buffer.BlockCopy(arr, 0, bytes, 0, bytes.Length);
      return bytes;
    }

    /// <summary>
    /// The byte length must be a multiple of 4. Otherwise the destination is too small for
    /// arr.Length bytes and BlockCopy throws.
    /// </summary>
    public static int[] ArrayByteToInt(byte[] arr)
    {
      int[] values = new int[arr.Length / 4];
      Buffer.BlockCopy(arr, 0, values, 0, arr.Length);
      return values;
    }

    public struct UserRect
    {
      public int ItemId;
      public int X;
      public int Y;
      public int Width;
      public int Height;
    }
  }
}
