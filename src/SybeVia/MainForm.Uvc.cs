/*
 * Turns the worker thread's UVC jobs into extension-unit reads and writes on one camera, found by
 * its extension unit id, and caches each answer in that camera's videoChannel entry. Status,
 * firmware and serial reads copy fixed byte offsets into the channel and raise a UI event only
 * when something shown has changed. Focus and LED commands re-read the status so the cache follows
 * the camera. The first status answer for a channel marks it initialized and queues the effect
 * setup job. The settings half loads and saves renderer, ruler, image-save and user-effect
 * options, and restarts all channels when a renderer choice changes.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommonUtilsLib;
using DirectShowLib;
using ExtensionUnitLib;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// User image effect values, kept beside SECT_ITEM_USE_USER_EFFECT
        /// </summary>
        private string SECT_ITEM_USER_BRIGHTNESS    = "USER_BRIGHTNESS";
        private string SECT_ITEM_USER_CONTRAST      = "USER_CONTRAST";
        private string SECT_ITEM_USER_HUE           = "USER_HUE";
        private string SECT_ITEM_USER_SATURATION    = "USER_SATURATION";

        #region UVC requests : run on the UVC worker thread
        //---------------------------------------------------------------------
        /// <summary>
        /// The channel whose extension unit instance is eid, or -1.
        /// </summary>
        private int UvcChannelFromEID(int eid)
        {
            // A linear scan over all MAXCHANNELS entries that returns the first match. An eid of 0
            // is refused outright, so a channel whose eid is still 0 is never returned; callers
            // treat -1 as "no such camera" and do nothing.
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (eid != 0 && videoChannel[i].eid == eid)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Camera status block (EX_PROPERTY_CONTROL get): [0] scope mode, [1] lens driver, [2] lens
        /// group, [3] focus, [4] digital zoom, [5] out of range, [6] LED, [7] capture button,
        /// [8..9] pixel width, [10..11] pixel height, [12..15] pixel distance. Null on failure.
        /// </summary>
        private byte[] UvcReadStatus(int eid)
        {
            byte[] data = new byte[16];
            // The same 16-byte buffer is passed for the get and receives the reply. A return below
            // 16 counts as a failed or short read, so callers never index into a partial block.
            if (ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, data, data.Length, false) < data.Length)
                return null;
            return data;
        }

        /// <summary>
        /// Sends a SEND_REQ_* command: the command byte goes last in the 4-byte property block.
        /// </summary>
        private bool UvcSendRequest(int eid, int request)
        {
            byte[] data = new byte[4];
            // A request not listed here leaves all four bytes zero, and the block is still sent.
            // Success is any positive return from SendExUnit, not a full-length write.
            switch (request)
            {
                case SEND_REQ_AUTO_FOCUS:           data[3] = 0x25; break;
                case SEND_REQ_NEAR_FOCUS:           data[3] = 0x28; break;
                case SEND_REQ_FAR_FOCUS:            data[3] = 0x29; break;
                case SEND_REQ_LED_ON:               data[3] = 0x10; break;
                case SEND_REQ_LED_OFF:              data[3] = 0x12; break;
                case SEND_REQ_EFFECT_DEFAULT:       data[3] = 0x14; break;
                case SEND_REQ_AUTO_FOCUS_COMMAND:   data[3] = 0x01; break;
            }
            return ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, data, data.Length, true) > 0;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Scope mode, focus, zoom, range and LED; the window hears of a change. The first answer
        /// completes the device initialization, and the camera's image effect is set up then.
        /// </summary>
        private void UvcCameraGetStatus(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] st = (ch < 0) ? null : UvcReadStatus(eid);
            if (st == null)
                return;

            VideoChannel vc = videoChannel[ch];
            // changed must be computed before the fields below are overwritten, because it
            // compares the cached values with the new block. An uninitialized channel always
            // counts as changed, so the first answer always notifies the window. The LED byte is
            // stored, but a change in it alone raises no event.
            bool changed = !vc.isDeviceInit || vc.scopeMode != st[0] || vc.lensFocus != st[3] ||
                           vc.digiZoom != st[4] || vc.bRulerOut != (st[5] != 0);
            vc.scopeMode = st[0];
            vc.lensFocus = st[3];
            vc.digiZoom = st[4];
            vc.bRulerOut = (st[5] != 0);
            vc.bLed = (st[6] != 0);
            // isDeviceInit is set before the effect job is queued, so later status answers skip
            // this block and the job is queued at most once per initialization.
            if (!vc.isDeviceInit)
            {
                vc.isDeviceInit = true;
                DoBackgroundUvcWork(JobItemId.JOB_INIT_EFFECT, eid, 0);
            }

            if (changed)
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_SCOPE, ch, 0);
        }

        private void UvcCameraGetPixDist(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] st = (ch < 0) ? null : UvcReadStatus(eid);
            if (st == null)
                return;

            VideoChannel vc = videoChannel[ch];
            // Offsets 8, 10 and 12 follow the status layout and are decoded in the machine's byte
            // order. On a little-endian PC, bytes 0x80 0x02 at offset 8 give a width of 640. The
            // float distance is compared exactly, so any change in it notifies the window.
            int width = BitConverter.ToUInt16(st, 8);
            int height = BitConverter.ToUInt16(st, 10);
            float dist = BitConverter.ToSingle(st, 12);
            bool changed = vc.pixWidth != width || vc.pixHeight != height || vc.pixDist != dist;
            vc.pixWidth = width;
            vc.pixHeight = height;
            vc.pixDist = dist;

            if (changed)
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_SCOPE, ch, 0);
        }

        /// <summary>
        /// The camera's capture button: a press (not a held button) asks the window for a capture.
        /// </summary>
        private void UvcCaptureGetStatus(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] st = (ch < 0) ? null : UvcReadStatus(eid);
            if (st == null)
                return;

            // Edge detection: the event fires only when the button goes from released to pressed,
            // and bCapture is updated afterwards for the next poll. Polled values 0, 1, 1, 0, 1
            // raise two capture events.
            bool pressed = (st[7] != 0);
            if (pressed && !videoChannel[ch].bCapture)
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_CAPTURE, ch, 0);
            videoChannel[ch].bCapture = pressed;
        }

        /// <summary>
        /// Firmware block (EX_FIRMWARE_VERSION_CONTROL get): version, release date, production date.
        /// </summary>
        private byte[] UvcReadFirmware(int eid)
        {
            byte[] data = new byte[12];
            // Version, release date and production date are three 4-byte integers at offsets 0, 4
            // and 8. Anything shorter than 12 bytes gives null.
            if (ExUnit.SendExUnit(eid, ExUnit.EX_FIRMWARE_VERSION_CONTROL, data, data.Length, false) < data.Length)
                return null;
            return data;
        }

        private void UvcCameraGetVersion(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] fw = (ch < 0) ? null : UvcReadFirmware(eid);
            if (fw == null)
                return;

            videoChannel[ch].version = BitConverter.ToInt32(fw, 0);
            videoChannel[ch].reldate = BitConverter.ToInt32(fw, 4);
        }

        private void UvcCameraProductDate(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] fw = (ch < 0) ? null : UvcReadFirmware(eid);
            if (fw == null)
                return;

            // Reads the whole firmware block again and keeps only the third integer.
            videoChannel[ch].proddate = BitConverter.ToInt32(fw, 8);
        }

        private void UvcCameraGetSerialNo(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] data = new byte[16];
            // Unlike the status and firmware reads, any positive return is accepted here. A short
            // answer therefore still yields a serial built from whatever bytes arrived.
            if (ch < 0 || ExUnit.SendExUnit(eid, ExUnit.EX_UPDATE_CAMCODE_CONTROL, data, data.Length, false) <= 0)
                return;

            // The serial is the text before the first NUL, trimmed and cut to SERIAL_NO_MAX
            // characters. For example, a block "AB12" followed by NULs gives "AB12".
            string sn = Encoding.ASCII.GetString(data).Split('\0')[0].Trim();
            videoChannel[ch].prodsn = (sn.Length > CommonClass.SERIAL_NO_MAX) ? sn.Substring(0, CommonClass.SERIAL_NO_MAX) : sn;
        }

        /// <summary>
        /// The lens the camera carries: its driver and group.
        /// </summary>
        private void UvcCameraGetType(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            byte[] st = (ch < 0) ? null : UvcReadStatus(eid);
            if (st == null)
                return;

            videoChannel[ch].lensDriver = st[1];
            videoChannel[ch].lensGroup = st[2];
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Focus commands read the status back, so the new focus shows on the channel.
        /// </summary>
        private void UvcCameraAutoFocus(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            // The channel is resolved here because the autofocus event needs it. The status is
            // re-read before the event is raised, so the cached focus is already updated when the
            // window hears of the autofocus.
            if (ch < 0 || !UvcSendRequest(eid, SEND_REQ_AUTO_FOCUS))
                return;

            UvcCameraGetStatus(eid);
            AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_AUTOFOCUS, ch, 0);
        }

        private void UvcCameraNearFocus(int eid)
        {
            // No channel lookup is needed here, because UvcCameraGetStatus does it and returns
            // quietly for an unknown eid. If the command fails, the cache is left as it was.
            if (UvcSendRequest(eid, SEND_REQ_NEAR_FOCUS))
                UvcCameraGetStatus(eid);
        }

        private void UvcCameraFarFocus(int eid)
        {
            if (UvcSendRequest(eid, SEND_REQ_FAR_FOCUS))
                UvcCameraGetStatus(eid);
        }

        private void UvcCameraLedOn(int eid)
        {
            // The status re-read stores the new LED state in bLed. The LED is not part of the
            // change test, so this alone raises no window event.
            if (UvcSendRequest(eid, SEND_REQ_LED_ON))
                UvcCameraGetStatus(eid);
        }

        private void UvcCameraLedOff(int eid)
        {
            if (UvcSendRequest(eid, SEND_REQ_LED_OFF))
                UvcCameraGetStatus(eid);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Puts the user image effect on the camera when it is the default, then reloads the
        /// sliders (from the camera when it is not).
        /// </summary>
        private void UvcCameraEffectLoad(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            if (ch < 0)
                return;

            VideoChannel vc = videoChannel[ch];
            // When the user effect is not the default, the channel's effect values are left
            // untouched. The effect event is raised in both cases, so the window refreshes from
            // whatever the channel now holds.
            if (CommonClass.IsUserEffectDefault)
            {
                vc.iBrightness = CommonClass.iUserBrightness;
                vc.iContrast = CommonClass.iUserContrast;
                vc.iHue = CommonClass.iUserHue;
                vc.iSaturation = CommonClass.iUserSaturation;
                // The channel fields are assigned before VideoEffectSet, so the cached values
                // match what is sent to the camera.
                VideoEffectSet(ch, (int)VideoProcAmpProperty.Brightness, vc.iBrightness);
                VideoEffectSet(ch, (int)VideoProcAmpProperty.Contrast, vc.iContrast);
                VideoEffectSet(ch, (int)VideoProcAmpProperty.Hue, vc.iHue);
                VideoEffectSet(ch, (int)VideoProcAmpProperty.Saturation, vc.iSaturation);
            }
            AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_EFFECT, ch, 0);
        }

        /// <summary>
        /// Factory default: the camera's effect is reset and its ProcAmp defaults are loaded into
        /// the sliders, which set them on the camera.
        /// </summary>
        private void UvcCameraEffectDefault(int eid)
        {
            int ch = UvcChannelFromEID(eid);
            if (ch < 0)
                return;

            // The reset request's result is not checked; the defaults are loaded into the sliders
            // even if the camera did not accept it.
            UvcSendRequest(eid, SEND_REQ_EFFECT_DEFAULT);
            VideoEffectDefaultLoad(ch);
        }

        /// <summary>
        /// value packs the ProcAmp property in the high 16 bits and the value in the low 16 bits.
        /// </summary>
        private void UvcCameraEffectSet(int eid, int value)
        {
            int ch = UvcChannelFromEID(eid);
            if (ch < 0)
                return;

            // Example: 0x0001FFF6 gives property 1 and, through the cast to short, value -10, so
            // negative effect values survive the packing.
            VideoEffectSet(ch, (value >> 16) & 0xFFFF, (short)(value & 0xFFFF));
        }

        /// <summary>
        /// Date [day, month, year - 2000, 0x30] and time [second, minute, hour, 0x31].
        /// </summary>
        private void UvcCameraSetDate(int eid)
        {
            DateTime now = DateTime.Now;
            // Every field fits in a byte: day up to 31, month up to 12, and the year reduced to
            // two digits. The eid goes to SendExUnit without a channel lookup, and the result is
            // ignored.
            byte[] data = { (byte)now.Day, (byte)now.Month, (byte)(now.Year % 100), 0x30 };
            ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, data, data.Length, true);
        }

        private void UvcCameraSetTime(int eid)
        {
            DateTime now = DateTime.Now;
            // Same form as the date block, built from its own DateTime.Now and also sent without
            // checking the result.
            byte[] data = { (byte)now.Second, (byte)now.Minute, (byte)now.Hour, 0x31 };
            ExUnit.SendExUnit(eid, ExUnit.EX_PROPERTY_CONTROL, data, data.Length, true);
        }
        #endregion

        #region Settings and options
        //---------------------------------------------------------------------
        /// <summary>
        /// Per-channel keys carry the channel number, e.g. "Rotation0" (saved on closing); the
        /// options are saved when they change.
        /// </summary>
        private void OnLoadSettings()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                VideoChannel vc = videoChannel[i];
                // Keys are the base name plus the channel index, e.g. SECT_ITEM_RULER_WIDTH + 1
                // for channel 1. A missing key falls back to the CommonClass default given as the
                // last argument.
                CommonClass.IsRotated[i] = CommonUtils.Read(SECT_CAMERA, SECT_ITEM_ROTATE + i, false);
                // The ruler colour is stored as its ARGB integer and rebuilt with Color.FromArgb.
                vc.rulerColor = Color.FromArgb(CommonUtils.Read(SECT_CAMERA, SECT_ITEM_RULER_COLOR + i, CommonClass.RULER_COLOR.ToArgb()));
                vc.rulerWidth = CommonUtils.Read(SECT_CAMERA, SECT_ITEM_RULER_WIDTH + i, (int)CommonClass.RULER_WIDTH);
                vc.rulerLength = CommonUtils.Read(SECT_CAMERA, SECT_ITEM_RULER_LENGTH + i, CommonClass.RULER_LENGTH);
                vc.rulerMode = CommonUtils.Read(SECT_CAMERA, SECT_ITEM_RULER_MODE + i, CommonClass.RULER_MODE);
            }

            // The renderer and crossbar options are read as integers, and only the value 1 turns
            // them on; any other stored value means off.
            CommonClass.USE_DX_VMR7 = (CommonUtils.Read(SECT_SETTING, SECT_ITEM_VMR7, dxVmr7Default) == 1);
            CommonClass.USE_DX_XBAR = (CommonUtils.Read(SECT_SETTING, SECT_ITEM_XBAR, dxCrossbarDefault) == 1);

            // These reads pass the current CommonClass values or DEF_ constants as defaults, so
            // settings never written keep the built-in behaviour.
            CommonClass.IsUserEffectDefault = CommonUtils.Read(SECT_SETTING, SECT_ITEM_USE_USER_EFFECT, CommonClass.IsUserEffectDefault);
            CommonClass.iUserBrightness = CommonUtils.Read(SECT_SETTING, SECT_ITEM_USER_BRIGHTNESS, CommonClass.DEF_BRIGHTNESS);
            CommonClass.iUserContrast = CommonUtils.Read(SECT_SETTING, SECT_ITEM_USER_CONTRAST, CommonClass.DEF_CONTRAST);
            CommonClass.iUserHue = CommonUtils.Read(SECT_SETTING, SECT_ITEM_USER_HUE, CommonClass.DEF_HUE);
            CommonClass.iUserSaturation = CommonUtils.Read(SECT_SETTING, SECT_ITEM_USER_SATURATION, CommonClass.DEF_SATURATION);

            CommonClass.IsHighQualImage = CommonUtils.Read(SECT_SETTING, SECT_ITEM_IMAGE_SAVE_HIGH_QUALITY, CommonClass.IsHighQualImage);
            CommonClass.IsImageSavePng = CommonUtils.Read(SECT_SETTING, SECT_ITEM_IMAGE_SAVE_PNG, CommonClass.IsImageSavePng);
        }

        public bool IsDxIVideWindowEnabled()
        {
            return CommonClass.USE_DX_VMR7;
        }

        public bool IsDxCrossbarFilterEnabled()
        {
            return CommonClass.USE_DX_XBAR;
        }

        /// <summary>
        /// The renderer and the crossbar are chosen when a channel starts, so a change restarts
        /// the live channels.
        /// </summary>
        public void OnUpdateVmrSettings(bool isVideoWindow)
        {
            // The setting is written on every call, but channels restart only when the value
            // differs from the one in use. Choosing the same option twice therefore does not
            // interrupt the video.
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_VMR7, isVideoWindow);
            if (CommonClass.USE_DX_VMR7 != isVideoWindow)
            {
                CommonClass.USE_DX_VMR7 = isVideoWindow;
                OnRestartChannels();
            }
        }

        public void OnUpdateCrossbarSettings(bool isEnabled)
        {
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_XBAR, isEnabled);
            if (CommonClass.USE_DX_XBAR != isEnabled)
            {
                CommonClass.USE_DX_XBAR = isEnabled;
                OnRestartChannels();
            }
        }

        private void OnRestartChannels()
        {
            // Every channel is passed its own current format and resolution indices, so the
            // restart re-applies the present configuration rather than changing it.
            for (int ch = 0; ch < MAXCHANNELS; ch++)
            {
                OnChangeResolConfig(ch, videoChannel[ch].fmtIdx, videoChannel[ch].resIdx);
            }
        }

        public int GetScopeMode()
        {
            // Returns the scope mode cached by the active channel's last status read; no device
            // request is made.
            return videoChannel[ActiveChannel].scopeMode;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// The capillary ruler position and orientation live in the active camera, read and set
        /// through its extension unit (opt carries the value in its sub-option byte).
        /// </summary>
        private int UvcPropExGet(int cmdType)
        {
            XU_PROPEX_DATA xuInfo = new XU_PROPEX_DATA();
            // The command word combines the sub-command with the get group, and OnExUnitCtl fills
            // xuInfo in place through ref. A result of 0 or less gives -1, which callers read as
            // failure.
            xuInfo.cmd = ExUnit.XuPeCmdSet(cmdType, ExUnit.CMD_GRP_GET);
            if (OnExUnitCtl(0, ExUnit.EX_PROPERTY_EX_CONTROL, ref xuInfo) <= 0)
                return -1;
            // The answer is the top byte of opt, masked to 0..255; an opt of 0x02000000 gives 2.
            return (int)(xuInfo.opt >> 24) & 0xFF;
        }

        private void UvcPropExSet(int cmdType, int value)
        {
            XU_PROPEX_DATA xuInfo = new XU_PROPEX_DATA();
            xuInfo.cmd = ExUnit.XuPeCmdSet(cmdType, ExUnit.CMD_GRP_SET);
            xuInfo.opt = ExUnit.XuPeOptSet(value);
            // The outcome of the set is not checked.
            OnExUnitCtl(0, ExUnit.EX_PROPERTY_EX_CONTROL, ref xuInfo);
        }

        public int GetCapRulerPosition()
        {
            int position = UvcPropExGet(ExUnit.XU_SCMD_CALIB_RULER_POS);
            // On a failed read, the active channel's cached capRulerMode is returned unchanged, so
            // the caller always gets a position.
            if (position >= 0)
                CommonClass.capRulerMode[ActiveChannel] = position;
            return CommonClass.capRulerMode[ActiveChannel];
        }

        public void SetCapRulerPosition(int position)
        {
            // The cache is updated before the camera is written, so it holds the new position even
            // if the set does not reach the device.
            CommonClass.capRulerMode[ActiveChannel] = position;
            UvcPropExSet(ExUnit.XU_SCMD_CALIB_RULER_POS, position);
        }

        /// <summary>
        /// 0 is CapOrientation.ROTATE, 1 normal.
        /// </summary>
        public int GetCapOrientation()
        {
            // Returns -1 when the read fails, as UvcPropExGet does.
            return UvcPropExGet(ExUnit.XU_SCMD_CALIB_ORIENTATION);
        }

        public void SetCapOrientation(bool isNormal)
        {
            // false sends the numeric value of CapOrientation.ROTATE; true sends 1.
            UvcPropExSet(ExUnit.XU_SCMD_CALIB_ORIENTATION, isNormal ? 1 : (int)CommonClass.CapOrientation.ROTATE);
        }

        //---------------------------------------------------------------------
        public bool IsUserImgEffect()
        {
            return CommonClass.IsUserEffectDefault;
        }

        /// <summary>
        /// The active channel's image effect becomes the user effect (the Default button's values
        /// while it is enabled).
        /// </summary>
        public bool OnSaveUserImgEffect(bool isEnabled)
        {
            // Without a valid capture device on the active channel, nothing is stored and false is
            // returned.
            if (!IsCaptureDeviceValid(ActiveChannel))
                return false;

            VideoChannel vc = videoChannel[ActiveChannel];
            // The four values are saved in memory and in the settings whether isEnabled is true or
            // false; isEnabled only decides whether they become the default.
            CommonClass.iUserBrightness = vc.iBrightness;
            CommonClass.iUserContrast = vc.iContrast;
            CommonClass.iUserHue = vc.iHue;
            CommonClass.iUserSaturation = vc.iSaturation;
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_USER_BRIGHTNESS, vc.iBrightness);
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_USER_CONTRAST, vc.iContrast);
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_USER_HUE, vc.iHue);
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_USER_SATURATION, vc.iSaturation);
            SetUserImgEffect(isEnabled);
            return true;
        }

        public void SetUserImgEffect(bool isEnabled)
        {
            CommonClass.IsUserEffectDefault = isEnabled;
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_USE_USER_EFFECT, isEnabled);
        }

        public void SetImageSaveHighQual(bool isHighQuality)
        {
            CommonClass.IsHighQualImage = isHighQuality;
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_IMAGE_SAVE_HIGH_QUALITY, isHighQuality);
        }

        public void SetImageSavePng(bool isPng)
        {
            CommonClass.IsImageSavePng = isPng;
            // The default file extension follows the format choice at once.
            CommonClass.DEF_IMAGE_EXT = isPng ? ".png" : ".jpg";
            CommonUtils.Write(SECT_SETTING, SECT_ITEM_IMAGE_SAVE_PNG, isPng);
        }
        #endregion

        //---------------------------------------------------------------------
        /// <summary>
        /// The About box shows each channel's firmware, lens and serial number.
        /// </summary>
        private void OpenAboutView()
        {
            AboutForm about = new AboutForm();
            // Each channel's entries come from values cached by earlier status, firmware and
            // serial reads. Nothing is read from a camera here, so a channel never read shows
            // whatever its fields hold.
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                VideoChannel vc = videoChannel[i];
                about.deviceValid[i] = IsCaptureDeviceValid(i);
                about.lensDriver[i] = vc.lensDriver;
                about.lensGroup[i] = vc.lensGroup;
                about.versionList[i] = vc.version;
                about.reldateList[i] = vc.reldate;
                about.proddateList[i] = vc.proddate;
                about.prodsnlist[i] = vc.prodsn;
            }
            // The dialog is modal, so this method returns only after the About box closes.
            about.ShowDialog();
        }
    }
}
