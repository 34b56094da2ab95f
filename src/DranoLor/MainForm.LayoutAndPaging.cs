/*
 * Repositions the main form's panels when the top toolbar, left panel or bottom strip is shown or
 * hidden, lays out the preview picture boxes for one-, two- or four-view modes, and pages through
 * a strip of six thumbnails. fControlResizeVisible reads the bBtnTop, bBtnLeft, bBtnButtom and
 * FullScreen flags, moves and sizes the panels, and ends each branch with fPictureView so the
 * previews follow the new size of pnl_Main_ImageView. The paging handlers share four counters:
 * iView_Image_Index (zero-based offset of the first thumbnail on the page), iView_Image_I (page
 * number), iView_Image_L (position 1 to 5 among the page link labels) and iView_Image_T (upper
 * bound for page numbers). Each handler updates these counters, then calls fImageControlInit,
 * fImageControlView for slots 1 to 6 and fPicLblBac(1), in that order. Right-clicking a thumbnail
 * records its image number and image before the context menu opens.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


using ColorSlider;

using AForge;
using AForge.Video;
using AForge.Video.DirectShow;

using Tesseract;

using DranoLor.Class;

namespace DranoLor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// strTLB picks which edge was toggled: "top", "left" or "buttom"; any other string matches
        /// no branch and changes nothing. Each branch reads only its own visibility flag, so that
        /// flag must already hold the new state when this is called.
        /// </summary>
        private void fControlResizeVisible(string strTLB)
        {
            if (strTLB == "top")
            {
                pnl_Main_Top.Visible = bBtnTop;
                // Toolbar buttons 1 to 13 follow the top panel's visibility; button 14 is not
                // touched here and is only re-aligned to the right edge when the bar is shown.
                for (int i = 1; i < 14; i++) btn_Toolbar[i].Visible = bBtnTop;

                // With the bar hidden, content moves up to y=0 (the image view sits at 8 in full
                // screen); with it shown, content moves down by 60 to sit below the bar, and the
                // image view stays at 0 in full screen.
                if (!bBtnTop)
                {
                    if (FullScreen) pnl_Main_ImageView.Top = 8;
                    else pnl_Main_ImageView.Top = 0;

                    pnl_Main_Left.Top = 0;

                    grp_Device_Name.Top = 16;
                    grp_Image_Effect.Top = 115;
                    pnl_Input_Image_Size.Top = 430;
                    btn_Main_Input_Size.Top = 435;
                }
                else
                {
                    if (!FullScreen) pnl_Main_ImageView.Top = 60;
                    else pnl_Main_ImageView.Top = 0;

                    pnl_Main_Left.Top = 60;

                    grp_Device_Name.Top = 66;
                    grp_Image_Effect.Top = 176;
                    pnl_Input_Image_Size.Top = 430;
                    btn_Main_Input_Size.Top = 435;

                    pnl_Main_Top.Width = Width;
                    // Right-aligns button 14 with a 20 pixel margin, e.g. form width 1280 and
                    // button width 40 give Left = 1280 - 60 = 1220.
                    btn_Toolbar[14].Left = pnl_Main_Top.Width - (btn_Toolbar[14].Width + 20);
                }
                // The image view gets the form height minus whatever sits above and below it.
                // Example: Height 800, top panel at 0 with height 60, bottom strip 120 gives 800 -
                // 180 = 620, and the left panel becomes 620 + 120 = 740, so it spans both the view
                // and the strip.
                if (bBtnButtom)
                {
                    if (bBtnTop) pnl_Main_ImageView.Height = Height - (pnl_Main_Top.Top + pnl_Main_Top.Height + pnl_Main_Buttom.Height);
                    else pnl_Main_ImageView.Height = Height - (pnl_Main_Top.Top + pnl_Main_Buttom.Height);
                    pnl_Main_Left.Height = (pnl_Main_ImageView.Height) + pnl_Main_Buttom.Height;
                }
                else
                {
                    if (bBtnTop) pnl_Main_ImageView.Height = Height - (pnl_Main_Top.Top + pnl_Main_Top.Height);
                    else pnl_Main_ImageView.Height = Height - pnl_Main_Top.Top;
                    pnl_Main_Left.Height = pnl_Main_ImageView.Height;
                }
                // Keeps the month calendar panel 40 pixels above the bottom of the left panel,
                // whatever that panel's new height is.
                pnl_cal_User_Month.Top = pnl_Main_Left.Height - (pnl_cal_User_Month.Height + 40);

                // Must run after the heights above are set, because fPictureView sizes the
                // previews from pnl_Main_ImageView.
                fPictureView();
            }
            else if (strTLB == "left")
            {
                // The left panel and the controls on it are shown or hidden together.
                pnl_Main_Left.Visible = bBtnLeft;
                grp_Device_Name.Visible = bBtnLeft;
                grp_Image_Effect.Visible = bBtnLeft;
                pnl_cal_User_Month.Visible = bBtnLeft;

                // Hidden: the view starts at x=8 and spans almost the whole form width. Shown: the
                // view starts at 242 and loses the left panel's width, e.g. Width 1280 and panel
                // width 219 give 1280 - 242 = 1038.
                if (!bBtnLeft)
                {
                    pnl_Main_ImageView.Left = 8;
                    if (FullScreen) pnl_Main_ImageView.Width = Width - 17;
                    else pnl_Main_ImageView.Width = Width - 23;
                }
                else
                {
                    pnl_Main_ImageView.Left = 242;
                    pnl_Main_ImageView.Width = Width - (23 + pnl_Main_Left.Width);
                }
                // The bottom strip is kept under the image view at the same left edge and width,
                // and its image control panel is right-aligned inside it.
                pnl_Main_Buttom.Left = pnl_Main_ImageView.Left;
                pnl_Main_Buttom.Width = pnl_Main_ImageView.Width;
                pnl_Buttom_ImageControl.Left = pnl_Main_Buttom.Width - pnl_Buttom_ImageControl.Width;

                fPictureView();
            }
            else if (strTLB == "buttom")
            {
                pnl_Main_Buttom.Visible = bBtnButtom;
                // Hidden: the view takes the full left-panel height (Height - 16 in full screen).
                // Shown: the view shrinks by the strip's height and the strip is placed right
                // under it.
                if (!bBtnButtom)
                {
                     if (!FullScreen) pnl_Main_ImageView.Height = pnl_Main_Left.Height;
                    else pnl_Main_ImageView.Height = Height - 16;
                }
                else
                {
                    pnl_Main_ImageView.Height = pnl_Main_Left.Height - pnl_Main_Buttom.Height;
                    // When the top bar is visible the strip's Top is built from the bar's bottom
                    // plus the view height; otherwise from the view's own top.
                    if (bBtnTop) pnl_Main_Buttom.Top = pnl_Main_Top.Top + pnl_Main_Top.Height + pnl_Main_ImageView.Height;
                    else pnl_Main_Buttom.Top = pnl_Main_ImageView.Top + pnl_Main_ImageView.Height;

                    // Thumbnail slots sit 113 pixels apart starting at 16 (16, 129, 242, 355, 468,
                    // 581), each caption label 17 pixels right of its picture; the two background
                    // panels sit 2 pixels left of slot 1's picture and label.
                    pic_Picture_ImageView_1.Left = 16;
                    lbl_Picture_ImageView_1.Left = 33;
                    pnl_Pic_Background.Left = 14;
                    pnl_Lbl_Background.Left = 31;

                    pic_Picture_ImageView_2.Left = 129;
                    lbl_Picture_ImageView_2.Left = 146;

                    pic_Picture_ImageView_3.Left = 242;
                    lbl_Picture_ImageView_3.Left = 259;

                    pic_Picture_ImageView_4.Left = 355;
                    lbl_Picture_ImageView_4.Left = 372;

                    pic_Picture_ImageView_5.Left = 468;
                    lbl_Picture_ImageView_5.Left = 485;

                    pic_Picture_ImageView_6.Left = 581;
                    lbl_Picture_ImageView_6.Left = 598;

                }
                fPictureView();
            }
        }
        /// <summary>
        /// Lays out the preview boxes inside pnl_Main_ImageView by iPicOneTwoFour (1, 2 or 4 views)
        /// and by whether the edge buttons are visible. For any other iPicOneTwoFour value no
        /// preview box is moved, but the capture labels are still placed at the end.
        /// </summary>
        private void fPictureView()
        {
            int iWidth = 0, iHeight = 0;
            // With btn_Main_Top visible, the edge buttons take the borders: top and bottom buttons
            // centered horizontally with a 10 pixel shift, left button centered vertically at x=0,
            // and previews start below the top button and right of the left button.
            if (btn_Main_Top.Visible)
            {
                // iWidth is half the view width minus half the left button's width, so two columns
                // plus the button fit, e.g. view 1000 and button 30 give 500 - 15 = 485; iHeight
                // does the same with the top button's height.
                iWidth = pnl_Main_ImageView.Width / 2 - (btn_Main_Left.Width / 2);
                iHeight = pnl_Main_ImageView.Height / 2 - (btn_Main_Top.Height / 2);

                btn_Main_Top.Top = 0;
                btn_Main_Top.Left = pnl_Main_ImageView.Width / 2 - (btn_Main_Top.Width / 2) + 10;
                btn_Main_Left.Left = 0;
                btn_Main_Left.Top = pnl_Main_ImageView.Height / 2 - (btn_Main_Left.Height / 2);

                // With the bottom strip hidden, the bottom button is raised by 40 pixels, and each
                // preview height below also takes off 40 so the previews stay above it.
                if (pnl_Main_Buttom.Visible) btn_Main_Buttom.Top = pnl_Main_ImageView.Height - btn_Main_Buttom.Height;
                else btn_Main_Buttom.Top = pnl_Main_ImageView.Height - (btn_Main_Buttom.Height + 40);

                btn_Main_Buttom.Left = pnl_Main_ImageView.Width / 2 - (btn_Main_Buttom.Width / 2) + 10;

                // Single view: the box depends on iVideoImageSelect. Values 1 and 3 share the
                // first cell, using box 1 when FinalVideoSource_1 is non-null and box 3 otherwise;
                // 2 and 4 do the same with FinalVideoSource_2 and boxes 2 and 4; 5 and 6 use their
                // own boxes. Other values move nothing.
                if (iPicOneTwoFour == 1)
                {
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 3)
                    {
                        if (FinalVideoSource_1 != null)
                        {
                            pic_Main_Preview_1.Top = btn_Main_Top.Height;
                            pic_Main_Preview_1.Left = btn_Main_Left.Width;
                            pic_Main_Preview_1.Width = pnl_Main_ImageView.Width - 17;
                            if (pnl_Main_Buttom.Visible) pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                            else pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                        }
                        else
                        {
                            pic_Main_Preview_3.Top = btn_Main_Top.Height;
                            pic_Main_Preview_3.Left = btn_Main_Left.Width;
                            pic_Main_Preview_3.Width = pnl_Main_ImageView.Width - 17;
                            if (pnl_Main_Buttom.Visible) pic_Main_Preview_3.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                            else pic_Main_Preview_3.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                        }
                    }
                    else if (iVideoImageSelect == 2 || iVideoImageSelect == 4)
                    {
                        if (FinalVideoSource_2 != null)
                        {
                            pic_Main_Preview_2.Top = btn_Main_Top.Height;
                            pic_Main_Preview_2.Left = btn_Main_Left.Width;
                            pic_Main_Preview_2.Width = pnl_Main_ImageView.Width - 18;
                            if (pnl_Main_Buttom.Visible) pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                            else pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                        }
                        else
                        {
                            pic_Main_Preview_4.Top = btn_Main_Top.Height;
                            pic_Main_Preview_4.Left = btn_Main_Left.Width;
                            pic_Main_Preview_4.Width = pnl_Main_ImageView.Width - 18;
                            if (pnl_Main_Buttom.Visible) pic_Main_Preview_4.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                            else pic_Main_Preview_4.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                        }
                    }
                    else if (iVideoImageSelect == 5)
                    {
                        pic_Main_Preview_5.Top = btn_Main_Top.Height;
                        pic_Main_Preview_5.Left = btn_Main_Left.Width;
                        pic_Main_Preview_5.Width = pnl_Main_ImageView.Width - 18;
                        if (pnl_Main_Buttom.Visible) pic_Main_Preview_5.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                        else pic_Main_Preview_5.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                    }
                    else if (iVideoImageSelect == 6)
                    {
                        pic_Main_Preview_6.Top = btn_Main_Top.Height;
                        pic_Main_Preview_6.Left = btn_Main_Left.Width;
                        pic_Main_Preview_6.Width = pnl_Main_ImageView.Width - 18;
                        if (pnl_Main_Buttom.Visible) pic_Main_Preview_6.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                        else pic_Main_Preview_6.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40);
                    }
                }
                else if (iPicOneTwoFour == 2)
                {
                    // Two views: boxes 1 and 2 sit side by side, each iWidth wide (box 2 one pixel
                    // narrower), at full height below the top button; boxes 3 and 4 copy the
                    // bounds of 1 and 2 so they occupy the same cells.
                    pic_Main_Preview_1.Visible = true;
                    pic_Main_Preview_2.Visible = true;
                    
                    pic_Main_Preview_1.Top = btn_Main_Top.Height;
                    pic_Main_Preview_1.Left = btn_Main_Left.Width;
                    pic_Main_Preview_1.Width = iWidth;
                    if (pnl_Main_Buttom.Visible) pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                    else pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40); 
                    
                    pic_Main_Preview_2.Top = btn_Main_Top.Height;
                    pic_Main_Preview_2.Left = btn_Main_Left.Width + pic_Main_Preview_1.Width;
                    pic_Main_Preview_2.Width = iWidth - 1;
                    if (pnl_Main_Buttom.Visible) pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height);
                    else pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Height + btn_Main_Buttom.Height + 40); 

                    pic_Main_Preview_3.Top = pic_Main_Preview_1.Top;
                    pic_Main_Preview_3.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_3.Width = pic_Main_Preview_1.Width;
                    pic_Main_Preview_3.Height = pic_Main_Preview_1.Height;

                    pic_Main_Preview_4.Top = pic_Main_Preview_2.Top;
                    pic_Main_Preview_4.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_4.Width = pic_Main_Preview_2.Width;
                    pic_Main_Preview_4.Height = pic_Main_Preview_2.Height;
                }
                else if (iPicOneTwoFour == 4)
                {
                    // Four views as a 2x2 grid: 1 and 2 on top, 5 and 6 below, with 3 and 4
                    // copying 1 and 2, and 1-pixel gaps between columns and rows. Example: view
                    // height 700 and top button 30 give iHeight 335, a top row 330 high, and a
                    // second row starting at 30 + 330 + 1 = 361.
                    pic_Main_Preview_1.Visible = true;
                    pic_Main_Preview_2.Visible = true;
                    
                    pic_Main_Preview_1.Top = btn_Main_Top.Height;
                    pic_Main_Preview_1.Left = btn_Main_Left.Width;
                    pic_Main_Preview_1.Width = iWidth;
                    pic_Main_Preview_1.Height = iHeight - 5;

                    pic_Main_Preview_2.Top = btn_Main_Top.Height;
                    pic_Main_Preview_2.Left = btn_Main_Left.Width + pic_Main_Preview_1.Width + 1;
                    pic_Main_Preview_2.Width = iWidth - 2;
                    pic_Main_Preview_2.Height = iHeight - 5;

                    pic_Main_Preview_3.Top = pic_Main_Preview_1.Top;
                    pic_Main_Preview_3.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_3.Width = pic_Main_Preview_1.Width;
                    pic_Main_Preview_3.Height = pic_Main_Preview_1.Height;

                    pic_Main_Preview_4.Top = pic_Main_Preview_2.Top;
                    pic_Main_Preview_4.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_4.Width = pic_Main_Preview_2.Width;
                    pic_Main_Preview_4.Height = pic_Main_Preview_2.Height;

                    pic_Main_Preview_5.Top = pic_Main_Preview_1.Top + pic_Main_Preview_1.Height + 1;
                    pic_Main_Preview_5.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_5.Width = iWidth;

                    pic_Main_Preview_6.Top = pic_Main_Preview_2.Top + pic_Main_Preview_2.Height + 1;
                    pic_Main_Preview_6.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_6.Width = iWidth - 2;

                    // The lower row is 9 pixels shorter than the upper row, and 40 shorter again
                    // when bBtnButtom is false, matching the raised bottom button.
                    if (bBtnButtom)
                    {
                        pic_Main_Preview_5.Height = iHeight - 14;
                        pic_Main_Preview_6.Height = iHeight - 14;
                    }
                    else
                    {
                        pic_Main_Preview_5.Height = iHeight - 54;
                        pic_Main_Preview_6.Height = iHeight - 54;
                    }
                }
            }
            else
            {
                // Without edge buttons the view splits into exact halves with no gaps, e.g. a 1000
                // by 700 view gives 500 by 350 cells.
                iWidth = pnl_Main_ImageView.Width / 2;
                iHeight = pnl_Main_ImageView.Height / 2;

                // Single view keeps the button-based origin and subtracts 33 from the width and
                // btn_Main_Top.Top plus 24 from the height, with the same box choice by
                // iVideoImageSelect and video source as above.
                if (iPicOneTwoFour == 1)
                {
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 3)
                    {
                        if (FinalVideoSource_1 != null)
                        {
                            pic_Main_Preview_1.Top = btn_Main_Top.Height;
                            pic_Main_Preview_1.Left = btn_Main_Left.Width;
                            pic_Main_Preview_1.Width = pnl_Main_ImageView.Width - 33;
                            pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                        }
                        else
                        {
                            pic_Main_Preview_3.Top = btn_Main_Top.Height;
                            pic_Main_Preview_3.Left = btn_Main_Left.Width;
                            pic_Main_Preview_3.Width = pnl_Main_ImageView.Width - 33;
                            pic_Main_Preview_3.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                        }
                    }
                    else if (iVideoImageSelect == 2 || iVideoImageSelect == 4)
                    {
                        if (FinalVideoSource_2 != null)
                        {
                            pic_Main_Preview_2.Top = btn_Main_Top.Height;
                            pic_Main_Preview_2.Left = btn_Main_Left.Width;
                            pic_Main_Preview_2.Width = pnl_Main_ImageView.Width - 33;
                            pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                        }
                        else
                        {
                            pic_Main_Preview_4.Top = btn_Main_Top.Height;
                            pic_Main_Preview_4.Left = btn_Main_Left.Width;
                            pic_Main_Preview_4.Width = pnl_Main_ImageView.Width - 33;
                            pic_Main_Preview_4.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                        }
                    }
                    else if (iVideoImageSelect == 5)
                    {
                        pic_Main_Preview_5.Top = btn_Main_Top.Height;
                        pic_Main_Preview_5.Left = btn_Main_Left.Width;
                        pic_Main_Preview_5.Width = pnl_Main_ImageView.Width - 33;
                        pic_Main_Preview_5.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                    }
                    else if (iVideoImageSelect == 6)
                    {
                        pic_Main_Preview_6.Top = btn_Main_Top.Height;
                        pic_Main_Preview_6.Left = btn_Main_Left.Width;
                        pic_Main_Preview_6.Width = pnl_Main_ImageView.Width - 33;
                        pic_Main_Preview_6.Height = pnl_Main_ImageView.Height - (btn_Main_Top.Top + 24);
                    }
                }
                else if (iPicOneTwoFour == 2)
                {
                    // Two views: columns start at x=0, each half the view width, with height
                    // reduced only by btn_Main_Top.Top.
                    pic_Main_Preview_1.Visible = true;
                    pic_Main_Preview_2.Visible = true;

                    pic_Main_Preview_1.Top = 0;
                    pic_Main_Preview_1.Left = 0;
                    pic_Main_Preview_1.Width = iWidth;
                    pic_Main_Preview_1.Height = pnl_Main_ImageView.Height - btn_Main_Top.Top;

                    pic_Main_Preview_2.Top = 0;
                    pic_Main_Preview_2.Left = pic_Main_Preview_1.Width;
                    pic_Main_Preview_2.Width = iWidth;
                    pic_Main_Preview_2.Height = pnl_Main_ImageView.Height - btn_Main_Top.Top;
                    
                    pic_Main_Preview_3.Top = pic_Main_Preview_1.Top;
                    pic_Main_Preview_3.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_3.Width = pic_Main_Preview_1.Width;
                    pic_Main_Preview_3.Height = pic_Main_Preview_1.Height;
                    
                    pic_Main_Preview_4.Top = pic_Main_Preview_2.Top;
                    pic_Main_Preview_4.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_4.Width = pic_Main_Preview_2.Width;
                    pic_Main_Preview_4.Height = pic_Main_Preview_2.Height;
                }
                else if (iPicOneTwoFour == 4)
                {
                    // Four views: exact quarters; boxes 5 and 6 start right at iHeight, e.g. y=350
                    // for a 700-pixel view, and boxes 3 and 4 copy 1 and 2.
                    pic_Main_Preview_1.Visible = true;
                    pic_Main_Preview_2.Visible = true;

                    pic_Main_Preview_1.Top = 0;
                    pic_Main_Preview_1.Left = 0;
                    pic_Main_Preview_1.Width = iWidth;
                    pic_Main_Preview_1.Height = iHeight;

                    pic_Main_Preview_2.Top = 0;
                    pic_Main_Preview_2.Left = pic_Main_Preview_1.Width;
                    pic_Main_Preview_2.Width = iWidth;
                    pic_Main_Preview_2.Height = iHeight;

                    pic_Main_Preview_3.Top = pic_Main_Preview_1.Top;
                    pic_Main_Preview_3.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_3.Width = pic_Main_Preview_1.Width;
                    pic_Main_Preview_3.Height = pic_Main_Preview_1.Height;

                    pic_Main_Preview_4.Top = pic_Main_Preview_2.Top;
                    pic_Main_Preview_4.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_4.Width = pic_Main_Preview_2.Width;
                    pic_Main_Preview_4.Height = pic_Main_Preview_2.Height;
                    
                    pic_Main_Preview_5.Top = pic_Main_Preview_1.Top + pic_Main_Preview_1.Height;
                    pic_Main_Preview_5.Left = pic_Main_Preview_1.Left;
                    pic_Main_Preview_5.Width = iWidth;
                    pic_Main_Preview_6.Top = pic_Main_Preview_2.Top + pic_Main_Preview_2.Height;
                    pic_Main_Preview_6.Left = pic_Main_Preview_2.Left;
                    pic_Main_Preview_6.Width = iWidth;
                    
                    pic_Main_Preview_5.Height = iHeight;
                    pic_Main_Preview_6.Height = iHeight;
                }
            }
            // The capture labels go 10 pixels below the top of boxes 1 and 2 and 10 pixels in from
            // their right edges, e.g. box Left 30, Width 485 and label width 80 give Left 30 + 485
            // - 90 = 425.
            lbl_Pre_Caturing_1.Top = pic_Main_Preview_1.Top + 10;
            lbl_Pre_Caturing_2.Top = pic_Main_Preview_2.Top + 10;
            lbl_Pre_Caturing_1.Left = pic_Main_Preview_1.Left + (pic_Main_Preview_1.Width - (lbl_Pre_Caturing_1.Width + 10));
            lbl_Pre_Caturing_2.Left = pic_Main_Preview_2.Left + (pic_Main_Preview_2.Width - (lbl_Pre_Caturing_2.Width + 10));
        }

        /// <summary>
        /// Draws a green border of width BORDER_SIZE with style sBorderStyle[2] on all four sides
        /// of preview box 2 on each repaint.
        /// </summary>
        private void pic_Main_Preview_2_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, pic_Main_Preview_2.ClientRectangle, Color.Green, BORDER_SIZE, sBorderStyle[2], Color.Green, BORDER_SIZE,
            sBorderStyle[2], Color.Green, BORDER_SIZE, sBorderStyle[2], Color.Green, BORDER_SIZE, sBorderStyle[2]);
        }
        /// <summary>
        /// Previous page, only from page 2 on: moves back 6 images and one page. If the selection
        /// was on the first link, fLinkLabelView gets iView_Image_I - 4 (page 6 goes to 5, passing
        /// 1) and the selection moves to link 5; otherwise it just moves one link left.
        /// </summary>
        private void btn_Buttom_Image_P_Click(object sender, EventArgs e)
        {
            if (iView_Image_I > 1)
            {
                iView_Image_Index -= 6;
                iView_Image_I -= 1;
                if (iView_Image_L <= 1)
                {
                    iView_Image_L = 5;
                    fLinkLabelView(iView_Image_I - 4);
                    fImage_G_Index(iView_Image_L);
                }
                else
                {
                    iView_Image_L -= 1;
                    fImage_G_Index(iView_Image_L);
                }
                // Reloads the six slots: slot i shows image number i + iView_Image_Index, e.g.
                // offset 12 gives images 13 to 18.
                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Back a block, only past page 5: goes back L + 4 pages to the first page of the previous
        /// block of five. Example: page 8 on link 3 goes back 7 pages to page 1, offset 42 - 42 =
        /// 0, and the selection goes to link 1.
        /// </summary>
        private void btn_Buttom_Image_F_Click(object sender, EventArgs e)
        {
            if (iView_Image_I > 5)
            {
                iView_Image_Index -= ((iView_Image_L + 4) * 6);
                iView_Image_I -= (iView_Image_L + 4);

                iView_Image_L = 1;
                fLinkLabelView(iView_Image_I);
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Forward a block: moves ahead 6 - L pages to the first page of the next block, only if
        /// that page is not past iView_Image_T. Example: page 3 on link 3 goes to page 6 with
        /// offset + 18, which needs iView_Image_T of at least 6.
        /// </summary>
        private void btn_Buttom_Image_E_Click(object sender, EventArgs e)
        {
            if (iView_Image_I <= (iView_Image_T - (6 - iView_Image_L)))
            {
                iView_Image_Index += ((6 - iView_Image_L) * 6);
                iView_Image_I += (6 - iView_Image_L);

                iView_Image_L = 1;
                fLinkLabelView(iView_Image_I);
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Link click: the page number is read from the label's text, and a page past iView_Image_T
        /// is ignored. The offset becomes (page - 1) * 6, e.g. "7" gives 36 and images 37 to 42,
        /// and the selection goes to link 1. Convert.ToInt16 throws on text that is not a number.
        /// </summary>
        private void Llb_Buttom_Image_1_Click(object sender, EventArgs e)
        {
            if (iView_Image_T >= Convert.ToInt16(Llb_Buttom_Image_1.Text))
            {
                iView_Image_Index = ((Convert.ToInt16(Llb_Buttom_Image_1.Text) - 1) * 6);
                iView_Image_I = Convert.ToInt16(Llb_Buttom_Image_1.Text);

                iView_Image_L = 1;
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Same as the first link, with the page taken from the second label and the selection set
        /// to link 2.
        /// </summary>
        private void Llb_Buttom_Image_2_Click(object sender, EventArgs e)
        {
            if (iView_Image_T >= Convert.ToInt16(Llb_Buttom_Image_2.Text))
            {
                iView_Image_Index = ((Convert.ToInt16(Llb_Buttom_Image_2.Text) - 1) * 6);
                iView_Image_I = Convert.ToInt16(Llb_Buttom_Image_2.Text);

                iView_Image_L = 2;
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Same as the first link, with the page taken from the third label and the selection set
        /// to link 3.
        /// </summary>
        private void Llb_Buttom_Image_3_Click(object sender, EventArgs e)
        {
            if (iView_Image_T >= Convert.ToInt16(Llb_Buttom_Image_3.Text))
            {
                iView_Image_Index = ((Convert.ToInt16(Llb_Buttom_Image_3.Text) - 1) * 6);
                iView_Image_I = Convert.ToInt16(Llb_Buttom_Image_3.Text);

                iView_Image_L = 3;
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Same as the first link, with the page taken from the fourth label and the selection set
        /// to link 4.
        /// </summary>
        private void Llb_Buttom_Image_4_Click(object sender, EventArgs e)
        {
            if (iView_Image_T >= Convert.ToInt16(Llb_Buttom_Image_4.Text))
            {
                iView_Image_Index = ((Convert.ToInt16(Llb_Buttom_Image_4.Text) - 1) * 6);
                iView_Image_I = Convert.ToInt16(Llb_Buttom_Image_4.Text);

                iView_Image_L = 4;
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }
        /// <summary>
        /// Same as the first link, with the page taken from the fifth label and the selection set
        /// to link 5.
        /// </summary>
        private void Llb_Buttom_Image_5_Click(object sender, EventArgs e)
        {
            if (iView_Image_T >= Convert.ToInt16(Llb_Buttom_Image_5.Text))
            {
                iView_Image_Index = ((Convert.ToInt16(Llb_Buttom_Image_5.Text) - 1) * 6);
                iView_Image_I = Convert.ToInt16(Llb_Buttom_Image_5.Text);

                iView_Image_L = 5;
                fImage_G_Index(iView_Image_L);

                fImageControlInit();
                for (int i = 1; i <= 6; i++) fImageControlView(i, i + iView_Image_Index);
                fPicLblBac(1);
            }
        }

        /// <summary>
        /// Only a right click on a slot holding an image acts: it stores image number
        /// iView_Image_Index + 1 as a string, puts the slot's image into pic_Select_PictureBox, and
        /// opens mnu_Image at the cursor's screen position only when bMnuImage is set.
        /// </summary>
        private void pic_Picture_ImageView_1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (pic_Picture_ImageView_1.Image != null)
                {
                    strSelectIndex_SD = Convert.ToString(iView_Image_Index + 1);
                    pic_Select_PictureBox.Image = pic_Picture_ImageView_1.Image;
                    if (bMnuImage) mnu_Image.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }
        /// <summary>
        /// Same as slot 1, for slot 2, so the stored image number is iView_Image_Index + 2.
        /// </summary>
        private void pic_Picture_ImageView_2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (pic_Picture_ImageView_2.Image != null)
                {
                    strSelectIndex_SD = Convert.ToString(iView_Image_Index + 2);
                    pic_Select_PictureBox.Image = pic_Picture_ImageView_2.Image;
                    if (bMnuImage) mnu_Image.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }
        /// <summary>
        /// Same as slot 1, for slot 3, so the stored image number is iView_Image_Index + 3.
        /// </summary>
        private void pic_Picture_ImageView_3_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (pic_Picture_ImageView_3.Image != null)
                {
                    strSelectIndex_SD = Convert.ToString(iView_Image_Index + 3);
                    pic_Select_PictureBox.Image = pic_Picture_ImageView_3.Image;
                    if (bMnuImage) mnu_Image.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }
        /// <summary>
        /// Same as slot 1, for slot 4, so the stored image number is iView_Image_Index + 4.
        /// </summary>
        private void pic_Picture_ImageView_4_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (pic_Picture_ImageView_4.Image != null)
                {
                    strSelectIndex_SD = Convert.ToString(iView_Image_Index + 4);
                    pic_Select_PictureBox.Image = pic_Picture_ImageView_4.Image;
                    if (bMnuImage) mnu_Image.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }
    }
}
