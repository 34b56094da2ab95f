/*
 * Handles the main form's mouse, keyboard, timer and frame events for a set of MAXCHANNELS video
 * channels, each of which holds a capture device or a still image. Clicks and key presses set the
 * active channel, and the effect, resolution and layout handlers then act on that channel. Device
 * work is queued through DoBackgroundUvcWork or raised on AsyncWorker rather than done inline.
 * Timers carry on multi-step actions: tmEffectDefault reloads the effect sliders after a reset,
 * tmCapture ends an image capture, and OnCheckDeviceStatus polls streaming devices. Shared form
 * fields such as ActiveChannel, FullScreen, IsCapturing and the effect ranges tie these handlers
 * together.
 */
namespace SybeVia
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the hover image on the calendar's previous-month panel. The new bitmap is loaded
        /// before the old background is disposed, so the panel only holds a disposed image between
        /// these two statements.
        /// </summary>
        private void pnl_Calendar_Previous_MouseEnter(object sender, System.EventArgs e)
        {
            var bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "cal_Left_o.bmp");
            pnl_Calendar_Previous.BackgroundImage?.Dispose();
            pnl_Calendar_Previous.BackgroundImage = bmp;
        }

        /// <summary>
        /// Puts back the normal previous-month image when the pointer leaves, with the same
        /// load-then-dispose order as on mouse enter.
        /// </summary>
        private void pnl_Calendar_Previous_MouseLeave(object sender, System.EventArgs e)
        {
            var bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "cal_Left.bmp");
            pnl_Calendar_Previous.BackgroundImage?.Dispose();
            pnl_Calendar_Previous.BackgroundImage = bmp;
        }

        /// <summary>
        /// Leaves full screen and restores the windowed layout. It does nothing if the form is not
        /// in full screen.
        /// </summary>
        private void OnNormalScreen()
        {
            if (FullScreen)
            {
                // Resets the three expand toggles to their expanded state, so the icons loaded
                // below match the side panels being shown again.
                bBtnTop = true;
                bBtnLeft = true;
                bBtnBottom = true;
                System.Drawing.Bitmap bmp = null;
                bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "display-icon-left.png");
                btnMainExpandLeft.BackgroundImage = bmp;
                bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "display-icon-up.png");
                btnMainExpandTop.BackgroundImage = bmp;
                bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "display-icon-down.png");
                btnMainExpandBottom.BackgroundImage = bmp;
                btnMainExpandBottom.Visible = true;
                btnMainExpandLeft.Visible = true;
                btnMainExpandTop.Visible = true;
                FullScreen = false;
                // IsFullScreenChanging stays true from here until OnControlResize has run,
                // covering the border, size and state changes made in between.
                IsFullScreenChanging = true;
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                // bMaximize chooses how to restore: maximize again, or go back to the saved
                // NormWidth by NormHeight size.
                if (bMaximize)
                {
                    MaximizeWindow();
                }
                else
                {
                    WindowState = System.Windows.Forms.FormWindowState.Normal;
                    Width = NormWidth;
                    Height = NormHeight;
                }
                OnControlResize();
                IsFullScreenChanging = false;
            }
        }

        /// <summary>
        /// Escape undoes one level per press: full screen is left first, and an enlarged channel
        /// view is restored only when the form is not in full screen. Any other key held with Ctrl
        /// changes the default-effect button's caption once, until KeyUp.
        /// </summary>
        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                if (FullScreen)
                {
                    OnNormalScreen();
                    return;
                }
                if (isChannelEnlarge)
                {
                    OnRestoreChannelView();
                    return;
                }
            }
            else
            {
                if (e.Control)
                {
                    // isCtrlPressed keeps auto-repeating key-down events from setting the caption
                    // again while Ctrl stays held.
                    if (!isCtrlPressed)
                    {
                        isCtrlPressed = true;
                        btnEffectDefault.Text = LanguageClass.MDeFactButton;
                    }
                }
            }
        }

        /// <summary>
        /// Puts back the normal default-effect caption when Ctrl itself is released. Releasing
        /// other keys leaves the caption and isCtrlPressed as they are.
        /// </summary>
        private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
            {
                btnEffectDefault.Text = LanguageClass.MDeButton;
                isCtrlPressed = false;
            }
        }

        // Image Effect
        private void btnEffectDefault_Click(object sender, System.EventArgs e)
        {
            // Resets the active channel's image effect. With user defaults enabled and Ctrl not
            // held, the user effect is restored. Otherwise the device's own defaults are
            // requested, and the sliders are reloaded 250 ms later by tmEffectDefault_Tick.
            int channel = ActiveChannel;
            if (!IsCaptureDeviceValid(channel))
            {
                System.Windows.Forms.MessageBox.Show(LanguageClass.TDeviceSelect, CommonUtilsLib.CommonClass.PROGRAM_TITLE, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            // This reads ModifierKeys at click time, so the branch depends on Ctrl being down now,
            // not on isCtrlPressed.
            if (CommonUtilsLib.CommonClass.IsUserEffectDefault && !ModifierKeys.HasFlag(System.Windows.Forms.Keys.Control))
            {
                videoChannel[channel].isEffectFromDevice = false;
                DoBackgroundUvcWork(JobItemId.JOB_INIT_EFFECT, videoChannel[channel].eid, 0, 0);
            }
            else
            {
                DoBackgroundUvcWork(JobItemId.JOB_EFFECT_DEFAULT, videoChannel[channel].eid, 0, 0);
                // isEffectFromDevice lets the next VideoEffectLoad copy the device's values into
                // the channel. That load clears the flag again.
                videoChannel[channel].isEffectFromDevice = true;
                tmEffectDefault.Interval = 250;
                tmEffectDefault.Enabled = true;
                // Controls stay disabled until tmEffectDefault_Tick runs, so the user cannot
                // change effects while the device default job is pending.
                OnSetControlEnable(false);
            }
            // Focus moves to the info button so the effect button does not stay focused.
            btnMainToolbarInfo.Focus();
        }

        private void btnEffectDefault_MouseEnter(object sender, System.EventArgs e)
        {
            btnEffectDefault.BackColor = System.Drawing.Color.FromArgb(87, 83, 82);
        }

        private void btnEffectDefault_MouseLeave(object sender, System.EventArgs e)
        {
            btnEffectDefault.BackColor = System.Drawing.Color.Transparent;
        }

        private void btnEffectSave_Click(object sender, System.EventArgs e)
        {
            // The message appears only when OnSaveUserImgEffect reports success. A false result
            // shows nothing.
            if (OnSaveUserImgEffect(true))
            {
                System.Windows.Forms.MessageBox.Show("User image effect saved.", CommonUtilsLib.CommonClass.PROGRAM_TITLE, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void btnEffectSave_MouseEnter(object sender, System.EventArgs e)
        {
            btnEffectSave.BackColor = System.Drawing.Color.FromArgb(87, 83, 82);
        }

        private void btnEffectSave_MouseLeave(object sender, System.EventArgs e)
        {
            btnEffectSave.BackColor = System.Drawing.Color.Transparent;
        }

        // Others
        private void mnuClearImageItem_Click(object sender, System.EventArgs e)
        {
            // Clears a still image from the channel under the context menu. It does nothing for a
            // negative channel, and also does nothing when the channel has a valid capture device
            // or no valid image.
            int channel = ChannelFromView(sender, e);
            if (channel < 0)
            {
                return;
            }
            if ((!IsCaptureDeviceValid(channel)) && IsImageViewValid(channel))
            {
                videoChannel[channel].IsImageView = false;
                videoChannel[channel].ImagePath = "";
                previewMain[channel].BackgroundImage = ImgBackground;
                // Once the image is gone, another channel with content becomes active, if there is
                // one.
                SelectFirstAvailChannel();
            }
        }

        /// <summary>
        /// Clears the image path of every channel. Only channels without a valid capture device get
        /// the placeholder background, so live previews are left alone.
        /// </summary>
        private void OnLoadBackground()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                videoChannel[i].ImagePath = "";
                if (!IsCaptureDeviceValid(i))
                {
                    previewMain[i].BackgroundImage = ImgBackground;
                }
            }
        }

        /// <summary>
        /// Sets the four effect sliders to fixed ranges before any device is read: brightness
        /// -127..127, contrast 0..255, hue -180..180 and saturation 0..255. Each start value comes
        /// from the saved user effect when IsUserEffectDefault is set, and otherwise from a fixed
        /// fallback: 49, 75, 0 and 150. Each label shows the slider's value. Each NoSet flag is
        /// raised before its slider is set.
        /// </summary>
        private void OnInitEffect()
        {
            IsBrightnessNoSet = true;
            // Minimum and Maximum are assigned before Value, so the start value is checked against
            // the new range and not the designer's range.
            wtb_Image_Brightness.Minimum = -127M;
            wtb_Image_Brightness.Maximum = 127M;
            if (CommonUtilsLib.CommonClass.IsUserEffectDefault)
            {
                wtb_Image_Brightness.Value = (decimal)CommonUtilsLib.CommonClass.iUserBrightness;
            }
            else
            {
                wtb_Image_Brightness.Value = 49M;
            }
            lbl_Image_Brightness.Text = wtb_Image_Brightness.Value.ToString();
            IsContrastNoSet = true;
            wtb_Image_Contrast.Minimum = 0M;
            wtb_Image_Contrast.Maximum = 255M;
            if (CommonUtilsLib.CommonClass.IsUserEffectDefault)
            {
                wtb_Image_Contrast.Value = (decimal)CommonUtilsLib.CommonClass.iUserContrast;
            }
            else
            {
                wtb_Image_Contrast.Value = 75M;
            }
            lbl_Image_Contrast.Text = wtb_Image_Contrast.Value.ToString();
            IsHueNoSet = true;
            wtb_Image_Hue.Minimum = -180M;
            wtb_Image_Hue.Maximum = 180M;
            if (CommonUtilsLib.CommonClass.IsUserEffectDefault)
            {
                wtb_Image_Hue.Value = (decimal)CommonUtilsLib.CommonClass.iUserHue;
            }
            else
            {
                wtb_Image_Hue.Value = 0M;
            }
            lbl_Image_Hue.Text = wtb_Image_Hue.Value.ToString();
            IsSaturationNoSet = true;
            wtb_Image_Saturation.Minimum = 0M;
            wtb_Image_Saturation.Maximum = 255M;
            if (CommonUtilsLib.CommonClass.IsUserEffectDefault)
            {
                wtb_Image_Saturation.Value = (decimal)CommonUtilsLib.CommonClass.iUserSaturation;
            }
            else
            {
                wtb_Image_Saturation.Value = 150M;
            }
            lbl_Image_Saturation.Text = wtb_Image_Saturation.Value.ToString();
        }

        /// <summary>
        /// One-shot end of an image capture, started 500 ms earlier by OnImageCapture. It
        /// re-enables the capture button, refreshes the calendar month, clears IsCapturing and
        /// shows the paused OSD text on the captured channel.
        /// </summary>
        private void tmCapture_Tick(object sender, System.EventArgs e)
        {
            tmCapture.Enabled = false;
            btnMainToolbarCapture.Enabled = true;
            SelectMonth(calendarDate);
            IsCapturing = false;
            OnShowOsdPausedText(iCaptureSelect);
        }

        /// <summary>
        /// Enables or disables the toolbar and the effect and input-size buttons together, and
        /// records the state in bControlEnabled. The four-channel toolbar button is always
        /// disabled, even when isEnable is true.
        /// </summary>
        private void OnSetControlEnable(bool isEnable)
        {
            // The loop stops at Length - 1, so the last entry of mainToolbar is not changed here.
            for (int i = 0; i < mainToolbar.Length - 1; i++)
            {
                if (mainToolbar[i] == btnMainToolbarFourChannel)
                {
                    mainToolbar[i].Enabled = false;
                }
                else
                {
                    mainToolbar[i].Enabled = isEnable;
                }
            }
            btn_Main_Input_Size.Enabled = isEnable;
            btnEffectDefault.Enabled = isEnable;
            btnEffectSave.Enabled = isEnable;
            bControlEnabled = isEnable;
        }

        // Toolbar
        private void btnMainExpandLeft_Click(object sender, System.EventArgs e)
        {
            // Toggles the left panel between expanded and collapsed and swaps the arrow icon to
            // match.
            System.Drawing.Bitmap bmp = null;
            System.Drawing.Image old = btnMainExpandLeft.BackgroundImage;
            if (bBtnLeft)
            {
                bBtnLeft = false;
                bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "display-icon-right.png");
                btnMainExpandLeft.BackgroundImage = bmp;
            }
            else
            {
                bBtnLeft = true;
                bmp = new System.Drawing.Bitmap(CommonUtilsLib.CommonClass.ResourceDirPath + "display-icon-left.png");
                btnMainExpandLeft.BackgroundImage = bmp;
            }
            // The old image is disposed only after the new one is assigned, so the button never
            // points at a disposed bitmap. OnControlResize then lays out the form for the new
            // bBtnLeft state.
            old?.Dispose();
            OnControlResize();
        }

        /// <summary>
        /// Shows or hides the format and resolution box for the active channel. It shows a message
        /// and stops if that channel has no valid capture device.
        /// </summary>
        private void btn_Main_Input_Size_Click(object sender, System.EventArgs e)
        {
            int channel = ActiveChannel;
            if (!IsCaptureDeviceValid(channel))
            {
                System.Windows.Forms.MessageBox.Show(LanguageClass.TDeviceSelect, CommonUtilsLib.CommonClass.PROGRAM_TITLE, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            // The box's position depends on the rendering mode. Without VMR7 it sits at the right
            // edge of the left panel. With VMR7 it sits below the image effect group, 2 pixels
            // from the left.
            if (!CommonUtilsLib.CommonClass.USE_DX_VMR7)
            {
                grp_Set_GroupBox.Left = pnlMainLeft.Width;
                grp_Set_GroupBox.Top = grp_Image_Effect.Bottom - grp_Set_GroupBox.Height + pnl_Input_Image_Size.Height + 1;
            }
            else
            {
                grp_Set_GroupBox.Left = 2;
                grp_Set_GroupBox.Top = grp_Image_Effect.Bottom + pnl_Input_Image_Size.Height + 5;
            }
            // The combo boxes are loaded from the channel's current indices each time. Changing
            // the resolution index raises cbVideoResolution_SelectedIndexChanged, which updates
            // the frame speed.
            cbVideoFormat.SelectedIndex = videoChannel[ActiveChannel].fmtIdx;
            cbVideoResolution.SelectedIndex = videoChannel[ActiveChannel].resIdx;
            if (grp_Set_GroupBox.Visible)
            {
                grp_Set_GroupBox.Visible = false;
            }
            else
            {
                grp_Set_GroupBox.Visible = true;
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns. Image.FromFile keeps its file locked while
        /// the image is open, so the pixels are copied and the loaded image is disposed at once,
        /// which frees the file. A null, empty or missing path gives a copy of ImgBackground.
        /// </summary>
        private System.Drawing.Image GetCopyImage(string path)
        {
            if (path != null && path.Length > 0 && new System.IO.FileInfo(path).Exists)
            {
                using (var img = System.Drawing.Image.FromFile(path))
                {
                    return new System.Drawing.Bitmap(img);
                }
            }
            return new System.Drawing.Bitmap(ImgBackground);
        }

        /// <summary>
        /// Sets the frame speed from the chosen resolution: index 3 gives 20 and every other index
        /// gives 30. For example, picking the fourth entry sets nud_Frame_Speed to 20.
        /// </summary>
        private void cbVideoResolution_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbVideoResolution.SelectedIndex == 3)
            {
                nud_Frame_Speed.Value = 20M;
            }
            else
            {
                nud_Frame_Speed.Value = 30M;
            }
        }

        // Video resolution
        private void OnChangeResolConfig(int channel, int fmtIdx, int resIdx)
        {
            if (IsCaptureDeviceValid(channel))
            {
                videoChannel[channel].fmtIdx = fmtIdx;
                videoChannel[channel].resIdx = resIdx;
                VideoChannelStop(channel);
                VideoChannelStart(channel, fmtIdx, resIdx);
                OnUpdateRulerScale(channel);
            }
        }

        private void btnVideoResolConfigConfirm_Click(object sender, System.EventArgs e)
        {
            // The box is hidden even when the active channel has no valid device. In that case
            // nothing is applied.
            grp_Set_GroupBox.Visible = false;
            int channel = ActiveChannel;
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            // DoEvents and the short sleep let queued window messages, such as the repaint after
            // hiding the box, be handled before the channel restarts.
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(30);
            int fmtIdx = cbVideoFormat.SelectedIndex;
            int resIdx = cbVideoResolution.SelectedIndex;
            OnChangeResolConfig(channel, fmtIdx, resIdx);
        }

        private void btnVideoResolConfigCancel_Click(object sender, System.EventArgs e)
        {
            grp_Set_GroupBox.Visible = false;
        }

        /// <summary>
        /// Mirrors the quality slider's position in its text box on every scroll step.
        /// </summary>
        private void tkb_Quality_Scroll(object sender, System.EventArgs e)
        {
            txt_Quality.Text = tkb_Quality.Value.ToString();
        }

        private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        // Device/image preview
        private void OnSelectChannel(int channel)
        {
            if (!IsCaptureDeviceValid(channel) && !IsImageViewValid(channel))
            {
                return;
            }
            if (ActiveChannel != channel)
            {
                ActiveChannel = channel;
                if (IsCaptureDeviceValid(channel))
                {
                    int fmtIdx = videoChannel[channel].fmtIdx;
                    int resIdx = videoChannel[channel].resIdx;
                    UpdateOutputControl(channel, fmtIdx, resIdx);
                    videoChannel[channel].activeCount = 0;
                }
            }
            OnSetBorder(channel);
            if (IsCaptureDeviceValid(channel))
            {
                // The effect status request is raised only for a device channel, because a still
                // image has no device effect to read.
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_STAT_EFFECT, channel, 0);
            }
            OnSetRotate(channel, CommonUtilsLib.CommonClass.IsRotated[channel]);
            OnSetRuler(channel);
            OnSetRecIndicator(channel);
            OnUpdateDeviceName();
        }

        /// <summary>
        /// Without VMR7, a click on preview 0 selects channel 0. With VMR7, selection is handled in
        /// the MouseDown handler instead, with its own time check.
        /// </summary>
        private void picMainPreview_0_Click(object sender, System.EventArgs e)
        {
            if (!CommonUtilsLib.CommonClass.USE_DX_VMR7)
            {
                OnSelectChannel(0);
            }
        }

        private void picMainPreview_1_Click(object sender, System.EventArgs e)
        {
            if (!CommonUtilsLib.CommonClass.USE_DX_VMR7)
            {
                OnSelectChannel(1);
            }
        }

        private void picMainPreview_2_Click(object sender, System.EventArgs e)
        {
            if (!CommonUtilsLib.CommonClass.USE_DX_VMR7)
            {
                OnSelectChannel(2);
            }
        }

        private void picMainPreview_3_Click(object sender, System.EventArgs e)
        {
            if (!CommonUtilsLib.CommonClass.USE_DX_VMR7)
            {
                OnSelectChannel(3);
            }
        }

        /// <summary>
        /// Chooses the context menu for a preview before it opens. The checks run in order: full
        /// screen gives the screen menu, a valid device gives the channel menu with Disconnect, a
        /// disconnected device gives the channel menu with Connect, and an image gives the
        /// clear-image menu. If none of these apply, no menu opens.
        /// </summary>
        private void OnContextMenuOnView(object sender, int channel)
        {
            var picbox = sender as System.Windows.Forms.Control;
            // The menu is cleared first so the choice from an earlier right-click cannot stay when
            // no case below applies.
            picbox.ContextMenuStrip = null;
            mnuChannelRulerConfigItem.Visible = false;
            if (FullScreen)
            {
                picbox.ContextMenuStrip = mnuScreen;
            }
            else if (IsCaptureDeviceValid(channel))
            {
                // The ruler settings item is shown only while the horizontal or vertical ruler is
                // on for that channel.
                if (videoChannel[channel].osdRuler.HorzRulerEnabled || videoChannel[channel].osdRuler.VertRulerEnabled)
                {
                    mnuChannelRulerConfigItem.Visible = true;
                }
                mnuChannelControlItem.Text = "Disconnect";
                picbox.ContextMenuStrip = mnuChannel;
            }
            else if (IsCaptureDeviceDisconnected(channel))
            {
                mnuChannelControlItem.Text = "Connect";
                picbox.ContextMenuStrip = mnuChannel;
            }
            else if (IsImageViewValid(channel))
            {
                picbox.ContextMenuStrip = mnuClearImage;
            }
        }

        /// <summary>
        /// Every thumbnail uses the media menu, whatever its state.
        /// </summary>
        private void OnContextMenuOnThumbnail(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var picbox = sender as System.Windows.Forms.Control;
            picbox.ContextMenuStrip = mnuMedia;
        }

        /// <summary>
        /// On a left button release, finds which preview box sent the event and selects that
        /// channel.
        /// </summary>
        private void previewMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            System.Windows.Forms.PictureBox pictureBox = sender as System.Windows.Forms.PictureBox;
            int i = 0;
            for (i = 0; i < MAXCHANNELS; i++)
            {
                if (pictureBox == this.previewMain[i])
                {
                    break;
                }
            }
            OnSelectChannel(i);
        }

        /// <summary>
        /// A right press prepares the context menu for channel 0. With VMR7, a left press selects
        /// the channel unless it comes within 500 ms of the previous left press. The time is stored
        /// on every left press, so quick repeated clicks keep being ignored. For example, presses
        /// at 1000, 1300 and 1900 ms select, skip (300 ms apart) and select (600 ms apart).
        /// </summary>
        private void picMainPreview_0_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                OnContextMenuOnView(sender, 0);
            }
            else if (CommonUtilsLib.CommonClass.USE_DX_VMR7 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var t = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
                if (t - mouse_click_elpased[0] >= 500)
                {
                    OnSelectChannel(0);
                }
                mouse_click_elpased[0] = t;
            }
        }

        /// <summary>
        /// Same as the channel 0 handler, for channel 1 with its own slot in mouse_click_elpased.
        /// </summary>
        private void picMainPreview_1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                OnContextMenuOnView(sender, 1);
            }
            else if (CommonUtilsLib.CommonClass.USE_DX_VMR7 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                long t = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
                if (t - mouse_click_elpased[1] >= 500)
                {
                    OnSelectChannel(1);
                }
                mouse_click_elpased[1] = t;
            }
        }

        /// <summary>
        /// Same as the channel 0 handler, for channel 2 with its own slot in mouse_click_elpased.
        /// </summary>
        private void picMainPreview_2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                OnContextMenuOnView(sender, 2);
            }
            else if (CommonUtilsLib.CommonClass.USE_DX_VMR7 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                long t = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
                if (t - mouse_click_elpased[2] >= 500)
                {
                    OnSelectChannel(2);
                }
                mouse_click_elpased[2] = t;
            }
        }

        /// <summary>
        /// Same as the channel 0 handler, for channel 3 with its own slot in mouse_click_elpased.
        /// </summary>
        private void picMainPreview_3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                OnContextMenuOnView(sender, 3);
            }
            else if (CommonUtilsLib.CommonClass.USE_DX_VMR7 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                long t = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
                if (t - mouse_click_elpased[3] >= 500)
                {
                    OnSelectChannel(3);
                }
                mouse_click_elpased[3] = t;
            }
        }

        // Video control
        private void VideoEffectLoad(int channel, bool isDefaultSet = false)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            VideoChannel video = videoChannel[channel];
            if (video == null)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        VideoEffectLoad(channel, false);
                    }));
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    DirectShowLib.VideoProcAmpFlags Flags;
                    int stepDelta = 1;
                    int pVal = 0;
                    CommonUtilsLib.CommonUtils.PrintLine("Default value set: " + isDefaultSet.ToString() + " " + video.isEffectFromDevice.ToString());
                    // Device ranges are read only until isEffectLoaded is set. After that, the
                    // form-level min, max and default fields from the last range read are used
                    // again for the sliders.
                    if (!video.isEffectLoaded)
                    {
                        video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Brightness, out iMinBrightness, out iMaxBrightness, out stepDelta, out iDefBrightness, out Flags);
                    }
                    video.Camera.ProcAmpGet((int)DirectShowLib.VideoProcAmpProperty.Brightness, out pVal, out Flags);
                    // The device value replaces the stored one only when a device reset was asked
                    // for or user defaults are off, and also only if the effect has not been
                    // changed or was already set. For example, with user defaults on and no reset
                    // asked for, the channel keeps its saved brightness and the slider shows that
                    // value.
                    if (video.isEffectFromDevice || !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                    {
                        if (!video.isEffectMod || video.isEffectSet)
                        {
                            video.iBrightness = pVal;
                        }
                    }
                    if (channel == ActiveChannel)
                    {
                        // With user defaults on, brightness is marked as needing to be set.
                        // Without them, it is marked as not needing to be set unless this is a
                        // default load.
                        if (CommonUtilsLib.CommonClass.IsUserEffectDefault)
                        {
                            IsBrightnessNoSet = false;
                        }
                        else if (!isDefaultSet)
                        {
                            IsBrightnessNoSet = true;
                        }
                        // The range is set before the value, so a value outside the previous
                        // range fits.
                        wtb_Image_Brightness.Minimum = iMinBrightness;
                        wtb_Image_Brightness.Maximum = iMaxBrightness;
                        wtb_Image_Brightness.Value = video.iBrightness;
                    }
                    if (!video.isEffectLoaded)
                    {
                        video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Contrast, out iMinContrast, out iMaxContrast, out stepDelta, out iDefContrast, out Flags);
                    }
                    video.Camera.ProcAmpGet((int)DirectShowLib.VideoProcAmpProperty.Contrast, out pVal, out Flags);
                    if (video.isEffectFromDevice || !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                    {
                        if (!video.isEffectMod || video.isEffectSet)
                        {
                            video.iContrast = pVal;
                        }
                    }
                    if (channel == ActiveChannel)
                    {
                        // Unlike brightness, contrast's NoSet flag is only ever raised here, and
                        // only when neither a default load nor user defaults apply.
                        if (!isDefaultSet && !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                        {
                            IsContrastNoSet = true;
                        }
                        wtb_Image_Contrast.Minimum = iMinContrast;
                        wtb_Image_Contrast.Maximum = iMaxContrast;
                        wtb_Image_Contrast.Value = video.iContrast;
                    }
                    if (!video.isEffectLoaded)
                    {
                        video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Hue, out iMinHue, out iMaxHue, out stepDelta, out iDefHue, out Flags);
                    }
                    video.Camera.ProcAmpGet((int)DirectShowLib.VideoProcAmpProperty.Hue, out pVal, out Flags);
                    if (video.isEffectFromDevice || !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                    {
                        if (!video.isEffectMod || video.isEffectSet)
                        {
                            video.iHue = pVal;
                        }
                    }
                    if (channel == ActiveChannel)
                    {
                        if (!isDefaultSet && !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                        {
                            IsHueNoSet = true;
                        }
                        wtb_Image_Hue.Minimum = iMinHue;
                        wtb_Image_Hue.Maximum = iMaxHue;
                        wtb_Image_Hue.Value = video.iHue;
                    }
                    if (!video.isEffectLoaded)
                    {
                        video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Saturation, out iMinSaturation, out iMaxSaturation, out stepDelta, out iDefSaturation, out Flags);
                    }
                    video.Camera.ProcAmpGet((int)DirectShowLib.VideoProcAmpProperty.Saturation, out pVal, out Flags);
                    if (video.isEffectFromDevice || !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                    {
                        if (!video.isEffectMod || video.isEffectSet)
                        {
                            video.iSaturation = pVal;
                        }
                    }
                    if (channel == ActiveChannel)
                    {
                        if (!isDefaultSet && !CommonUtilsLib.CommonClass.IsUserEffectDefault)
                        {
                            IsSaturationNoSet = true;
                        }
                        wtb_Image_Saturation.Minimum = iMinSaturation;
                        wtb_Image_Saturation.Maximum = iMaxSaturation;
                        wtb_Image_Saturation.Value = video.iSaturation;
                    }
                    // These flags make later calls skip the range reads and let stored values
                    // update from the device. Clearing isEffectFromDevice means a reset is applied
                    // only once.
                    video.isEffectLoaded = true;
                    video.isEffectSet = true;
                    video.isEffectFromDevice = false;
                }
                catch (System.Exception ex)
                {
                    CommonUtilsLib.CommonUtils.PrintLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Loads the device's own default values and ranges into the channel and the sliders.
        /// Unlike VideoEffectLoad, it reads the ranges on every call, writes the default straight
        /// into the channel's fields, and does not check whether the channel is active. It uses the
        /// same UI-thread marshalling, and any error stops the load without being reported.
        /// </summary>
        private void VideoEffectDefaultLoad(int channel)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return;
            }
            VideoChannel video = videoChannel[channel];
            if (video == null)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        VideoEffectDefaultLoad(channel);
                    }));
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    DirectShowLib.VideoProcAmpFlags Flags;
                    int stepDelta = 1;

                    video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Brightness, out iMinBrightness, out iMaxBrightness, out stepDelta, out video.iBrightness, out Flags);
                    CommonUtilsLib.CommonUtils.PrintLine("Brightness default: " + video.iBrightness.ToString());
                    wtb_Image_Brightness.Minimum = iMinBrightness;
                    wtb_Image_Brightness.Maximum = iMaxBrightness;
                    wtb_Image_Brightness.Value = video.iBrightness;

                    video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Contrast, out iMinContrast, out iMaxContrast, out stepDelta, out video.iContrast, out Flags);
                    wtb_Image_Contrast.Minimum = iMinContrast;
                    wtb_Image_Contrast.Maximum = iMaxContrast;
                    wtb_Image_Contrast.Value = video.iContrast;

                    video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Hue, out iMinHue, out iMaxHue, out stepDelta, out video.iHue, out Flags);
                    wtb_Image_Hue.Minimum = iMinHue;
                    wtb_Image_Hue.Maximum = iMaxHue;
                    wtb_Image_Hue.Value = video.iHue;

                    video.Camera.ProcAmpGetRange((int)DirectShowLib.VideoProcAmpProperty.Saturation, out iMinSaturation, out iMaxSaturation, out stepDelta, out video.iSaturation, out Flags);
                    wtb_Image_Saturation.Minimum = iMinSaturation;
                    wtb_Image_Saturation.Maximum = iMaxSaturation;
                    wtb_Image_Saturation.Value = video.iSaturation;
                    // isEffectSet lets later VideoEffectLoad calls copy device values into the
                    // channel again.
                    video.isEffectSet = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sends each new camera frame where it is needed. The sender is matched to a channel by
        /// its Camera. An open measure form takes every channel's frames. Otherwise only the active
        /// channel's frames go to the encoder, and only while it is recording.
        /// </summary>
        public void VideoChannelNewFrame(object sender, System.EventArgs eventArgs)
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (sender == videoChannel[i].Camera)
                {
                    var frameArgs = (DirectShowCamera.FrameEventArgs)eventArgs;
                    if (IsMeasureFormOpened())
                    {
                        measureForm.HandleFrame(i, frameArgs.Bitmap);
                    }
                    else if ((i == ActiveChannel) && IsVideoRecording(i))
                    {
                        // Frames come either as a bitmap or as a raw buffer. A bitmap is disposed
                        // after encoding, or straight away if there is no encoder.
                        if (frameArgs.Bitmap != null)
                        {
                            if (ffmpegEncoder != null)
                            {
                                ffmpegEncoder.EncodeImage(frameArgs.Bitmap);
                            }
                            frameArgs.Bitmap.Dispose();
                            System.Diagnostics.Trace.Write(".");
                        }
                        else
                        {
                            if (ffmpegEncoder != null)
                            {
                                // A raw buffer is encoded only when its pointer is set and its
                                // length is positive. An empty buffer is dropped.
                                if (frameArgs.BufPtr != System.IntPtr.Zero && frameArgs.BufLen > 0)
                                {
                                    ffmpegEncoder.EncodeFrame(frameArgs.BufPtr, frameArgs.BufLen, frameArgs.BitCount);
                                }
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Runs once, 250 ms after a device default reset. It reloads the effects with isDefaultSet
        /// true and enables the controls again that btnEffectDefault_Click disabled.
        /// </summary>
        private void tmEffectDefault_Tick(object sender, System.EventArgs e)
        {
            tmEffectDefault.Enabled = false;
            VideoEffectLoad(ActiveChannel, true);
            OnSetControlEnable(true);
        }

        // Device connecting status
        private void tmDeviceStatus_Tick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Periodic device poll. The first call only marks the scan as started, asks for a device
        /// update and enables the controls. Later calls return early when more than two UVC jobs
        /// are already queued. For each valid streaming channel with a nonzero eid, they queue
        /// status, date and time jobs.
        /// </summary>
        private void OnCheckDeviceStatus()
        {
            if (!IsDeviceScanInit)
            {
                IsDeviceScanInit = true;
                AsyncWorker.RaiseEvent(UIItemId.UI_ITEM_UPDATE_DEVICE, 0, 0);
                OnSetControlEnable(true);
                return;
            }
            else if ((uvcWorkerQueue != null) && (uvcWorkerQueue.Count > 2))
            {
                return;
            }
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (IsCaptureDeviceValid(i) && (videoChannel[i].eid != 0))
                {
                    if (videoChannel[i].Camera.IsVideoStreaming())
                    {
                        if (!videoChannel[i].isDeviceInit)
                        {
                            // A channel that has not finished initializing gets up to three rounds
                            // of version, type and camera queries. initCount values 0, 1 and 2
                            // pass this check. While this branch runs, the rest of the poll is
                            // skipped for that channel. After three rounds, normal polling goes on
                            // even if isDeviceInit is still false.
                            if (videoChannel[i].initCount++ < 3)
                            {
                                DoBackgroundUvcWork(JobItemId.JOB_STAT_VERSION, videoChannel[i].eid, 0, 0); System.Threading.Thread.Sleep(5);
                                DoBackgroundUvcWork(JobItemId.JOB_STAT_DEVTYPE, videoChannel[i].eid, 0, 0); System.Threading.Thread.Sleep(5);
                                DoBackgroundUvcWork(JobItemId.JOB_STAT_CAMERA, videoChannel[i].eid, 0, 0);
                                CommonUtilsLib.CommonUtils.PrintLine("Initialize extension unit #" + i + ": " + videoChannel[i].initCount);
                                continue;
                            }
                        }
                        var video = videoChannel[i];
                        // ElapsedSeconds goes up by one on each poll that reaches this point. This
                        // counter drives the delays below.
                        uint elapsed = ++video.ElapsedSeconds;
                        if (i == ActiveChannel)
                        {
                            // activeCount counts up to 10 while the channel stays active and goes
                            // back to 0 when another channel is active. Only the active channel is
                            // asked for capture status.
                            if (videoChannel[i].activeCount < 10)
                            {
                                videoChannel[i].activeCount += 1;
                            }
                            DoBackgroundUvcWork(JobItemId.JOB_STAT_CAPTURE, videoChannel[i].eid, 0, 0);
                        }
                        else
                        {
                            videoChannel[i].activeCount = 0;
                        }
                        DoBackgroundUvcWork(JobItemId.JOB_STAT_CAMERA, videoChannel[i].eid, 0, 0);
                        // Date and time are sent once, from the third counted poll on.
                        if (elapsed >= 3)
                        {
                            if (!videoChannel[i].bDateSet)
                            {
                                videoChannel[i].bDateSet = true;
                                DoBackgroundUvcWork(JobItemId.JOB_SET_DATE, videoChannel[i].eid, 0, 0);
                                DoBackgroundUvcWork(JobItemId.JOB_SET_TIME, videoChannel[i].eid, 0, 0);
                            }
                            if (videoChannel[i].scopeMode != CommonUtilsLib.CommonClass.G_SCOPE_TEMP_MODE)
                            {
                                // The OCR check is queued once, and only when the scope is not in
                                // temperature mode and the version or release date is still zero.
                                // This job takes the channel index i rather than eid.
                                if ((videoChannel[i].version == 0) || (videoChannel[i].reldate == 0))
                                {
                                    if (!videoChannel[i].bTempSensorCheck)
                                    {
                                        videoChannel[i].bTempSensorCheck = true;
                                        DoBackgroundUvcWork(JobItemId.JOB_OCR_CHECK, i, 0, 0);
                                    }
                                }
                            }
                            // Time is sent again when elapsed mod 60 equals the channel index,
                            // which spreads channels apart. For example, channel 2 sends at
                            // elapsed 62, 122 and so on, while channel 3 first sends at elapsed 3.
                            if (((elapsed % 60) == i) && videoChannel[i].bDateSet && videoChannel[i].bTempSensor)
                            {
                                DoBackgroundUvcWork(JobItemId.JOB_SET_TIME, videoChannel[i].eid, 0, 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears each channel's name and zoom labels and initializes every channel. It then loads
        /// settings and applies the stored rotation to the active channel.
        /// </summary>
        private void OnInitialize()
        {
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                deviceName[i].Text = "";
                deviceZoom[i].Text = "";
                videoChannel[i].Initialize();
            }
            OnLoadSettings();
            OnSetRotate(ActiveChannel, CommonUtilsLib.CommonClass.IsRotated[ActiveChannel]);
        }

        /// <summary>
        /// Starts an image capture: blocks further captures, shows the capture OSD text, saves the
        /// image and pauses the channel. tmCapture then ends the capture after 500 ms.
        /// iCaptureSelect records the channel so the tick can show the paused text on it.
        /// </summary>
        private void OnImageCapture(int channel)
        {
            IsCapturing = true;
            btnMainToolbarCapture.Enabled = false;
            iCaptureSelect = channel;
            OnShowOsdCaptureText(channel);
            MediaFileSaveImage(channel);
            VideoChannelPause(channel);
            tmCapture.Interval = 500;
            tmCapture.Enabled = true;
        }

        /// <summary>
        /// Ignores a capture request for a channel outside 0..MAXCHANNELS-1, or while another
        /// capture is still in progress, so only one capture runs at a time.
        /// </summary>
        private void OnUpdateCaptureRequest(int channel)
        {
            if ((channel < 0) || (channel >= MAXCHANNELS))
            {
                return;
            }
            else if (IsCapturing)
            {
                return;
            }
            OnImageCapture(channel);
        }

        /// <summary>
        /// For a channel in range, resumes the preview if it is hidden and then updates the ruler
        /// scale. Out-of-range channels are ignored.
        /// </summary>
        private void OnUpdateAutoFocusRequest(int channel)
        {
            if ((channel < 0) || (channel >= MAXCHANNELS))
            {
                return;
            }
            else
            {
                if (IsPreviewHidden(channel))
                {
                    VideoChannelResume(channel);
                }
                OnUpdateRulerScale(channel);
            }
        }
    }
}
