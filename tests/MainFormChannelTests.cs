/*
 * Drives the real main window through MainFormHost with virtual cameras, reaching its private
 * fields and methods by reflection and raising its mouse, key and window messages directly. Each
 * test opens the window with Open, which waits until the last channel's camera streams, then acts
 * through the toolbar, the channel context menu or sent messages and checks the window's state.
 * Dispose undoes what the window leaves process-wide, so that one test's settings do not reach the
 * next.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonUtilsLib;
using DirectShowCamera;
using SybeVia;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>
    /// The main window's channels: cameras found and previewed, selected, laid out, recorded,
    /// with rulers, rotation, resolution, and cameras coming and going.
    /// </summary>
    public class MainFormChannelTests : IDisposable
    {
        /// <summary>
        /// Set by Open and replaced in the closing test; Dispose disposes whichever window it holds
        /// last.
        /// </summary>
        private MainFormHost host;

        /// <summary>The window with that many cameras, once they all preview.</summary>
        private MainFormHost Open(int cameras)
        {
            // Settings left by other tests would be loaded; the window starts from none.
            File.Delete(Path.Combine(Application.StartupPath, "config.ini"));
            host = new MainFormHost(cameras);
            // Only the last channel, index cameras - 1 (channel 1 for two cameras), is awaited,
            // within PumpUntil's default 10 s.
            Assert.True(host.PumpUntil(() => Valid(cameras - 1) && Camera(cameras - 1).IsVideoStreaming()));
            return host;
        }

        public void Dispose()
        {
            // host stays null if Open throws before creating the window.
            if (host != null)
            {
                host.Dispose();
            }
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            // The window saves its settings on closing; the next test starts from none.
            File.Delete(Path.Combine(Application.StartupPath, "config.ini"));
            // The window's load and the tests change these statics.
            CommonClass.DEF_IMAGE_EXT = ".png";
            Array.Clear(CommonClass.IsRotated, 0, CommonClass.IsRotated.Length);
        }

        private object Channel(int i)
        {
            // The channel array is read as Array because its element type is not visible here;
            // GetValue returns the element as object.
            return host.Get<Array>("videoChannel").GetValue(i);
        }

        private T Field<T>(int i, string name)
        {
            object video = Channel(i);
            // GetField with no binding flags finds only public fields, so every name passed here
            // must be a public field of the channel.
            return (T)video.GetType().GetField(name).GetValue(video);
        }

        private DsCamera Camera(int i)
        {
            return Field<DsCamera>(i, "Camera");
        }

        private int Eid(int i)
        {
            object video = Channel(i);
            // eid is read through a property, unlike the fields above.
            return (int)video.GetType().GetProperty("eid").GetValue(video);
        }

        private bool Valid(int i)
        {
            return (bool)host.Call("IsCaptureDeviceValid", i);
        }

        private PictureBox Preview(int i)
        {
            return host.Get<PictureBox[]>("previewMain")[i];
        }

        private Button Toolbar(string name)
        {
            return host.Get<Button>(name);
        }

        /// <summary>Raises a control's event as Windows Forms does on the mouse or key input.</summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // Invoking the protected On* method runs the control's handlers at once on this
            // thread, with no real input or message round trip.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Standard Win32 message numbers, plus the two device-change event codes carried in
        /// wParam.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CONTEXTMENU = 0x007B;
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>The toolbar works once the first device check has enabled it.</summary>
        private void Click(string button)
        {
            // PerformClick does nothing on a disabled button, so the click waits until the window
            // enables it; the short pump afterwards lets work the click posted finish.
            Assert.True(host.PumpUntil(() => Toolbar(button).Enabled));
            Toolbar(button).PerformClick();
            host.Pump(100);
        }

        private bool[] VisiblePreviews()
        {
            return Enumerable.Range(0, 4).Select(i => Preview(i).Visible).ToArray();
        }

        /// <summary>Clicks the item of a preview's context menu, as opened on that preview.</summary>
        private void MenuClick(int channel, string menu, string item)
        {
            PictureBox preview = Preview(channel);
            // The right-button press comes first, as with a real click; the window updates the
            // menu's items on it, as the channel menu test shows by reading an item's text after
            // only this press.
            Raise(preview, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
            Point at = preview.PointToScreen(new Point(10, 10));
            // lParam carries the screen point with Y in the high 16 bits and X in the low: (120,
            // 300) becomes 300 << 16 | 120 = 19660920.
            Message m = Message.Create(preview.Handle, WM_CONTEXTMENU, preview.Handle, (IntPtr)((at.Y << 16) | at.X));
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(preview, new object[] { m });
            // SourceControl being this preview shows the menu really opened on it and not on
            // another channel.
            Assert.Same(preview, host.Get<ContextMenuStrip>(menu).SourceControl);
            host.Get<ToolStripMenuItem>(item).PerformClick();
            host.Pump(100);
        }

        [Fact]
        public void CamerasPreviewInTwoChannelsEachWithItsExtensionUnitAndAClickSelectsOne()
        {
            Open(2);
            // Two cameras fill the first two of the four previews.
            Assert.True(Preview(0).Visible && Preview(1).Visible && !Preview(2).Visible);
            Assert.True(Camera(0).IsVideoStreaming());
            // Each channel holds its own extension-unit id.
            Assert.True(Eid(0) > 0 && Eid(1) > 0 && Eid(0) != Eid(1));
            // Label suffixes count from 1, so _2 belongs to channel 1.
            Assert.Equal("Valmelin G1", host.Get<Label>("lbl_Device_Name_2").Text);

            Raise(Preview(1), "OnClick", EventArgs.Empty);
            Assert.Equal(1, host.Get<int>("ActiveChannel"));
            // The selected channel is the one drawn with a solid border.
            Assert.Equal(ButtonBorderStyle.Solid, host.Get<ButtonBorderStyle[]>("sBorderStyle")[1]);
            Assert.Equal(ButtonBorderStyle.None, host.Get<ButtonBorderStyle[]>("sBorderStyle")[0]);
        }

        [Fact]
        public void RecordMakesAnMp4OfTheActiveChannelWhileTheIndicatorBlinks()
        {
            Open(1);
            DateTime now = DateTime.Now;
            // Recordings go to Valmelin/Video/yyyy/MM/dd under the start-up folder, built from
            // today's date.
            string dir = Path.Combine(Application.StartupPath, "Valmelin", "Video", now.ToString("yyyy"), now.ToString("MM"), now.ToString("dd"));
            Click("btnMainToolbarRecord");
            Assert.True(Field<bool>(0, "isRecording"));
            Label indicator = host.Get<Label>("lblRecIndicator");
            bool sawOn = false, sawOff = false;
            // The single & keeps both sides evaluated on every poll, so sawOn and sawOff each
            // record whether the indicator was ever seen shown and hidden within 3 s; the result
            // is checked only after recording stops.
            host.PumpUntil(() => (sawOn |= indicator.Visible) & (sawOff |= !indicator.Visible), 3000);
            Click("btnMainToolbarRecord");
            Assert.True(sawOn && sawOff);
            Assert.False(Field<bool>(0, "isRecording") || indicator.Visible);

            // The newest MP4 in today's folder is taken as this recording; its still image sits
            // beside it under the same name.
            string mp4 = Directory.GetFiles(dir, "*.mp4").OrderBy(f => File.GetLastWriteTime(f)).Last();
            Assert.True(File.Exists(Path.ChangeExtension(mp4, ".png")));
            Process probe = Process.Start(new ProcessStartInfo("ffprobe", "-v error -show_entries stream=codec_type,width -of csv=p=0 \"" + mp4 + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            string stream = probe.StandardOutput.ReadToEnd().Trim();
            probe.WaitForExit();
            // The files and an emptied day folder are removed before the last assert, so a failing
            // probe leaves nothing behind.
            File.Delete(mp4);
            File.Delete(Path.ChangeExtension(mp4, ".png"));
            if (!Directory.EnumerateFileSystemEntries(dir).Any())
            {
                Directory.Delete(dir);
            }
            // ffprobe must report a single video stream 640 pixels wide.
            Assert.Equal("video,640", stream);
        }

        [Fact]
        public void ChannelViewsFullScreenAndEnlargedChannelComeAndGo()
        {
            Open(2);
            Click("btnMainToolbarOneChannel");
            Assert.Equal(new[] { true, false, false, false }, VisiblePreviews());
            Click("btnMainToolbarTwoChannel");
            Assert.Equal(new[] { true, true, false, false }, VisiblePreviews());
            // The four-channel button is hidden; its case still lays out four.
            host.Call("btnMainToolbar_Click", Toolbar("btnMainToolbarFourChannel"), EventArgs.Empty);
            // btnMainToolbar_Click is invoked directly above because PerformClick does nothing on
            // a hidden button.
            Assert.Equal(new[] { true, true, true, true }, VisiblePreviews());

            Click("btnMainToolbarFullScreen");
            Assert.Equal(FormBorderStyle.None, host.Form.FormBorderStyle);
            Assert.False(host.Get<Control>("pnlMainTop").Visible);
            Assert.Equal(0, host.Get<Control>("pnlMainView").Top);
            // Escape leaves full screen, restoring the sizable border and the top panel.
            host.Send(WM_KEYDOWN, (int)Keys.Escape, 0);
            host.Pump(100);
            Assert.Equal(FormBorderStyle.Sizable, host.Form.FormBorderStyle);
            Assert.True(host.Get<Control>("pnlMainTop").Visible);

            // A double-click both selects channel 1 and enlarges it alone.
            Raise(Preview(1), "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(1, host.Get<int>("ActiveChannel"));
            Assert.Equal(new[] { false, true, false, false }, VisiblePreviews());
            // The enlarged preview fills its parent's width except for the expand button.
            Assert.Equal(Preview(1).Parent.ClientSize.Width - host.Get<Control>("btnMainExpandLeft").Width, Preview(1).Width);
            // Escape also returns from the enlarged view to the four-channel layout set before.
            host.Send(WM_KEYDOWN, (int)Keys.Escape, 0);
            host.Pump(100);
            Assert.Equal(new[] { true, true, true, true }, VisiblePreviews());
        }

        [Fact]
        public void RulerOverlayRulerPropertiesAndRotation()
        {
            Open(1);
            PerPixelAlphaForm.AlphaForm ruler = Field<PerPixelAlphaForm.AlphaForm>(0, "osdRuler");
            Click("btnMainToolbarRuler");
            Assert.True(ruler.HorzRulerEnabled && ruler.VertRulerEnabled);
            // The ruler overlay is a separate window laid over the preview's screen rectangle.
            Assert.Equal(Preview(0).RectangleToScreen(Preview(0).ClientRectangle), ruler.Bounds);

            // The dialog is answered Apply with colour, width and length set.
            Timer answer = new Timer { Interval = 100 };
            // The timer is started before the menu click so its ticks run while the dialog is
            // open; ticks before the dialog exists return, and the first one that finds it stops
            // the timer.
            answer.Tick += (s, e) =>
            {
                RulerPropertyView view = Application.OpenForms.OfType<RulerPropertyView>().FirstOrDefault();
                if (view == null)
                {
                    return;
                }
                answer.Stop();
                view.RulerColor = Color.Blue;
                view.Controls.Find("ComboRulerThickness", true)[0].Text = "4";
                view.Controls.Find("txtRulerLength", true)[0].Text = "7";
                ((Button)view.Controls.Find("BtnRulerPropApply", true)[0]).PerformClick();
            };
            answer.Start();
            MenuClick(0, "mnuChannel", "mnuChannelRulerConfigItem");
            Assert.Equal(Color.Blue.ToArgb(), ruler.RulerColor.ToArgb());
            // The thickness typed as text arrives as a float width.
            Assert.Equal(4f, ruler.RulerWidth);
            Assert.Equal(7, ruler.RulerLength);

            Click("btnMainToolbarRuler");
            Assert.False(ruler.HorzRulerEnabled || ruler.VertRulerEnabled);

            Click("btnMainToolbarRotation");
            // Rotation sets both the shared per-channel flag and the camera's own rotate switch; a
            // second click clears both.
            Assert.True(CommonClass.IsRotated[0] && Camera(0).RotateEnabled);
            Click("btnMainToolbarRotation");
            Assert.False(CommonClass.IsRotated[0] || Camera(0).RotateEnabled);
        }

        [Fact]
        public void InputSizeRestartsTheChannelWithTheNewResolution()
        {
            Open(1);
            Click("btn_Main_Input_Size");
            Assert.True(host.Get<GroupBox>("grp_Set_GroupBox").Visible);
            ComboBox resolutions = host.Get<ComboBox>("cbVideoResolution");
            // The resolutions the virtual camera offers, as listed in the combo box.
            Assert.Equal(new[] { "640 x 480", "1280 x 720", "1920 x 1080" }, resolutions.Items.Cast<string>());
            resolutions.SelectedIndex = 1;
            host.Get<Button>("btnVideoResolConfigConfirm").PerformClick();
            // Confirming restarts the channel, so it is awaited as valid and streaming again
            // before its resolution is read.
            Assert.True(host.PumpUntil(() => Valid(0) && Camera(0).IsVideoStreaming()));
            Assert.Equal(1280, Camera(0).Resolution.Width);
            // resIdx keeps the chosen combo index.
            Assert.Equal(1, Field<int>(0, "resIdx"));
        }

        [Fact]
        public void ChannelMenuDisconnectsAndConnectsAndCamerasComingAndGoingArePickedUp()
        {
            Open(2);
            int eid = Eid(1);
            // The channel menu's control item toggles; this first click disconnects channel 1.
            MenuClick(1, "mnuChannel", "mnuChannelControlItem");
            Assert.False(Valid(1));
            Assert.True((bool)host.Call("IsCaptureDeviceDisconnected", 1));
            Assert.Equal(CommonClass.TEXT_DISCONN, host.Get<Label>("lbl_Device_Zoom_2").Text);
            // A scan leaves the disconnected camera to its channel.
            host.Send(WM_DEVICECHANGE, DBT_DEVICEARRIVAL, 0);
            // The arrival goes as wParam of WM_DEVICECHANGE, as Windows sends it; the scan it
            // triggers leaves channel 1 disconnected.
            Assert.False(Valid(1));
            Raise(Preview(1), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
            // After the right press the item offers Connect for the disconnected channel.
            Assert.Equal("Connect", host.Get<ToolStripMenuItem>("mnuChannelControlItem").Text);
            MenuClick(1, "mnuChannel", "mnuChannelControlItem");
            Assert.True(host.PumpUntil(() => Valid(1) && Camera(1).IsVideoStreaming()));
            // Reconnecting keeps the same extension-unit id.
            Assert.Equal(eid, Eid(1));

            // VALMELIN_CAMERAS sets how many virtual cameras the next scan sees, so dropping it to
            // 1 and sending a removal takes channel 1 away.
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", "1");
            host.Send(WM_DEVICECHANGE, DBT_DEVICEREMOVECOMPLETE, 0);
            Assert.False(Valid(1));
            Assert.Equal("", host.Get<Label>("lbl_Device_Name_2").Text);
            // Back at two cameras, an arrival brings channel 1 back while channel 0 stays valid.
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", "2");
            host.Send(WM_DEVICECHANGE, DBT_DEVICEARRIVAL, 0);
            Assert.True(host.PumpUntil(() => Valid(1) && Camera(1).IsVideoStreaming()));
            Assert.True(Valid(0));
        }

        [Fact]
        public void ClosingStopsTheThreadsAndTheCamerasReleasesTheExtensionUnitsAndSavesTheChannels()
        {
            Open(1);
            // The request thread may not exist yet when Open returns, so it is awaited before both
            // threads are read.
            Assert.True(host.PumpUntil(() => host.Get<System.Threading.Thread>("UvcRequestThread") != null));
            System.Threading.Thread status = host.Get<System.Threading.Thread>("DeviceStatusThread");
            System.Threading.Thread requests = host.Get<System.Threading.Thread>("UvcRequestThread");
            DsCamera camera = Camera(0);
            Click("btnMainToolbarRotation");
            host.Get<NumericUpDown>("nud_Frame_Interval_I").Value = 3;
            host.Get<NumericUpDown>("nud_Frame_Interval_P").Value = 2;
            host.Form.Close();
            // Checked right after Close with no pumping, so closing itself must end both threads
            // and stop the camera.
            Assert.False(status.IsAlive || requests.IsAlive);
            Assert.False(camera.IsVideoStreaming());
            // The channel's eid reads 0 once its extension unit has been released on closing.
            Assert.Equal(0, Eid(0));
            // The channel's rotation and the frame intervals are kept for the next start.
            Assert.True(CommonUtils.Read("Camera", "Rotation0", false));
            // The first window is disposed and a new one reads back the saved frame intervals;
            // this class's Dispose then disposes the second one.
            host.Dispose();
            host = new MainFormHost(1);
            Assert.Equal(3, host.Get<NumericUpDown>("nud_Frame_Interval_I").Value);
            Assert.Equal(2, host.Get<NumericUpDown>("nud_Frame_Interval_P").Value);
        }

        [Fact]
        public void RecorderHandshakeAnswersItsLoadedMessageAndForgetsItOnClosing()
        {
            // Both ids lie in the WM_APP range that starts at 0x8000.
            const int WM_VALMELIN_LOADED = 0x8002, WM_VALMELIN_CLOSING = 0x8005;
            Open(1);
            int pid = Process.GetCurrentProcess().Id;
            // wParam carries a process id; this test's own process exists, so the window records
            // it.
            host.Send(WM_VALMELIN_LOADED, pid, 0);
            Assert.Equal(pid, host.Get<int>("RemoteProcessID"));
            host.Send(WM_VALMELIN_CLOSING, pid, 0);
            Assert.Equal(0, host.Get<int>("RemoteProcessID"));
            // A process that is not there gets no answer.
            host.Send(WM_VALMELIN_LOADED, int.MaxValue, 0);
            Assert.Equal(0, host.Get<int>("RemoteProcessID"));
        }

        [Fact]
        public void AMediaPathDroppedOnAPreviewWithoutCameraShowsThatStill()
        {
            Open(1);
            string path = Path.Combine(Application.StartupPath, "drop-still.png");
            using (Bitmap still = new Bitmap(32, 24))
            {
                still.Save(path);
            }
            DataObject data = new DataObject(DataFormats.Text, path);
            DragEventArgs live = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Raise(Preview(0), "OnDragEnter", live);
            // Channel 0 has a live camera, so a drag over it is refused.
            Assert.Equal(DragDropEffects.None, live.Effect);

            DragEventArgs drop = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // With one camera open, channel 1 has none, so it accepts the copy.
            Raise(Preview(1), "OnDragEnter", drop);
            Assert.Equal(DragDropEffects.Copy, drop.Effect);
            Raise(Preview(1), "OnDragDrop", drop);
            // The still is deleted before the checks, which then see only what the drop already
            // loaded.
            File.Delete(path);
            Assert.True((bool)host.Call("IsImageViewValid", 1));
            Assert.Equal(new Size(32, 24), Preview(1).BackgroundImage.Size);
            // The drop also makes channel 1 the active one.
            Assert.Equal(1, host.Get<int>("ActiveChannel"));
        }

        [Fact]
        public void ACapturePausesTheViewOnItsFrameAndAFocusCommandBringsItBackLive()
        {
            Open(1);
            Click("btnMainToolbarCapture");
            // A capture hides the live preview and shows the captured frame as the preview's
            // background.
            Assert.True((bool)host.Call("IsPreviewHidden", 0));
            Assert.NotNull(Preview(0).BackgroundImage);
            // The view stays paused after the capture button is usable again; only the focus
            // command returns it to live and clears the still.
            Assert.True(host.PumpUntil(() => Toolbar("btnMainToolbarCapture").Enabled));
            Assert.True((bool)host.Call("IsPreviewHidden", 0));
            Click("btnMainToolbarAutoFocus");
            Assert.False((bool)host.Call("IsPreviewHidden", 0));
            Assert.Null(Preview(0).BackgroundImage);
        }
    }
}
