/*
 * Handles the main window's user events and polling timers for a camera and picture viewer. It
 * covers calendar arrow hover images, the right-click menu and paging for the thumbnail strip,
 * preview panes that show either a live camera or a saved picture, and window layout toggles.
 * Slots 1 to 4 of strSelectimage hold the picture path for preview panes 3 to 6; each change is
 * written back through CommonClass.Write under SelectImage_1 to SelectImage_4. A right-click on a
 * thumbnail must first set strSelectIndex_SD and pic_Select_PictureBox, because the delete and
 * save-as menu items read both. Two timers poll the "Recording" and "Measurement" settings, which
 * another process sets, and restore previews and cameras once the value reads "0" again.
 */
using ColorSlider;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using AForge.Video.DirectShow;
namespace DranoLor
{
    public partial class MainForm : Form
    {
        #region "CaptureSlideEvent"
        /// <summary>
        /// Shows the hover image on the next-month arrow. The previous background bitmap is
        /// disposed before it is replaced, so repeated hovers do not pile up undisposed bitmaps.
        /// </summary>
        private void pnl_Calendar_Next_MouseEnter(object sender, EventArgs e)
        {
            // The file name is appended directly to strReFilePath, so that path must already end
            // with a directory separator.
            Bitmap btnImg_Mouse_Over = new Bitmap(strReFilePath + "cal_right_o.bmp");
            pnl_Calendar_Next.BackgroundImage?.Dispose();
            pnl_Calendar_Next.BackgroundImage = btnImg_Mouse_Over;
        }

        /// <summary>
        /// Restores the normal next-month arrow image when the pointer leaves, disposing the hover
        /// bitmap.
        /// </summary>
        private void pnl_Calendar_Next_MouseLeave(object sender, EventArgs e)
        {
            Bitmap btnImg_Mouse_Leave = new Bitmap(strReFilePath + "cal_right.bmp");
            pnl_Calendar_Next.BackgroundImage?.Dispose();
            pnl_Calendar_Next.BackgroundImage = btnImg_Mouse_Leave;
        }

        /// <summary>
        /// Previous-month arrow counterpart of the hover handler, loading the "_o" variant of the
        /// left arrow.
        /// </summary>
        private void pnl_Calendar_Previous_MouseEnter(object sender, EventArgs e)
        {
            Bitmap btnImg_Mouse_Over = new Bitmap(strReFilePath + "cal_Left_o.bmp");
            pnl_Calendar_Previous.BackgroundImage?.Dispose();
            pnl_Calendar_Previous.BackgroundImage = btnImg_Mouse_Over;
        }

        /// <summary>
        /// A double click acts only when thumbnail 1 holds an image. It calls fCapVisible and then
        /// fBtn_Picture_View with slot 1.
        /// </summary>
        private void pic_Picture_ImageView_1_DoubleClick(object sender, EventArgs e)
        {
            if (pic_Picture_ImageView_1.Image != null)
            {
                fCapVisible();
                fBtn_Picture_View(1);
            }
        }

        /// <summary>
        /// Restores the normal previous-month arrow image and disposes the hover bitmap.
        /// </summary>
        private void pnl_Calendar_Previous_MouseLeave(object sender, EventArgs e)
        {
            Bitmap btnImg_Mouse_Leave = new Bitmap(strReFilePath + "cal_Left.bmp");
            pnl_Calendar_Previous.BackgroundImage?.Dispose();
            pnl_Calendar_Previous.BackgroundImage = btnImg_Mouse_Leave;
        }

