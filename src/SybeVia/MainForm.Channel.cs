using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CommonUtilsLib;
using DirectShowCamera;
using ExtensionUnitLib;
using FFmpegManagerLib;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        private const int MAXCHANNELS = 4;

        #region Channels

        /// <summary>
        /// A channel holds a live camera when a device was assigned to it and its graph is built.
        /// Any index outside 0 to 3 has none.
        /// </summary>
        private bool IsCaptureDeviceValid(int channel)
        {
            if (channel < 0 || channel >= MAXCHANNELS || videoChannel[channel] == null)
            {
                return false;
            }
            VideoChannel video = videoChannel[channel];
            return !string.IsNullOrEmpty(video.devPath) && !video.isDisconnected && video.Camera != null && video.Camera.IsOpened;
        }

        private bool IsCaptureDeviceInit(int channel)
        {
            return IsCaptureDeviceValid(channel) && videoChannel[channel].isDeviceInit;
        }

        /// <summary>
        /// A channel the user disconnected from the channel menu; disconnChannel keeps its camera.
        /// </summary>
        private bool IsCaptureDeviceDisconnected(int channel)
        {
            if (channel < 0 || channel >= MAXCHANNELS || videoChannel[channel] == null)
            {
                return false;
            }
            return videoChannel[channel].isDisconnected;
        }

        private bool IsImageViewValid(int channel)
        {
            if (channel < 0 || channel >= MAXCHANNELS || videoChannel[channel] == null)
            {
                return false;
            }
            return videoChannel[channel].IsImageView && !string.IsNullOrEmpty(videoChannel[channel].ImagePath);
        }

        /// <summary>
        /// The live picture of a paused channel (after a still capture) is hidden while its
        /// stream goes on.
        /// </summary>
        private bool IsPreviewHidden(int channel)
        {
            return IsCaptureDeviceValid(channel) && videoChannel[channel].Camera.PreviewHidden;
        }

        private bool IsVideoRecording()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (IsVideoRecording(i))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsVideoRecording(int channel)
        {
            if (channel < 0 || channel >= MAXCHANNELS || videoChannel[channel] == null)
            {
                return false;
            }
            return videoChannel[channel].isRecording;
        }

        private bool IsMeasureFormOpened()
        {
            return (measureForm != null) && !measureForm.IsDisposed;
        }

        /// <summary>
        /// The channel whose preview opened the context menu the item belongs to, or -1.
        /// </summary>
        private int ChannelFromView(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            ContextMenuStrip menu = (item != null) ? item.Owner as ContextMenuStrip : sender as ContextMenuStrip;
            if (menu == null)
            {
                return -1;
            }
            return Array.IndexOf(previewMain, menu.SourceControl as PictureBox);
        }

        /// <summary>
        /// Selects the first channel showing a camera or a still; with none, the active channel
        /// stays and only its border and the device names are redrawn.
        /// </summary>
        private void SelectFirstAvailChannel()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (IsCaptureDeviceValid(i) || IsImageViewValid(i))
                {
                    OnSelectChannel(i);
                    return;
                }
            }
            OnSetBorder(ActiveChannel);
            OnSetRecIndicator(ActiveChannel);
            OnUpdateDeviceName();
        }

        private int VideoGetEID(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return 0;
            }
            return videoChannel[channel].eid;
        }

        /// <summary>
        /// Scans the cameras and brings the channels up to date: a channel whose camera went away
        /// is released, and each new camera, in the order listed, takes the first free channel
        /// (one with no camera, no still image and not disconnected by the user) and starts on
        /// its preview. A removal that names its device stops that channel before the scan.
        /// </summary>
        private void UpdateCameraDevice(bool isRemoved, string devicePath)
        {
            lock (deviceObject)
            {
                CommonUtils.PrintLine("Update camera devices: " + (isRemoved ? "removed " : "") + devicePath);
                if (isRemoved && !string.IsNullOrEmpty(devicePath))
                {
                    for (int ch = 0; ch < MAXCHANNELS; ch++)
                    {
                        if (!string.IsNullOrEmpty(videoChannel[ch].devPath) && videoChannel[ch].devPath.ToLower().Contains(devicePath.ToLower()))
                        {
                            OnReleaseChannel(ch);
                        }
                    }
                }

                VideoSrcList = DsCamera.EnumVideoSource("");

                for (int ch = 0; ch < MAXCHANNELS; ch++)
                {
                    string devPath = videoChannel[ch].devPath;
                    if (!string.IsNullOrEmpty(devPath) && !VideoSrcList.Exists(src => src.DevicePath == devPath))
                    {
                        OnReleaseChannel(ch);
                    }
                    string disconnPath = disconnChannel[ch].devPath;
                    if (videoChannel[ch].isDisconnected && !VideoSrcList.Exists(src => src.DevicePath == disconnPath))
                    {
                        // A camera unplugged while disconnected by the user frees its channel.
                        videoChannel[ch].isDisconnected = false;
                        disconnChannel[ch].Initialize();
                        previewMain[ch].BackgroundImage = ImgBackground;
                        previewMain[ch].Invalidate();
                    }
                }

                foreach (VideoSource vidSrc in VideoSrcList)
                {
                    int free = -1;
                    bool isAssigned = false;
                    for (int ch = 0; ch < MAXCHANNELS; ch++)
                    {
                        VideoChannel video = videoChannel[ch];
                        if (video.devPath == vidSrc.DevicePath || (video.isDisconnected && disconnChannel[ch].devPath == vidSrc.DevicePath))
                        {
                            isAssigned = true;
                        }
                        else if (free < 0 && string.IsNullOrEmpty(video.devPath) && !video.isDisconnected && !video.IsImageView)
                        {
                            free = ch;
                        }
                    }
                    if (isAssigned)
                    {
                        continue;
                    }
                    if (free < 0)
                    {
                        break;
                    }

                    VideoChannel newVideo = videoChannel[free];
                    newVideo.name = CommonClass.ScopeName(vidSrc.DevicePath);
                    if (string.IsNullOrEmpty(newVideo.name))
                    {
                        newVideo.name = vidSrc.Name;
                    }
                    newVideo.devName = vidSrc.Name;
                    newVideo.devPath = vidSrc.DevicePath;
                    newVideo.devAlias = vidSrc.DeviceAlias;
                    newVideo.isConnectedByScan = true;
                    VideoChannelStart(free, newVideo.fmtIdx, newVideo.resIdx);
                }

                if (!IsCaptureDeviceValid(ActiveChannel) && !IsImageViewValid(ActiveChannel))
                {
                    SelectFirstAvailChannel();
                }
                else
                {
                    OnSetBorder(ActiveChannel);
                    OnSetRuler(ActiveChannel);
                    OnUpdateDeviceName();
                }
            }
        }

        /// <summary>
        /// Frees a channel whose camera is gone: stops it, releases its extension unit and shows
        /// the background again.
        /// </summary>
        private void OnReleaseChannel(int channel)
        {
            VideoChannelStop(channel);
            videoChannel[channel].Initialize();
            videoChannel[channel].osdCtrl.SelectBitmap(null, 255);
            OnHideSelectionMark(channel);
            OnSetRuler(channel);
            previewMain[channel].BackgroundImage = ImgBackground;
            previewMain[channel].Invalidate();
        }

        /// <summary>
        /// Fills the Input Size box with the channel's formats and the resolutions of the given
        /// format, the given ones selected.
        /// </summary>
        private void UpdateOutputControl(int channel, int fmtIdx, int resIdx)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            VideoSource vidSrc = videoChannel[channel].Camera.VideoSource;
            if (vidSrc == null)
            {
                return;
            }
            cbVideoFormat.Items.Clear();
            cbVideoResolution.Items.Clear();
            foreach (ResolutionList fmt in vidSrc)
            {
                cbVideoFormat.Items.Add(fmt.FourCC);
            }
            if (fmtIdx >= 0 && fmtIdx < vidSrc.Count)
            {
                foreach (Resolution resol in vidSrc[fmtIdx])
                {
                    cbVideoResolution.Items.Add(resol.Width + " x " + resol.Height);
                }
                cbVideoFormat.SelectedIndex = fmtIdx;
            }
            if (resIdx >= 0 && resIdx < cbVideoResolution.Items.Count)
            {
                cbVideoResolution.SelectedIndex = resIdx;
            }
        }

        /// <summary>
        /// Starts the channel's camera on its preview with the given format and resolution. The
        /// camera is new each time (VideoChannel.Initialize disposes the previous one); the
        /// channel keeps its extension unit instance (eid) across restarts. A camera that does not
        /// start frees the channel, so the next scan tries again.
        /// </summary>
        private void VideoChannelStart(int channel, int fmtIdx, int resIdx)
        {
            VideoChannel video = videoChannel[channel];
            VideoSource vidSrc = VideoSrcList.Find(src => src.DevicePath == video.devPath);
            if (vidSrc == null)
            {
                return;
            }

            if (video.Camera != null)
            {
                video.Camera.Dispose();
            }
            video.Camera = new DsCamera();
            video.Camera.SetVideoSource(vidSrc);
            video.Camera.SetMode(CommonClass.IsRotated[channel], CommonClass.USE_DX_VMR7, true);
            // The measuring window takes its frames as bitmaps; the encoder takes the buffers.
            video.Camera.SetSampleMode(IsMeasureFormOpened());
            video.Camera.frameEventHandler += VideoChannelNewFrame;
            previewMain[channel].BackgroundImage = null;
            if (video.Camera.Start(previewMain[channel], fmtIdx, resIdx) < 0)
            {
                CommonUtils.PrintLine("Camera start failed: #" + channel + " " + video.devPath);
                video.Camera.frameEventHandler -= VideoChannelNewFrame;
                video.Initialize();
                previewMain[channel].BackgroundImage = ImgBackground;
                return;
            }
            video.fmtIdx = fmtIdx;
            video.resIdx = resIdx;

            if (video.eid == 0)
            {
                int eid = ExUnit.CreateExUnitInstance(video.devAlias);
                video.eid = (eid > 0) ? eid : 0;
            }
            CommonUtils.PrintLine("Camera started: #" + channel + " eid " + video.eid + " " + video.devPath);

            if (channel == ActiveChannel)
            {
                UpdateOutputControl(channel, fmtIdx, resIdx);
            }
            OnSetRuler(channel);
            OnUpdateRulerScale(channel);
            previewMain[channel].Invalidate();
        }

        /// <summary>
        /// Stops the channel's camera, and its recording first.
        /// </summary>
        private void VideoChannelStop(int channel)
        {
            VideoChannel video = videoChannel[channel];
            if (video.isRecording)
            {
                OnRecordStop(channel);
            }
            if (video.Camera != null)
            {
                video.Camera.frameEventHandler -= VideoChannelNewFrame;
                video.Camera.Stop();
            }
        }

        /// <summary>
        /// Freezes the view on the current frame: the live picture is hidden while the stream goes
        /// on, so recording and the device status polls go on too.
        /// </summary>
        private void VideoChannelPause(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            Bitmap still = videoChannel[channel].Camera.SnapshotSourceImage();
            videoChannel[channel].Camera.ControlPreview(false);
            previewMain[channel].BackgroundImage = still;
            previewMain[channel].Invalidate();
        }

        private void VideoChannelResume(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            videoChannel[channel].Camera.ControlPreview(true);
            videoChannel[channel].osdCtrl.SelectBitmap(null, 255);
            previewMain[channel].BackgroundImage = null;
            previewMain[channel].Invalidate();
        }

        #endregion Channels

        #region Recording

        /// <summary>
        /// Records the channel into Valmelin\Video\yyyy\MM\dd, the file named by MediaNameBuild
        /// as MP4, with the encoder settings of the options. VideoChannelNewFrame feeds the
        /// encoder while the channel is active and recording. A snapshot under the media name
        /// lists the recording in the media view.
        /// </summary>
        private void OnRecordStart(int channel)
        {
            if (!IsCaptureDeviceValid(channel) || IsVideoRecording())
            {
                return;
            }
            VideoChannel video = videoChannel[channel];
            Resolution resol = video.Camera.Resolution;
            DateTime now = DateTime.Now;
            MediaFileInfo mInfo = new MediaFileInfo(now, video.lensDriver, video.lensGroup, video.lensFocus, video.scopeMode, 0);
            CommonClass.MediaDirCreate(CommonClass.MediaDirPath, CommonClass.VIDEODIR_NAME, now);
            string thumbPath = CommonClass.MediaNameBuild(CommonClass.MediaDirPath, CommonClass.VIDEODIR_NAME, mInfo);

            EncodeInfo encodeInfo;
            encodeInfo.filepath = CommonClass.MediaChangePathExtension(thumbPath, "mp4");
            encodeInfo.width = resol.Width;
            encodeInfo.height = resol.Height;
            encodeInfo.fps = (int)resol.AvgFps;
            encodeInfo.encoder = CommonClass.iRecEncoder;
            encodeInfo.bitrate = CommonClass.IsRecCBR ? CommonClass.iRecBitrate : 0;
            encodeInfo.qualopt = CommonClass.iRecQuality;
            encodeInfo.rotate = CommonClass.IsRotated[channel] ? 1 : 0;
            CommonUtils.PrintLine("Record: " + encodeInfo.filepath);

            try
            {
                using (Bitmap snapshot = video.Camera.SnapshotSourceImage())
                {
                    if (snapshot != null)
                    {
                        CommonClass.ImageSave(snapshot, thumbPath.Replace('\\', '/'), ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }

            ffmpegEncoder = new FFmpegManager();
            ffmpegEncoder.Start(encodeInfo);
            video.isRecording = true;
            OnSetRecIndicator(channel);
        }

        private void OnRecordStop(int channel)
        {
            if (!IsVideoRecording(channel))
            {
                return;
            }
            // The encoder stays, stopped: a frame already past the recording check is dropped
            // by it.
            videoChannel[channel].isRecording = false;
            if (ffmpegEncoder != null)
            {
                ffmpegEncoder.Stop();
            }
            OnSetRecIndicator(ActiveChannel);
            SelectMonth(calendarDate);
        }

        #endregion Recording

        #region On-screen display

        /// <summary>
        /// Frames the selected channel's preview (the border where no video covers it, the
        /// selection mark over live video) and unframes the others.
        /// </summary>
        private void OnSetBorder(int channel)
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                sBorderStyle[i] = (i == channel) ? ButtonBorderStyle.Solid : ButtonBorderStyle.None;
                if (i == channel)
                {
                    OnShowSelectionMark(i);
                }
                else
                {
                    OnHideSelectionMark(i);
                }
                previewMain[i].Invalidate();
            }
        }

        /// <summary>
        /// The REC mark blinks at the top left of the channel's preview while it records.
        /// </summary>
        private void OnSetRecIndicator(int channel)
        {
            if (IsVideoRecording(channel))
            {
                lblRecIndicator.Left = previewMain[channel].Left + 9;
                lblRecIndicator.Top = previewMain[channel].Top + 5;
                lblRecIndicator.BringToFront();
                lblRecIndicator.Visible = true;
                IsRecIndicatorOn = true;
                tmRecIndicator.Interval = 500;
                tmRecIndicator.Enabled = true;
            }
            else
            {
                tmRecIndicator.Enabled = false;
                IsRecIndicatorOn = false;
                lblRecIndicator.Visible = false;
            }
        }

        /// <summary>
        /// Shows the channel's rulers (rulerMode not 0) in its colour, width and length; the ruler
        /// button shows the active channel's mode.
        /// </summary>
        private void OnSetRuler(int channel)
        {
            VideoChannel video = videoChannel[channel];
            bool isOn = (video.rulerMode != 0) && IsCaptureDeviceValid(channel);
            video.osdRuler.RulerColor = video.rulerColor;
            video.osdRuler.RulerWidth = video.rulerWidth;
            video.osdRuler.RulerLength = video.rulerLength;
            video.osdRuler.HorzRulerEnabled = isOn;
            video.osdRuler.VertRulerEnabled = isOn;
            if (channel == ActiveChannel)
            {
                btnMainToolbarRuler.BackgroundImage = new Bitmap(CommonClass.ResourceDirPath + ((video.rulerMode == 0) ? "top/btn_n_ruler_cross.png" : "top/btn_o_ruler_cross.png"));
            }
        }

        private void OnShowSelectionMark(int channel)
        {
            videoChannel[channel].osdCtrl.MarkEnabled = IsCaptureDeviceValid(channel);
        }

        private void OnHideSelectionMark(int channel)
        {
            videoChannel[channel].osdCtrl.MarkEnabled = false;
        }

        private void OnShowOsdCaptureText(int channel)
        {
            videoChannel[channel].osdCtrl.SelectBitmap(ImgCapturing, 255);
        }

        /// <summary>
        /// After a capture the channel shows "paused" while its live picture stays hidden.
        /// </summary>
        private void OnShowOsdPausedText(int channel)
        {
            videoChannel[channel].osdCtrl.SelectBitmap(IsPreviewHidden(channel) ? ImgPaused : null, 255);
        }

        /// <summary>
        /// The ruler scale in pixels per millimetre of the video, from the device's pixel size in
        /// capillary mode or else the lens table (1/8 um per pixel), as the measuring uses it.
        /// Runs after every layout change, so the channel's overlays follow its preview too.
        /// </summary>
        private void OnUpdateRulerScale(int channel)
        {
            if (IsCaptureDeviceValid(channel))
            {
                VideoChannel video = videoChannel[channel];
                double umPerPixel;
                if ((video.scopeMode == CommonClass.G_SCOPE_X250_M_MODE) && (video.pixDist > 0))
                {
                    umPerPixel = video.pixDist;
                }
                else
                {
                    umPerPixel = CommonClass.FocusToRuler(video.lensDriver, video.lensGroup, video.scopeMode, video.lensFocus) / 8.0;
                }
                if (umPerPixel > 0)
                {
                    video.Camera.PixelInUnit = 1000.0 / umPerPixel;
                }
            }
            OnMoveOsdCtrl(channel);
            OnMoveOsdRuler(channel);
        }

        /// <summary>
        /// Lays the overlay over the preview's screen rectangle, shown while the preview is.
        /// </summary>
        private void OnMoveOsd(PerPixelAlphaForm.AlphaForm osd, int channel)
        {
            PictureBox preview = previewMain[channel];
            if (osd == null || preview == null || !preview.IsHandleCreated)
            {
                return;
            }
            Rectangle bounds = preview.RectangleToScreen(preview.ClientRectangle);
            bool isVisible = preview.Visible && (WindowState != FormWindowState.Minimized);
            if (osd.Bounds != bounds || osd.Visible != isVisible)
            {
                osd.Bounds = bounds;
                osd.Visible = isVisible;
                // Above the window again, which may have been shown over it since.
                if (isVisible)
                {
                    osd.BringToFront();
                }
            }
        }

        private void OnMoveOsdCtrl(int channel)
        {
            OnMoveOsd(videoChannel[channel].osdCtrl, channel);
        }

        private void OnMoveOsdRuler(int channel)
        {
            OnMoveOsd(videoChannel[channel].osdRuler, channel);
        }

        /// <summary>
        /// Turns the channel's picture 180 degrees or back.
        /// </summary>
        private void OnSetRotate(int channel, bool rotated)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            videoChannel[channel].Camera.VideoRotate(rotated ? 2 : 0);
        }

        private void OnRotateChannel(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            CommonClass.IsRotated[channel] = !CommonClass.IsRotated[channel];
            OnSetRotate(channel, CommonClass.IsRotated[channel]);
        }

        /// <summary>
        /// Device list of the left panel: name and scope mode of each channel's camera, its USB
        /// state, the active one highlighted.
        /// </summary>
        private void OnUpdateDeviceName()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                deviceName[i].ForeColor = (i == ActiveChannel) ? DEVICE_COLOR : Color.White;
                if (IsCaptureDeviceValid(i))
                {
                    Resolution resol = videoChannel[i].Camera.Resolution;
                    deviceName[i].Text = videoChannel[i].name;
                    deviceZoom[i].Text = CommonClass.ScopeModeName(videoChannel[i].scopeMode, (resol != null) ? resol.Width : 0);
                    deviceIcon[i].BackgroundImage = (i == ActiveChannel) ? ImgUsbActive : ImgUsbConnected;
                }
                else if (IsCaptureDeviceDisconnected(i))
                {
                    deviceName[i].Text = disconnChannel[i].name;
                    deviceZoom[i].Text = CommonClass.TEXT_DISCONN;
                    deviceIcon[i].BackgroundImage = ImgUsbDisconnected;
                }
                else
                {
                    deviceName[i].Text = "";
                    deviceZoom[i].Text = "";
                    deviceIcon[i].BackgroundImage = null;
                }
            }
            grp_Device_Name.Invalidate();
        }

        private void OnRestoreChannelView()
        {
            OnChannelView(NumChannelStored);
        }

        /// <summary>
        /// A double-click shows the channel alone; another restores the view it came from.
        /// </summary>
        private void OnEnlargeChannelView(int channel)
        {
            if (isChannelEnlarge)
            {
                OnRestoreChannelView();
                return;
            }
            if (!IsCaptureDeviceValid(channel) && !IsImageViewValid(channel))
            {
                return;
            }
            OnSelectChannel(channel);
            NumChannelStored = iOneTwoFour;
            OnChannelView(1);
            isChannelEnlarge = true;
        }

        /// <summary>
        /// The camera status came in (wParam of UI_ITEM_STAT_SCOPE is the channel): the device
        /// names, the ruler scale and an open measuring window on this channel follow it.
        /// </summary>
        private void OnUpdateScopeMode(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            OnUpdateDeviceName();
            OnUpdateRulerScale(channel);
            if (IsMeasureFormOpened() && !measureForm.IsMeasureForImage && (channel == MeasureView.iWindowSelect))
            {
                measureForm.OnUpdateDeviceStatus(VideoGetDeviceStatus(channel));
            }
        }

        /// <summary>
        /// Full screen: the previews take the whole screen, without toolbar, panels or border.
        /// The window state and size are kept for OnNormalScreen.
        /// </summary>
        private void OnFullScreen()
        {
            if (FullScreen)
            {
                return;
            }
            bBtnTop = false;
            bBtnLeft = false;
            bBtnBottom = false;
            btnMainExpandBottom.Visible = false;
            btnMainExpandLeft.Visible = false;
            btnMainExpandTop.Visible = false;
            bMaximize = (WindowState == FormWindowState.Maximized);
            if (!bMaximize)
            {
                NormWidth = Width;
                NormHeight = Height;
            }
            FullScreen = true;
            IsFullScreenChanging = true;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Normal;
            MaximizedBounds = Screen.FromHandle(Handle).Bounds;
            WindowState = FormWindowState.Maximized;
            IsFullScreenChanging = false;
            OnControlResize();
        }

        #endregion On-screen display

        #region Recorder

        /// <summary>
        /// The recorder (CommonClass.REC_PROC_NAME) says it is loaded, again every 250 ms until it
        /// is answered with WM_VALMELIN_RECORD at its window, which carries its program name as
        /// title.
        /// </summary>
        private void OnValmelinStart(int processId)
        {
            try
            {
                Process recorder = Process.GetProcessById(processId);
                IntPtr hWnd = recorder.MainWindowHandle;
                if (hWnd == IntPtr.Zero)
                {
                    hWnd = NativeWin32.FindWindow(null, Path.GetFileNameWithoutExtension(CommonClass.REC_PROC_NAME));
                }
                RemoteProcessID = processId;
                NativeWin32.COPYDATASTRUCT copyData = new NativeWin32.COPYDATASTRUCT();
                NativeWin32.SendWndMessage(hWnd, WM_VALMELIN_RECORD, new IntPtr(MyProcessID), ref copyData);
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        /// <summary>
        /// The recorder is closing: its recording is saved, so the calendar is read again.
        /// </summary>
        private void OnValmelinStop()
        {
            if (RemoteProcessID == 0)
            {
                return;
            }
            RemoteProcessID = 0;
            SelectMonth(calendarDate);
        }

        #endregion Recorder

        #region Window

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    if (m.WParam.ToInt32() == IDM_CUSTOMITEM1)
                    {
                        OpenOptionsView();
                        return;
                    }
                    break;
                case Dbt.WM_DEVICECHANGE:
                    int eventType = m.WParam.ToInt32();
                    if (IsDeviceScanInit && (eventType == Dbt.DBT_DEVICEARRIVAL || eventType == Dbt.DBT_DEVICEREMOVECOMPLETE))
                    {
                        // DEV_BROADCAST_DEVICEINTERFACE: size, type (5), reserved, class guid, name
                        string devicePath = "";
                        if (m.LParam != IntPtr.Zero && Marshal.ReadInt32(m.LParam, 4) == Dbt.DBT_DEVTYP_DEVICEINTERFACE)
                        {
                            devicePath = Marshal.PtrToStringAuto(IntPtr.Add(m.LParam, 28));
                        }
                        UpdateCameraDevice(eventType == Dbt.DBT_DEVICEREMOVECOMPLETE, devicePath);
                    }
                    break;
                case WM_VALMELIN_LOADED:
                    if (AsyncWorker != null)
                    {
                        AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_VALMELIN_START, m.WParam.ToInt32(), 0);
                    }
                    break;
                case WM_VALMELIN_CLOSING:
                    if (AsyncWorker != null)
                    {
                        AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_VALMELIN_STOP, m.WParam.ToInt32(), 0);
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Stops the poll and request threads, saves the video settings and each channel's
        /// rotation and ruler the form loads, stops the recording and the cameras, and unregisters
        /// the device notification and the session events.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmDelayedInit.Enabled = false;
            tmRecIndicator.Enabled = false;
            tmCapture.Enabled = false;
            tmEffectDefault.Enabled = false;

            Thread statusThread = DeviceStatusThread;
            Thread requestThread = UvcRequestThread;
            DeviceStatusThreadStop();
            UvcRequestThreadStop();
            if (statusThread != null)
            {
                statusThread.Join(STOP_WAIT_MSEC * 100);
            }
            if (requestThread != null)
            {
                requestThread.Join(STOP_WAIT_MSEC * 100);
            }

            if (IsMeasureFormOpened())
            {
                measureForm.Close();
            }

            CommonUtils.Write(SECT_SETTING, "IFrame", (int)nud_Frame_Interval_I.Value);
            CommonUtils.Write(SECT_SETTING, "PFrame", (int)nud_Frame_Interval_P.Value);
            CommonUtils.Write(SECT_SETTING, "Quality", tkb_Quality.Value);
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                CommonUtils.Write(SECT_CAMERA, SECT_ITEM_ROTATE + i, CommonClass.IsRotated[i]);
                CommonUtils.Write(SECT_CAMERA, SECT_ITEM_RULER_COLOR + i, videoChannel[i].rulerColor.ToArgb());
                CommonUtils.Write(SECT_CAMERA, SECT_ITEM_RULER_WIDTH + i, (int)videoChannel[i].rulerWidth);
                CommonUtils.Write(SECT_CAMERA, SECT_ITEM_RULER_LENGTH + i, videoChannel[i].rulerLength);
                CommonUtils.Write(SECT_CAMERA, SECT_ITEM_RULER_MODE + i, videoChannel[i].rulerMode);
            }

            for (int i = 0; i < MAXCHANNELS; i++)
            {
                VideoChannelStop(i);
                videoChannel[i].Initialize();
            }

            Dbt.UnregisterNotification(CapDevNotifyHandle);
            CapDevNotifyHandle = IntPtr.Zero;
            SystemEvents.SessionSwitch -= new SessionSwitchEventHandler(this.SystemEvents_SessionSwitch);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExUnit.GTXU_FreeLibrary();
        }

        private void MainForm_Move(object sender, EventArgs e)
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                OnMoveOsdCtrl(i);
                OnMoveOsdRuler(i);
            }
        }

        /// <summary>
        /// Lays the window out again, the overlays with it; not while full screen is being
        /// entered or left, which lays it out once done.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                for (int i = 0; i < MAXCHANNELS; i++)
                {
                    OnMoveOsdCtrl(i);
                    OnMoveOsdRuler(i);
                }
                return;
            }
            if (IsFullScreenChanging || mainToolbar == null)
            {
                return;
            }
            OnControlResize();
        }

        /// <summary>
        /// Frames the active channel's row in the device list.
        /// </summary>
        private void grp_Device_Name_Paint(object sender, PaintEventArgs e)
        {
            if (!IsCaptureDeviceValid(ActiveChannel))
            {
                return;
            }
            Rectangle row = Rectangle.Union(deviceIcon[ActiveChannel].Bounds, Rectangle.Union(deviceName[ActiveChannel].Bounds, deviceZoom[ActiveChannel].Bounds));
            row.Inflate(3, 1);
            using (Pen pen = new Pen(DEVICE_COLOR))
            {
                e.Graphics.DrawRectangle(pen, row);
            }
        }

        private void btnMainExpandBottom_Click(object sender, EventArgs e)
        {
            Bitmap back_img = null;
            if (bBtnBottom)
            {
                bBtnBottom = false;
                back_img = new Bitmap(CommonClass.ResourceDirPath + "display-icon-up.png");
                btnMainExpandBottom.BackgroundImage = back_img;
            }
            else
            {
                bBtnBottom = true;
                back_img = new Bitmap(CommonClass.ResourceDirPath + "display-icon-down.png");
                btnMainExpandBottom.BackgroundImage = back_img;
            }

            OnControlResize();
        }

        private void picMainPreview_0_DoubleClick(object sender, EventArgs e)
        {
            OnEnlargeChannelView(0);
        }

        private void picMainPreview_1_DoubleClick(object sender, EventArgs e)
        {
            OnEnlargeChannelView(1);
        }

        private void picMainPreview_2_DoubleClick(object sender, EventArgs e)
        {
            OnEnlargeChannelView(2);
        }

        private void picMainPreview_3_DoubleClick(object sender, EventArgs e)
        {
            OnEnlargeChannelView(3);
        }

        private void mnuScreenNormalItem_Click(object sender, EventArgs e)
        {
            OnNormalScreen();
        }

        private void mnuScreenRotateItem_Click(object sender, EventArgs e)
        {
            int channel = ChannelFromView(sender, e);
            OnRotateChannel((channel < 0) ? ActiveChannel : channel);
        }

        private void mnuScreenAutoFocusItem_Click(object sender, EventArgs e)
        {
            int channel = ChannelFromView(sender, e);
            DoBackgroundUvcWork(JobItemId.JOB_AUTO_FOCUS, VideoGetEID((channel < 0) ? ActiveChannel : channel), 0);
        }

        /// <summary>
        /// Disconnect stops the channel's camera and keeps its identity (name, device, scope mode,
        /// format and resolution) in disconnChannel, so the scan leaves the camera to it; Connect
        /// starts that camera on the channel again.
        /// </summary>
        private void mnuChannelControlItem_Click(object sender, EventArgs e)
        {
            int channel = ChannelFromView(sender, e);
            if (IsCaptureDeviceValid(channel))
            {
                VideoChannel video = videoChannel[channel];
                DisconnChannel disconn = disconnChannel[channel];
                disconn.name = video.name;
                disconn.devName = video.devName;
                disconn.devPath = video.devPath;
                disconn.devAlias = video.devAlias;
                disconn.scopeMode = video.scopeMode;
                disconn.fmtIdx = video.fmtIdx;
                disconn.resIdx = video.resIdx;
                OnReleaseChannel(channel);
                video.isDisconnected = true;
                if (channel == ActiveChannel)
                {
                    SelectFirstAvailChannel();
                }
                OnUpdateDeviceName();
            }
            else if (IsCaptureDeviceDisconnected(channel))
            {
                VideoChannel video = videoChannel[channel];
                DisconnChannel disconn = disconnChannel[channel];
                video.isDisconnected = false;
                video.name = disconn.name;
                video.devName = disconn.devName;
                video.devPath = disconn.devPath;
                video.devAlias = disconn.devAlias;
                video.scopeMode = disconn.scopeMode;
                disconn.Initialize();
                VideoChannelStart(channel, disconn.fmtIdx, disconn.resIdx);
                OnSelectChannel(channel);
            }
        }

        /// <summary>
        /// Ruler colour, width and length of the channel, applied when the dialog answers Yes.
        /// </summary>
        private void mnuChannelRulerConfigItem_Click(object sender, EventArgs e)
        {
            int channel = ChannelFromView(sender, e);
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            VideoChannel video = videoChannel[channel];
            using (RulerPropertyView rulerView = new RulerPropertyView(video.rulerColor, (int)video.rulerWidth, video.rulerLength))
            {
                if (rulerView.ShowDialog(this) == DialogResult.Yes)
                {
                    video.rulerColor = rulerView.RulerColor;
                    video.rulerWidth = rulerView.RulerWidth;
                    video.rulerLength = rulerView.RulerLength;
                    OnSetRuler(channel);
                }
            }
        }

        /// <summary>
        /// The setup deferred until the form is shown: the worker thread that runs the queued
        /// camera requests.
        /// </summary>
        private void tmDelayedInit_Tick(object sender, EventArgs e)
        {
            tmDelayedInit.Enabled = false;
            if (UvcRequestThread == null)
            {
                UvcRequestThreadStart();
            }
        }

        private void tmRecIndicator_Tick(object sender, EventArgs e)
        {
            if (!IsVideoRecording(ActiveChannel))
            {
                OnSetRecIndicator(ActiveChannel);
                return;
            }
            // It follows the preview through layout changes.
            lblRecIndicator.Left = previewMain[ActiveChannel].Left + 9;
            lblRecIndicator.Top = previewMain[ActiveChannel].Top + 5;
            IsRecIndicatorOn = !IsRecIndicatorOn;
            lblRecIndicator.Visible = IsRecIndicatorOn;
        }

        /// <summary>
        /// Cameras may come and go while the session is locked or switched away: back in it, they
        /// are scanned again.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            CommonUtils.PrintLine("Session switch: " + e.Reason.ToString());
            if (e.Reason == SessionSwitchReason.SessionUnlock || e.Reason == SessionSwitchReason.ConsoleConnect || e.Reason == SessionSwitchReason.RemoteConnect)
            {
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_UPDATE_DEVICE, 0, 0);
            }
        }

        #endregion Window

        #region Drag and drop (text: a media file path shown as a still)

        private void OnDragOverTextCopy(object sender, DragEventArgs e)
        {
            OnDragEnterTextCopy(sender, e);
        }

        /// <summary>
        /// A path (text) is taken by a preview without a live camera.
        /// </summary>
        private void OnDragEnterTextCopy(object sender, DragEventArgs e)
        {
            int channel = Array.IndexOf(previewMain, sender as PictureBox);
            if (e.Data.GetDataPresent(DataFormats.Text) && channel >= 0 && !IsCaptureDeviceValid(channel))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void OnDragDropTextCopy(object sender, DragEventArgs e)
        {
            int channel = Array.IndexOf(previewMain, sender as PictureBox);
            if (channel < 0 || IsCaptureDeviceValid(channel) || !e.Data.GetDataPresent(DataFormats.Text))
            {
                return;
            }
            string path = ((string)e.Data.GetData(DataFormats.Text)).Trim();
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                previewMain[channel].BackgroundImage = GetCopyImage(path.Replace('\\', '/'));
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
                return;
            }
            videoChannel[channel].IsImageView = true;
            videoChannel[channel].ImagePath = path;
            imageViewPath[channel] = path;
            OnSelectChannel(channel);
        }

        #endregion

        /// <summary>
        /// The toolbar, by button name.
        /// </summary>
        private void btnMainToolbar_Click(object sender, EventArgs e)
        {
            Button senderButton = (Button)sender;
            int channel = ActiveChannel;

            switch (senderButton.Name)
            {
                case "btnMainToolbarManualMeasure":
                    OpenMeasureView(true);
                    return;
                case "btnMainToolbarAutoMeasure":
                    OpenMeasureView(false);
                    return;
                case "btnMainToolbarOneChannel":
                    OnChannelView(1);
                    return;
                case "btnMainToolbarTwoChannel":
                    OnChannelView(2);
                    return;
                case "btnMainToolbarFourChannel":
                    OnChannelView(4);
                    return;
                case "btnMainToolbarFullScreen":
                    OnFullScreen();
                    return;
                case "btnMainToolbarInfo":
                    OpenAboutView();
                    return;
                case "btnMainToolbarRecord":
                    if (IsVideoRecording())
                    {
                        for (int i = 0; i < MAXCHANNELS; i++)
                        {
                            OnRecordStop(i);
                        }
                        return;
                    }
                    break;
            }

            // The rest work on the active channel's camera.
            if (!IsCaptureDeviceValid(channel))
            {
                MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return;
            }
            VideoChannel video = videoChannel[channel];
            // Any of them but a new capture brings a view paused by a capture back to live.
            if (senderButton != btnMainToolbarCapture && IsPreviewHidden(channel))
            {
                VideoChannelResume(channel);
            }
            switch (senderButton.Name)
            {
                case "btnMainToolbarCapture":
                    OnImageCapture(channel);
                    break;
                case "btnMainToolbarRecord":
                    OnRecordStart(channel);
                    break;
                case "btnMainToolbarAutoFocus":
                    DoBackgroundUvcWork(JobItemId.JOB_AUTO_FOCUS, video.eid, 0);
                    break;
                case "btnMainToolbarNearFocus":
                    DoBackgroundUvcWork(JobItemId.JOB_NEAR_FOCUS, video.eid, 0);
                    break;
                case "btnMainToolbarFarFocus":
                    DoBackgroundUvcWork(JobItemId.JOB_FAR_FOCUS, video.eid, 0);
                    break;
                case "btnMainToolbarRuler":
                    video.rulerMode = (video.rulerMode == 0) ? 1 : 0;
                    OnSetRuler(channel);
                    break;
                case "btnMainToolbarRotation":
                    OnRotateChannel(channel);
                    break;
                case "btnMainToolbarTemp":
                    // The OCR check takes the channel, not the eid.
                    DoBackgroundUvcWork(JobItemId.JOB_OCR_CHECK, channel, 0);
                    break;
                case "btnMainToolbarLed":
                    DoBackgroundUvcWork(video.bLed ? JobItemId.JOB_LED_OFF : JobItemId.JOB_LED_ON, video.eid, 0);
                    break;
            }
        }
    }
}
