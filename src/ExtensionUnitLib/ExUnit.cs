using System;
using System.Runtime.InteropServices;
using CommonUtilsLib;

namespace ExtensionUnitLib
{
    /// <summary>
    /// Static binding to the extension-unit procedural library. Every wrapper below calls a
    /// delegate field that only GTXU_LoadLibary assigns, so that method has to run first. All state
    /// here is process-wide and shared by every device instance.
    /// </summary>
    public class ExUnit
    {
        //
        // ExtensionUnitProc exports interface declaration
        //  - Extension unit procedural wrpper library interface
        //

        //************************************
        // Method:    GTXU_CreateDebugConsole
        // FullName:  GTXU_CreateDebugConsole
        // Access:    public 
        // Returns:   void
        // Qualifier:
        // Parameter: level : 0-off, 1-elements, 2-details
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void _CreateDebugConsole(int level);

        //************************************
        // Method:    GTXU_CreateInstance
        // FullName:  GTXU_CreateInstance
        // Access:    public 
        // Returns:   int: The device info index pointer.
        // Qualifier:
        // Parameter: alias > camera alias string
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _CreateInstance([MarshalAs(UnmanagedType.LPWStr)] string alias);


        //************************************
        // Method:    GTXU_DestroyDebugConsole
        // FullName:  GTXU_DestroyDebugConsole
        // Access:    public 
        // Returns:   void
        // Qualifier:
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void _DestroyDebugConsole();


        //************************************
        // Method:    GTXU_IsConnected
        // FullName:  GTXU_IsConnected
        // Access:    public 
        // Returns:   int: error code, 0-OK
        // Qualifier:
        // Parameter: int eid : {IN} device info index pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _IsConnected(int eid);

        //************************************
        // Method:    GTXU_ReleaseInstance
        // FullName:  GTXU_ReleaseInstance
        // Access:    public 
        // Returns:   int: error code, 0-OK
        // Qualifier:
        // Parameter: int eid : {IN} device info index pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _ReleaseInstance(int eid);

        //************************************
        // Method:    GTXU_SendRequest
        // FullName:  GTXU_SendRequest
        // Access:    public 
        // Returns:   int: error code, 0-OK
        // Qualifier:
        // Parameter: int eid : {IN} device info index pointer
        // Parameter: int code : {IN} execution command code
        // Parameter: byte * data : {IN/OUT} output or input data buffer
        // Parameter: int length : {IN} request data length, no more than EXUNIT_MAX_BUFFER_LENGTH
        // Parameter: int isset : {IN} 1-get, 0-set
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _SendRequest(int eid, int code, byte[] data, int length, int isset);

        //************************************
        // Method:    GTXU_SetRequestDelay
        // FullName:  GTXU_SetRequestDelay
        // Access:    public 
        // Returns:   void
        // Qualifier: OmniVision specified only
        // Parameter: int msec : {IN} delay time, ms
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void _SetRequestDelay(int msec);

        //************************************
        //OmniVision specific started
        //************************************
        //************************************
        // Method:    createInstanceEVA
        // FullName:  createInstanceEVA
        // Access:    public 
        // Returns:   int
        // Qualifier:
        // Parameter: int eid : {IN} device id pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _createInstanceEVA(int eid);

        //************************************
        // Method:    getInstanceEVA
        // FullName:  getInstanceEVA
        // Access:    public 
        // Returns:   int
        // Qualifier:
        // Parameter: int eid : {IN} device id pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _getInstanceEVA(int eid);

        //************************************
        // Method:    isConnectedEVA
        // FullName:  isConnectedEVA
        // Access:    public 
        // Returns:   int
        // Qualifier:
        // Parameter: int eid : {IN} device id pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _isConnectedEVA(int eid);

        //************************************
        // Method:    releaseEVA
        // FullName:  releaseEVA
        // Access:    public 
        // Returns:   int
        // Qualifier:
        // Parameter: int eid : {IN} device id pointer
        //************************************
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _releaseEVA(int eid);

        /// <summary>
        /// Unlike _SendRequest, this export takes the direction flag second and the instance id
        /// last, so arguments must be passed in exactly this order.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int _sendExtensionUnitCommandWithID(int code, int isset, byte[] data, int lenth, int eid);
        //OmniVision specific Ended

        public const int EXUNIT_REQ_DELAY = 10;

