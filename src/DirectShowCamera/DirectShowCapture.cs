/*
 * Data types for a DirectShow capture layer: frame event arguments, capture resolutions, video
 * inputs and device wrappers. A VideoSource is a list of ResolutionList objects, and each
 * ResolutionList is a list of Resolution entries with its own FourCC string. Both list types add
 * items through AddIfNew, which relies on List.Contains, so what counts as a duplicate depends on
 * how each element type defines equality. Resolution orders and compares entries by FourCC, width
 * and height. No other field takes part.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Drawing;
using DirectShowLib;
using CommonUtilsLib;

namespace DirectShowCamera
{
    /// <summary>
    /// フレーム取得用イベントハンドラのイベント引数
    /// </summary>
    public class FrameEventArgs : EventArgs
    {
        /// <summary>ビットマップ</summary>
        public Bitmap Bitmap { get; set; }
        /// <summary>バッファーメモリのポインタ</summary>
        public IntPtr BufPtr { get; set; }
        /// <summary>サンプリング時刻[ms]</summary>
        public double SampleTime { get; set; }
        /// <summary>画像サイズ</summary>
        public int Width = 0, Height = 0;
        /// <summary>ビットカウント</summary>
        public int BitCount = 0;
        /// <summary>バッファーサイズ</summary>
        public int BufLen = 0;
    }

    /// <summary>解像度</summary>
    public class Resolution : IComparable<Resolution>, IEquatable<Resolution>
    {
        /// <summary>デフォルトのFourCC</summary>
        const string FOURCC_DEFAULT = "MJPG";

        /// <summary>幅</summary>
        public int Width { get; set; }

        /// <summary>高さ</summary>
        public int Height { get; set; }

        /// <summary>4文字コード</summary>
        public string FourCC { get; set; }

        /// <summary>ビット数</summary>
        public int BitCount { get; set; }

        /// <summary>
        /// Neither GUID is used by CompareTo or Equals. Every constructor sets SubType to
        /// Guid.Empty, and MediaType keeps its default value, which is also Guid.Empty.
        /// </summary>
        public Guid MediaType;
        public Guid SubType;

        /// <summary>最初のFPS</summary>
        public Int64 MinFps { get; set; }

        /// <summary>平均FPS</summary>
        public Int64 AvgFps { get; set; }

        /// <summary>最後のFPS</summary>
        public Int64 MaxFps { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="fourCC">4文字コード</param>
        public Resolution(int width, int height, string fourCC)
        {
            Width = width;
            Height = height;
            FourCC = fourCC;
            // BitCount and the three FPS values start at zero here and stay that way until a
            // caller assigns them.
            BitCount = 0;
            MinFps = 0;
            AvgFps = 0;
            MaxFps = 0;
            SubType = Guid.Empty;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
            // The two-argument form falls back to the "MJPG" default FourCC.
            FourCC = FOURCC_DEFAULT;
            BitCount = 0;
            MinFps = 0;
            AvgFps = 0;
            MaxFps = 0;
            SubType = Guid.Empty;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Resolution()
        {
            // The parameterless form gives a 0x0 entry with the default FourCC.
            Width = 0;
            Height = 0;
            FourCC = FOURCC_DEFAULT;
            BitCount = 0;

            MinFps = 0;
            AvgFps = 0;
            MaxFps = 0;
            SubType = Guid.Empty;
        }

        /// <summary>
        /// 比較
        /// </summary>
        /// <param name="y">比較対象</param>
        /// <returns>比較結果</returns>
        public int CompareTo(Resolution y)
        {
            // Ordering is by FourCC first, then width, then height. For example, "MJPG" 1280x720
            // against "MJPG" 1920x1080 returns -1 because 1280 < 1920.
            Resolution x = this;

            int result = 0;

            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // A null argument sorts before any instance, so this returns 1.
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    /// 4文字コードの比較
                    if ((result = FourCC.CompareTo(y.FourCC)) != 0)
                    {
                        // FourCC must not be null here, because string.CompareTo is called on it
                        // directly. This comparison is culture-sensitive, unlike the == used in
                        // Equals.
                        return result;
                    }
                    else
                    if (x.Width > y.Width)
                    {
                        return 1;
                    }
                    else
                    if (x.Width < y.Width)
                    {
                        return -1;
                    }
                    else
                    {
                        // Widths are equal, so the heights decide. For example, 640x480 against
                        // 640x360 returns a positive value.
                        return (x.Height.CompareTo(y.Height));
                    }
                }
            }
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns>出力文字列</returns>
        public override string ToString()
        {
            // Produces the width, "x", the height and a trailing space, as in "1920x1080 ".
            // ToFullString adds one more space, giving "1920x1080  MJPG".
            return Width.ToString() + "x" + Height.ToString() + " ";
        }

        /// <summary>
        /// 対象を含めた全て文字列化
        /// </summary>
        /// <returns>出力文字列</returns>
        public string ToFullString()
        {
            return this.ToString() + " " + FourCC;
        }

        /// <summary>
        /// クローン生成
        /// </summary>
        /// <returns>生成結果</returns>
        public Resolution Clone()
        {
            // Only Width, Height and FourCC are copied. BitCount, the FPS values, MediaType and
            // SubType go back to the constructor defaults.
            return new Resolution(Width, Height) { FourCC = FourCC };
        }

        /// <summary>
        /// 等価比較
        /// </summary>
        /// <param name="other">比較対象</param>
        /// <returns>比較結果</returns>
        public bool Equals(Resolution other)
        {
            if (other == null)
            {
                return false;
            }
            // Equality uses the same three keys as CompareTo, with ordinal string comparison for
            // FourCC. Two entries that differ only in FPS or bit count are therefore equal.
            if (this.Height != other.Height
                || this.Width != other.Width
                || this.FourCC != other.FourCC
                )
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>解像度リスト</summary>
    public class ResolutionList : List<Resolution>
    {
        /// <summary>4文字コード</summary>
        public string FourCC { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ResolutionList()
        {
            // FourCC starts as an empty string rather than the Resolution default.
            FourCC = "";
        }

        /// <summary>
        /// 新しければ解像度リストに追加
        /// </summary>
        /// <param name="item">解像度</param>
        /// <returns>判定結果</returns>
        public bool AddIfNew(Resolution item)
        {
            // Contains uses Resolution.Equals through IEquatable. An entry with the same size and
            // FourCC is therefore rejected and false is returned. Accepted entries keep insertion
            // order.
            if (Contains(item))
            {
                return false;
            }
            Add(item);
            return true;
        }
    }

    /// <summary>ビデオ入力</summary>
    public class VideoInput
    {
        /// <summary>入力物理接続タイプのデフォルト値</summary>
        public static readonly PhysicalConnectorType PhysicalConnectorType_Default;

        /// <summary>デフォルトビデオ入力[Default]</summary>
        public static VideoInput Default { get { return new VideoInput(-1, PhysicalConnectorType_Default); } }
        /// <summary>インデックス</summary>
        public readonly int Index;
        /// <summary>タイプ</summary>
        public readonly PhysicalConnectorType Type;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="type">タイプ</param>
        public VideoInput(int index, PhysicalConnectorType type)
        {
            // The Default property passes index -1 with the default connector type, and it builds
            // a new instance on every access.
            this.Index = index;
            this.Type = type;
        }

        /// <summary>
        /// クローン生成
        /// </summary>
        /// <returns>クローン生成結果</returns>
        public VideoInput Clone()
        {
            return new VideoInput(Index, Type);
        }
    }

    /// <summary>ビデオ情報源</summary>
    public class VideoSource : List<ResolutionList>
    {
        public int VID;
        public int PID;

        /// <summary>デバイス名</summary>
        public string Name { get; set; }
        /// <summary>比較対象(?)</summary>
        public string DevicePath { get; set; }
        /// <summary>比較対象(?)</summary>
        public IMoniker Moniker { get; set; }
        public string DeviceAlias = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VideoSource()
        {
            // A new source starts with empty strings, a null Moniker and zero IDs, so it refers to
            // no device until these are filled in.
            Name = "";
            DevicePath = "";
            Moniker = null;
            VID = 0;
            PID = 0;
            DeviceAlias = "";
        }

        /// <summary>
        /// 新しければリストに追加
        /// </summary>
        /// <param name="item">追加対象</param>
        /// <returns>判定結果</returns>
        public bool AddIfNew(ResolutionList item)
        {
            // ResolutionList does not override Equals, so Contains compares references. The same
            // list object is rejected, but a separate list with identical entries is still added.
            if (Contains(item))
            {
                return false;
            }
            Add(item);
            return true;
        }
    }

    /// <summary>音声情報源</summary>
    public class AudioSource
    {
        /// <summary>デバイス</summary>
        public DsDevice device;
    }

    /// <summary>
    /// Like AudioSource, this only holds a DsDevice field, which stays null until a caller assigns
    /// it.
    /// </summary>
    public class CodecSource
    {
        /// <summary>デバイス</summary>
        public DsDevice device;
    }
}