        /// <summary>
        /// Only the right button reacts. The absolute list index is the page offset plus the slot,
        /// so an offset of 12 gives "17". The delete and save-as handlers turn this back into a
        /// number with Convert.ToInt16 to index strArrayAllPath.
        /// </summary>
        private void pic_Picture_ImageView_5_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            if (pic_Picture_ImageView_5.Image != null)
            {
                strSelectIndex_SD = (iView_Image_Index + 5).ToString();
                // The shared picture box receives the same Image object as the thumbnail, and Save
                // As writes the picture from it.
                pic_Select_PictureBox.Image = pic_Picture_ImageView_5.Image;

                // bMnuImage is cleared by fControlEnabled(false), so the menu stays hidden while a
                // recording or measurement runs.
                if (bMnuImage)
                    mnu_Image.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        #endregion
        #region "CaptureSlideEvent"

        /// <summary>
        /// Kills every process whose ProcessName equals strPro exactly. ProcessName carries no
        /// ".exe" suffix. The first exception, such as being denied access to one process, ends the
        /// loop, and its message is only written to the console.
        /// </summary>
        private void fProcessKill(string strPro)
        {

            try
            {
                Process[] ps = Process.GetProcesses();
                foreach (Process p in ps)
                {
                    if (p.ProcessName == strPro) p.Kill();
                }

            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
            }

        }

        /// <summary>
        /// Same as the slot 5 handler, with an index offset of 6 for the last thumbnail on the
        /// page.
        /// </summary>
        private void pic_Picture_ImageView_6_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            if (pic_Picture_ImageView_6.Image != null)
            {
                strSelectIndex_SD = (iView_Image_Index + 6).ToString();
                pic_Select_PictureBox.Image = pic_Picture_ImageView_6.Image;

                if (bMnuImage)
                    mnu_Image.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        #endregion
        /// <summary>
        /// Moves the highlight panels under thumbnail iSlot (1 to 6), or hides them when iSlot is 0.
        /// Positions step by 113 px, and the label always sits 17 px right of the picture panel.
        /// Any other value leaves them unchanged.
        /// </summary>
        private void fPicLblBac(int iSlot)
        {
            // Example: slot 3 puts the picture panel at 14 + 2 × 113 = 240 and the label at 257.
            if (iSlot == 0)
            {
                pnl_Pic_Background.Visible = false;
                pnl_Lbl_Background.Visible = false;
            }
            else if (iSlot == 1)
            {
                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 14;
                pnl_Lbl_Background.Left = 31;
            }
            else if (iSlot == 2)
            {
                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 127;
                pnl_Lbl_Background.Left = 144;
            }
            else if (iSlot == 3)
            {
                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 240;
                pnl_Lbl_Background.Left = 257;
            }
            else if (iSlot == 4)
            {

                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 353;
                pnl_Lbl_Background.Left = 370;
            }
            else if (iSlot == 5)
            {

                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 466;
                pnl_Lbl_Background.Left = 483;
            }
            else if (iSlot == 6)
            {

                pnl_Pic_Background.Visible = true;
                pnl_Lbl_Background.Visible = true;

                pnl_Pic_Background.Left = 579;
                pnl_Lbl_Background.Left = 596;
            }
        }

        /// <summary>
        /// Esc has an effect only in full-screen mode. It restores the window state recorded in
        /// bMax, makes the border sizable again, and marks the top, left and bottom panels as
        /// shown. It resets each toggle button to its collapse arrow and re-lays out the three side
        /// areas. Outside full screen the key is ignored.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (FullScreen)
                {
                    if (!bMax)
                        WindowState = FormWindowState.Normal;
                    else if (bMax)
                        WindowState = FormWindowState.Maximized;
                    AutoSizeMode = AutoSizeMode.GrowOnly;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    bBtnTop = true;
                    bBtnLeft = true;
                    bBtnButtom = true;
                    Bitmap btnImg_Up = null;

                    // One local variable is reused for three bitmaps. Each becomes owned by the
                    // button it is assigned to, and that button's previous image is disposed
                    // first.
                    btnImg_Up = new Bitmap(strReFilePath + "display-icon-left.png");

                    btn_Main_Left.BackgroundImage?.Dispose();
                    btn_Main_Left.BackgroundImage = btnImg_Up;

                    btnImg_Up = new Bitmap(strReFilePath + "display-icon-up.png");

                    btn_Main_Top.BackgroundImage?.Dispose();
                    btn_Main_Top.BackgroundImage = btnImg_Up;

                    btnImg_Up = new Bitmap(strReFilePath + "display-icon-down.png");

                    btn_Main_Buttom.BackgroundImage?.Dispose();
                    btn_Main_Buttom.BackgroundImage = btnImg_Up;

                    btn_Main_Buttom.Visible = true;
                    btn_Main_Left.Visible = true;
                    btn_Main_Top.Visible = true;
                    FullScreen = false;
                    fCapVisible();
                    fControlResizeVisible("top");
                    fControlResizeVisible("left");
                    fControlResizeVisible("buttom");
                }
            }
        }

