/*
 * Drives one camera's extension unit through ExUnit's static calls in the order they must come:
 * load the library, create an instance for a device path, query it, then release it. Reads pass
 * false as the last argument and get back the byte count with the buffer filled; the focus write
 * passes true.
 */
using System;
using ExtensionUnitLib;
using Xunit;

namespace Valmelin.Tests
{
    public class ExUnitTests
    {
        private const string Camera0 = @"\\?\usb#vid_636c&pid_9059&mi_00#7&1d2c3b4a&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global";

        [Fact]
        public void LoadedLibraryConnectsTheCameraAndAnswersRequests()
        {
            ExUnit.GTXU_LoadLibary();
            int eid = ExUnit.CreateExUnitInstance(Camera0);
            Assert.True(eid > 0);
            Assert.Equal(0, ExUnit.IsDeviceConnected(eid));

            byte[] fw = new byte[12];
            Assert.Equal(12, ExUnit.SendExUnit(eid, ExUnit.EX_FIRMWARE_VERSION_CONTROL, fw, fw.Length, false));
            Assert.Equal(0x01030005, BitConverter.ToInt32(fw, 0));

            byte[] status = new byte[16];
            ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, new byte[] { 0, 0, 0, 0x29 }, 4, true);   // far focus
            Assert.Equal(16, ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, status, status.Length, false));
            Assert.Equal(160, status[3]);

            // A camera that is not plugged in gets no instance.
            Assert.True(ExUnit.CreateExUnitInstance(Camera0.Replace("&0000#", "&0003#")) < 0);
            // The id is released last, after the failed creation for the absent camera has been
            // checked.
            ExUnit.ReleaseExUnitInstance(eid);
        }
    }
}
