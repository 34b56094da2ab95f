/*
 * Exercises DsCamera: listing sources with their formats and resolutions under a set number of
 * cameras, starting a camera into a control and receiving frames as bitmaps or as raw buffers,
 * starting when the renderer's Run fails, turning the overlay mixer off, and setting and reading
 * back a ProcAmp value. Each camera test opens the first plug-and-play source through OpenCamera,
 * starts it into a shown form or control, and disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DirectShowCamera;
using DirectShowLib;
using Xunit;

namespace Valmelin.Tests
{
    public class DsCameraTests
    {
        private static void WithCameras(int count, Action test)
        {
            // The variable holds only while the body runs; setting it to null in finally removes
            // it even when an assertion throws, so later tests see the default camera set.
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", count.ToString());
            try
            {
                test();
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            }
        }

        private static void PumpUntil(Func<bool> done)
        {
            MessageLoop.Until(done, 5000);
        }

        /// <summary>The first camera and its resolution of that size, as the recorder picks them.</summary>
        private static DsCamera OpenCamera(int width, int height, out Resolution resolution)
        {
            // The first source whose device path contains "device:pnp" is used, and the resolution
            // comes from its first format list (index 0), at the index FrameIndex gives for that
            // width and height.
            VideoSource source = DsCamera.EnumVideoSource(null).First(s => s.DevicePath.Contains("device:pnp"));
            DsCamera camera = new DsCamera();
            camera.SetVideoSource(source);
            resolution = camera.VideoSource[0][camera.FrameIndex(0, width, height)];
            return camera;
        }

        [Fact]
        public void EnumVideoSourceListsThePluggedCamerasWithTheirFormats()
        {
            WithCameras(2, () =>
            {
                List<VideoSource> sources = DsCamera.EnumVideoSource(null);
                Assert.Equal(2, sources.Count);
                VideoSource second = sources[1];
                Assert.Equal(0x636C, second.VID);
                Assert.Equal(0x9059, second.PID);
                Assert.Contains("vid_636c&pid_9059", second.DeviceAlias);
                Assert.Contains("&0001", second.DeviceAlias);
                Assert.Equal(new[] { "MJPG", "YUY2" }, second.Select(l => l.FourCC));
                // Resolution strings carry a trailing space, and the YUY2 list (index 1) holds
                // three sizes at 16 bits per pixel.
                Assert.Equal(new[] { "640x480 ", "1280x720 ", "1920x1080 " }, second[1].Select(r => r.ToString()));
                Assert.Equal(16, second[1][0].BitCount);
                Assert.Equal(30, second[0][2].AvgFps);
                Assert.Equal(MediaSubType.MJPG, second[0][2].SubType);

                // A piece of the device path picks one camera.
                Assert.Equal(second.DevicePath, DsCamera.EnumVideoSource("&0001#").Single().DevicePath);
            });
            // With no cameras the result is an empty list, not null, since Assert.Empty would
            // throw on null.
            WithCameras(0, () => Assert.Empty(DsCamera.EnumVideoSource(null)));
        }

        [Fact]
        public void StartedCameraDeliversFramesAsBitmapsAndBuffersUntilStopped()
        {
            using (Form form = new Form { ClientSize = new Size(320, 240) })
            {
                PictureBox preview = new PictureBox { Dock = DockStyle.Fill };
                form.Controls.Add(preview);
                form.Show();
                List<Bitmap> bitmaps = new List<Bitmap>();
                List<int> bufferLengths = new List<int>();
                EventHandler<FrameEventArgs> onFrame = (sender, e) =>
                {
                    // The handler may run on a thread other than the test's, hence the lock around
                    // both lists.
                    lock (bitmaps)
                    {
                        if (e.Bitmap != null)
                        {
                            bitmaps.Add(e.Bitmap);
                        }
                        else if (e.BufPtr != IntPtr.Zero && e.BitCount == 24)
                        {
                            bufferLengths.Add(e.BufLen);
                        }
                    }
                };

                Resolution resolution;
                DsCamera camera = OpenCamera(640, 480, out resolution);
                camera.frameEventHandler += onFrame;
                // With sample mode on, frames arrive as bitmaps; later, with it off, they arrive
                // as raw buffers, of which only the 24-bit ones are counted.
                camera.SetSampleMode(true);
                Assert.Equal(0, camera.Start(preview, resolution));
                PumpUntil(() => bitmaps.Count >= 3);
                Assert.True(camera.IsVideoStreaming());

                // The frame: colour bars, the frame counter's black box at the top left.
                Bitmap frame = bitmaps[2];
                Assert.Equal(new Size(640, 480), frame.Size);
                Assert.Equal(Color.FromArgb(0, 0, 0), frame.GetPixel(10, 10));
                Assert.NotEqual(Color.FromArgb(0, 0, 0), frame.GetPixel(320, 240));
                // ... and the renderer has drawn it, scaled, into the preview control.
                using (Bitmap shown = new Bitmap(preview.Width, preview.Height))
                {
                    preview.DrawToBitmap(shown, preview.ClientRectangle);
                    // The 640x480 frame is drawn at about half size into the 320x240 preview, so
                    // (6,6) there falls near (12,12) in the frame, inside the black box.
                    Assert.Equal(Color.FromArgb(0, 0, 0), shown.GetPixel(6, 6));
                }

                camera.Stop();
                // The count taken right after Stop must not grow during the 200 ms sleep, showing
                // that no frame is delivered once stopped.
                int count = bitmaps.Count;
                Thread.Sleep(200);
                Assert.Equal(count, bitmaps.Count);
                Assert.False(camera.IsVideoStreaming());

                camera.SetSampleMode(false);
                Assert.Equal(0, camera.Start(preview, resolution));
                PumpUntil(() => bufferLengths.Count >= 3);
                camera.Stop();
                // A 24-bit 640x480 buffer is 640*480*3 = 921600 bytes; each row of 1920 bytes is
                // already a multiple of four, so there is no row padding.
                Assert.Equal(640 * 480 * 3, bufferLengths[0]);
                camera.Dispose();
            }
        }

        [Fact]
        public void CameraStartsInVideoWindowModeAlsoWhenTheWindowlessGraphFailsToRun()
        {
            using (Form form = new Form())
            {
                form.Show();
                // Both window modes are tried with the renderer's Run forced to fail; Start must
                // still return 0 and frames must still arrive.
                foreach (bool windowMode in new[] { true, false })
                {
                    int frames = 0;
                    Resolution resolution;
                    DsCamera camera = OpenCamera(640, 480, out resolution);
                    camera.frameEventHandler += (sender, e) => Interlocked.Increment(ref frames);
                    camera.SetMode(true, windowMode, true);
                    // 0x80004005 does not fit in an int, so unchecked turns it into its negative
                    // bit pattern; the finally puts RunError back to 0 so that later cameras run
                    // normally.
                    VideoMixingRenderer9.RunError = unchecked((int)0x80004005);
                    try
                    {
                        Assert.Equal(0, camera.Start(form, resolution));
                    }
                    finally
                    {
                        VideoMixingRenderer9.RunError = 0;
                    }
                    PumpUntil(() => frames >= 3);
                    Assert.True(frames >= 3);
                    camera.Dispose();
                }
            }
        }

        [Fact]
        public void MixerTurnedOffHidesTheOverlay()
        {
            using (Form form = new Form())
            {
                form.Show();
                Resolution resolution;
                DsCamera camera = OpenCamera(640, 480, out resolution);
                Assert.Equal(0, camera.Start(form, resolution));
                VMR9AlphaBitmap overlay;
                camera._MixerBitmap.GetAlphaBitmapParameters(out overlay);
                // After Start the overlay bitmap is enabled, and setting MixerEnabled to false
                // must set its flags to Disable.
                Assert.NotEqual(VMR9AlphaBitmapFlags.Disable, overlay.dwFlags);

                camera.MixerEnabled = false;
                camera._MixerBitmap.GetAlphaBitmapParameters(out overlay);
                Assert.Equal(VMR9AlphaBitmapFlags.Disable, overlay.dwFlags);
                camera.Dispose();
            }
        }

        [Fact]
        public void ProcAmpValueSetIsReadBackWithinItsRange()
        {
            using (Form form = new Form())
            {
                form.Show();
                Resolution resolution;
                DsCamera camera = OpenCamera(1280, 720, out resolution);
                Assert.Equal(0, camera.Start(form, resolution));
                int brightness = (int)VideoProcAmpProperty.Brightness, min, max, step, def, value;
                VideoProcAmpFlags flags;
                Assert.Equal(0, camera.ProcAmpGetRange(brightness, out min, out max, out step, out def, out flags));
                // Since def < max is strict, setting max really changes the value, and max + 1
                // below lies past the range.
                Assert.True(min <= def && def < max);

                Assert.Equal(0, camera.ProcAmpSet(brightness, max, VideoProcAmpFlags.None));
                Assert.Equal(0, camera.ProcAmpGet(brightness, out value, out flags));
                Assert.Equal(max, value);
                // A value past the range is refused and the last one kept.
                Assert.True(camera.ProcAmpSet(brightness, max + 1, VideoProcAmpFlags.None) < 0);
                camera.ProcAmpGet(brightness, out value, out flags);
                Assert.Equal(max, value);

                // Brightness goes back to its default so the maximum set here is not left in
                // place.
                camera.ProcAmpSet(brightness, def, VideoProcAmpFlags.None);
                camera.Dispose();
            }
        }
    }
}