        /// <summary>
        /// Draws a green border of BORDER_SIZE on all four sides of camera pane 1, using style
        /// sBorderStyle[1]. It is redrawn on every paint.
        /// </summary>
        private void pic_Main_Preview_1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, pic_Main_Preview_1.ClientRectangle, Color.Green, BORDER_SIZE, sBorderStyle[1],
                                                                                Color.Green, BORDER_SIZE, sBorderStyle[1],
                                                                                Color.Green, BORDER_SIZE, sBorderStyle[1],
                                                                                Color.Green, BORDER_SIZE, sBorderStyle[1]);
        }

        /// <summary>
        /// Sends UVC command 8 and clears bEffect. It then disables the toolbar, menu and slider
        /// handlers and starts tim_Effect at 200 ms. The controls stay off until
        /// fControlEnabled(true) runs.
        /// </summary>
        private void btn_Image_Default_Click(object sender, EventArgs e)
        {
            fSendUVC(8);
            bEffect = false;
            fControlEnabled(false);
            tim_Effect.Interval = 200;
            tim_Effect.Enabled = true;
        }

        /// <summary>
        /// Dark grey hover colour. MouseLeave sets the button back to transparent.
        /// </summary>
        private void btn_Image_Default_MouseEnter(object sender, EventArgs e)
        {
            btn_Image_Default.BackColor = System.Drawing.Color.FromArgb(87, 83, 82);
        }

        /// <summary>
        /// Finds the first of slots 1 to 4 whose stored path contains "Image" or "image"; only
        /// those two spellings match. It moves the selection border to that slot's pane, which is
        /// two higher. For example, slot 2 gives fStyleBorder(4, 2, 0).
        /// </summary>
        private void fDisConnectedBorder()
        {
            int i = 5;

            for (int j = 1; j <= 4; j++)
            {
                if (strSelectimage[j].Contains("Image") || strSelectimage[j].Contains("image"))
                {
                    i = j;
                    break;
                }
            }

            // When nothing matched, i keeps its starting value of 5 and the border is left as it
            // is.
            if (i < 1 || i > 4) return;

            fStyleBorder(i + 2, i, 0);
        }

        /// <summary>
        /// Clears the pane picked by iVideoImageSelect. Values 3 to 6 map to previews 3 to 6 and to
        /// slots 1 to 4 (value minus 2). Each case shows the background image, clears bPicMainView
        /// for the slot, and stores and persists "display-bg.png". With no camera open, the values
        /// 1 and 2 change nothing here.
        /// </summary>
        private void mnu_Disconnet_Click(object sender, EventArgs e)
        {
            if (FinalVideoSource_1 == null && FinalVideoSource_2 == null)
            {
                if (iVideoImageSelect == 3)
                {
                    bPicMainView[1] = false;
                    Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                    pic_Main_Preview_3.Image = btnImg_Up;
                    strSelectimage[1] = "display-bg.png";
                    CommonClass.Write("Setting", "SelectImage_1", strSelectimage[1]);
                    // With no camera open, the border moves to the first remaining slot whose path
                    // still names an image, if any.
                    fDisConnectedBorder();

                }
                else if (iVideoImageSelect == 4)
                {
                    bPicMainView[2] = false;
                    Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                    pic_Main_Preview_4.Image = btnImg_Up;
                    strSelectimage[2] = "display-bg.png";
                    CommonClass.Write("Setting", "SelectImage_2", strSelectimage[2]);
                    fDisConnectedBorder();
                }
                else if (iVideoImageSelect == 5)
                {
                    bPicMainView[3] = false;
                    Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                    pic_Main_Preview_5.Image = btnImg_Up;
                    strSelectimage[3] = "display-bg.png";
                    CommonClass.Write("Setting", "SelectImage_3", strSelectimage[3]);
                    fDisConnectedBorder();
                }
                else if (iVideoImageSelect == 6)
                {
                    bPicMainView[4] = false;
                    Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                    pic_Main_Preview_6.Image = btnImg_Up;
                    strSelectimage[4] = "display-bg.png";
                    CommonClass.Write("Setting", "SelectImage_4", strSelectimage[4]);
                    fDisConnectedBorder();
                }
            }
            else
            {
                // With a camera open, the values 1 and 2 mean a camera pane. If a second camera
                // exists, the cameras are reinitialised and the selection drops back to pane 1.
                // Otherwise preview 4 and slot 2 are cleared and the border goes to camera pane 1.
                if (iVideoImageSelect == 1 || iVideoImageSelect == 2)
                {
                    if (FinalVideoSource_2 != null)
                    {
                        bDisconnected = false;
                        ReInit(true);
                        iVideoImageSelect = 1;
                        CommonClass.Write("Setting", "VideoImageSelect", iVideoImageSelect.ToString());
                    }
                    else if (FinalVideoSource_2 == null)
                    {

                        iVideoImageSelect = 1;
                        CommonClass.Write("Setting", "VideoImageSelect", iVideoImageSelect.ToString());
                        bPicMainView[2] = false;
                        Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                        pic_Main_Preview_4.Image = btnImg_Up;
                        strSelectimage[2] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_2", strSelectimage[2]);
                        fStyleBorder(1, 0, 0);
                    }
                }
                else
                {
                    if (iVideoImageSelect == 3)
                    {
                        bPicMainView[1] = false;
                        Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                        pic_Main_Preview_3.Image = btnImg_Up;
                        strSelectimage[1] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_1", strSelectimage[1]);
                        // With no first camera, the border goes to picture pane 3 with slot 1;
                        // otherwise it goes to camera pane 1.
                        if (FinalVideoSource_1 == null)
                            fStyleBorder(3, 1, 0);
                        else
                            fStyleBorder(1, 0, 0);
                    }
                    else if (iVideoImageSelect == 4)
                    {
                        bPicMainView[2] = false;
                        Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                        pic_Main_Preview_4.Image = btnImg_Up;
                        strSelectimage[2] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_2", strSelectimage[2]);
                        if (FinalVideoSource_1 == null)
                            fStyleBorder(3, 1, 0);
                        else
                            fStyleBorder(1, 0, 0);
                    }
                    else if (iVideoImageSelect == 5)
                    {
                        bPicMainView[3] = false;
                        Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                        pic_Main_Preview_5.Image = btnImg_Up;
                        strSelectimage[3] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_3", strSelectimage[3]);
                        if (FinalVideoSource_1 == null)
                            fStyleBorder(3, 1, 0);
                        else
                            fStyleBorder(1, 0, 0);
                    }
                    else if (iVideoImageSelect == 6)
                    {
                        bPicMainView[4] = false;
                        Bitmap btnImg_Up = new Bitmap(strReFilePath + "display-bg.png");
                        pic_Main_Preview_6.Image = btnImg_Up;
                        strSelectimage[4] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_4", strSelectimage[4]);
                        if (FinalVideoSource_1 == null)
                            fStyleBorder(3, 1, 0);
                        else
                            fStyleBorder(1, 0, 0);
                    }
                }
            }
        }
        #region "3Viewer"
        /// <summary>
        /// Advances one page only while the current page iView_Image_I is below the page total
        /// iView_Image_T. Each page holds six thumbnails, so the index offset grows by 6.
        /// </summary>
        private void btn_Buttom_Image_N_Click(object sender, EventArgs e)
        {
            if (iView_Image_T > iView_Image_I)
            {
                iView_Image_Index = iView_Image_Index + 6;
                iView_Image_I = iView_Image_I + 1;
                // iView_Image_L is the position within a group of five page links. At 5 it wraps
                // to 1, and fLinkLabelView receives the new page. For example, L = 5 and I = 5
                // become L = 1 and I = 6.
                if (iView_Image_L >= 5)
                {
                    iView_Image_L = 1;
                    fLinkLabelView(iView_Image_I);
                    fImage_G_Index(iView_Image_L);
                }
                else
                {
                    iView_Image_L = iView_Image_L + 1;
                    fImage_G_Index(iView_Image_L);
                }
                // Clears the strip, then fills slots 1 to 6 with absolute indices offset + 1 to
                // offset + 6. The highlight is placed on slot 1.
                fImageControlInit();
                for (int j = 1; j <= 6; j++)
                    fImageControlView(j, j + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        #endregion
        /// <summary>
        /// Runs once per start, because it switches itself off first. If a process named Valmelin
        /// is running, its main window receives the save path, height and width joined by '*', and
        /// this form then waits for the recording to finish.
        /// </summary>
        private void tim_Video_Tick(object sender, EventArgs e)
        {
            // The timer is switched off before any work, so a slow SendMessage cannot lead to a
            // second tick.
            tim_Video.Enabled = false;
            Process[] processes = Process.GetProcessesByName("Valmelin");
            if (processes.Length != 0)
            {
                // dataBytes is used only to size the message. cbData is its byte count in the
                // system default encoding plus one, while lpData carries the same text as a
                // string.
                byte[] dataBytes = System.Text.Encoding.Default.GetBytes(strSaveFileAllPath + "*" + iHei + "*" + iWid); 

                COPYDATASTRUCT cd;
                cd.dwData = (IntPtr)0;
                cd.cbData = dataBytes.Length + 1;
                cd.lpData = strSaveFileAllPath + "*" + iHei + "*" + iWid;
                // 0x4A is the Win32 WM_COPYDATA message, and SendMessage waits until the receiving
                // window has handled it. Only the first process found receives the message.
                SendMessage(processes[0].MainWindowHandle, 0x4A, 0, ref cd);
            }
            // "Recording" is set to "1" even when no such process is running. Controls are
            // disabled, and tim_RealTime_Video then polls once a second until the value reads "0".
            CommonClass.Write("Setting", "Recording", "1");
            fControlEnabled(false);

            tim_RealTime_Video.Interval = 1000;
            tim_RealTime_Video.Enabled = true;
        }

        /// <summary>
        /// Polls the "Recording" setting every 500 ms after the first second. While it is not "0",
        /// the picture panes stay blanked. Once it reads "0", pictures are restored, the timer
        /// stops, the cameras are reinitialised and the list for strSelectDate is reloaded.
        /// </summary>
        private void tim_RealTime_Video_Tick(object sender, EventArgs e)
        {
            if (CommonClass.Read("Setting", "Recording", "0") == "0")
            {
                fPicLoadUnLoad(true, 1);
                tim_RealTime_Video.Enabled = false;
                ReInit(true);
                fImageVideoLoad(strSelectDate);
            }
            else
            {
                fPicLoadUnLoad(false, 1);
                tim_RealTime_Video.Interval = 500;
                tim_RealTime_Video.Enabled = true;
            }
        }
        /// <summary>
        /// When bLoad is true, the four stored picture paths are read back from settings and shown
        /// on every preview that has no camera. An empty path or "display-bg.png" shows the
        /// background. When bLoad is false, every picture slot is blanked while a recording or
        /// measurement runs.
        /// </summary>
        private void fPicLoadUnLoad(bool bLoad, int Icount)
        {
            if (bLoad)
            {
                // The four slots are re-read from settings so that changes stored while panes were
                // blanked take effect. A missing key yields "display-bg.png".
                strSelectimage[1] = CommonClass.Read("Setting", "SelectImage_1", "display-bg.png");
                strSelectimage[2] = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");
                strSelectimage[3] = CommonClass.Read("Setting", "SelectImage_3", "display-bg.png");
                strSelectimage[4] = CommonClass.Read("Setting", "SelectImage_4", "display-bg.png");

                // Without a first camera, Icount picks the pane. At 0 or below, preview 3 is
                // filled from slot 1; above 0, preview 4 is filled from slot 2.
                if (FinalVideoSource_1 == null)
                {
                    if (Icount <= 0)
                    {
                        if ((strSelectimage[1] != "") && (strSelectimage[1] != "display-bg.png"))
                            pic_Main_Preview_3.Image = GetCopyImage(strSelectimage[1]);
                        else
                            pic_Main_Preview_3.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    }
                    else
                    {
                        if ((strSelectimage[2] != "") && (strSelectimage[2] != "display-bg.png"))
                            pic_Main_Preview_4.Image = GetCopyImage(strSelectimage[2]);
                        else
                            pic_Main_Preview_4.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    }
                }

                // Without a second camera, preview 4 is filled from slot 2 whatever Icount is.
                if (FinalVideoSource_2 == null)
                {
                    if ((strSelectimage[2] != "") && (strSelectimage[2] != "display-bg.png"))
                        pic_Main_Preview_4.Image = GetCopyImage(strSelectimage[2]);
                    else
                        pic_Main_Preview_4.Image = GetCopyImage(strReFilePath + "display-bg.png");
                }
                // Slots 3 and 4 are restored only in the four-pane layout (iOneTwoFour == 4).
                if (iOneTwoFour == 4)
                {
                    if ((strSelectimage[3] != "") && (strSelectimage[3] != "display-bg.png"))
                        pic_Main_Preview_5.Image = GetCopyImage(strSelectimage[3]);
                    else
                        pic_Main_Preview_5.Image = GetCopyImage(strReFilePath + "display-bg.png");

                    if ((strSelectimage[4] != "") && (strSelectimage[4] != "display-bg.png"))
                        pic_Main_Preview_6.Image = GetCopyImage(strSelectimage[4]);
                    else
                        pic_Main_Preview_6.Image = GetCopyImage(strReFilePath + "display-bg.png");
                }
            }
            else
            {

                // In the single-picture layout, the selected camera pane's picture box is moved
                // and sized over camera pane 1 or 2 and shows the background image.
                if (iPicOneTwoFour == 1)
                {
                    if (iVideoImageSelect == 1)
                    {
                        pic_Main_Preview_3.Visible = true;
                        pic_Main_Preview_4.Visible = false;

                        pic_Main_Preview_3.Top = pic_Main_Preview_1.Top;
                        pic_Main_Preview_3.Left = pic_Main_Preview_1.Left;
                        pic_Main_Preview_3.Height = pic_Main_Preview_1.Height;
                        pic_Main_Preview_3.Width = pic_Main_Preview_1.Width;
                        pic_Main_Preview_3.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    }
                    else if (iVideoImageSelect == 2)
                    {
                        pic_Main_Preview_4.Visible = true;
                        pic_Main_Preview_3.Visible = false;

                        pic_Main_Preview_4.Top = pic_Main_Preview_2.Top;
                        pic_Main_Preview_4.Left = pic_Main_Preview_2.Left;
                        pic_Main_Preview_4.Height = pic_Main_Preview_2.Height;
                        pic_Main_Preview_4.Width = pic_Main_Preview_2.Width;
                        pic_Main_Preview_4.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    }
                }
                // If slot 1 or 2 holds a path containing "image" or "Image", preview 4 is blanked.
                // Preview 3 is blanked too unless a first camera is open.
                if (strSelectimage[1].Contains("image") || strSelectimage[1].Contains("Image") ||
                    strSelectimage[2].Contains("image") || strSelectimage[2].Contains("Image"))
                {
                    pic_Main_Preview_4.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    if (FinalVideoSource_1 == null)
                        pic_Main_Preview_3.Image = GetCopyImage(strReFilePath + "display-bg.png");
                }

                if (iOneTwoFour == 4)
                {
                    pic_Main_Preview_5.Image = GetCopyImage(strReFilePath + "display-bg.png");
                    pic_Main_Preview_6.Image = GetCopyImage(strReFilePath + "display-bg.png");
                }

            }
        }
        /// <summary>
        /// While "Measurement" is not "0", the timer re-arms every 500 ms. Once it reads "0", the
        /// timer stops, cameras are reinitialised, the lists are reloaded and the external module
        /// is started.
        /// </summary>
        private void tim_Measurement_Tick(object sender, EventArgs e)
        {
            if (CommonClass.Read("Setting", "Measurement", "0") == "0")
            {
                tim_Measurement.Enabled = false;
                int icount = 0;
                int j = -1;
                // j tracks the foreach position, so VideoCaptureDevices[j] is the same device as
                // device. A device counts when its moniker contains any of the seven listed id
                // substrings.
                foreach (FilterInfo device in VideoCaptureDevices)
                {
                    j++;
                    if (VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_9059") || VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905a") ||
                        VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905b") || VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905c") ||
                        VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905d") || VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905e") ||
                        VideoCaptureDevices[j].MonikerString.Contains("vid_636c&pid_905f"))
                        icount++;
                }

                // With no matching device, the list is reloaded, controls are re-enabled and
                // ReInit(false) runs. Otherwise ReInit(true) runs first and the list is reloaded
                // afterwards.
                if (icount == 0)
                {
                    fImageVideoLoad(strSelectDate);
                    fControlEnabled(true);
                    ReInit(false);
                }
                else
                {
                    ReInit(true);
                    fImageVideoLoad(strSelectDate);
                }
                // icount is passed as Icount. With no matching device, preview 3 is refilled from
                // slot 1; with one or more, preview 4 is refilled from slot 2.
                fPicLoadUnLoad(true, icount);

                // Starts CommunicationModule.exe, resolved relative to the working directory. A
                // failure to start is ignored.
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = "CommunicationModule.exe";
                try { myProcess.Start(); }
                catch { }
            }
            else
            {
                // Pictures are blanked only while "CMDe" reads "0" or "1".
                if (CommonClass.Read("Setting", "CMDe", "0") == "0" ||
                    CommonClass.Read("Setting", "CMDe", "0") == "1")
                    fPicLoadUnLoad(false, 1);

                // Setting "MeasurementImage" to "1" makes the month view and today's list load
                // once per measurement, not on every tick.
                if (CommonClass.Read("Setting", "MeasurementImage", "0") == "0")
                {
                    CommonClass.Write("Setting", "MeasurementImage", "1");
                    SelectMonth(dateTimeA);
                    fImageVideoLoad(DateTime.Now.ToString("yyyy-MM-dd"));
                }
                tim_Measurement.Interval = 500;
                tim_Measurement.Enabled = true;
            }
        }
        /// <summary>
        /// One-shot timer. It re-enables toolbar button 2, clears bPre_Caturing and sets both
        /// capture labels to "Pause".
        /// </summary>
        private void tim_Cature_Tick(object sender, EventArgs e)
        {
            tim_Cature.Enabled = false;
            btn_Main_Toolbar_2.Enabled = true;
            bPre_Caturing = false;
            lbl_Pre_Caturing_1.Text = "Pause";
            lbl_Pre_Caturing_2.Text = "Pause";
        }

        /// <summary>
        /// Toggles toolbar buttons 1 to 13; index 0 is untouched. It also toggles the input-size
        /// and default buttons and the right-click menu flag.
        /// </summary>
        private void fControlEnabled(bool bEnabled)
        {
            for (int i = 1; i < 14; i++)
                btn_Toolbar[i].Enabled = bEnabled;
            btn_Main_Input_Size.Enabled = bEnabled;
            btn_Image_Default.Enabled = bEnabled;
            bMnuImage = bEnabled;

            // While bControlEnabled is false, brightness and contrast slider changes are not
            // passed to fEffectSet.
            bControlEnabled = bEnabled;
        }
        private void wtb_Image_Brightness_ValueChanged(object sender, EventArgs e)
        {
            // Effect id 1 carries the brightness slider value.
            if (bControlEnabled)
                fEffectSet(1, wtb_Image_Brightness.Value);
        }

        private void wtb_Image_Contrast_ValueChanged(object sender, EventArgs e)
        {
            // Effect id 2 carries the contrast slider value.
            if (bControlEnabled)
                fEffectSet(2, wtb_Image_Contrast.Value);
        }

        private void btn_Image_Default_MouseLeave(object sender, EventArgs e)
        {
            btn_Image_Default.BackColor = Color.Transparent;
        }
        /// <summary>
        /// Flips the left panel flag. A hidden panel shows the right arrow, a shown one the left
        /// arrow. The left area is then re-laid out and fCapVisible is called.
        /// </summary>
        private void btn_Main_Left_Click(object sender, EventArgs e)
        {
            Bitmap btnImg_Up = null;
            if (bBtnLeft == true)
            {
                bBtnLeft = false;
                btnImg_Up = new Bitmap(strReFilePath + "display-icon-right.png");

                btn_Main_Left.BackgroundImage?.Dispose();
                btn_Main_Left.BackgroundImage = btnImg_Up;
            }
            else
            {
                bBtnLeft = true;
                btnImg_Up = new Bitmap(strReFilePath + "display-icon-left.png");

                btn_Main_Left.BackgroundImage?.Dispose();
                btn_Main_Left.BackgroundImage = btnImg_Up;
            }
            fControlResizeVisible("left");
            fCapVisible();
        }
        /// <summary>
        /// After a Yes answer, looks through the first iOneTwoFour slots for one showing the
        /// selected file. Only the last path segment is compared, trimmed and upper-cased, so
        /// "C:\a\X.jpg" matches "D:\b\x.JPG". If no slot matches, iDPos stays 5 and no pane is
        /// cleared.
        /// </summary>
        private void mnu_Image_Delete_Item_Click(object sender, EventArgs e)
        {
            string[] strSlotParts; string[] strSelectedParts;
            if (MessageBox.Show(LanguageClass.MDeleteok, CommonClass.PROGRAM_NAME, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int iDPos = 5;
                for (int j = 1; j <= iOneTwoFour; j++)
                {
                    strSlotParts = strSelectimage[j].Split('\\');
                    // strSelectIndex_SD must hold a valid index into strArrayAllPath, as set by a
                    // thumbnail right-click.
                    strSelectedParts = strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)].Split('\\');

                    if (strSlotParts[strSlotParts.Length - 1].Trim().ToUpper() == strSelectedParts[strSelectedParts.Length - 1].Trim().ToUpper())
                    {
                        iDPos = j;
                        break;
                    }
                }
                FileInfo fi = new FileInfo(strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)]);

                if (fi.Exists == true)
                {
                    // When the file exists, the matching slot is cleared and persisted. The border
                    // then goes to the first other slot still holding a picture, in slot order, or
                    // to camera pane 1 when a first camera is open for slots 2 to 4.
                    if (iDPos == 1)
                    {
                        pic_Main_Preview_3.Image = GetCopyImage(strReFilePath + "display-bg.png");
                        strSelectimage[1] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_1", strSelectimage[1]);
                        if (FinalVideoSource_1 == null)
                        {
                            if (iOneTwoFour == 2)
                            {
                                if ((strSelectimage[2] != "display-bg.png") && (strSelectimage[2] != ""))
                                    fStyleBorder(4, 2, 0);
                            }
                            else if (iOneTwoFour == 4)
                            {
                                if ((strSelectimage[2] != "display-bg.png") && (strSelectimage[2] != ""))
                                    fStyleBorder(4, 2, 0);
                                else
                                if ((strSelectimage[3] != "display-bg.png") && (strSelectimage[3] != ""))
                                    fStyleBorder(5, 3, 0);
                                else
                                if ((strSelectimage[4] != "display-bg.png") && (strSelectimage[4] != ""))
                                    fStyleBorder(6, 4, 0);
                            }
                        }
                    }
                    else if (iDPos == 2)
                    {
                        pic_Main_Preview_4.Image = GetCopyImage(strReFilePath + "display-bg.png");
                        strSelectimage[2] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_2", strSelectimage[2]);
                        if (FinalVideoSource_1 != null)
                            fStyleBorder(1, 0, 0);
                        else
                        {
                            if (iOneTwoFour == 2)
                            {
                                if ((strSelectimage[1] != "display-bg.png") && (strSelectimage[1] != ""))
                                    fStyleBorder(3, 1, 0);
                            }
                            else if (iOneTwoFour == 4)
                            {
                                if ((strSelectimage[1] != "display-bg.png") && (strSelectimage[1] != ""))
                                    fStyleBorder(3, 1, 0);
                                else
                                if ((strSelectimage[3] != "display-bg.png") && (strSelectimage[3] != ""))
                                    fStyleBorder(5, 3, 0);
                                else
                                if ((strSelectimage[4] != "display-bg.png") && (strSelectimage[4] != ""))
                                    fStyleBorder(6, 4, 0);
                            }
                        }
                    }
                    else if (iDPos == 3)
                    {
                        pic_Main_Preview_5.Image = GetCopyImage(strReFilePath + "display-bg.png");
                        strSelectimage[3] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_3", strSelectimage[3]);
                        if (FinalVideoSource_1 != null)
                            fStyleBorder(1, 0, 0);
                        else
                        {
                            if (iOneTwoFour == 4)
                            {
                                if ((strSelectimage[1] != "display-bg.png") && (strSelectimage[1] != ""))
                                    fStyleBorder(3, 1, 0);
                                else
                                if ((strSelectimage[2] != "display-bg.png") && (strSelectimage[2] != ""))
                                    fStyleBorder(4, 2, 0);
                                else
                                if ((strSelectimage[4] != "display-bg.png") && (strSelectimage[4] != ""))
                                    fStyleBorder(6, 4, 0);
                            }
                        }
                    }
                    else if (iDPos == 4)
                    {
                        pic_Main_Preview_6.Image = GetCopyImage(strReFilePath + "display-bg.png");
                        strSelectimage[4] = "display-bg.png";
                        CommonClass.Write("Setting", "SelectImage_4", strSelectimage[4]);
                        if (FinalVideoSource_1 != null)
                            fStyleBorder(1, 0, 0);
                        else
                        {
                            if (iOneTwoFour == 4)
                            {
                                if ((strSelectimage[1] != "display-bg.png") && (strSelectimage[1] != ""))
                                    fStyleBorder(3, 1, 0);
                                else
                                if ((strSelectimage[2] != "display-bg.png") && (strSelectimage[2] != ""))
                                    fStyleBorder(4, 2, 0);
                                else
                                if ((strSelectimage[3] != "display-bg.png") && (strSelectimage[3] != ""))
                                    fStyleBorder(5, 3, 0);
                            }
                        }
                    }
                    // The picture file is deleted only after the pane has been given a fresh copy
                    // of the background. GetCopyImage does not keep files open.
                    fi.Delete();
                }
                fi = null;
                // Builds the video path by dropping the last three characters, which assumes a
                // three-letter extension. For example, "...\0101.jpg" becomes "...\0101.mp4". Any
                // such video is deleted even when the picture was already gone.
                string strVideo = strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)].Substring(0, (strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)].Length) - 3);
                fi = new FileInfo(strVideo + "mp4");
                if (fi.Exists == true) fi.Delete();
                // Reloads the day's list and the month view so the deleted entry disappears.
                fImageVideoLoad(strSelectDate);
                SelectMonth(dateTimeA);
            }
        }
        private void btn_Main_Input_Size_Click(object sender, EventArgs e)
        {
            grp_Set_GroupBox.Visible = true;

            // Places the settings box just inside the left panel's right edge and 100 px above the
            // input-size button.
            grp_Set_GroupBox.Left = pnl_Main_Left.Width - 10;
            grp_Set_GroupBox.Top = btn_Main_Input_Size.Top - 100;
        }

        /// <summary>
        /// Loads the file, copies it into a new Bitmap and disposes the loaded image, so the file
        /// is not left locked once the copy is returned. A missing path falls back to the
        /// background image and also sets iVideoImageSelect to 1. It throws if the fallback cannot
        /// be loaded either.
        /// </summary>
        private Image GetCopyImage(string path)
        {
            FileInfo fi = new FileInfo(path);
            if (fi.Exists==false)
            {
                path = strReFilePath + "display-bg.png";
                iVideoImageSelect = 1;
            }
            using (Image image = Image.FromFile(path))
            {
                return new Bitmap(image);
            }
        }

        private void cmd_Output_Size_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resolution index 3 selects 20 frames per second; every other index selects 30.
            if (cmd_Output_Size.SelectedIndex == 3)
                nud_Frame_Speed.Value = 20;
            else
                nud_Frame_Speed.Value = 30;
        }

        private void btn_Video_Input_Con_Click(object sender, EventArgs e)
        {
            fCapVisible();
            CommonClass.fOutputSize(cmd_Output_Size.SelectedIndex);
            CommonClass.CResolutionIndex = cmd_Output_Size.SelectedIndex;
            iTempIndex = CommonClass.CResolutionIndex;
            bVideoDevice_0 = false;
            bVideoDevice_1 = false;
            bVideoDevice_2 = false;
            CommonClass.Write("Setting", "ResolutionIndex", cmd_Output_Size.SelectedIndex.ToString());
            CommonClass.Write("Setting", "IFrame", nud_Frame_Interval_I.Value.ToString());
            CommonClass.Write("Setting", "PFrame", nud_Frame_Interval_P.Value.ToString());
            // Quality is stored as the raw text box text. The text box follows the quality slider.
            CommonClass.Write("Setting", "Quality", txt_Quality.Text);
            grp_Set_GroupBox.Visible = false;
        }

        private void btn_Video_Input_Can_Click(object sender, EventArgs e)
        {
            grp_Set_GroupBox.Visible = false;
        }

        private void tkb_Quality_Scroll(object sender, EventArgs e)
        {
            txt_Quality.Text = tkb_Quality.Value.ToString();
        }

        /// <summary>
        /// When a video with the same base name exists, only MP4 is offered, and the file is copied
        /// with overwrite. Otherwise the selected picture is saved in the chosen format.
        /// </summary>
        private void mnu_Image_SaveAs_Item_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Title = LanguageClass.MMenuSaveAs;
            string strVideo = strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)].Substring(0, (strArrayAllPath[Convert.ToInt16(strSelectIndex_SD)].Length) - 3);
            FileInfo fi = new FileInfo(strVideo + "mp4");
            if (fi.Exists == false)
            {
                save.DefaultExt = "png";
                save.Filter = "Png (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
                save.FilterIndex = 0;
                if (save.ShowDialog() == DialogResult.OK)
                {
                    string strExt = Path.GetExtension(save.FileName).ToLower();
                    // The format comes from the typed extension: ".jpg", ".bmp" and ".gif" map to
                    // their formats, and anything else, ".jpeg" included, is written as PNG.
                    pic_Select_PictureBox.Image.Save(save.FileName, strExt == ".jpg" ? ImageFormat.Jpeg : strExt == ".bmp" ? ImageFormat.Bmp : strExt == ".gif" ? ImageFormat.Gif : ImageFormat.Png);
                }
            }
            else
            {
                save.DefaultExt = "mp4";
                save.Filter = "MPEG (*.mp4)|*.mp4";
                save.FilterIndex = 0;
                if (save.ShowDialog() == DialogResult.OK)
                    System.IO.File.Copy(strVideo + "mp4", save.FileName, true);
            }
        }
        private void lbl_Main_Top_Exit_Click(object sender, EventArgs e)
        {
            // After Yes, the form result is set to Abort before the application exits.
            if (MessageBox.Show(LanguageClass.MExitstring, LanguageClass.MExitok, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Abort;
                Application.Exit();
            }
        }
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the form follows the cursor. mousePoint is the grab
            // point in form coordinates, so a grab at (10,10) and a move to (15,12) shift the form
            // 5 px right and 2 px down.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
               Location = new Point(this.Left - (mousePoint.X - e.X), this.Top - (mousePoint.Y - e.Y));
            }
        }
    }
}
