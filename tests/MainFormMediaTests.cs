/*
 * Exercises the window's media side against real files. Seed writes images and videos, named as
 * the program names them, into the media tree under the start-up folder; each test then opens its
 * own window through MainFormHost. The calendar, thumbnail list, context menu, drag and drop,
 * capture and measuring window are driven by reflection, by modal-dialog answers from a timer, and
 * by a real XTest pointer drag. Live-camera tests record today's images first and remove only the
 * new ones, while Dispose removes the 2021 folders and the temporary output folder and resets
 * process-wide settings.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>
    /// The main window's media: capture, the calendar, the thumbnail list and its menu, drag and
    /// drop, and the measuring window opened on a channel or a thumbnail. The media tree is
    /// tests/bin/Valmelin; the days these tests fill (in 2021) are removed after each test.
    /// </summary>
    public class MainFormMediaTests : IDisposable
    {
        /// <summary>
        /// Root of the media tree: Image and Video folders, each split by year, month and day.
        /// </summary>
        private static readonly string Media = Path.Combine(Application.StartupPath, "Valmelin");

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test.
        /// </summary>
        public MainFormMediaTests()
        {
            // Settings other tests left behind (config.ini is optional: defaults apply).
            File.Delete(Path.Combine(Application.StartupPath, "config.ini"));
        }

        public void Dispose()
        {
            // What the window leaves process-wide, back to its defaults for the other tests.
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            CommonUtilsLib.CommonClass.DEF_IMAGE_EXT = ".png";
            string outside = Path.Combine(Path.GetTempPath(), "media-out");
            // Created by the thumbnail test for its Save As copy and its file-manager script.
            if (Directory.Exists(outside)) Directory.Delete(outside, true);
            foreach (string kind in new[] { "Image", "Video" })
            {
                string year = Path.Combine(Media, kind, "2021");
                // Only 2021, the year of all seeded media, is removed; today's captures are
                // cleaned by RemoveNewImages.
                if (Directory.Exists(year)) Directory.Delete(year, true);
            }
        }

        /// <summary>
        /// A media file as the program names it, in its day folder; a video gets its still beside it.
        /// </summary>
        private static string Seed(string kind, DateTime time, string ext)
        {
            string dir = Path.Combine(Media, kind, time.ToString("yyyy"), time.ToString("MM"), time.ToString("dd"));
            Directory.CreateDirectory(dir);
            // The time as yyyy-MM-dd-HH-mm-ss followed by a fixed -1-150-0-0 suffix, e.g.
            // 2021-03-15-10-20-30-1-150-0-0.png.
            string path = Path.Combine(dir, time.ToString("yyyy-MM-dd-HH-mm-ss") + "-1-150-0-0" + ext);
            if (ext == ".mp4")
            {
                // The video file gets only a few fixed bytes and no playable stream; the orange
                // PNG is then written under the same name with .png.
                File.WriteAllBytes(path, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
                path = Path.ChangeExtension(path, ".png");
            }
            using (Bitmap bmp = new Bitmap(64, 36))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Orange);
                bmp.Save(path, ImageFormat.Png);
            }
            // For a video the MP4 path is returned, not its still's.
            return ext == ".mp4" ? Path.ChangeExtension(path, ".mp4") : path;
        }

        private static void Click(Control control)
        {
            // Runs the protected OnClick directly, as a click would, without real input.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static void Mouse(Control control, string method, MouseButtons button, Point at, int clicks = 1)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(button, clicks, at.X, at.Y, 0) });
        }

        private static Label DayLabel(MainFormHost host, string text)
        {
            // The calendar grid has 35 day labels, lblCalNum_1 to lblCalNum_35; the first whose
            // text matches is returned, so "" finds the first blank cell and a missing day throws.
            return Enumerable.Range(1, 35).Select(i => host.Get<Label>("lblCalNum_" + i)).First(l => l.Text == text);
        }

        /// <summary>
        /// Picks the month in the list of months with media, then clicks the day.
        /// </summary>
        private static void ShowDay(MainFormHost host, DateTime day)
        {
            // Clicking the month label opens the list of months with media; selecting an item
            // there moves the calendar to that month.
            Click(host.Get<Label>("lblCurrentMonth"));
            host.Get<ListBox>("lbMediaMonth").SelectedItem = day.ToString("yyyy/MM");
            Click(DayLabel(host, day.Day.ToString()));
        }

        private static Point Center(ListViewItem item)
        {
            Rectangle r = item.Bounds;
            // Integer centre of the item's bounds in list coordinates; callers convert it to
            // screen points where needed.
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        /// <summary>
        /// Answers the next modal dialog (a message box, a file dialog) the window opens.
        /// </summary>
        private static void Answer(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // inside a modal dialog, so the answer runs while the menu click is still waiting.
            // Ticks before a modal form exists return; the first that finds one stops the timer
            // and answers once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        private static T[] Find<T>(Control parent) where T : Control
        {
            // Depth-first search of all descendants, each control listed before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Find<T>(c))).ToArray();
        }

        /// <summary>
        /// X11 and XTest calls used to move and press the real pointer.
        /// </summary>
        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, uint delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, uint delay);

        /// <summary>
        /// A real drag with the X pointer (XTest): the left button pressed at one screen point,
        /// moved to another and released there. The window's message loop must run meanwhile.
        /// </summary>
        private static void DragWithPointer(MainFormHost host, Point from, Point to, Func<bool> dropped)
        {
            // The pointer is driven from another thread because the test thread has to keep
            // pumping the window's messages for the drag to progress.
            Thread pointer = new Thread(() =>
            {
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // Screen -1 means the current screen and delay 0 sends the event at once; each
                // move is flushed and given 100 ms to arrive.
                Action<Point> move = p => { XTestFakeMotionEvent(display, -1, p.X, p.Y, 0); XFlush(display); Thread.Sleep(100); };
                move(from);
                XTestFakeButtonEvent(display, 1, true, 0); XFlush(display); Thread.Sleep(300);
                // Eight even steps with integer division: from (100, 200) to (900, 600) the first
                // step lands at (200, 250).
                for (int i = 1; i <= 8; i++) move(new Point(from.X + (to.X - from.X) * i / 8, from.Y + (to.Y - from.Y) * i / 8));
                // The last move goes 2 pixels past the target point before the button is released.
                move(new Point(to.X + 2, to.Y + 2));
                XTestFakeButtonEvent(display, 1, false, 0); XFlush(display);
                XCloseDisplay(display);
            });
            // A background thread cannot keep the process alive if the drag hangs.
            pointer.IsBackground = true;
            pointer.Start();
            // Waits up to 10 s for the drop and the thread's end; the result is not asserted here,
            // the caller checks what arrived.
            host.PumpUntil(() => dropped() && !pointer.IsAlive, 10000);
        }

        [Fact]
        public void CalendarPagesMonthsListsADaysMediaAndTheMonthsWithMedia()
        {
            Seed("Image", new DateTime(2021, 3, 15, 10, 20, 30), ".png");
            Seed("Video", new DateTime(2021, 3, 15, 14, 5, 6), ".mp4");
            using (MainFormHost host = new MainFormHost(0))
            {
                Label month = host.Get<Label>("lblCurrentMonth");
                // The calendar opens on some month, read back in its yyyy, MM format, so paging is
                // checked relative to it.
                DateTime shown = DateTime.ParseExact(month.Text, "yyyy, MM", null);
                Click(host.Get<Control>("pnl_Calendar_Previous"));
                Assert.Equal(shown.AddMonths(-1).ToString("yyyy, MM"), month.Text);
                Click(host.Get<Control>("pnl_Calendar_Next"));
                // One step back and two forward leave the calendar one month after the start.
                Click(host.Get<Control>("pnl_Calendar_Next"));
                Assert.Equal(shown.AddMonths(1).ToString("yyyy, MM"), month.Text);

                Click(month);
                ListBox months = host.Get<ListBox>("lbMediaMonth");
                Assert.True(months.Visible);
                Assert.Contains("2021/03", months.Items.Cast<string>());
                // Selecting a month closes the list and shows that month.
                months.SelectedItem = "2021/03";
                Assert.False(months.Visible);
                Assert.Equal("2021, 03", month.Text);
                // An underlined day is one with media: the 15th has two files, the 16th none.
                Assert.True(DayLabel(host, "15").Font.Underline);
                Assert.False(DayLabel(host, "16").Font.Underline);

                Click(DayLabel(host, "15"));
                ListView list = host.Get<ListView>("lvThumbnail");
                // The image and the video are both listed in time order, with a 12-hour clock:
                // 14:05:06 shows as PM 02:05:06.
                Assert.Equal(new[] { "2021/03/15\r\nAM 10:20:30", "2021/03/15\r\nPM 02:05:06" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void AClickOnAnEmptyCalendarDayListsNothingNew()
        {
            Seed("Image", new DateTime(2021, 3, 15, 10, 20, 30), ".png");
            using (MainFormHost host = new MainFormHost(0))
            {
                ShowDay(host, new DateTime(2021, 3, 15));
                // The first blank cell of the grid is clicked; the list keeps the day's single
                // image.
                Click(DayLabel(host, ""));
                Assert.Single(host.Get<ListView>("lvThumbnail").Items);
            }
        }

        [Fact]
        public void ThumbnailMenuDeletesSavesAsOpensTheFolderAndFilesDragOutAndIn()
        {
            string image = Seed("Image", new DateTime(2021, 4, 20, 10, 0, 0), ".png");
            string outside = Path.Combine(Path.GetTempPath(), "media-out");
            Directory.CreateDirectory(outside);
            string path = Environment.GetEnvironmentVariable("PATH");
            // The drop target is a separate topmost window at the screen's right edge that accepts
            // drops.
            using (MainFormHost host = new MainFormHost(0))
            using (Form target = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(Screen.PrimaryScreen.Bounds.Width - 160, 40, 150, 150), TopMost = true, AllowDrop = true })
            {
                ShowDay(host, new DateTime(2021, 4, 20));
                ListView list = host.Get<ListView>("lvThumbnail");
                ListViewItem item = list.Items.Cast<ListViewItem>().Single();

                // The right button gives the thumbnail its menu.
                Mouse(list, "OnMouseDown", MouseButtons.Right, Center(item));
                Assert.Same(host.Get<ContextMenuStrip>("mnuMedia"), list.ContextMenuStrip);

                // Save As: a JPEG copy where the dialog says.
                string copy = Path.Combine(outside, "copy.jpg");
                Answer(dialog =>
                {
                    // The dialog's second plain ComboBox (exact type, not subclasses) takes the
                    // file name; then its Save button is pressed.
                    Find<ComboBox>(dialog).Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = copy;
                    Find<Button>(dialog).First(b => b.Text == "Save").PerformClick();
                });
                host.Get<ToolStripMenuItem>("mnuMediaSaveAsItem").PerformClick();
                // FF D8 is the JPEG start-of-image marker, so the copy was written as JPEG from
                // the PNG.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(copy).Take(2));

                // Open media folder: the file manager (a stand-in on PATH) gets the day folder.
                string opened = Path.Combine(outside, "opened.txt");
                // A shell script named explorer.exe writes its first argument to opened.txt;
                // prepending its folder to PATH with a colon makes it the one the window starts.
                File.WriteAllText(Path.Combine(outside, "explorer.exe"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
                Process.Start("chmod", "+x " + Path.Combine(outside, "explorer.exe")).WaitForExit();
                Environment.SetEnvironmentVariable("PATH", outside + ":" + path);
                host.Get<ToolStripMenuItem>("openMediaFolderToolStripMenuItem").PerformClick();
                // The script may finish after the click returns, so its output is polled for up to
                // 5 s.
                Assert.True(host.PumpUntil(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 5000));
                Assert.Equal(Path.GetDirectoryName(image), File.ReadAllText(opened).Trim());

                // Drag out: another program receives the file.
                string[] received = null;
                target.DragEnter += (s, e) => e.Effect = DragDropEffects.Copy;
                target.DragDrop += (s, e) => received = (string[])e.Data.GetData(DataFormats.FileDrop);
                target.Show();
                host.Pump(200);
                // The drag starts at the item's centre in screen coordinates and ends in the
                // middle of the 150-pixel target.
                Point from = list.PointToScreen(Center(item));
                DragWithPointer(host, from, new Point(target.Left + 75, target.Top + 75), () => received != null);
                Assert.Equal(new[] { image }, received);

                // Drag in: a media file from elsewhere lands in its own day and is listed.
                string dropped = Path.Combine(outside, "2021-04-21-09-00-00-1-150-0-0.png");
                File.Copy(image, dropped);
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { dropped });
                // OnDragDrop is raised directly with a file list, without a real drag.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                string copied = Path.Combine(Media, "Image", "2021", "04", "21", Path.GetFileName(dropped));
                Assert.True(File.Exists(copied));
                // The list then holds only the copied file, not the day-20 image it showed before.
                Assert.Equal(new[] { copied }, list.Items.Cast<ListViewItem>().Select(i => i.Name));

                // Delete, confirmed: the file and its emptied day folder go, the list empties.
                Mouse(list, "OnMouseDown", MouseButtons.Right, Center(list.Items[0]));
                // The confirmation box is answered Yes from the timer while Delete waits on it.
                Answer(box => Find<Button>(box).First(b => b.Text == "Yes").PerformClick());
                host.Get<ToolStripMenuItem>("mnuMediaDeleteItem").PerformClick();
                Assert.False(Directory.Exists(Path.GetDirectoryName(copied)));
                Assert.Empty(list.Items);
                // With its only file gone, the 21st loses its underline.
                Assert.False(DayLabel(host, "21").Font.Underline);
            }
            // PATH is put back after the window and target are disposed.
            Environment.SetEnvironmentVariable("PATH", path);
        }

        /// <summary>
        /// The window with one camera, once it previews and the toolbar works; today's media as it was.
        /// </summary>
        private static MainFormHost OpenLive(out string[] todayBefore)
        {
            // Today's images are listed before the window opens, so a capture can later be found
            // as the one new file.
            todayBefore = TodaysImages();
            MainFormHost host = new MainFormHost(1);
            Assert.True(host.PumpUntil(() => (bool)host.Call("IsCaptureDeviceValid", 0) && host.Get<Button>("btnMainToolbarCapture").Enabled));
            return host;
        }

        private static string TodayDir
        {
            // Evaluated on each use from the current date.
            get { return Path.Combine(Media, "Image", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("dd")); }
        }

        private static string[] TodaysImages()
        {
            return Directory.Exists(TodayDir) ? Directory.GetFiles(TodayDir) : new string[0];
        }

        private static void RemoveNewImages(string[] before)
        {
            foreach (string file in TodaysImages().Except(before)) File.Delete(file);
            // Files that were there before stay; the day folder goes only if it ends up empty.
            if (Directory.Exists(TodayDir) && TodaysImages().Length == 0) Directory.Delete(TodayDir);
        }

        private static object Channel(MainFormHost host, int i)
        {
            return host.Get<Array>("videoChannel").GetValue(i);
        }

        private static T Field<T>(object obj, string name)
        {
            // Unlike GetField with no flags, these flags also reach non-public instance fields.
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj);
        }

        [Fact]
        public void CaptureSavesTheChannelsFrameUnderItsMediaNameAndListsIt()
        {
            string[] before;
            using (MainFormHost host = OpenLive(out before))
            {
                try
                {
                    ListView list = host.Get<ListView>("lvThumbnail");
                    host.Get<Button>("btnMainToolbarCapture").PerformClick();
                    // The capture is awaited until the list grows past its earlier size.
                    Assert.True(host.PumpUntil(() => list.Items.Count > before.Length));

                    string saved = TodaysImages().Except(before).Single();
                    Assert.Contains(saved, list.Items.Cast<ListViewItem>().Select(i => i.Name));
                    // Named by MediaNameBuild from the channel's lens state, as a JPEG (the default format).
                    object video = Channel(host, 0);
                    // The first 19 characters are the yyyy-MM-dd-HH-mm-ss time stamp.
                    DateTime time = DateTime.ParseExact(Path.GetFileName(saved).Substring(0, 19), "yyyy-MM-dd-HH-mm-ss", null);
                    // The expected name is rebuilt from that time and the channel's lens driver,
                    // group, focus and scope mode fields, with 0 as the last value.
                    CommonUtilsLib.MediaFileInfo info = new CommonUtilsLib.MediaFileInfo(time, Field<int>(video, "lensDriver"), Field<int>(video, "lensGroup"), Field<int>(video, "lensFocus"), Field<int>(video, "scopeMode"), 0);
                    Assert.Equal(Path.GetFullPath(CommonUtilsLib.CommonClass.MediaNameBuild(CommonUtilsLib.CommonClass.MediaDirPath, "Image", info)), saved);
                    Assert.EndsWith(".jpg", saved);
                    DirectShowCamera.Resolution resolution = Field<DirectShowCamera.DsCamera>(video, "Camera").Resolution;
                    using (Image image = Image.FromFile(saved))
                    {
                        Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                        // The saved frame has the camera's current resolution.
                        Assert.Equal(new Size(resolution.Width, resolution.Height), image.Size);
                    }
                }
                finally
                {
                    RemoveNewImages(before);
                }
            }
        }

        [Fact]
        public void MeasureOpensOnTheLiveChannelOrAThumbnailAndItsCapturesAreListed()
        {
            string[] before;
            using (MainFormHost host = OpenLive(out before))
            {
                try
                {
                    ListView list = host.Get<ListView>("lvThumbnail");
                    host.Get<Button>("btnMainToolbarManualMeasure").PerformClick();
                    SybeVia.MeasureView view = host.Get<SybeVia.MeasureView>("measureForm");
                    // Manual measure opens the window on the live channel and sets the shared
                    // manual flag.
                    Assert.True(view.Visible && !view.IsMeasureForImage && CommonUtilsLib.CommonClass.IsManualMeasure);
                    view.Close();
                    host.Pump(100);
                    // Closing the measuring window clears the form's field.
                    Assert.Null(host.Get<SybeVia.MeasureView>("measureForm"));

                    // Auto measure shows the live frames; its capture lands in the media list.
                    host.Get<Button>("btnMainToolbarAutoMeasure").PerformClick();
                    view = host.Get<SybeVia.MeasureView>("measureForm");
                    Assert.False(CommonUtilsLib.CommonClass.IsManualMeasure);
                    Control preview = view.Controls.Find("pic_Measurement_Preview", true)[0];
                    DirectShowCamera.Resolution resolution = Field<DirectShowCamera.DsCamera>(Channel(host, 0), "Camera").Resolution;
                    Size frame = new Size(resolution.Width, resolution.Height);
                    // Live frames are awaited until one of the camera's size reaches the preview.
                    Assert.True(host.PumpUntil(() => preview.BackgroundImage != null && preview.BackgroundImage.Size == frame));
                    ((Button)view.Controls.Find("btn_Measurement_Toolbar_7", true)[0]).PerformClick();
                    // The toolbar button pressed above is expected to save a capture that then
                    // appears in today's folder and in the list.
                    Assert.True(host.PumpUntil(() => list.Items.Count > before.Length));
                    string saved = TodaysImages().Except(before).Single();
                    Assert.Contains(saved, list.Items.Cast<ListViewItem>().Select(i => i.Name));
                    view.Close();
                    host.Pump(100);

                    // A double-click on its thumbnail opens that still in the measuring window.
                    ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Name == saved);
                    // The thumbnail of that capture is double-clicked at its centre with a click
                    // count of 2.
                    Mouse(list, "OnMouseDoubleClick", MouseButtons.Left, Center(item), 2);
                    view = host.Get<SybeVia.MeasureView>("measureForm");
                    Assert.True(view.Visible && view.IsMeasureForImage);
                    Assert.Equal(saved, view.strMeasureImage);
                    host.Pump(200);
                    // The window is a new instance, so its preview control is found again.
                    Assert.NotNull(preview = view.Controls.Find("pic_Measurement_Preview", true)[0]);
                    // The still is shown at the size it was captured.
                    Assert.Equal(frame, preview.BackgroundImage.Size);
                }
                finally
                {
                    RemoveNewImages(before);
                }
            }
        }
    }
}