        #region Feature codes
        // Feature codes (CT)
        /************************************************************************/
        /* VS full control                                             [2020/03/03] */
        /************************************************************************/
        public const int EX_CONTROL_UNDEFINED = 0x00;                 // 0x00: USB10_UNDEFINED_CONTROL
        public const int EX_H264_BITRATE_CONTROL = 0x01;              // 0x01: USB10_H264_BITRATE_CONTROL
        public const int EX_H264_FRAMERATE_CONTROL = 0x02;            // 0x02: USB10_H264_FRAMERATE_CONTROL
        public const int EX_H264_RESOLUTION_CONTROL = 0x03;           // 0x03: USB10_H264_RESOLUTION_CONTROL
        public const int EX_H264_KEYINTERVAL_CONTROL = 0x04;          // 0x04: USB10_H264_KEYINTERVAL_CONTROL
        //Only for 86XX
        public const int EX_ISP_EFFECT_CONTROL = 0x05;                // 0x05: USB10_ISP_EFFECT_CONTROL
        //CP, TBD
        public const int EX_MJPEG_QUALITY_CONTROL = 0x06;             // 0x06: USB10_MJPEG_QUALITY_CONTROL
        public const int EX_FIRMWARE_UPDATE_CONTROL = 0x07;           // 0x07: USB10_FIRMWARE_UPDATE_CONTROL
        public const int EX_FIRMWARE_VERSION_CONTROL = 0x08;          // 0x08: USB10_FIRMWARE_VERSION_CONTROL
        public const int EX_MIRROR_FLIP_CONTROL = 0x09;               // 0x09: USB10_MIRROR_FLIP_CONTROL
        //Only for 84XX
        public const int EX_ROTATION_CONTROL = 0x0A;                  // 0x0A: USB10_ROTATION_CONTROL
        //Not available to 85XX
        public const int EX_MD_CONTROL = 0x0B;                        // 0x0B: USB10_MD_CONTROL
        public const int EX_UPDATE_CAMCODE_CONTROL = 0x0C;            // 0x0C: USB10_UPDATE_CAMCODE_CONTROL
        public const int EX_PROPERTY_CONTROL = 0x0D;                  // 0x0D: USB10_PROPERTY_CONTROL

        public const int EX_LINUX_FIRMWARE_UPDATE_CONTROL = 0x0E;  //Linux

        public const int EX_SYNC_CONTROL = 0x0F;  //For PE COMBO interface  reserved for sync command
        public const int EX_GIOCTL_CONTROL = 0x10;        //Common-GPIO control for 86XX
        public const int EX_PROPERTY_EX_CONTROL = 0x11;   // 17: USB10_PROPERTY_EX_CONTROL
        public const int EX_SECURITY_CONTROL = 0x12;      // 18: USB10_SECURITY_CONTROL
        /// <summary>
        /// One past the last selector, 0x12, so valid selectors are below this value.
        /// </summary>
        public const int EX_CONTROL_SELECTOR_MAX = 0x13;  // 19: Max. control element supported.

        #endregion

        // DLL module handle
        static IntPtr hModule = IntPtr.Zero;

        // functions
        private static _CreateDebugConsole GTXU_CreateDebugConsole;
        private static _DestroyDebugConsole GTXU_DestroyDebugConsole;
        private static _SetRequestDelay GTXU_SetRequestDelay;
        private static _CreateInstance GTXU_CreateInstance;
        private static _ReleaseInstance GTXU_ReleaseInstance;
        private static _IsConnected GTXU_IsConnected;
        private static _SendRequest GTXU_SendRequest;
        private static _createInstanceEVA createInstanceEVA;
        private static _getInstanceEVA getInstanceEVA;
        private static _releaseEVA releaseEVA;
        private static _isConnectedEVA isConnectedEVA;
        private static _sendExtensionUnitCommandWithID sendExtensionUnitCommandWithID;


        #region Function calling convention
        // 
        // Function calling convention guideline
        //

        //
        // Command combination:
        //
        public const int UVC_CMD_SET = 0x80;         // Set current custom settings
        /// <summary>
        /// Group values go into bits 12 to 15 of a composed command. SendPropEx treats bit 0x08 of
        /// that nibble as set and everything else, including SAVE or AUTO alone, as get.
        /// </summary>
        public const int CMD_GRP_GET = 0x00;  // ====> = 0x00  
        public const int CMD_GRP_SAVE = 0x02;  // ====> = 0xC0
        public const int CMD_GRP_AUTO = 0x04;  // ====> = 0x00
        public const int CMD_GRP_SET = 0x08;  // ====> = 0x80
        // ~Command Combination

