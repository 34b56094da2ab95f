using System;
using System.Runtime.InteropServices;

namespace ExtensionUnitLib
{
    /// <summary>
    /// Property-ex request block sent on EX_PROPERTY_EX_CONTROL. cmd is composed by
    /// ExUnit.XuPeCmdSet; its group nibble makes SendPropEx a set or a get. opt is the value,
    /// composed by ExUnit.XuPeOptSet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct XU_PROPEX_DATA
    {
        public UInt16 cmd;
        public UInt32 opt;
    }

    /// <summary>
    /// Hands an extension-unit property request (device eid, control code, request block) to
    /// the owner of the device.
    /// </summary>
    public delegate int ExUnitCtlCallback<T>(int eid, int code, ref T data);
}
