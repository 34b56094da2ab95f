/*
 * Lays out and drives the main window of a multi-channel video viewer. OnControlResize sizes the
 * side, top and bottom panels from the bBtnLeft, bBtnTop, bBtnBottom and FullScreen flags, then
 * calls OnChannelView, which tiles the preview boxes for a one-, two- or four-channel layout,
 * moves the overlays and calls OnWindowChange so each video follows its box. Toolbar and calendar
 * hover handlers swap background bitmaps loaded from the resource directory and dispose the
 * replaced one; iOneTwoFour and the active channel's rulerMode decide which image stays after the
 * pointer leaves. The image-effect sliders store values on the active channel and queue device
 * jobs, and VideoEffectSet applies a property on the UI thread. OCRCheckTempText reads a snapshot
 * to tell whether a channel shows a temperature reading.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DirectShowLib;
using CommonUtilsLib;
using CaptureLibrary;
using SybeVia;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Tesseract;

namespace SybeVia
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region [ 메인툴바 이벤트 ]

        /// <summary>
        /// Shared MouseEnter handler for the top toolbar buttons: picks the "o" (hover) bitmap by
        /// the sender's Name, and the case branches set the image on the matching named button
        /// field. The sender must be a Button, or the cast throws.
        /// </summary>
        private void btnMainToolbar_MouseEnter(object sender, System.EventArgs e)
        {
            Button senderButton = (Button)sender;
            Bitmap back_img = null;
            Image old_img = senderButton.BackgroundImage;
            int iChannel = ActiveChannel;

            switch (senderButton.Name)
            {
                // Each case loads a new Bitmap from disk, so every hover creates a fresh image
                // that replaces the button's current one.
                case "btnMainToolbarTemp":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_16.bmp");
                    btnMainToolbarTemp.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarManualMeasure":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_11.bmp");
                    btnMainToolbarManualMeasure.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarAutoMeasure":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_18.bmp");
                    btnMainToolbarAutoMeasure.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarCapture":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_2.bmp");
                    btnMainToolbarCapture.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarRecord":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_3.bmp");
                    btnMainToolbarRecord.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarAutoFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_12.bmp");
                    btnMainToolbarAutoFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarNearFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_13.bmp");
                    btnMainToolbarNearFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarFarFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_14.bmp");
                    btnMainToolbarFarFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarOneChannel":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_19.bmp");
                    btnMainToolbarOneChannel.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarTwoChannel":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_20.bmp");
                    btnMainToolbarTwoChannel.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarFourChannel":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_21.bmp");
                    btnMainToolbarFourChannel.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarFullScreen":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_22.bmp");
                    btnMainToolbarFullScreen.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarRuler":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/btn_o_ruler_cross.png");
                    btnMainToolbarRuler.BackgroundImage = back_img;
                    break;
                // Rotation and Led have no hover image, so their background stays as is and
                // nothing is disposed for them.
                case "btnMainToolbarRotation":
                    break;
                case "btnMainToolbarLed":
                    break;
                case "btnMainToolbarInfo":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_24.bmp");
                    btnMainToolbarInfo.BackgroundImage = back_img;
                    break;
            }
            // The bitmap that was replaced is disposed, which keeps hovering from piling up
            // undisposed images; when the background did not change (Rotation, Led or an unknown
            // name) old_img is still the current image and is kept.
            if (old_img != null && old_img != senderButton.BackgroundImage) old_img.Dispose();
        }

        /// <summary>
        /// Shared MouseLeave handler, the counterpart of btnMainToolbar_MouseEnter: restores the
        /// "n" (normal) bitmap, except where a button's state says the highlighted image must stay.
        /// </summary>
        private void btnMainToolbar_MouseLeave(object sender, System.EventArgs e)
        {
            Button senderButton = (Button)sender;
            Bitmap back_img = null;
            Image old_img = senderButton.BackgroundImage;
            int iChannel = ActiveChannel;

            switch (senderButton.Name)
            {
                case "btnMainToolbarTemp":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_16.bmp");
                    btnMainToolbarTemp.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarManualMeasure":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_11.bmp");
                    btnMainToolbarManualMeasure.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarAutoMeasure":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_18.bmp");
                    btnMainToolbarAutoMeasure.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarCapture":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_2.bmp");
                    btnMainToolbarCapture.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarRecord":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_3.bmp");
                    btnMainToolbarRecord.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarAutoFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_12.bmp");
                    btnMainToolbarAutoFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarNearFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_13.bmp");
                    btnMainToolbarNearFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarFarFocus":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_14.bmp");
                    btnMainToolbarFarFocus.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarOneChannel":
                    // The layout button matching the current layout (iOneTwoFour of 1, 2 or 4)
                    // keeps its highlighted image, which OnChannelView sets. For example, with
                    // iOneTwoFour at 2, leaving the Two button changes nothing, while leaving the
                    // One button restores its normal image.
                    if (iOneTwoFour != 1)
                    {
                        back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_19.bmp");
                        btnMainToolbarOneChannel.BackgroundImage = back_img;
                    }
                    break;
                case "btnMainToolbarTwoChannel":
                    if (iOneTwoFour != 2)
                    {
                        back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_20.bmp");
                        btnMainToolbarTwoChannel.BackgroundImage = back_img;
                    }
                    break;
                case "btnMainToolbarFourChannel":
                    if (iOneTwoFour != 4)
                    {
                        back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_21.bmp");
                        btnMainToolbarFourChannel.BackgroundImage = back_img;
                    }
                    break;
                case "btnMainToolbarFullScreen":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_22.bmp");
                    btnMainToolbarFullScreen.BackgroundImage = back_img;
                    break;
                // The ruler image follows the active channel's rulerMode: 0 restores the normal
                // image, and any other value keeps the hover image, so the button reads as on
                // while the ruler is active.
                case "btnMainToolbarRuler":
                    if (videoChannel[iChannel].rulerMode == 0)
                        back_img = new Bitmap(CommonClass.ResourceDirPath + "top/btn_n_ruler_cross.png");
                    else
                        back_img = new Bitmap(CommonClass.ResourceDirPath + "top/btn_o_ruler_cross.png");
                    btnMainToolbarRuler.BackgroundImage = back_img;
                    break;
                case "btnMainToolbarRotation":
                    break;
                case "btnMainToolbarLed":
                    break;
                case "btnMainToolbarInfo":
                    back_img = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_24.bmp");
                    btnMainToolbarInfo.BackgroundImage = back_img;
                    break;
            }
            // Same disposal rule as on enter: the old bitmap is released only when a new one
            // replaced it, so a layout button that stays highlighted keeps its image.
            if (old_img != null && old_img != senderButton.BackgroundImage) old_img.Dispose();
        }

        #endregion [ /메인툴바 이벤트 ]

        /// <summary>
        /// Applies one video proc-amp property (propIdx) to the given channel's camera and marks
        /// the channel as having modified effects. It does nothing unless the channel's capture
        /// device is both valid and initialised.
        /// </summary>
        private void VideoEffectSet(int channel, int propIdx, int iValue)
        {
            if (!IsCaptureDeviceValid(channel) || !IsCaptureDeviceInit(channel))
                return;

            VideoChannel vc = videoChannel[channel];

            try
            {
                // When called from a non-UI thread, the method re-enters itself through Invoke on
                // the form's thread; Invoke blocks until that call finishes, so the caller returns
                // only after the value has been applied.
                if (this.InvokeRequired)
                {
                    //take care of cross threading
                    this.Invoke(
                        new MethodInvoker(
                        delegate ()
                        {
                            VideoEffectSet(channel, propIdx, iValue);
                        }
                     )
                    );
                }
                else
                {
                    CommonUtils.PrintLine("Effect set: " + propIdx + ": " + iValue);
                    // If ProcAmpSet throws, the empty catch below swallows the exception and
                    // isEffectMod is left unchanged.
                    vc.Camera.ProcAmpSet(propIdx, iValue, VideoProcAmpFlags.None);     // set the value fromtrackbar
                    vc.isEffectMod = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Toggles the top toolbar's visibility flag, swaps the expand button's arrow (down when
        /// the toolbar is hidden, up when shown) and re-runs the full layout so the panels and
        /// previews take up the freed or needed space.
        /// </summary>
        private void btnMainExpandTop_Click(object sender, System.EventArgs e)
        {
            Bitmap back_img = null;
            if (bBtnTop)
            {
                bBtnTop = false;
                back_img = new Bitmap(CommonClass.ResourceDirPath + "display-icon-down.png");
                btnMainExpandTop.BackgroundImage = back_img;
            }
            else
            {
                bBtnTop = true;
                back_img = new Bitmap(CommonClass.ResourceDirPath + "display-icon-up.png");
                btnMainExpandTop.BackgroundImage = back_img;
            }

            OnControlResize();
        }


        /// <summary>
        /// Recomputes the whole client layout from the left, top and bottom panel flags and
        /// FullScreen. Example: a 1280x800 client with a 200-wide left panel, a 100-high top panel
        /// and a 120-high bottom panel, all shown, gives a left offset of 205, a view of 1280-4-205
        /// = 1071 by 800-2-100-120 = 578, and a left panel height of 700.
        /// </summary>
        private void OnControlResize()
        {
            int wrWidth = this.ClientRectangle.Width;
            int wrHeight = this.ClientRectangle.Height;
            int pnlLeftWidth = 0;
            int pnlTopHeight = 0;
            int pnlMainViewWidth = 0;
            int pnlMainViewHeight = 0;
            int pnlMainLeftHeight = 0;
            int leftMargin = 0;
            int lineWidth = 4;
            int lineHeight = 2;

            // The view starts as the whole client area less a small gap (4 wide, 2 high), and each
            // visible panel is then subtracted from it.
            pnlMainViewWidth = wrWidth - lineWidth;
            pnlMainViewHeight = wrHeight - lineHeight;
            pnlMainLeftHeight = wrHeight;

            // These left-panel groups are hidden while positions change and set back to bBtnLeft
            // near the end of the method.
            grp_Device_Name.Visible = false;
            grp_Image_Effect.Visible = false;
            pnl_cal_User_Month.Visible = false;

            if (bBtnLeft)
            {
                leftMargin = 5;
                pnlLeftWidth = pnlMainLeft.Width + leftMargin;
                pnlMainViewWidth -= pnlLeftWidth;
            }

            if (bBtnTop)
            {
                pnlTopHeight = pnlMainTop.Height;
                pnlMainViewHeight -= pnlTopHeight;
                pnlMainLeftHeight -= pnlTopHeight;
            }

            if (bBtnBottom)
                pnlMainViewHeight -= pnlMainBottom.Height;

            // In full screen the view covers the form's outer Width and Height rather than its
            // client rectangle and ignores the panel offsets.
            if (FullScreen)
            {
                pnlMainView.Left = 0;
                pnlMainView.Top = 0;
                pnlMainView.Width = this.Width;
                pnlMainView.Height = this.Height;
            }
            else
            {
                pnlMainView.Left = pnlLeftWidth;
                pnlMainView.Top = pnlTopHeight;
                pnlMainView.Width = pnlMainViewWidth;
                pnlMainView.Height = pnlMainViewHeight;
            }

            if (bBtnLeft)
            {
                // The working area is that of the screen holding the form. At a height of 768 or
                // less, the image-effect group and the controls below it are moved up by the
                // effect title's height plus 7.
                int nHeight = Screen.FromHandle(this.Handle).WorkingArea.Height;
                int nPadd = 0;    //grp_Image_Effect부터  pnl_Input_Image_Size , btn_Main_Input_Size의 top을 위로 땡김.
                if (nHeight <= 768) //y좌표 1024*768일경우
                {
                    nPadd = pnlImageEffectTitle.Height + 7;
                }

                pnlMainLeft.Top = pnlTopHeight;
                pnlMainLeft.Height = pnlMainLeftHeight;
                grp_Device_Name.Top = pnlTopHeight;
                // The 10 and 56 offsets make each group overlap the bottom of the one above; the
                // input-size panel and button are placed relative to the group's computed Top, so
                // this order must be kept.
                grp_Image_Effect.Top = pnlTopHeight + grp_Device_Name.Height - 10-nPadd;
                pnl_Input_Image_Size.Top = grp_Image_Effect.Top + grp_Image_Effect.Height - 56;
                btn_Main_Input_Size.Top = pnl_Input_Image_Size.Top + 5;
                pnl_cal_User_Month.Top = pnlMainLeftHeight - pnl_cal_User_Month.Height;
            }

            if (bBtnTop)     //상단툴바 사이즈 조정
            {
                pnlMainTop.Width = wrWidth;
                // The info button is pinned 5 pixels from the right edge of the client width.
                btnMainToolbarInfo.Left = wrWidth - (btnMainToolbarInfo.Width + 5);
            }

            if (bBtnBottom)     //Thumnail
            {
                // The bottom panel sits right below the view; the top panel's height is added only
                // when the top toolbar is shown.
                if (bBtnTop) pnlMainBottom.Top = pnlMainTop.Height + pnlMainViewHeight;
                else pnlMainBottom.Top = pnlMainViewHeight;
                pnlMainBottom.Width = pnlMainViewWidth;
                pnlMainBottom.Left = pnlLeftWidth + 3;
                lvThumbnail.Left = 10;
                lvThumbnail.Top = 10;
                // The thumbnail list is inset 10 pixels on every side of the bottom panel.
                lvThumbnail.Width = pnlMainBottom.Width - lvThumbnail.Left * 2;
                lvThumbnail.Height = pnlMainBottom.Height - lvThumbnail.Top * 2;
            }

            // The previews are re-tiled for the current layout after pnlMainView has its final
            // size, since OnChannelView reads that size.
            OnChannelView(iOneTwoFour);

            if (pnlMainLeft.Visible != bBtnLeft)
                pnlMainLeft.Visible = bBtnLeft;
            grp_Device_Name.Visible = bBtnLeft;
            grp_Image_Effect.Visible = bBtnLeft;
            pnl_cal_User_Month.Visible = bBtnLeft;
            if (pnlMainTop.Visible != bBtnTop)
            {
                pnlMainTop.Visible = bBtnTop;
                // When the top panel's visibility changes, every toolbar button follows it except
                // the four-channel button, which is always hidden here.
                for (int i = 0; i < mainToolbar.Length; i++)
                {
                    if (mainToolbar[i].Equals(btnMainToolbarFourChannel))
                        mainToolbar[i].Visible = false;
                    else
                        mainToolbar[i].Visible = bBtnTop;
                }
            }
            if (pnlMainBottom.Visible != bBtnBottom)
                pnlMainBottom.Visible = bBtnBottom;


            // The recording indicator is only turned on here, never off.
            if (IsVideoRecording())
            {
                lblRecIndicator.Visible = true;
            }

            for (int i = 0; i < MAXCHANNELS; i++)
                OnUpdateRulerScale(i);
        }


        /// <summary>
        /// Hides every preview and selection mark, then positions and shows the preview boxes for
        /// chnum 1, 2 or 4 inside pnlMainView. Any other value leaves all previews hidden but is
        /// still stored in iOneTwoFour.
        /// </summary>
        private void OnChannelView(int chnum)
        {
            int lineWidth = 2;
            int wrWidth = this.ClientRectangle.Width;
            int wrHeight = this.ClientRectangle.Height;
            int pnlMainX = 0;
            int pnlMainY = 0;
            int pnlMainWidth = 0;
            int pnlMainHeight = 0;


            for (int ch = 0; ch < MAXCHANNELS; ch++)
            {
                previewMain[ch].Visible = false;
                OnHideSelectionMark(ch);
            }

            pnlMainX = 0;
            pnlMainY = 0;
            pnlMainWidth = pnlMainView.Width;
            pnlMainHeight = pnlMainView.Height;

            // Outside full screen, room is kept for the left expand button's width and for the top
            // and bottom expand buttons' heights. Example: a 1071x578 view with 20-pixel expand
            // buttons gives an area starting at (20, 20) of 1051x538.
            if (!FullScreen)
            {
                pnlMainX += btnMainExpandLeft.Width;
                pnlMainWidth -= btnMainExpandLeft.Width;

                pnlMainY += btnMainExpandTop.Height;
                pnlMainHeight -= btnMainExpandTop.Height;
                pnlMainHeight -= btnMainExpandBottom.Height;
            }

            // The top and bottom expand buttons are centred horizontally on the preview area and
            // the left one vertically; the bottom one sits just below the area.
            btnMainExpandTop.Left = pnlMainX + (pnlMainWidth / 2) - (btnMainExpandTop.Width / 2);
            btnMainExpandTop.Top = 0;
            btnMainExpandLeft.Left = 0;
            btnMainExpandLeft.Top = pnlMainY + (pnlMainHeight / 2) - (btnMainExpandLeft.Height / 2);
            btnMainExpandBottom.Left = pnlMainX + (pnlMainWidth / 2) - (btnMainExpandBottom.Width / 2);
            btnMainExpandBottom.Top = pnlMainY + pnlMainHeight;

            // Single-channel layout: only the active channel's box is shown, and it fills the
            // area.
            if (chnum == 1)
            {
                PictureBox pb = previewMain[ActiveChannel];
                pb.Left = pnlMainX;
                pb.Top = pnlMainY;
                pb.Width = pnlMainWidth;
                pb.Height = pnlMainHeight;
                previewMain[ActiveChannel].Visible = true;
            }
            else if (chnum == 2)
            {
                // Two-channel layout: channels 0 and 1 are side by side, each half the width less
                // lineWidth, leaving a gap of 2*lineWidth. With a width of 1051, each box is
                // 1051/2-2 = 523 wide and the second starts at 20+525+2 = 547.
                PictureBox pb;
                pb = previewMain[0];
                pb.Left = pnlMainX;
                pb.Top = pnlMainY;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = pnlMainHeight;
                previewMain[0].Visible = true;

                pb = previewMain[1];
                pb.Left = pnlMainX + (pnlMainWidth / 2) + lineWidth;
                pb.Top = pnlMainY;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = pnlMainHeight;
                previewMain[1].Visible = true;
            }
            else if (chnum == 4)
            {
                // Four-channel layout: a 2x2 grid in which both dimensions use the same
                // half-minus-lineWidth rule; with a height of 538, each box is 267 high and the
                // lower row starts 538/2+2 = 271 below the top of the area.
                PictureBox pb;
                pb = previewMain[0];
                pb.Left = pnlMainX;
                pb.Top = pnlMainY;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = (pnlMainHeight / 2) - lineWidth;
                previewMain[0].Visible = true;

                pb = previewMain[1];
                pb.Left = pnlMainX + (pnlMainWidth / 2) + lineWidth;
                pb.Top = pnlMainY;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = (pnlMainHeight / 2) - lineWidth;
                previewMain[1].Visible = true;

                pb = previewMain[2];
                pb.Left = pnlMainX;
                pb.Top = pnlMainY + (pnlMainHeight / 2) + lineWidth;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = (pnlMainHeight / 2) - lineWidth;
                previewMain[2].Visible = true;

                pb = previewMain[3];
                pb.Left = pnlMainX + (pnlMainWidth / 2) + lineWidth;
                pb.Top = pnlMainY + (pnlMainHeight / 2) + lineWidth;
                pb.Width = (pnlMainWidth / 2) - lineWidth;
                pb.Height = (pnlMainHeight / 2) - lineWidth;
                previewMain[3].Visible = true;
            }

            // All three layout buttons get their normal bitmap, then the one for chnum is swapped
            // for its highlighted "o" version; btnMainToolbar_MouseLeave relies on this by keeping
            // that image.
            Bitmap back_img_one = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_19.bmp");
            Bitmap back_img_two = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_20.bmp");
            Bitmap back_img_four = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_n_21.bmp");
            switch (chnum)
            {
                case 1:
                    back_img_one.Dispose();
                    back_img_one = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_19.bmp");
                    break;
                case 2:
                    back_img_two.Dispose();
                    back_img_two = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_20.bmp");
                    break;
                case 4:
                    back_img_four.Dispose();
                    back_img_four = new Bitmap(CommonClass.ResourceDirPath + "top/Btn_o_21.bmp");
                    break;
            }
            // The previous images are captured before assignment and disposed only after all three
            // buttons have their new bitmaps.
            Image[] old_imgs = { btnMainToolbarOneChannel.BackgroundImage, btnMainToolbarTwoChannel.BackgroundImage, btnMainToolbarFourChannel.BackgroundImage };
            btnMainToolbarOneChannel.BackgroundImage = back_img_one;
            btnMainToolbarTwoChannel.BackgroundImage = back_img_two;
            btnMainToolbarFourChannel.BackgroundImage = back_img_four;
            foreach (Image old_img in old_imgs) old_img?.Dispose();

            // The selection mark and the on-screen controls and ruler are placed for the active
            // channel after its box has been positioned.
            OnShowSelectionMark(ActiveChannel);
            OnMoveOsdCtrl(ActiveChannel);
            OnMoveOsdRuler(ActiveChannel);

            // The video windows are moved only after the boxes have their final bounds.
            OnWindowChange();

            isChannelEnlarge = false;
            // iOneTwoFour is updated last, so the calls above still see the previous layout value
            // if they read it.
            iOneTwoFour = chnum;

            for (int i = 0; i < MAXCHANNELS; i++)
                OnUpdateRulerScale(i);
        }


        /// <summary>
        /// Asks each channel that has a valid capture device to reposition its video; invalid
        /// channels are skipped.
        /// </summary>
        private void OnWindowChange()
        {
            for (int ch = 0; ch < MAXCHANNELS; ch++)
            {
                if (IsCaptureDeviceValid(ch))
                {
                    videoChannel[ch].Camera.VideoSetPosition();
                }
            }
        }


        /// <summary>
        /// Clears the calendar labels and moves the shown month back one; AddMonths keeps the day
        /// within range of the shorter month.
        /// </summary>
        private void pnl_Calendar_Previous_Click(object sender, System.EventArgs e)
        {
            CalInitLabel();
            SelectMonth(calendarDate.AddMonths(-1));
        }

        /// <summary>
        /// Same as the previous-month handler, going forward one month.
        /// </summary>
        private void pnl_Calendar_Next_Click(object sender, System.EventArgs e)
        {
            CalInitLabel();
            SelectMonth(calendarDate.AddMonths(1));
        }

        /// <summary>
        /// Depth-first hit test: returns the deepest visible control under pos, with pos in the
        /// container's client coordinates. Children are checked in Controls order and the first
        /// whose Bounds contain the point wins; the point is shifted by the child's Left and Top
        /// before descending. It returns null when no visible child contains the point, even if the
        /// container does.
        /// </summary>
        public Control FindControlAtPoint(Control container, Point pos)
        {
            Control child;
            foreach (Control c in container.Controls)
            {
                if (c.Visible)
                {
                    if (c.Bounds.Contains(pos))
                    {
                        child = FindControlAtPoint(c, new Point(pos.X - c.Left, pos.Y - c.Top));
                        if (child == null)
                        {
                            return c;
                        }
                        else
                        {
                            return child;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Cursor.Position and form.Bounds are both in screen coordinates, so the containment check
        /// is done before converting the point to the form's client coordinates for the search.
        /// </summary>
        public Control FindControlAtCursor(Form form)
        {
            Point pos = Cursor.Position;
            if (form.Bounds.Contains(pos))
                return FindControlAtPoint(form, form.PointToClient(Cursor.Position));
            return null;
        }


        /// <summary>
        /// Draws a 2-pixel border on every side of the channel's box only when the channel has no
        /// valid device or its preview is hidden; otherwise nothing is painted here.
        /// </summary>
        private void OnPreviewWindowPaint(int channel, object sender, PaintEventArgs e)
        {
            if (!IsCaptureDeviceValid(channel) || IsPreviewHidden(channel))
            {
                ControlPaint.DrawBorder(e.Graphics, previewMain[channel].ClientRectangle, BORDER_COLOR, 2, sBorderStyle[channel], BORDER_COLOR, 2, sBorderStyle[channel], BORDER_COLOR, 2, sBorderStyle[channel], BORDER_COLOR, 2, sBorderStyle[channel]);
                return;
            }
        }

        /// <summary>
        /// Paint handlers for the four preview boxes, each passing its fixed channel index to
        /// OnPreviewWindowPaint.
        /// </summary>
        private void picMainPreview_0_Paint(object sender, PaintEventArgs e)
        {
            OnPreviewWindowPaint(0, sender, e);
        }
        private void picMainPreview_1_Paint(object sender, PaintEventArgs e)
        {
            OnPreviewWindowPaint(1, sender, e);
        }
        private void picMainPreview_2_Paint(object sender, PaintEventArgs e)
        {
            OnPreviewWindowPaint(2, sender, e);
        }
        private void picMainPreview_3_Paint(object sender, PaintEventArgs e)
        {
            OnPreviewWindowPaint(3, sender, e);
        }
        /// <summary>
        /// Returns true only when the channel's snapshot holds a decimal number in the Korean pass
        /// and a °C or °F sign in the English pass. Any exception, an invalid device or a failed
        /// check gives false; failures are logged.
        /// </summary>
        private bool OCRCheckTempText(int channel)
        {
            bool retVal = false;
            Bitmap bm = null;

            if (!IsCaptureDeviceValid(channel))
                return false;

            CommonUtils.PrintLine("OCR: " + channel);

            try
            {
                bm = videoChannel[channel].Camera.SnapshotSourceImage();

                // The same bitmap goes through two engines. The "kor" pass is used only to find
                // the numeric reading, and the "eng" pass is used only to look for the unit sign.
                // A new engine is created for each pass on every call, and released with its page.
                using (TesseractEngine korEngine = new TesseractEngine(@"./tessdata", "kor", EngineMode.Default))
                using (TesseractEngine engEngine = new TesseractEngine(@"./tessdata", "eng", EngineMode.Default))
                using (Page dataset_temparature = korEngine.Process(bm))
                using (Page dataset_photo_info = engEngine.Process(bm))
                {
                    // The pattern needs digits, a dot and digits: "36.5" matches, while "36" or
                    // ".5" do not. Match never returns null, so the empty-string check is what
                    // detects no match.
                    Regex regex = new Regex(@"[0-9]+\.[0-9]+");
                    Match m = regex.Match(dataset_temparature.GetText());
                    if (m == null || m.ToString() == "")
                        CommonUtils.PrintLine("Text recognition failed: " + channel);
                    else
                    {
                        if (dataset_photo_info.GetText().Contains("°C") || dataset_photo_info.GetText().Contains("°F"))
                            retVal = true;
                        else
                            CommonUtils.PrintLine("Not in temperature mode: " + dataset_photo_info.GetText());
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
            finally
            {
                // The snapshot is disposed after the using blocks have released both engines and
                // pages, and also when an exception is thrown.
                if (bm != null) bm.Dispose();
            }

            return retVal;
        }

        /// <summary>
        /// Stores the slider value on the active channel and shows it in the label with three
        /// digits (5 shows as "005", -5 as "-005"). Nothing happens when the active channel has no
        /// valid device.
        /// </summary>
        private void wtb_Image_Brightness_ValueChanged(object sender, EventArgs e)
        {
            int iValue = (int)wtb_Image_Brightness.Value;

            if (IsCaptureDeviceValid(ActiveChannel))
            {
                videoChannel[ActiveChannel].iBrightness = iValue;
                lbl_Image_Brightness.Text = $"{videoChannel[ActiveChannel].iBrightness:000}";
                // The job argument packs the property id into the high 16 bits and the value into
                // the low 16. Property 1 with value 128 gives 0x00010080 = 65664; a negative value
                // such as -10 is stored as 0xFFF6 in the low half.
                if (IsBrightnessNoSet == false)
                    DoBackgroundUvcWork(JobItemId.JOB_EFFECT_SET, videoChannel[ActiveChannel].eid, ((((int)VideoProcAmpProperty.Brightness) & 0xFFFF) << 16) | (iValue & 0xFFFF));
                // The NoSet flag skips the device call for exactly one change and is then cleared,
                // so the next slider move is sent again.
                IsBrightnessNoSet = false;
            }
        }

        /// <summary>
        /// Contrast counterpart of the brightness handler, with the same packing and a one-shot
        /// IsContrastNoSet skip.
        /// </summary>
        private void wtb_Image_Contrast_ValueChanged(object sender, EventArgs e)
        {
            int iValue = (int)wtb_Image_Contrast.Value;

            if (IsCaptureDeviceValid(ActiveChannel))
            {
                videoChannel[ActiveChannel].iContrast = iValue;
                lbl_Image_Contrast.Text = $"{videoChannel[ActiveChannel].iContrast:000}";
                if (IsContrastNoSet == false)
                    DoBackgroundUvcWork(JobItemId.JOB_EFFECT_SET, videoChannel[ActiveChannel].eid, ((((int)VideoProcAmpProperty.Contrast) & 0xFFFF) << 16) | (iValue & 0xFFFF));
                IsContrastNoSet = false;
            }
        }

        /// <summary>
        /// Hue counterpart of the brightness handler, with the same packing and a one-shot
        /// IsHueNoSet skip.
        /// </summary>
        private void wtb_Image_Hue_ValueChanged(object sender, EventArgs e)
        {
            int iValue = (int)wtb_Image_Hue.Value;

            if (IsCaptureDeviceValid(ActiveChannel))
            {
                videoChannel[ActiveChannel].iHue = iValue;
                lbl_Image_Hue.Text = $"{videoChannel[ActiveChannel].iHue:000}";
                if (IsHueNoSet == false)
                    DoBackgroundUvcWork(JobItemId.JOB_EFFECT_SET, videoChannel[ActiveChannel].eid, ((((int)VideoProcAmpProperty.Hue) & 0xFFFF) << 16) | (iValue & 0xFFFF));
                IsHueNoSet = false;
            }
        }

        /// <summary>
        /// Saturation counterpart of the brightness handler, with the same packing and a one-shot
        /// IsSaturationNoSet skip.
        /// </summary>
        private void wtb_Image_Saturation_ValueChanged(object sender, EventArgs e)
        {
            int iValue = (int)wtb_Image_Saturation.Value;

            if (IsCaptureDeviceValid(ActiveChannel))
            {
                videoChannel[ActiveChannel].iSaturation = iValue;
                lbl_Image_Saturation.Text = $"{videoChannel[ActiveChannel].iSaturation:000}";
                if (IsSaturationNoSet == false)
                    DoBackgroundUvcWork(JobItemId.JOB_EFFECT_SET, videoChannel[ActiveChannel].eid, ((((int)VideoProcAmpProperty.Saturation) & 0xFFFF) << 16) | (iValue & 0xFFFF));
                IsSaturationNoSet = false;
            }
        }



        /// <summary>
        /// MaximizedBounds is set to the current screen's working area before maximising, so the
        /// window fills that area without covering the taskbar.
        /// </summary>
        private void MaximizeWindow()
        {
            AutoSizeMode = AutoSizeMode.GrowOnly;
            MaximizedBounds = Screen.FromHandle(Handle).WorkingArea;
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// CalAddMonthForMedia's result decides the outcome: a value of 0 or less hides the month
        /// list and reports that there are no saved media files, and any positive value shows the
        /// list.
        /// </summary>
        private void lblCurrentMonth_Click(object sender, EventArgs e)
        {
            if(CalAddMonthForMedia() <= 0)
            {
                lbMediaMonth.Visible = false;
                MessageBox.Show("No saved media files", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
            }
            else
            {
                lbMediaMonth.Visible = true;
            }
        }

        /// <summary>
        /// The current background is disposed before the new bitmap is assigned, so the panel
        /// briefly holds a disposed image between the two lines.
        /// </summary>
        private void pnl_Calendar_Next_MouseEnter(object sender, EventArgs e)
        {
            Bitmap back_img = new Bitmap(CommonClass.ResourceDirPath + "cal_right_o.bmp");
            pnl_Calendar_Next.BackgroundImage?.Dispose();
            pnl_Calendar_Next.BackgroundImage = back_img;
        }

        /// <summary>
        /// Restores the normal arrow image on leave, with the same dispose-then-assign order as the
        /// enter handler.
        /// </summary>
        private void pnl_Calendar_Next_MouseLeave(object sender, EventArgs e)
        {
            Bitmap back_img = new Bitmap(CommonClass.ResourceDirPath + "cal_right.bmp");
            pnl_Calendar_Next.BackgroundImage?.Dispose();
            pnl_Calendar_Next.BackgroundImage = back_img;
        }
    }
}
