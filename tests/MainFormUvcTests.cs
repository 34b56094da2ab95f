/*
 * Runs the main window with one camera through MainFormHost and checks that slider moves, toolbar
 * clicks, menu items and system-menu commands reach the camera and its extension unit. Each test
 * first calls Open, which deletes config.ini and waits until channel 0 is set up. The helpers then
 * read the private state of the first video channel by reflection. Modal dialogs are answered by a
 * WinForms timer that polls Application.OpenForms while the click is blocked in the dialog's loop.
 * Dispose closes the window, clears the two environment variables, deletes the config again and
 * resets the CommonClass statics, so nothing carries over to the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonUtilsLib;
using DirectShowCamera;
using DirectShowLib;
using ExtensionUnitLib;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>
    /// The main window's camera requests (image effect, focus, LED, temperature check), the About
    /// box and the Options dialog.
    /// </summary>
    public class MainFormUvcTests : IDisposable
    {
        /// <summary>
        /// The window under test: null until Open runs, disposed in Dispose.
        /// </summary>
        private MainFormHost host;
        /// <summary>
        /// config.ini beside the executable. It is deleted before each window opens and after each
        /// test, so settings one test saves (such as use_user_effect=1 or dx_vmr7=1) never reach
        /// the next window.
        /// </summary>
        private static readonly string ConfigPath = Path.Combine(Application.StartupPath, "config.ini");

        /// <summary>
        /// The window with one camera, once its extension unit has answered and the effect it
        /// starts with is loaded (later requests would otherwise race with that load).
        /// </summary>
        private MainFormHost Open()
        {
            // Deleting before construction makes the window start from its defaults, which the
            // Options test depends on (VMR9 renderer, normal image quality).
            File.Delete(ConfigPath);
            host = new MainFormHost(1);
            // PumpUntil keeps the message loop running until every condition holds or the 15000
            // limit passes. A nonzero version shows the extension unit has answered, and the
            // assert fails the test if that never happens.
            Assert.True(host.PumpUntil(() => Valid(0) && Field<bool>("isDeviceInit") && Field<int>("version") != 0 && Field<bool>("isEffectLoaded"), 15000));
            return host;
        }

        /// <summary>
        /// xUnit calls this after each test, on the instance that ran it.
        /// </summary>
        public void Dispose()
        {
            if (host != null)
            {
                host.Dispose();
            }
            // Environment variables are process-wide, so a scope mode left set here would be read
            // by the next test's window.
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            Environment.SetEnvironmentVariable("VALMELIN_SCOPE_MODE", null);
            File.Delete(ConfigPath);
            // The window's load and the tests change these statics.
            CommonClass.DEF_IMAGE_EXT = ".png";
            // Resetting these statics matters because the Options test leaves the renderer and
            // image-quality choices changed.
            CommonClass.USE_DX_VMR7 = false;
            CommonClass.IsHighQualImage = false;
            CommonClass.IsUserEffectDefault = true;
            CommonClass.iUserHue = CommonClass.DEF_HUE;
        }

        /// <summary>
        /// The first element of the private videoChannel array. Its element type is not referenced
        /// here, so every member is reached through reflection.
        /// </summary>
        private object Channel()
        {
            return host.Get<Array>("videoChannel").GetValue(0);
        }

        /// <summary>
        /// Reads a public instance field by name. GetField without binding flags finds only public
        /// fields, so a wrong or non-public name gives null and the GetValue call then throws.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)Channel().GetType().GetField(name).GetValue(Channel());
        }

        /// <summary>
        /// Calls the window's IsCaptureDeviceValid for the given channel index.
        /// </summary>
        private bool Valid(int i)
        {
            return (bool)host.Call("IsCaptureDeviceValid", i);
        }

        private DsCamera Camera()
        {
            return Field<DsCamera>("Camera");
        }

        /// <summary>
        /// The extension-unit instance id of channel 0, which DeviceStatus and the ruler query pass
        /// to ExUnit.
        /// </summary>
        private int Eid()
        {
            return (int)Channel().GetType().GetProperty("eid").GetValue(Channel());
        }

        /// <summary>
        /// Reads the hue back from the camera itself rather than from the slider, so a passing
        /// check proves the request reached the device. The flags are ignored.
        /// </summary>
        private int CameraHue()
        {
            int value;
            VideoProcAmpFlags flags;
            Camera().ProcAmpGet((int)VideoProcAmpProperty.Hue, out value, out flags);
            return value;
        }

        /// <summary>The device's own status block, as the extension unit answers it.</summary>
        private byte[] DeviceStatus()
        {
            // The buffer carries both the request and the answer. After the call it holds the
            // device's bytes; the tests read index 3 as the lens focus and index 6 as the LED
            // state.
            byte[] status = new byte[16];
            ExUnit.SendExUnit(Eid(), ExUnit.EX_PROPERTY_CONTROL, status, status.Length, false);
            return status;
        }

        /// <summary>
        /// Clicks the control and answers the modal dialog of type T it opens: the action runs on
        /// the open dialog, which is then closed.
        /// </summary>
        private void ClickAndAnswer<T>(Action click, Action<T> answer) where T : Form
        {
            // answered stops a later tick from handling the same dialog a second time before Close
            // has taken effect.
            bool answered = false;
            Exception failure = null;
            // A WinForms timer ticks on the UI thread, so it keeps firing while click() is blocked
            // inside the dialog's modal message loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts, so a dialog of type T that is still being built or
                // is hidden is not answered too early.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null && !answered)
                {
                    answered = true;
                    timer.Stop();
                    // The exception is caught so the dialog still closes and click() can return. A
                    // failed assertion inside answer is rethrown once control is back.
                    try
                    {
                        answer(dialog);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    dialog.Close();
                }
            };
            timer.Start();
            // This call returns only after the dialog has been closed, or at once if the click
            // opened none.
            click();
            timer.Dispose();
            // Fails when no visible dialog of type T appeared during the click.
            Assert.True(answered);
            if (failure != null)
            {
                throw failure;
            }
        }

        /// <summary>Closes the message box the click shows, if any.</summary>
        private void ClickClosingMessages(Button button)
        {
            // Same timer pattern as ClickAndAnswer, but with no check: if the click shows no
            // message box, nothing is closed and the test goes on.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first, because closing a form changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    f.Close();
                }
            };
            timer.Start();
            button.PerformClick();
            timer.Dispose();
        }

        /// <summary>
        /// Searches the nested controls too. If no control has that name, the [0] index throws.
        /// </summary>
        private static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void EffectSliderSetsTheCameraDefaultRestoresAndSaveStoresTheUserEffect()
        {
            Open();
            ColorSlider.ColorSlider hue = host.Get<ColorSlider.ColorSlider>("wtb_Image_Hue");

            // The first move after start reaches the camera; a negative value travels in the low
            // 16 bits of the request.
            hue.Value = -30;
            // The slider change has to travel to the camera through the request queue, so the test
            // waits rather than reading at once.
            Assert.True(host.PumpUntil(() => CameraHue() == -30));

            // Save shows a message box, which the helper closes. The saved values are already in
            // config.ini when PerformClick returns.
            ClickClosingMessages(host.Get<Button>("btnEffectSave"));
            // ToLower makes the key and value check independent of case.
            Assert.Contains("user_hue=-30", File.ReadAllText(ConfigPath).ToLower());
            Assert.Contains("use_user_effect=1", File.ReadAllText(ConfigPath).ToLower());

            // Hue 20 is sent to the camera but not saved, so Default has to restore -30 rather
            // than the current value.
            hue.Value = 20;
            Assert.True(host.PumpUntil(() => CameraHue() == 20));

            // Default brings the saved user effect back ...
            host.Get<Button>("btnEffectDefault").PerformClick();
            // Both the camera and the slider must come back to the saved -30.
            Assert.True(host.PumpUntil(() => CameraHue() == -30 && hue.Value == -30));

            // ... or, with the user effect off, the camera's own defaults.
            host.Form.SetUserImgEffect(false);
            // With the user effect switched off, Default takes the camera's defaults, whose hue is
            // 0 here.
            host.Get<Button>("btnEffectDefault").PerformClick();
            Assert.True(host.PumpUntil(() => CameraHue() == 0 && hue.Value == 0));
        }

        [Fact]
        public void FocusAndLedReachTheDeviceAndItsStatusShowsOnTheChannel()
        {
            // Set before Open, because the window reads the scope mode while it opens.
            Environment.SetEnvironmentVariable("VALMELIN_SCOPE_MODE", "1");
            Open();
            Assert.Equal(1, Field<int>("scopeMode"));
            // The zoom label must equal ScopeModeName for mode 1 at the camera's current
            // resolution width.
            Assert.Equal(CommonClass.ScopeModeName(1, Camera().Resolution.Width), host.Get<Label>("lbl_Device_Zoom_1").Text);
            // Focus starts at 150. Each far step adds 10 and each near step takes away 10: 150 →
            // 160 → 150 → 140.
            Assert.Equal(150, Field<int>("lensFocus"));

            host.Get<Button>("btnMainToolbarFarFocus").PerformClick();
            Assert.True(host.PumpUntil(() => Field<int>("lensFocus") == 160));
            // The request queue folds a repeated step still waiting into one, so each step is
            // awaited.
            host.Get<Button>("btnMainToolbarNearFocus").PerformClick();
            Assert.True(host.PumpUntil(() => Field<int>("lensFocus") == 150));
            host.Get<Button>("btnMainToolbarNearFocus").PerformClick();
            Assert.True(host.PumpUntil(() => Field<int>("lensFocus") == 140));
            // The device's own status byte 3 holds the same focus, 140.
            Assert.Equal(140, DeviceStatus()[3]);

            // A capture leaves the picture paused; the camera's auto focus brings it back.
            host.Get<Button>("btnMainToolbarCapture").PerformClick();
            // After the capture the preview of channel 0 is reported as hidden.
            Assert.True((bool)host.Call("IsPreviewHidden", 0));
            host.Get<ToolStripMenuItem>("mnuAutoFocusItem").PerformClick();
            // Auto focus sets the focus back to 150 and shows the picture again.
            Assert.True(host.PumpUntil(() => Field<int>("lensFocus") == 150 && !(bool)host.Call("IsPreviewHidden", 0)));

            // The LED starts on. Each press toggles it, and status byte 6 follows: 0 when off, 1
            // when on.
            Assert.True(Field<bool>("bLed"));
            host.Get<Button>("btnMainToolbarLed").PerformClick();
            Assert.True(host.PumpUntil(() => !Field<bool>("bLed")));
            Assert.Equal(0, DeviceStatus()[6]);
            host.Get<Button>("btnMainToolbarLed").PerformClick();
            Assert.True(host.PumpUntil(() => Field<bool>("bLed")));
            Assert.Equal(1, DeviceStatus()[6]);
        }

        [Fact]
        public void InfoShowsTheAboutBoxWithTheDeviceFirmware()
        {
            Open();
            // The product serial and date arrive after device setup and feed the About box, so the
            // test waits for both to be filled.
            Assert.True(host.PumpUntil(() => (string)Channel().GetType().GetProperty("prodsn").GetValue(Channel()) != "" && Field<int>("proddate") != 0));
            string firmware = null, date = null, os = null;
            ClickAndAnswer<SybeVia.AboutForm>(() => host.Get<Button>("btnMainToolbarInfo").PerformClick(), about =>
            {
                firmware = Control<Label>(about, "lblFWVersion_0").Text;
                date = Control<Label>(about, "lblFWDate_0").Text;
                os = Control<Label>(about, "lbl_About_Os").Text;
            });
            // Only the beginning and end of the firmware label are checked, so the text between
            // them may vary.
            Assert.StartsWith("V1.3.5", firmware);
            Assert.EndsWith("[VM20A0001]", firmware);
            // The firmware date appears in year/month/day form with slashes.
            Assert.Equal("2020/07/12", date);
            Assert.False(string.IsNullOrWhiteSpace(os));
        }

        [Fact]
        public void OptionsFromTheSystemMenuShowAndSaveTheirSettings()
        {
            Open();
            // This reference lets the test tell later that the channel now holds a new DsCamera
            // object.
            DsCamera before = Camera();
            // Sends the same WM_SYSCOMMAND that the window's custom system-menu item produces.
            ClickAndAnswer<SybeVia.OptionForm>(() => host.Send(SybeVia.MainForm.WM_SYSCOMMAND, SybeVia.MainForm.IDM_CUSTOMITEM1, 0), options =>
            {
                // These defaults come from the deleted config: the VMR9 renderer and normal image
                // quality.
                Assert.True(Control<RadioButton>(options, "btnDxVmr9").Checked);
                Assert.True(Control<RadioButton>(options, "btnImageQualNormal").Checked);
                Control<RadioButton>(options, "btnDxIVideoWindow").Checked = true;
                Control<RadioButton>(options, "btnImageQualHigh").PerformClick();
                Control<Button>(options, "btnOptionOk").PerformClick();
            });

            // Ok writes config.ini before the dialog closes, so the file can be read at once.
            string config = File.ReadAllText(ConfigPath).ToLower();
            Assert.Contains("dx_vmr7=1", config);
            Assert.Contains("image_save_high_quality=1", config);
            Assert.True(CommonClass.IsHighQualImage);
            // The camera restarts on the video window renderer.
            Assert.True(host.PumpUntil(() => Valid(0) && Camera() != before));
            // The restarted camera has no windowless control object.
            Assert.Null(Camera()._WindowlessCtrl);
        }

        [Fact]
        public void CapillaryRulerPositionAndOrientationAreKeptByTheCamera()
        {
            // Set before Open so the window starts in scope mode 10.
            Environment.SetEnvironmentVariable("VALMELIN_SCOPE_MODE", "10");
            Open();
            Action openOptions = () => host.Send(SybeVia.MainForm.WM_SYSCOMMAND, SybeVia.MainForm.IDM_CUSTOMITEM1, 0);
            // No Ok is pressed here, because the helper simply closes the dialog. The Bottom and
            // Normal clicks alone must therefore send the new settings.
            ClickAndAnswer<SybeVia.OptionForm>(openOptions, options =>
            {
                Assert.True(Control<RadioButton>(options, "btnCapRulerTop").Checked);
                Assert.True(Control<RadioButton>(options, "btnCapRotate").Checked);
                Control<RadioButton>(options, "btnCapRulerBottom").PerformClick();
                Control<RadioButton>(options, "btnCapNormal").PerformClick();
            });

            // The dialog shows again what the camera answers.
            ClickAndAnswer<SybeVia.OptionForm>(openOptions, options =>
            {
                Assert.True(Control<RadioButton>(options, "btnCapRulerBottom").Checked);
                Assert.True(Control<RadioButton>(options, "btnCapNormal").Checked);
            });
            // Builds a GET-group command for the calibration ruler position, to ask the extension
            // unit directly.
            XU_PROPEX_DATA ruler = new XU_PROPEX_DATA { cmd = ExUnit.XuPeCmdSet(ExUnit.XU_SCMD_CALIB_RULER_POS, ExUnit.CMD_GRP_GET) };
            // SendPropEx fills ruler through the ref argument. A result above 0 is required before
            // ruler.opt is compared.
            Assert.True(ExUnit.SendPropEx(Eid(), ExUnit.EX_PROPERTY_EX_CONTROL, ref ruler) > 0);
            // The device answers the BOTTOM ruler mask in the form XuPeOptSet encodes it.
            Assert.Equal(ExUnit.XuPeOptSet((int)CommonClass.RulerMask.BOTTOM), ruler.opt);
        }

        [Fact]
        public void TempButtonRecognisesATemperatureReadingOnlyWhenTheCameraShowsOne()
        {
            Open();
            // The field is forced to true first, so the wait below shows the Temp check clearing
            // it.
            Channel().GetType().GetField("bTempSensor").SetValue(Channel(), true);
            host.Get<Button>("btnMainToolbarTemp").PerformClick();
            // The 20000 limit leaves time for the reading check to run on the camera picture.
            Assert.True(host.PumpUntil(() => !Field<bool>("bTempSensor"), 20000));

            // The camera becomes a temperature scope: its picture shows "36.5 °C".
            Environment.SetEnvironmentVariable("VALMELIN_SCOPE_MODE", "5");
            // The scope mode is changed after Open and without reopening, so this second press
            // sees the temperature picture.
            host.Get<Button>("btnMainToolbarTemp").PerformClick();
            Assert.True(host.PumpUntil(() => Field<bool>("bTempSensor"), 20000));
        }
    }
}
