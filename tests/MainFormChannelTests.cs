using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonUtilsLib;
using DirectShowCamera;
using Xunit;

namespace Valmelin.Tests
{
    /// <summary>
    /// The main window's channels: cameras found and previewed, selected, laid out, recorded,
    /// with rulers, rotation, resolution, and cameras coming and going.
    /// </summary>
    public class MainFormChannelTests : IDisposable
    {
        private MainFormHost host;

        /// <summary>The window with that many cameras, once they all preview.</summary>
        private MainFormHost Open(int cameras)
        {
            // Settings left by other tests would be loaded; the window starts from none.
            File.Delete(Path.Combine(Application.StartupPath, "config.ini"));
            host = new MainFormHost(cameras);
            Assert.True(host.PumpUntil(() => Valid(cameras - 1) && Camera(cameras - 1).IsVideoStreaming()));
            return host;
        }

        public void Dispose()
        {
            if (host != null)
            {
                host.Dispose();
            }
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", null);
            // The window's load and the tests change these statics.
            CommonClass.DEF_IMAGE_EXT = ".png";
            Array.Clear(CommonClass.IsRotated, 0, CommonClass.IsRotated.Length);
        }

        private object Channel(int i)
        {
            return host.Get<Array>("videoChannel").GetValue(i);
        }

        private T Field<T>(int i, string name)
        {
            object video = Channel(i);
            return (T)video.GetType().GetField(name).GetValue(video);
        }

        private DsCamera Camera(int i)
        {
            return Field<DsCamera>(i, "Camera");
        }

        private int Eid(int i)
        {
            object video = Channel(i);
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
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void CamerasPreviewInTwoChannelsEachWithItsExtensionUnitAndAClickSelectsOne()
        {
            Open(2);
            Assert.True(Preview(0).Visible && Preview(1).Visible && !Preview(2).Visible);
            Assert.True(Camera(0).IsVideoStreaming());
            Assert.True(Eid(0) > 0 && Eid(1) > 0 && Eid(0) != Eid(1));
            Assert.Equal("Valmelin G1", host.Get<Label>("lbl_Device_Name_2").Text);

            Raise(Preview(1), "OnClick", EventArgs.Empty);
            Assert.Equal(1, host.Get<int>("ActiveChannel"));
            Assert.Equal(ButtonBorderStyle.Solid, host.Get<ButtonBorderStyle[]>("sBorderStyle")[1]);
            Assert.Equal(ButtonBorderStyle.None, host.Get<ButtonBorderStyle[]>("sBorderStyle")[0]);
        }
    }
}
