using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using CommonUtilsLib;

namespace FFmpegManagerLib
{
    /// <summary>
    /// Records frames into an MP4 file through the ffmpeg program. Start launches ffmpeg reading
    /// raw BGR24 frames of width x height on its standard input; EncodeFrame and EncodeImage write
    /// one frame each, from the camera thread; Stop closes the input and waits until the file is
    /// complete.
    /// </summary>
    public class FFmpegManager
    {
        // Hardware encoders are tried in this order before the software one. These name parts are
        // the ones the recorder shows as "GPU : NVidia/Radeon/Intel".
        private static readonly string[] HW_ENCODERS = { "nvenc", "amf", "qsv" };
        // Constant quality per quality option: Normal, Good, Best.
        private static readonly int[] QUALITY = { 28, 23, 18 };

        private Process ffmpeg;
        private Stream input;
        private EncodeInfo info;
        private string encoderName = "";
        private byte[] frame;
        private readonly object lockObject = new object();

        public void Start(EncodeInfo encodeInfo)
        {
            info = encodeInfo;
            encoderName = SelectEncoder(info.encoder);
            frame = new byte[info.width * info.height * 3];

            string args = "-hide_banner -loglevel error -y -f rawvideo -pix_fmt bgr24"
                + " -s " + info.width + "x" + info.height + " -framerate " + info.fps + " -i -";
            if (info.rotate != 0)
            {
                args += " -vf hflip,vflip";
            }
            args += " -c:v " + encoderName + RateOptions();
            if (encoderName == "libx265")
            {
                args += " -x265-params log-level=error";   // x265 logs on its own otherwise
            }
            // Hardware encoders all take NV12; the software ones need 4:2:0 to stay playable.
            args += " -pix_fmt " + (encoderName.StartsWith("lib") ? "yuv420p" : "nv12");
            args += " -f mp4 \"" + info.filepath.Replace('\\', '/') + "\"";
            CommonUtils.PrintLine("ffmpeg " + args);

            // Under the lock, so a camera frame arriving meanwhile waits for the input stream.
            lock (lockObject)
            {
                ffmpeg = new Process();
                ffmpeg.StartInfo = new ProcessStartInfo("ffmpeg", args)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardError = true
                };
                ffmpeg.ErrorDataReceived += (s, e) => { if (e.Data != null) CommonUtils.PrintLine("ffmpeg: " + e.Data); };
                ffmpeg.Start();
                ffmpeg.BeginErrorReadLine();
                input = ffmpeg.StandardInput.BaseStream;
            }
        }

        public void Stop()
        {
            lock (lockObject)
            {
                if (ffmpeg == null)
                {
                    return;
                }
                input.Close();
                ffmpeg.WaitForExit();
                ffmpeg.Close();
                ffmpeg = null;
            }
        }

        /// <summary>
        /// The ffmpeg encoder in use (e.g. "libx264", "hevc_nvenc"); empty before Start.
        /// </summary>
        public string EncoderName()
        {
            return encoderName;
        }

        public void EncodeImage(Bitmap image)
        {
            lock (lockObject)
            {
                if (ffmpeg == null)
                {
                    return;
                }
                Bitmap bitmap = (image.Width == info.width && image.Height == info.height) ? image : new Bitmap(image, info.width, info.height);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, info.width, info.height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                int rowLen = info.width * 3;
                for (int y = 0; y < info.height; y++)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), frame, y * rowLen, rowLen);
                }
                bitmap.UnlockBits(data);
                if (bitmap != image)
                {
                    bitmap.Dispose();
                }
                input.Write(frame, 0, frame.Length);
            }
        }

        /// <summary>
        /// buf is the sample grabber's buffer: a bottom-up DIB of width x height with bitCount 24
        /// or 32, its rows padded to 4 bytes. A buffer too short for that is skipped.
        /// </summary>
        public void EncodeFrame(IntPtr buf, int len, int bitCount)
        {
            lock (lockObject)
            {
                int bpp = bitCount / 8;
                int stride = (info.width * bitCount + 31) / 32 * 4;
                if (ffmpeg == null || bpp < 3 || len < stride * info.height)
                {
                    return;
                }
                int rowLen = info.width * 3;
                byte[] row = (bpp == 3) ? null : new byte[stride];
                for (int y = 0; y < info.height; y++)
                {
                    // The last row in memory is the top of the picture.
                    IntPtr src = IntPtr.Add(buf, (info.height - 1 - y) * stride);
                    if (row == null)
                    {
                        Marshal.Copy(src, frame, y * rowLen, rowLen);
                        continue;
                    }
                    Marshal.Copy(src, row, 0, stride);
                    for (int x = 0, d = y * rowLen; x < info.width; x++, d += 3)
                    {
                        frame[d] = row[x * bpp];
                        frame[d + 1] = row[x * bpp + 1];
                        frame[d + 2] = row[x * bpp + 2];
                    }
                }
                input.Write(frame, 0, frame.Length);
            }
        }

        /// <summary>
        /// X264 is always the CPU encoder. H.264 and H.265 take the first hardware encoder that
        /// opens here, else the CPU one.
        /// </summary>
        private static string SelectEncoder(int encoder)
        {
            if (encoder == 2)
            {
                return "libx264";
            }
            string codec = (encoder == 1) ? "hevc" : "h264";
            foreach (string hw in HW_ENCODERS)
            {
                Process probe = Process.Start(new ProcessStartInfo("ffmpeg",
                    "-hide_banner -loglevel quiet -f lavfi -i nullsrc=s=256x256 -frames:v 1 -pix_fmt nv12 -c:v " + codec + "_" + hw + " -f null -")
                    { UseShellExecute = false, CreateNoWindow = true });
                probe.WaitForExit();
                if (probe.ExitCode == 0)
                {
                    return codec + "_" + hw;
                }
            }
            return (encoder == 1) ? "libx265" : "libx264";
        }

        /// <summary>
        /// A bitrate above 0 gives constant bitrate in kbps; otherwise the quality option gives
        /// constant quality in the encoder's own terms.
        /// </summary>
        private string RateOptions()
        {
            string preset = encoderName.StartsWith("lib") ? " -preset veryfast" : "";
            if (info.bitrate > 0)
            {
                string kbps = info.bitrate + "k";
                return preset + " -b:v " + kbps + " -maxrate " + kbps + " -bufsize " + kbps;
            }
            int q = QUALITY[Math.Max(0, Math.Min(2, info.qualopt))];
            if (encoderName.EndsWith("nvenc"))
            {
                return " -rc vbr -cq " + q + " -b:v 0";
            }
            if (encoderName.EndsWith("amf"))
            {
                return " -rc cqp -qp_i " + q + " -qp_p " + q;
            }
            if (encoderName.EndsWith("qsv"))
            {
                return " -global_quality " + q;
            }
            return preset + " -crf " + q;
        }
    }
}
