/*
 * Checks that FFmpegManager turns raw frames into MP4 files, whether the frames come from a live
 * camera, from synthetic bottom-up DIB buffers of 24 or 32 bits, or from Bitmaps. Each test fills
 * an EncodeInfo, calls Start, feeds frames and calls Stop. It then judges the file only through
 * the ffprobe and ffmpeg command-line tools, which Run starts and which must be on PATH. Probe
 * checks codec, size and frame count; TopBottomRed decodes the frames to RGB and checks which half
 * is red, so a flipped picture fails.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DirectShowCamera;
using FFmpegManagerLib;
using Xunit;

namespace Valmelin.Tests
{
    public class FFmpegManagerTests
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        // A picture red in its top half and blue in its bottom half, as the camera's bottom-up DIB.
        private static byte[] Dib(int width, int height, int bitCount)
        {
            // Rows are padded to a multiple of four bytes: width 320 at 24 bits gives (7680 + 31)
            // / 32 * 4 = 960 bytes per row, and at 32 bits 1280.
            int bpp = bitCount / 8, stride = (width * bitCount + 31) / 32 * 4;
            byte[] dib = new byte[stride * height];
            // Row 0 is the bottom of the picture in a bottom-up DIB, so the lower rows set byte 0
            // (blue) of each pixel and the upper rows byte 2 (red).
            for (int row = 0; row < height; row++)
                for (int x = 0; x < width; x++)
                    dib[row * stride + x * bpp + (row < height / 2 ? 0 : 2)] = 255;   // B below, R above
            return dib;
        }

        private static Bitmap Picture(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, width, height / 2);
            }
            return bmp;
        }

        private static void Encode(FFmpegManager encoder, byte[] dib, int bitCount, int count)
        {
            // The array is pinned so the address handed to EncodeFrame stays fixed while the
            // garbage collector runs; the same buffer is sent count times, then unpinned.
            GCHandle h = GCHandle.Alloc(dib, GCHandleType.Pinned);
            for (int i = 0; i < count; i++)
                encoder.EncodeFrame(h.AddrOfPinnedObject(), dib.Length, bitCount);
            h.Free();
        }

        private static byte[] Run(string program, string args)
        {
            var p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true });
            var output = new MemoryStream();
            // Standard output is read to its end before waiting, so a child that writes more than
            // the pipe holds cannot block forever.
            p.StandardOutput.BaseStream.CopyTo(output);
            p.WaitForExit();
            return output.ToArray();
        }

        // codec,width,height,frames
        internal static string Probe(string file)
        {
            return Encoding.ASCII.GetString(Run("ffprobe", "-v error -select_streams v:0 -count_frames -show_entries stream=codec_name,width,height,nb_read_frames -of csv=p=0 \"" + file + "\"")).Trim();
        }

        // Whether the top and the bottom row of the decoded frames are red ("R-": top only), each
        // distinct answer once.
        private static string TopBottomRed(string file, int width, int height)
        {
            byte[] rgb = Run("ffmpeg", "-v error -i \"" + file + "\" -f rawvideo -pix_fmt rgb24 -");
            int size = width * height * 3;
            // Each frame is size bytes; byte 0 is the red of the top-left pixel and size - width *
            // 3 the red of the first pixel in the last row, e.g. 230400 - 960 = 229440 for 320 x
            // 240.
            return string.Join(" ", Enumerable.Range(0, rgb.Length / size).Select(f =>
                (rgb[f * size] > 128 ? "R" : "-") + (rgb[f * size + size - width * 3] > 128 ? "R" : "-")).Distinct());
        }

        [Fact]
        public void FramesFromTheCameraBecomeAnMp4WithEveryFrame()
        {
            string file = Path.Combine(Dir, "rec-camera.mp4");
            File.Delete(file);
            using (Form form = new Form { ClientSize = new Size(320, 240) })
            {
                form.Show();
                DsCamera camera = new DsCamera();
                camera.SetVideoSource(DsCamera.EnumVideoSource(null).First());
                Resolution resolution = camera.VideoSource[0][camera.FrameIndex(0, 640, 480)];
                EncodeInfo info;
                info.filepath = file;
                info.width = resolution.Width;
                info.height = resolution.Height;
                info.fps = (int)resolution.AvgFps;
                info.encoder = 0;
                info.bitrate = 0;
                info.qualopt = 0;
                info.rotate = 0;
                var encoder = new FFmpegManager();
                encoder.Start(info);

                // As the recorder and the main window hand on the camera's raw frames.
                int frames = 0;
                camera.frameEventHandler += (sender, e) =>
                {
                    // Only the first 20 non-empty frames are encoded, the count Probe must later
                    // report.
                    if (frames < 20 && e.BufPtr != IntPtr.Zero && e.BufLen > 0)
                    {
                        encoder.EncodeFrame(e.BufPtr, e.BufLen, e.BitCount);
                        frames++;
                    }
                };
                Assert.Equal(0, camera.Start(form, resolution));
                MessageLoop.Until(() => frames >= 20, 5000);
                // The camera stops before the encoder, so no frame callback reaches EncodeFrame
                // after the file is closed.
                camera.Stop();
                encoder.Stop();
                camera.Dispose();
                Assert.Equal("h264,640,480,20", Probe(file));
            }
        }

        [Fact]
        public void CameraBuffersAndBitmapsBecomeAnMp4OfTheirSizeAndCount()
        {
            string file = Path.Combine(Dir, "rec-h264.mp4");
            File.Delete(file);
            EncodeInfo info;
            // The path is joined with a backslash, yet Probe reads the file at its Path.Combine
            // location, so the encoder has to resolve this form.
            info.filepath = Dir + "\\rec-h264.mp4";   // as the recorder joins it
            info.width = 320;
            info.height = 240;
            info.fps = 30;
            info.encoder = 2;
            info.bitrate = 0;
            info.qualopt = 1;
            info.rotate = 0;

            var encoder = new FFmpegManager();
            encoder.Start(info);
            Assert.Equal("libx264", encoder.EncoderName());
            Encode(encoder, Dib(320, 240, 24), 24, 10);
            Encode(encoder, Dib(320, 240, 32), 32, 10);
            using (Bitmap bmp = Picture(320, 240))
                for (int i = 0; i < 10; i++)
                    encoder.EncodeImage(bmp);
            // Stop is called twice, so the test also requires a repeated Stop to return without
            // throwing.
            encoder.Stop();
            encoder.Stop();

            // Thirty frames in all (10 + 10 + 10), whichever input they came from.
            Assert.Equal("h264,320,240,30", Probe(file));
            Assert.Equal("R-", TopBottomRed(file, 320, 240));
            // libx264 writes its settings into the stream, so the constant-quality value that
            // qualopt 1 selects can be found in the file's bytes.
            Assert.Contains("crf=23.0", Encoding.ASCII.GetString(File.ReadAllBytes(file)));   // Good
        }

        [Fact]
        public void H265WithBitrateAndRotationReachFfmpeg()
        {
            string file = Path.Combine(Dir, "rec-h265.mp4");
            File.Delete(file);
            EncodeInfo info;
            info.filepath = file;
            info.width = 640;
            info.height = 480;
            info.fps = 15;
            info.encoder = 1;
            info.bitrate = 800;
            info.qualopt = 0;
            info.rotate = 1;

            var encoder = new FFmpegManager();
            encoder.Start(info);
            Encode(encoder, Dib(640, 480, 24), 24, 12);
            encoder.Stop();

            Assert.True(encoder.EncoderName() == "libx265" || encoder.EncoderName().StartsWith("hevc_"), encoder.EncoderName());
            Assert.Equal("hevc,640,480,12", Probe(file));
            // With rotate 1 the red half must come out at the bottom of every frame.
            Assert.Equal("-R", TopBottomRed(file, 640, 480));
            // The bitrate appears in the file only through libx265's settings string, so a hevc_
            // hardware encoder is not checked for it.
            if (encoder.EncoderName() == "libx265")
                Assert.Contains("bitrate=800", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
        }
    }
}
