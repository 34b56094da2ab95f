/*
 * Opens MeasureView directly, the way the main form does: it sets the public fields and callbacks,
 * pushes a device status, calls Show, then feeds camera frames through HandleFrame. Mouse input is
 * raised by invoking the preview control's protected handlers by reflection. The right-click menu
 * is driven by item index. Drawings are read from the MainController singleton, whose model
 * outlives each view, and expected labels are worked out from CommonClass.FocusToRuler. The
 * constructor resets the statics and the last-used drawing style, and Dispose closes the view and
 * releases the extension-unit instance.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonUtilsLib;
using ExtensionUnitLib;
using SybeVia;
using SybeVia.Controller;
using SybeVia.DrawObjects;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>
    /// The measuring window as the main form opens it: public fields and callbacks set, the device
    /// status pushed, Show, camera frames through HandleFrame, then the toolbar buttons, the
    /// preview's mouse and its right-click menu.
    /// </summary>
    public class MeasureTests : IDisposable
    {
        /// <summary>
        /// The device interface path of camera 0, passed to CreateExUnitInstance.
        /// </summary>
        private const string Camera0 = @"\\?\usb#vid_636c&pid_9059&mi_00#7&1d2c3b4a&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global";
        // Lens group 1 on the legacy driver at x40, focus 150: in range.
        private static readonly DeviceStatus InRange = new DeviceStatus { scopeMode = CommonClass.G_SCOPE_X40_MODE, lensGroup = 1, lensFocus = 150 };

        private MeasureView view;
        private Control box;
        private int eid;
        /// <summary>
        /// These three hold the arguments of the latest OnMediaFileSave call only; an earlier save
        /// is overwritten.
        /// </summary>
        private Image savedImage;
        private string savedPath;
        private ImageFormat savedFormat;

        /// <summary>
        /// xUnit builds a new instance for each test, but CommonClass and MainController.Instance
        /// are shared, so their state is reset here.
        /// </summary>
        public MeasureTests()
        {
            CommonClass.IsManualMeasure = false;
            CommonClass.bNewDraw = false;
            CommonClass.iDrawText = 1;
            CommonClass.DEF_IMAGE_EXT = ".png";
            Measurement.measureUnitPx = 1;
            MainController c = MainController.Instance;
            // New drawings take the last-used style. The Properties test changes it, and the red
            // colour set here is what its untouched line is checked against.
            c.LastUsedColor = Color.Red;
            c.LastUsedBackgroundColor = Color.Transparent;
            c.LastUsedTextColor = Color.Yellow;
            c.LastUsedPenWidth = 2;
            c.LastUsedFontSize = 12;
            c.LastUsedFont = "Tahoma";
        }

        public void Dispose()
        {
            if (view != null)
            {
                view.Close();
                view.Dispose();
            }
            // Frees the extension-unit instance that Open created for this test.
            ExUnit.ReleaseExUnitInstance(eid);
            CommonClass.IsManualMeasure = false;
            CommonClass.DEF_IMAGE_EXT = ".png";
        }

        private void Open(string image = null, bool pushStatus = true)
        {
            // The library has to be loaded before an instance can be created for camera 0.
            ExUnit.GTXU_LoadLibary();
            eid = ExUnit.CreateExUnitInstance(Camera0);
            view = new MeasureView();
            // Four channel slots: the first two hold "G1", the other two are empty, and channel 0
            // is the selected one.
            view.deviceList = new[] { "G1", "G1", "", "" };
            view.SetSelectedChannel(0);
            view.SetCurrentEID(eid);
            // Records the image, path and format instead of writing a file. It then calls
            // OnStillCaptureEnd so the capture finishes and Capture can be pressed again.
            view.OnMediaFileSave = (img, path, fmt) =>
            {
                savedImage = img;
                savedPath = path;
                savedFormat = fmt;
                view.OnStillCaptureEnd();
            };
            view.OnAutoFocus = (ch, arg) => 0;
            view.OnVideoChannelChange = (ch, wasImage) => 0;
            view.OnCloseMeasurement = (ch, captured) => 0;
            // With an image, the view measures that still file instead of camera frames.
            if (image != null)
            {
                view.IsMeasureForImage = true;
                view.strMeasureImage = image;
            }
            // Image mode skips the push, so the mode and focus come from the still's file name.
            if (pushStatus) view.OnUpdateDeviceStatus(InRange);
            view.Show();
            box = view.Controls.Find("pic_Measurement_Preview", true)[0];
            // The condition is never true, so this pumps messages for the full 100 so Show and the
            // first paint complete.
            Pump(() => false, 100);
        }

        private static void Pump(Func<bool> until, int ms = 2000)
        {
            MessageLoop.Until(until, ms);
        }

        /// <summary>
        /// A camera frame of one colour; retried while the worker is in its pause between frames.
        /// </summary>
        private Bitmap Frame(int channel, Color color, bool expectShown = true)
        {
            // Up to 10 tries, each with a new 1280×720 bitmap. A try succeeds only when the
            // preview shows that exact object.
            for (int i = 0; i < 10; i++)
            {
                Bitmap frame = new Bitmap(1280, 720);
                using (Graphics g = Graphics.FromImage(frame)) g.Clear(color);
                view.HandleFrame(channel, frame);
                // When expectShown is false the frame should be ignored: the test waits 400 and
                // returns without checking.
                Pump(() => box.BackgroundImage == frame, expectShown ? 300 : 400);
                if (box.BackgroundImage == frame || !expectShown) return frame;
            }
            // Null after 10 failed tries; the manual calibration test asserts against this.
            return null;
        }

        /// <summary>
        /// Toolbar buttons as these tests use them: 1 line, 2 ellipse, 3 rectangle, 4 angle, 5
        /// text, 6 properties, 7 capture, 9 pencil.
        /// </summary>
        private void Button(int n)
        {
            ((Button)view.Controls.Find("btn_Measurement_Toolbar_" + n, true)[0]).PerformClick();
            Pump(() => false, 20);
        }

        private void Mouse(string method, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // Invokes the protected OnMouseDown, OnMouseMove or OnMouseUp of the preview, so its
            // handlers run without moving the real cursor. Clicks is 1 and delta is 0.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
            Pump(() => false, 10);
        }

        private void Drag(params Point[] points)
        {
            // Mouse down at the first point, moves through the middle points, and up at the last;
            // a single point makes a click.
            Mouse("OnMouseDown", points[0].X, points[0].Y);
            foreach (Point p in points.Skip(1)) Mouse("OnMouseMove", p.X, p.Y);
            Point last = points[points.Length - 1];
            Mouse("OnMouseUp", last.X, last.Y);
            box.Refresh();
            Pump(() => false, 20);
        }

        private void Menu(int item)
        {
            // Menu items by index, as the assertions show: 0 select all, 1 unselect all, 2 delete
            // selected, 3 delete all, 4 undo, 5 redo.
            box.ContextMenuStrip.Items[item].PerformClick();
            box.Refresh();
        }

        private static System.Collections.Generic.List<DrawObject> Drawings
        {
            // The live list of the shared controller's model, not a copy.
            get { return MainController.Instance.GraphicModel.GrapList; }
        }

        /// <summary>
        /// Runs a step that opens a modal form, lets handle act on that form, and returns.
        /// </summary>
        private static void WithModal(Action step, Func<Form, bool> isIt, Action<Form> handle)
        {
            // Unlike ClickAndAnswer, nothing fails here if no matching form appears; handle simply
            // never runs.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(isIt);
                if (form == null) return;
                // The timer stops before handle runs, so handle acts on the form only once.
                timer.Stop();
                handle(form);
            };
            timer.Start();
            // The step blocks while the modal form is open, and the timer's ticks still run inside
            // that loop.
            step();
            timer.Dispose();
        }

        /// <summary>
        /// Returns the text from MessageBoxForm's private msgbox_text field and closes the box. It
        /// returns null when the step showed no such box.
        /// </summary>
        private static string MessageOf(Action step)
        {
            string text = null;
            WithModal(step, f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                f.Close();
            });
            return text;
        }

        // x40, legacy lens group 1: the ruler value over 8 is µm per pixel.
        private static string Mm(int scopeMode, int focus, double pixels)
        {
            // The ruler value over 8 times the pixels gives µm, and dividing by 1000 gives mm with
            // two decimals. For example, 10 µm per pixel over 100 px gives 1000 µm, which is "1.00
            // mm".
            return string.Format("{0:F2} mm", CommonClass.FocusToRuler(0, 1, scopeMode, focus) / 8 * pixels / 1000);
        }

        [Fact]
        public void AutoMeasurementLabelsALineWithTheLensTableLength()
        {
            Open();
            Bitmap frame = Frame(0, Color.Blue);
            // The exact bitmap object is on the preview, so channel 0's frame was taken as it is.
            Assert.Same(frame, box.BackgroundImage);
            // The main form hands on the frames of every camera; only the selected channel shows.
            Thread.Sleep(100);
            Frame(1, Color.Red, false);
            Assert.Same(frame, box.BackgroundImage);

            // Button 1 arms the line tool. After one line is drawn, the tool goes back to Select.
            Button(1);
            Assert.Equal(DrawObjectType.Line, MainController.Instance.DrawObjectType);
            Drag(new Point(100, 300), new Point(150, 300), new Point(200, 300));
            // A 100 px line at x40 and focus 150 gets its length from the lens table.
            Assert.Equal(Mm(CommonClass.G_SCOPE_X40_MODE, 150, 100), Drawings.Last().Label);
            Assert.Equal(DrawObjectType.Select, MainController.Instance.DrawObjectType);
            Assert.False(view.Controls.Find("picLblOutRange", true)[0].Visible);

            DeviceStatus far = InRange;
            far.lensFocus = 200;
            // Focus 200 is out of the lens table's range: the line's label becomes N/A and the
            // out-of-range marker shows. Refresh repaints before the label is read.
            view.OnUpdateDeviceStatus(far);
            box.Refresh();
            Assert.Equal("N/A", Drawings.Last().Label);
            Assert.True(view.Controls.Find("picLblOutRange", true)[0].Visible);
        }

        [Fact]
        public void EachToolDrawsItsObjectWithItsLabel()
        {
            Open();
            Button(2);
            // Dragging from (100,100) to (300,300) gives an ellipse labelled with a 100 px radius.
            Drag(new Point(100, 100), new Point(300, 300));
            Assert.Equal("EllipseObject", Drawings.Last().GetType().Name);
            Assert.Equal("r = " + Mm(0, 150, 100), Drawings.Last().Label);

            Button(3);
            Drag(new Point(400, 100), new Point(600, 200));
            Assert.Equal("RectangleObject", Drawings.Last().GetType().Name);
            // (ruler/8 × 200) µm times (ruler/8 × 100) µm is the area of the 200×100 px rectangle
            // in µm², and dividing by 1,000,000 gives mm².
            double area = CommonClass.FocusToRuler(0, 1, 0, 150) / 8 * 200 * CommonClass.FocusToRuler(0, 1, 0, 150) / 8 * 100;
            Assert.Equal(string.Format("{0:F2} mm²", area / 1000000), Drawings.Last().Label);
            // Under 1 mm² the area is labelled in µm² as it is.
            Button(3);
            Drag(new Point(400, 400), new Point(440, 420));
            // 40×20 px is 1/25 of 200×100 px, so this rectangle's area is area/25, labelled in
            // µm².
            Assert.Equal(string.Format("{0:F2} µm²", area / 25), Drawings.Last().Label);

            // An angle: a drag for the first arm, then a click for the second.
            Button(4);
            // The vertex is at (700,300), the first arm goes to (800,300), and the click at
            // (700,200) gives a vertical second arm: 90°.
            Drag(new Point(700, 300), new Point(800, 300));
            Mouse("OnMouseMove", 700, 250, MouseButtons.None);
            Drag(new Point(700, 200));
            Assert.Equal("AngleObject", Drawings.Last().GetType().Name);
            Assert.Equal(string.Format("{0:F2}°", 90.0), Drawings.Last().Label);
            Assert.Equal(DrawObjectType.Select, MainController.Instance.DrawObjectType);

            // Each text click takes the next slot; the text typed is kept in that slot.
            Button(5);
            // iDrawText starts at 1 from the constructor, and the tool becomes Text_1 plus that
            // slot minus one.
            int slot = CommonClass.iDrawText;
            Assert.Equal(DrawObjectType.Text_1 + slot - 1, MainController.Instance.DrawObjectType);
            Drag(new Point(100, 500));
            // Clicking with the text tool places exactly one TextBox editor inside the preview.
            TextBox editor = box.Controls.OfType<TextBox>().Single();
            editor.Text = "Crack";
            box.Refresh();
            Assert.Equal("Crack", Drawings.Last().Label);
            // The typed text is also stored in the static strDrawText_ field for that slot.
            Assert.Equal("Crack", typeof(CommonClass).GetField("strDrawText_" + slot).GetValue(null));
            Assert.Equal(DrawObjectType.Text_1 + slot - 1, MainController.Instance.DrawObjectType);
            Button(5);

            Button(9);
            // The path runs 100 px to the right, then 50 px down: 150 px in all.
            Drag(new Point(900, 500), new Point(1000, 500), new Point(1000, 550));
            Assert.Equal("PencilObject", Drawings.Last().GetType().Name);
            Assert.Equal(Mm(0, 150, 150), Drawings.Last().Label);
            // Six objects: ellipse, two rectangles, angle, text and pencil.
            Assert.Equal(6, Drawings.Count);
        }

        [Fact]
        public void SelectMoveDeleteUndoAndRedoThroughTheMenu()
        {
            Open();
            Button(1);
            // Two horizontal lines of 200 px, at y 100 and y 400.
            Drag(new Point(100, 100), new Point(300, 100));
            Button(1);
            Drag(new Point(100, 400), new Point(300, 400));
            DrawObject first = Drawings[0];

            // A click selects the line under it, a drag moves the selection.
            Drag(new Point(200, 101));
            // The click at y 101, one pixel below the first line, still selects it, and only it.
            Assert.True(first.Selected);
            Assert.False(Drawings[1].Selected);
            Drag(new Point(200, 100), new Point(220, 150));
            // The drag by (20,50) moves handle 1 from (100,100) to (120,150).
            Assert.Equal(new Point(120, 150), first.GetHandle(1));

            Menu(4);
            // Undo puts the move back and redo applies it again.
            Assert.Equal(new Point(100, 100), Drawings[0].GetHandle(1));
            Menu(5);
            Assert.Equal(new Point(120, 150), Drawings[0].GetHandle(1));

            // Delete leaves one line, undo brings it back, delete all empties the list, and undo
            // and redo repeat that. The last undo restores both lines for the selection checks.
            Menu(2);
            Assert.Single(Drawings);
            Menu(4);
            Assert.Equal(2, Drawings.Count);
            Menu(3);
            Assert.Empty(Drawings);
            Menu(4);
            Assert.Equal(2, Drawings.Count);
            Menu(5);
            Assert.Empty(Drawings);
            Menu(4);

            Menu(0);
            Assert.All(Drawings, o => Assert.True(o.Selected));
            Menu(1);
            Assert.All(Drawings, o => Assert.False(o.Selected));
        }

        [Fact]
        public void PropertiesSaveChangesNewAndSelectedObjects()
        {
            Open();
            Button(1);
            Drag(new Point(100, 100), new Point(300, 100));
            Button(1);
            Drag(new Point(100, 400), new Point(300, 400));
            Drag(new Point(200, 400));

            // The click at (200,400) selected the second line before Properties opened; BtnSave
            // applies the new style.
            WithModal(() => Button(6), f => f is MeasurePropertyView, f =>
            {
                f.Controls.Find("lblBorderColor", true)[0].BackColor = Color.Blue;
                f.Controls.Find("lblTextColor", true)[0].BackColor = Color.Lime;
                f.Controls.Find("ComboPenWidth", true)[0].Text = "5";
                f.Controls.Find("ComboFont", true)[0].Text = "DejaVu Sans";
                f.Controls.Find("ComboFontSize", true)[0].Text = "20";
                ((CheckBox)f.Controls.Find("chkTransparent", true)[0]).Checked = false;
                f.Controls.Find("lblBackColor", true)[0].BackColor = Color.White;
                ((Button)f.Controls.Find("BtnSave", true)[0]).PerformClick();
            });

            // Only the selected line takes the saved style; the first keeps red.
            DrawObject selected = Drawings[1];
            Assert.Equal(Color.Blue, selected.Color);
            Assert.Equal(Color.Lime, selected.TextColor);
            Assert.Equal(5, selected.PenWidth);
            Assert.Equal("DejaVu Sans", selected.Font);
            Assert.Equal(20, selected.FontSize);
            Assert.Equal(Color.Red, Drawings[0].Color);

            Button(1);
            Drag(new Point(100, 600), new Point(300, 600));
            DrawObject added = Drawings.Last();
            // The saved style also becomes the default for the next new drawing.
            Assert.Equal(Color.Blue, added.Color);
            Assert.Equal(5, added.PenWidth);
            Assert.Equal("DejaVu Sans", added.Font);
            Assert.Equal(20, added.FontSize);
            // The opaque fill stays under the rectangle's outline and the ellipse's radius.
            Button(3);
            Drag(new Point(400, 100), new Point(600, 300));
            Button(2);
            Drag(new Point(700, 100), new Point(900, 300));
            using (Bitmap bitmap = new Bitmap(box.Width, box.Height))
            {
                // Pixel checks: (150,600) is on the new blue line, (450,280) is inside the 400–600
                // × 100–300 rectangle's white fill, (401,280) is on its outline, and (810,200) is
                // on the radius of the ellipse centred at (800,200).
                box.DrawToBitmap(bitmap, new Rectangle(0, 0, box.Width, box.Height));
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(150, 600).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(450, 280).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(401, 280).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(810, 200).ToArgb());
            }
        }

        [Fact]
        public void ManualCalibrationSetsTheUnitFromTheReferenceLine()
        {
            // Set before Open so the view opens in calibration, titled Calibration.
            CommonClass.IsManualMeasure = true;
            Open();
            Button apply = (Button)view.Controls.Find("btn_Correction_Apply", true)[0];
            TextBox length = (TextBox)view.Controls.Find("txt_Correction_Lenth", true)[0];
            Assert.Equal("Calibration", view.Text);

            // After a frame the line tool is armed for the reference line.
            Frame(0, Color.Blue);
            Pump(() => MainController.Instance.DrawObjectType == DrawObjectType.Line);
            // Apply with no reference line drawn shows "Fail".
            Assert.Equal("Fail", MessageOf(() => apply.PerformClick()));

            Drag(new Point(100, 300), new Point(300, 300));
            // The 200 px reference line is labelled with the length box's value, 1 at first, then
            // 2 once the box is changed and the preview repainted.
            Assert.Equal("1.00 mm", Drawings[0].Label);
            length.Text = "2";
            box.Refresh();
            Assert.Equal("2.00 mm", Drawings[0].Label);
            length.Text = "0";
            // A length of 0 is refused and no unit is applied.
            Assert.Equal("Fail", MessageOf(() => apply.PerformClick()));
            Assert.False(CommonClass.IsManualUnitApplied);
            // As in the running window, a frame re-arms the line tool before Apply.
            Frame(0, Color.Blue);
            Pump(() => MainController.Instance.DrawObjectType == DrawObjectType.Line);

            length.Text = "2";
            // With a 2 mm reference over 200 px, Apply sets the manual unit, retitles the view and
            // clears the drawings.
            Assert.Equal("Starts manual measurement", MessageOf(() => apply.PerformClick()));
            Assert.True(CommonClass.IsManualUnitApplied);
            Assert.Equal("Manual Measurement", view.Text);
            Assert.Empty(Drawings);

            // Past the calibration the tools are the user's: frames no longer arm the line tool.
            Assert.NotNull(Frame(0, Color.Green));
            Pump(() => false, 300);
            Assert.Equal(DrawObjectType.Select, MainController.Instance.DrawObjectType);
            // 100 px at 2 mm per 200 px.
            Button(1);
            // A vertical line of 100 px at 2 mm per 200 px gives 1.00 mm.
            Drag(new Point(500, 500), new Point(500, 600));
            Assert.Equal("1.00 mm", Drawings[0].Label);
        }

        [Fact]
        public void CaptureHandsTheAnnotatedImageToOnMediaFileSave()
        {
            Open();
            Frame(0, Color.Blue);
            Button(1);
            Drag(new Point(100, 300), new Point(200, 300));

            // Capture hands the annotated frame to OnMediaFileSave: a PNG path under the media
            // directory and the frame's 1280×720 size.
            Button(7);
            Assert.Equal(ImageFormat.Png, savedFormat);
            Assert.EndsWith(".png", savedPath);
            Assert.StartsWith(CommonClass.MediaDirPath, savedPath);
            Bitmap png = (Bitmap)savedImage;
            Assert.Equal(new Size(1280, 720), png.Size);
            Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(600, 600).ToArgb());
            // Rows 296 to 301 are searched for red, so the pen width around y 300 does not matter.
            Assert.Contains(Enumerable.Range(296, 6), y => png.GetPixel(150, y).ToArgb() == Color.Red.ToArgb());

            // Changing the default extension switches the saved format to JPEG.
            CommonClass.DEF_IMAGE_EXT = ".jpg";
            Button(7);
            Assert.Equal(ImageFormat.Jpeg, savedFormat);
            Assert.EndsWith(".jpg", savedPath);
            PropertyItem tag = savedImage.GetPropertyItem(0xA420);
            // The JPEG carries the device status in the form encodeCamInfoTag produces, and
            // another property item holds the image-size text.
            Assert.Equal(CommonClass.encodeCamInfoTag(MeasureView.deviceStat), Encoding.ASCII.GetString(tag.Value).TrimEnd('\0'));
            Assert.StartsWith("Image width:", Encoding.ASCII.GetString(savedImage.GetPropertyItem(0x9286).Value));
        }

        [Fact]
        public void ImageModeMeasuresTheStillWithTheStatusInItsName()
        {
            // A saved x100 still at focus 120, as MediaNameBuild names it.
            MediaFileInfo info = new MediaFileInfo(new DateTime(2026, 3, 9, 14, 5, 7), 0, 1, 120, CommonClass.G_SCOPE_X100_MODE, 3);
            // MediaNameBuild puts the capture time, focus 120 and x100 mode into the file name,
            // which the view later reads back.
            string still = CommonClass.MediaNameBuild(CommonClass.MediaDirPath, CommonClass.IMAGEDIR_NAME, info);
            Directory.CreateDirectory(Path.GetDirectoryName(still));
            using (Bitmap bitmap = new Bitmap(1280, 720))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.Green);
                bitmap.Save(Path.GetFullPath(still), ImageFormat.Png);
            }

            // No status is pushed, so the expected label uses x100 and focus 120 from the name,
            // not the x40 in-range status.
            Open(still, false);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)box.BackgroundImage).GetPixel(10, 10).ToArgb());
            // In image mode camera frames are ignored, and the still stays on the preview.
            Frame(0, Color.Blue, false);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)box.BackgroundImage).GetPixel(10, 10).ToArgb());

            Button(1);
            Drag(new Point(100, 300), new Point(500, 300));
            // A 400 px line on the still measures with the x100 table at focus 120.
            Assert.Equal(Mm(CommonClass.G_SCOPE_X100_MODE, 120, 400), Drawings.Last().Label);
        }
    }
}