        // Command type
        public const int XU_SCMD_CALIB_VENDOR = 0x00;
        /// <summary>
        /// XuPeCmdSet masks command types to 12 bits, so values up to 0xFFF survive composition.
        /// </summary>
        public const int XU_SCMD_CALIB_INFO = 0x01;
        public const int XU_SCMD_CALIB_DATA = 0x02;
        public const int XU_SCMD_CALIB_PREPARE = 0x03;
        public const int XU_SCMD_CALIB_START = 0x04;
        public const int XU_SCMD_CALIB_END = 0x05;
        public const int XU_SCMD_CALIB_ORIENTATION = 0x10;
        public const int XU_SCMD_CALIB_RULER_POS = 0x11;
        // ~Command type End

        //
        // DLL function loader
        //

        public const int EX_UNIT_DEBUG_LEVEL = 0;

        #endregion

        #region Import external runtime methods.
        //
        // System runtime
        //
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary(String librayName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]  //The CharSet must match the CharSet of the corresponding PInvoke signature/
        static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);  //After you determine that the function exists using GetProcAddress, you can call it as usual.

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern bool FreeLibrary(IntPtr hModule);
        #endregion

        /// <summary>
        /// A second call while a module handle is held does nothing, so delegates are bound once
        /// per load. Exceptions from the load are swallowed, and when LoadLibrary fails it returns
        /// zero, so hModule stays zero.
        /// </summary>
        public static void GTXU_LoadLibary()
        {
            if (hModule != IntPtr.Zero)
            {
                CommonUtils.PrintLine(">>> Extension unit library is already loaded.");
                return;
            }

            //Load Extension Unit Library
            try
            {
                // The library name follows process bitness because a process can only load a DLL
                // built for its own architecture.
                if (Environment.Is64BitProcess == true)
                {
                    CommonUtils.PrintLine(">>> Load extension unit library. [x64]");
                    hModule = LoadLibrary("ExUnitProc.DLL");
                }
                else
                {
                    CommonUtils.PrintLine(">>> Load extension unit library. [x86]");
                    hModule = LoadLibrary("ExUnitProc32.DLL");
                }
            }
            catch (Exception)
            {

            }

            // 
            // Assigning the entrance
            //
            {
                // Each export is looked up by its exact name. GetDelegateForFunctionPointer throws
                // on a zero pointer, so every name below must be exported by the loaded DLL or
                // this method throws.
                GTXU_CreateDebugConsole =
                    (_CreateDebugConsole)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_CreateDebugConsole"), typeof(_CreateDebugConsole));

                GTXU_DestroyDebugConsole =
                    (_DestroyDebugConsole)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_DestroyDebugConsole"), typeof(_DestroyDebugConsole));

                GTXU_SetRequestDelay =
                    (_SetRequestDelay)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_SetRequestDelay"), typeof(_SetRequestDelay));

                GTXU_CreateInstance =
                    (_CreateInstance)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_CreateInstance"), typeof(_CreateInstance));

                GTXU_ReleaseInstance =
                    (_ReleaseInstance)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_ReleaseInstance"), typeof(_ReleaseInstance));

                GTXU_IsConnected =
                    (_IsConnected)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_IsConnected"), typeof(_IsConnected));

                GTXU_SendRequest =
                    (_SendRequest)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "GTXU_SendRequest"), typeof(_SendRequest));

