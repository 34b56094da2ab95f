/*
 * Drives G-MediaRecorder's RecordingForm from tests, reaching its private controls and fields
 * through reflection and pumping the message loop until each expected effect appears. Start sets
 * the VALMELIN_CAMERAS variable and MainClass.args before building the form, so both must be in
 * place first. Each test then clears the variable in its finally block. The standalone test checks
 * the device lists, previews, records for about a second and probes the output file. The hosted
 * test records when the host's message arrives and checks the output file once the form closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DirectShowCamera;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>G-MediaRecorder's window as MainClass.Main starts it, standalone and hosted.</summary>
    public class RecorderTests
    {
        /// <summary>
        /// Trailing separators are trimmed so that Dir + "\\rec-hosted.avi" joins with a single
        /// backslash.
        /// </summary>
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        private static T Field<T>(RecordingForm form, string name)
        {
            // A wrong field name makes GetField return null, so the cast line throws rather than
            // returning a default.
            return (T)typeof(RecordingForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void PumpUntil(Func<bool> done)
        {
            // The wait stops after 10 seconds without failing; every caller asserts the same
            // condition afterwards.
            MessageLoop.Until(done, 10000);
        }

        private static void Pump(int ms)
        {
            MessageLoop.Run(ms);
        }

        // codec,width,height (frames are checked apart: their count depends on the machine's pace)
        private static string[] Probe(string file)
        {
            return FFmpegManagerTests.Probe(file).Split(',');
        }

        private static RecordingForm Start(int cameras, params string[] args)
        {
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", cameras.ToString());
            MainClass.args = args;
            RecordingForm form = new RecordingForm();
            form.Show();
            // One DoEvents lets the newly shown window handle its pending messages before the test
            // reads its controls.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void StandaloneListsTheCamerasPreviewsAndRecordsVideoTest()
        {
            string file = Path.Combine(Environment.CurrentDirectory, "video-test.mp4");
            File.Delete(file);
            RecordingForm form = Start(2);
            try
            {
                Assert.Equal(new object[] { "G1", "G1" }, Field<ComboBox>(form, "cbVideoDevice").Items.Cast<object>());
                Assert.Equal(new object[] { "MJPG", "YUY2" }, Field<ComboBox>(form, "cbVideoFormat").Items.Cast<object>());
                // The resolution items carry a trailing space, so the strings must match it
                // exactly.
                Assert.Equal(new object[] { "640x480 ", "1280x720 ", "1920x1080 " }, Field<ComboBox>(form, "cbVideoResolution").Items.Cast<object>());

                // Preview Start: the frames fill the preview (at 20,15 the frame counter's black box).
                PictureBox preview = Field<PictureBox>(form, "picRecPreview");
                Field<Button>(form, "btnPreviewStart").PerformClick();
                Func<Color> topLeft = () =>
                {
                    using (Bitmap shown = new Bitmap(preview.Width, preview.Height))
                    {
                        preview.DrawToBitmap(shown, preview.ClientRectangle);
                        return shown.GetPixel(20, 15);
                    }
                };
                // The pixel at 20,15 turns black only once frames are drawn. The assertion after
                // the wait makes a timeout fail with the colour seen.
                PumpUntil(() => topLeft() == Color.FromArgb(0, 0, 0));
                Assert.Equal(Color.FromArgb(0, 0, 0), topLeft());

                Field<Button>(form, "btnRecord").PerformClick();
                // Recording runs for about one second of pumped messages, so only a positive frame
                // count is required.
                Pump(1000);
                Field<Button>(form, "btnPreviewStop").PerformClick();

                string[] video = Probe(file);
                Assert.Equal(new[] { "h264", "640", "480" }, video.Take(3));
                Assert.True(int.Parse(video[3]) > 0, video[3]);
            }
            finally
            {
                form.Dispose();
                Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            }
        }

        [Fact]
        public void HostedRecordsTheGivenCameraOnRecordAndFinishesOnExit()
        {
            string file = Path.Combine(Dir, "rec-hosted.mp4");
            File.Delete(file);
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", "2");
            // Index 1 picks the second of the two cameras, so the later device-path check shows
            // the argument chose it over the first.
            string devicePath = DsCamera.EnumVideoSource(null)[1].DevicePath;
            RecordingForm form = Start(2, Process.GetCurrentProcess().Id.ToString(), "640x480x30x0x2000x0", "0", "0",
                devicePath, Dir + "\\rec-hosted.avi");
            try
            {
                Assert.False(Field<Button>(form, "btnRecord").Visible);

                // The host's WM_VALMELIN_RECORD, delivered to the window (messages don't cross processes here).
                const int WM_VALMELIN_RECORD = 0x8003;
                Message record = Message.Create(form.Handle, WM_VALMELIN_RECORD, IntPtr.Zero, IntPtr.Zero);
                // WndProc is protected, so the message is delivered through reflection on the
                // test's own thread.
                typeof(RecordingForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { record });
                Assert.Equal(devicePath, Field<DsCamera>(form, "vidChannel").VideoSource.DevicePath);

                // The indicator blinks on with the second tick of the elapsed time.
                Label time = Field<Label>(form, "lblRecTime");
                // Waiting for "00:00:01" covers the second tick, when the indicator is expected to
                // be visible.
                PumpUntil(() => time.Text == "00:00:01");
                Assert.Equal("00:00:01", time.Text);
                Assert.True(Field<Label>(form, "lblRecIndicator").Visible);

                Field<Button>(form, "btnRecExit").PerformClick();
                PumpUntil(() => form.IsDisposed);
                Assert.True(form.IsDisposed);

                string[] video = Probe(file);
                Assert.Equal(new[] { "h264", "640", "480" }, video.Take(3));
                Assert.True(int.Parse(video[3]) > 0, video[3]);
                // The raw file bytes are searched for "bitrate=2000" only when the encoder reports
                // libx264.
                if (form.EncoderName() == "libx264")
                {
                    Assert.Contains("bitrate=2000", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
                }
            }
            finally
            {
                form.Dispose();
                Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            }
        }
    }
}