                createInstanceEVA =
                    (_createInstanceEVA)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "createInstanceEVA"), typeof(_createInstanceEVA));

                getInstanceEVA =
                    (_getInstanceEVA)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "getInstanceEVA"), typeof(_getInstanceEVA));

                releaseEVA =
                    (_releaseEVA)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "releaseEVA"), typeof(_releaseEVA));

                isConnectedEVA =
                    (_isConnectedEVA)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "isConnectedEVA"), typeof(_isConnectedEVA));

                sendExtensionUnitCommandWithID =
                    (_sendExtensionUnitCommandWithID)Marshal.GetDelegateForFunctionPointer(GetProcAddress(hModule, "sendExtensionUnitCommandWithID"), typeof(_sendExtensionUnitCommandWithID));
            }

            //
            // Debug window
            //
            CreateExUnitDebugConsole();
        }

        // 
        // DLL unload
        //
        public static void GTXU_FreeLibrary()
        {
            CommonUtils.PrintLine(">>> Free extension unit library.");

            // Returning early keeps repeated calls from freeing the module twice.
            if (hModule == IntPtr.Zero)
            {
                CommonUtils.PrintLine(">>> Extension unit library is already freed.");
                return;
            }

            DestroyExUnitDebugConsole();

            if (hModule != IntPtr.Zero)
            {
                try
                {
                    FreeLibrary(hModule);
                }
                catch (Exception)
                {

                }
                // Resetting the handle lets a later GTXU_LoadLibary call load and bind again.
                hModule = IntPtr.Zero;
            }
        }

        //
        // Helper routines
        //

        //
        //GT Compute routines
        //
        #region GT Compute routines
        /// <summary>
        /// Returns true if this PID indicates that the device is an Omnivision device.
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static Boolean IsEvaDevice(int pid)
        {
            // Only the low 16 bits of pid are read. The high byte of those must be 0x90 and the
            // low byte 0x58 to 0x5F inclusive. For example 0x905A gives true, while 0x9060 and
            // 0x915A give false.
            int pidHigh = (pid >> 8) & 0xff;

            if (pid == 0 || pidHigh != 0x90)
            {
                return false;
            }

            int pidLow = pid & 0xff;
            if (pidLow < 0x58 || pidLow > 0x5f)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if this PID indicates that the device is an Cypress device.
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static Boolean IsCyDevice(int pid)
        {
            // Same high byte 0x90 as IsEvaDevice, but the low byte must be 0x40 to 0x4F, with the
            // upper bound exclusive. The two ranges do not overlap, so no pid passes both tests.
            // For example 0x904F gives true and 0x9050 false.
            int pidHigh = (pid >> 8) & 0xff;

            if (pid == 0 || pidHigh != 0x90)
            {
                return false;
            }

            int pidLow = pid & 0xff;
            if (pidLow < 0x40 || pidLow >= 0x50)
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Create debug console
        /// </summary>
        /// <returns>none</returns>
        public static void CreateExUnitDebugConsole()
        {
        }

        /// <summary>
        /// Destroy debug console
        /// </summary>
        /// <returns>none</returns>
        public static void DestroyExUnitDebugConsole()
        {
        }

        /// <summary>
        /// Host exunit cmd, normally for command parameter set function.This composed command just used to send if cam side is not supported, such as bridge mode -> GT638
        /// </summary>
        /// <param name="cmdType">Command type.</param>
        /// <param name="cmdGrp">Command combiantion.</param>
        /// <returns>Composed cmd can be used to send, includes GT636 firmware upgrade command.</returns>
        public static ushort XuPeCmdSet(int cmdType, int cmdGrp)
        {
            // The group is cut to 4 bits and shifted into bits 12 to 15, and the type is cut to 12
            // bits. For example XU_SCMD_CALIB_DATA with CMD_GRP_SET gives (0x08 << 12) | 0x002 =
            // 0x8002. Group bits above 0x0F are dropped, so group 0x18 composes the same as 0x08.
            return (UInt16)((((cmdGrp) & 0x0f) << 12) | ((cmdType & 0xfff)));
        }

        /// <summary>
        /// Host exunit opt, normally for option parameter set function.This composed command just used to send if cam side is not supported, such as bridge mode -> GT638
        /// </summary>
        /// <param name="subOpt">OpSubOption in composed option.</param>
        /// <param name="option">Option value.</param>
        /// <returns>Composed opt used to send.</returns>
        public static uint XuPeOptSet(int subOpt, int option = 0)
        {
            // subOpt fills the top byte and option the low 24 bits; option bits above 24 are
            // dropped. For example XuPeOptSet(0x03, 0x10) gives 0x03000010. A subOpt of 0x80 or
            // more makes the int shift negative, but the cast to uint keeps the bit pattern, so
            // 0x80 gives 0x80000000.
            return (uint)(((subOpt & 0xff) << 24) | (option & 0xffffff));
        }

        /// <summary>
        /// Get composed cmd/opt group, normally always be 0x08
        /// </summary>
        /// <param name="cmd">cmd or opt</param>
        /// <returns>Specified group(cmdGrp or optGrp)</returns>
        public static UInt16 XuPeCmdGetGroup(UInt16 cmd)
        {
            // Reverses the group placement of XuPeCmdSet and discards the type bits. For example
            // 0x8002 >> 12 & 0x0F gives 0x08.
            return (byte)((((cmd) >> 12) & 0x0f));
        }

        /// <summary>
        /// Init extension unit communication with device in specified eid.
        /// </summary>
        /// <param name="devAlias">camid string,like"\\?\usb#vid_0547&pid_1009&mi_00#7&a585b65&0&0000#{e576e9ce-7798-44d2-b88b-7917127a1de1}\global".</param>
        /// <returns>index>=0 -> ok ; otherwise -> error.</returns>
        public static int CreateExUnitInstance(string devAlias)
        {
            // The delay call takes no instance id. Every creation therefore resets the
            // library-wide delay to EXUNIT_REQ_DELAY (10 ms) before the instance
            // is opened.
            GTXU_SetRequestDelay(EXUNIT_REQ_DELAY);
            return GTXU_CreateInstance(devAlias);
        }

        /// <summary>
        /// Release extension unit in specified eid.
        /// </summary>
        /// <param name="eid">index == GT_UNIT_DEV0/1/2/3.</param>
        public static void ReleaseExUnitInstance(int eid)
        {
            GTXU_ReleaseInstance(eid);
        }

        /// <summary>
        /// Judge device valid in extension unit.
        /// </summary>
        /// <param name="eid">index >= GT_UNIT_DEV0.</param>
        /// <returns>Judge result</returns>
        public static int IsDeviceConnected(int eid)
        {
            return GTXU_IsConnected(eid);
        }

        /// <summary>
        /// Send command by command code.
        /// </summary>
        /// <param name="code">command code to send.</param>
        /// <param name="isset">command is set or get(isset=0 means get ;isset=1 means set).</param>
        /// <param name="data">data buffere to send or receive.</param>
        /// <param name="length">length of data buffere to send or receive.</param>
        /// <param name="eid">instance index be had.</param>
        /// <returns>plus->success; 0->fail; minus->error.</returns>
        public static int SendExUnitCommandWithID(int code, int isset, Byte[] data, int length, int eid)
        {
            // Arguments are reordered here to match the export, which takes the instance id last.
            return sendExtensionUnitCommandWithID(code, isset, data, length, eid);
        }

        /// <summary>
        /// Send command through extension unit.
        /// </summary>
        /// <param name="code">code be through extension unit to send.</param>
        /// <param name="data">data buffere to send or receive.</param>
        /// <param name="length">length of data buffere to send or receive.</param>
        /// <param name="isset">true means set and false means get.</param>
        /// <returns>plus->success; 0->fail; minus->error.</returns>
        public static int SendExUnit(int eid, int code, Byte[] data, int length, bool isset)
        {            
            // The bool reaches the native side as 1 for true and 0 for false.
            return GTXU_SendRequest(eid, code, data, length, isset ? 1 : 0);
        }

        //
        // Simplify func interface, param in/out sets for bridge mode & rendering mode
        //
        public static int SendPropEx(int eid, int code, ref XU_PROPEX_DATA xuInfo)
        {
            // Direction comes from the group nibble of xuInfo.cmd, not from a parameter. A set is
            // one write of the marshaled struct. A get is two transfers on EX_PROPERTY_EX_CONTROL:
            // a write of the request, then a read whose bytes replace xuInfo. The buffer length is
            // always the marshaled size of XU_PROPEX_DATA.
            int len_ret = 0;
            byte[] buf;
            int buf_len = 0;
            bool is_set = false;

            is_set = ((XuPeCmdGetGroup(xuInfo.cmd) & 0x08) == 0x08);
            if (!is_set)
            {
                //Get - send the request first
                buf = CommonUtils.StructToByte(xuInfo);
                buf_len = buf.Length;
                len_ret = ExUnit.SendExUnit(eid, EX_PROPERTY_EX_CONTROL, buf, buf_len, true);
                // Only a negative result stops a get here; a zero-length write still goes on to
                // the read.
                if (len_ret < 0)
                    return len_ret;
            }

            // The buffer is rebuilt from the unchanged xuInfo, so both the read and the set start
            // from the same request bytes.
            buf = CommonUtils.StructToByte(xuInfo);
            buf_len = buf.Length;
            len_ret = ExUnit.SendExUnit(eid, EX_PROPERTY_EX_CONTROL, buf, buf_len, is_set);
            // Zero or negative is returned as is, and xuInfo is left untouched on this path.
            if (len_ret <= 0)
                return len_ret;

            if (!is_set)
            {
                // This is only reached after a positive read, so the caller's struct is replaced
                // only with returned data.
                xuInfo = CommonUtils.ByteToStruct<XU_PROPEX_DATA>(buf);
            }

            return len_ret;
        }

    }
}
