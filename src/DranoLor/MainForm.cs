/*
 * Handles three jobs of the main form: clicks on the calendar grid, resetting the capture view,
 * and letting the borderless window be resized and moved. A calendar click turns the clicked
 * cell's day number, together with the month held in dateTimeA, into a yyyy-MM-dd key. It calls
 * fCapVisible and then passes that key to fImageVideoLoad. ReInit stops capture, clears the
 * selection index and device flags, and can fill the preview boxes from stored image paths while
 * setting the matching bPicMainView entries. Only after that does it start the background timer.
 * WndProc maps cursor positions to edge and caption hit codes, and CreateParams adds the minimize
 * style to the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using AForge.Video;
using AForge.Video.DirectShow;
using System.IO;
using System.Media;
using AForge.Controls;
using System.Net.Sockets;
using ColorSlider;

namespace DranoLor
{
    public partial class MainForm : Form
    {
        #region Calendar

        /// <summary>
        /// All 35 day cells share this handler, and the sender's Name picks the case. A cell whose
        /// Text is empty stands outside the shown month and does nothing on click.
        /// </summary>
        private void lbl_Label_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is wired to a control that is
            // not a Label, so only the day labels can subscribe to it.
            Label label = (Label)sender;

            // Each case reads its own field rather than the cast label, so a label's Name must
            // match the field it names exactly. A label whose Name has no case here passes through
            // the switch and nothing happens.
            switch (label.Name)
            {
                case "lbl_Calendar_Num_1":
                    // The empty check guards the conversion below. Convert.ToInt16 throws on an
                    // empty string, so blank cells have to stop here.
                    if (lbl_Calendar_Num_1.Text != "")
                    {
                        // fCapVisible runs before the load for every non-blank cell, in both
                        // branches. Its effect is therefore in place by the time fImageVideoLoad
                        // receives the date key.
                        fCapVisible();

                        // Only cells 1 and 2 can hold a previous-month entry such as "30/4",
                        // written by SelectMonth. A text longer than two characters therefore
                        // means the day belongs to the month before dateTimeA.
                        if (lbl_Calendar_Num_1.Text.Length <= 2)
                            fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_1.Text)));
                        else
                        {
                            // AddMonths(-1) handles the year rollover. From January 2021 it gives
                            // December 2020, so the key becomes "2020-12-30".
                            var datetime = dateTimeA.AddMonths(-1);
                            // The first two characters are the day number. "31/12" becomes 31, and
                            // then "2020-12-31".
                            fImageVideoLoad(datetime.Year.ToString() + "-" + String.Format("{0:00}", datetime.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_1.Text.Substring(0, 2))));
                        }
                    }
                    // Each case ends with break. The switch has no default, so a name that matches
                    // no case leaves the view unchanged.
                    break;
                case "lbl_Calendar_Num_2":
                    if (lbl_Calendar_Num_2.Text != "")
                    {
                        fCapVisible();

                        // Cell 2 follows the same two-branch rule as cell 1. A plain day such as
                        // "7" stays in dateTimeA's month, while a longer entry like "29/2" is read
                        // as day 29 of the month before.
                        if (lbl_Calendar_Num_2.Text.Length <= 2)
                            fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_2.Text)));
                        else
                        {
                            // dateTimeA itself is not changed here. AddMonths returns a new value,
                            // so the shown month stays the same after the click.
                            var datetime = dateTimeA.AddMonths(-1);
                            // With dateTimeA in March 2021 and the cell showing "28/2", this
                            // builds "2021-02-28".
                            fImageVideoLoad(datetime.Year.ToString() + "-" + String.Format("{0:00}", datetime.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_2.Text.Substring(0, 2))));
                        }
                    }
                    break;
                case "lbl_Calendar_Num_3":
                    if (lbl_Calendar_Num_3.Text != "")
                    {
                        fCapVisible();

                        // From cell 3 onward a cell only ever holds a plain day of dateTimeA's
                        // month. The key is built as yyyy-MM-dd, so day 5 of March 2021 gives
                        // "2021-03-05". Convert.ToInt16 throws on text that is not numeric.
                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_3.Text)));
                    }
                    // The remaining cases repeat this pattern, and only the field name changes. A
                    // change to the key format has to be made in every case, or different cells
                    // will produce keys in different formats.
                    break;
                case "lbl_Calendar_Num_4":
                    if (lbl_Calendar_Num_4.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_4.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_5":
                    if (lbl_Calendar_Num_5.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_5.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_6":
                    if (lbl_Calendar_Num_6.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_6.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_7":
                    if (lbl_Calendar_Num_7.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_7.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_8":
                    if (lbl_Calendar_Num_8.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_8.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_9":
                    if (lbl_Calendar_Num_9.Text != "")
                    {
                        fCapVisible();

                        // For cell 9 showing "9" in November 2020 the key is "2020-11-09". The
                        // {0:00} format pads both month and day to two digits, so every key is ten
                        // characters long.
                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_9.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_10":
                    if (lbl_Calendar_Num_10.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_10.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_11":
                    if (lbl_Calendar_Num_11.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_11.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_12":
                    if (lbl_Calendar_Num_12.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_12.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_13":
                    if (lbl_Calendar_Num_13.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_13.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_14":
                    if (lbl_Calendar_Num_14.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_14.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_15":
                    if (lbl_Calendar_Num_15.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_15.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_16":
                    if (lbl_Calendar_Num_16.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_16.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_17":
                    if (lbl_Calendar_Num_17.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_17.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_18":
                    if (lbl_Calendar_Num_18.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_18.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_19":
                    if (lbl_Calendar_Num_19.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_19.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_20":
                    if (lbl_Calendar_Num_20.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_20.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_21":
                    if (lbl_Calendar_Num_21.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_21.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_22":
                    if (lbl_Calendar_Num_22.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_22.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_23":
                    if (lbl_Calendar_Num_23.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_23.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_24":
                    if (lbl_Calendar_Num_24.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_24.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_25":
                    if (lbl_Calendar_Num_25.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_25.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_26":
                    if (lbl_Calendar_Num_26.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_26.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_27":
                    if (lbl_Calendar_Num_27.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_27.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_28":
                    if (lbl_Calendar_Num_28.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_28.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_29":
                    if (lbl_Calendar_Num_29.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_29.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_30":
                    if (lbl_Calendar_Num_30.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_30.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_31":
                    if (lbl_Calendar_Num_31.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_31.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_32":
                    if (lbl_Calendar_Num_32.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_32.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_33":
                    if (lbl_Calendar_Num_33.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_33.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_34":
                    if (lbl_Calendar_Num_34.Text != "")
                    {
                        fCapVisible();

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_34.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_35":
                    if (lbl_Calendar_Num_35.Text != "")
                    {
                        fCapVisible();

                        // Cell 35 closes the grid. The handler has no next-month branch, so every
                        // key from cells 3 to 35 uses dateTimeA's year and month unchanged.
                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_35.Text)));
                    }
                    break;
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Stops capture and returns controls and device flags to their start state. When bR and
        /// bReMe are both set, it also puts back saved preview images, then restarts the one-second
        /// background timer.
        /// </summary>
        public void ReInit(bool bR)
        {
            // Capture is stopped first, so no frame arrives while the state below is being reset.
            VideoStop();

            // -1 lies outside any zero-based index, so after the reset iTempIndex points at no
            // entry.
            iTempIndex = -1;

            // Setting SelectedIndex raises the combo box's SelectedIndexChanged event when the
            // index actually changes, so any handler for that event runs here. Index 0 needs the
            // list to hold at least one item, or an ArgumentOutOfRangeException is thrown.
            cmd_Output_Size.SelectedIndex = 0;

            // fControlEnabled(true) is called after VideoStop, so the controls come back only once
            // capture has been stopped.
            fControlEnabled(true);

            // The three device flags are cleared together, and none of them is set again in this
            // method. After ReInit, every device counts as not in use until other code sets its
            // flag.
            this.bVideoDevice_0 = false;
            this.bVideoDevice_1 = false;
            this.bVideoDevice_2 = false;

            // The four paths start empty, so the tests below treat a slot that was never read as
            // having no image.
            string strImagePath = "";

            string strImagePath_2 = "";
            string strImagePath_3 = "";
            string strImagePath_4 = "";

            // Saved images are only restored when the caller asks for it with bR and the bReMe
            // setting allows it.
            if (bReMe && bR)
            {
                // Modes 1 and 2 restore only slot 2 into preview 4, and only when iDeviceOneTwo is
                // 1. Modes 3 to 6 restore all four slots, and any other mode restores nothing.
                if (iVideoImageSelect == 1 || iVideoImageSelect == 2)
                {
                    // iDeviceOneTwo equal to 1 is the only case this branch handles. With any
                    // other value, modes 1 and 2 restore no image.
                    if (iDeviceOneTwo == 1)
                    {
                        // The image is used only when the second source is absent, so it does not
                        // replace a live feed in that preview.
                        if (FinalVideoSource_2 == null)
                        {
                            // "display-bg.png" is the default returned when nothing is stored, and
                            // it means no saved image.
                            strImagePath_2 = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");

                            // Both the empty string and the default name count as no image, so
                            // only a real stored path is loaded.
                            if (strImagePath_2 != "" && strImagePath_2 != "display-bg.png")
                            {
                                // The preview is assigned only when a path passed the check. A
                                // missing setting leaves whatever image the box already holds,
                                // because ReInit never clears it.
                                pic_Main_Preview_4.Image = GetCopyImage(strImagePath_2);
                                // Index 2 of bPicMainView is tied to preview 4 here and in the
                                // four-slot branch below, so both branches mark the same flag for
                                // the same box.
                                bPicMainView[2] = true;
                            }
                        }
                    }
                }
                else if (iVideoImageSelect == 3 || iVideoImageSelect == 4 || iVideoImageSelect == 5 || iVideoImageSelect == 6)
                {
                    // All four slots are restored. Setting keys _1.._4 map to previews 3..6 and to
                    // bPicMainView[1..4].
                    strImagePath = CommonClass.Read("Setting", "SelectImage_1", "display-bg.png");
                    // Unlike the two-source branch, this branch does not check FinalVideoSource_2
                    // or any other source, so stored images are placed even where a source object
                    // exists.
                    strImagePath_2 = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");
                    strImagePath_3 = CommonClass.Read("Setting", "SelectImage_3", "display-bg.png");
                    strImagePath_4 = CommonClass.Read("Setting", "SelectImage_4", "display-bg.png");

                    // Each slot is tested on its own, so a mix is possible. For example, if slot 1
                    // is set and slots 2 to 4 hold the default, only preview 3 is filled and only
                    // bPicMainView[1] is set.
                    if (strImagePath != "" && strImagePath != "display-bg.png")
                    {
                        pic_Main_Preview_3.Image = GetCopyImage(strImagePath);
                        // ReInit never writes index 0 of bPicMainView, because the slots start at
                        // 1. Flags that are already true stay true, since nothing here resets
                        // them.
                        bPicMainView[1] = true;
                    }

                    if (strImagePath_2 != "" && strImagePath_2 != "display-bg.png")
                    {
                        pic_Main_Preview_4.Image = GetCopyImage(strImagePath_2);
                        bPicMainView[2] = true;
                    }

                    if (strImagePath_3 != "" && strImagePath_3 != "display-bg.png")
                    {
                        pic_Main_Preview_5.Image = GetCopyImage(strImagePath_3);
                        bPicMainView[3] = true;
                    }

                    if (strImagePath_4 != "" && strImagePath_4 != "display-bg.png")
                    {
                        pic_Main_Preview_6.Image = GetCopyImage(strImagePath_4);
                        bPicMainView[4] = true;
                    }
                }
            }

            // The timer is started last, after the state it may read has been reset.
            tim_RealTimer_Back.Interval = 1000;
            // Interval is set before Enabled, so the first tick comes one second after ReInit and
            // not at an interval left over from before.
            tim_RealTimer_Back.Enabled = true;
        }

        #endregion

        #region Window Resize

        /// <summary>
        /// Lets the borderless form be resized from a 10-pixel band along its edges and moved by
        /// dragging anywhere inside.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x84 is WM_NCHITTEST, the message Windows sends to ask which part of the window lies
            // under the cursor.
            const int wmNcHitTest = 0x84;
            // Only the hit-test message gets special handling. Every other message goes on to the
            // base handler after the switch.
            switch (m.Msg)
            {
                case wmNcHitTest:
                    // The default handler runs first, and its result is only replaced where it
                    // reports HTCLIENT (1). Hit tests over child areas that return other codes are
                    // left alone.
                    base.WndProc(ref m);

                    // Only HTCLIENT is remapped, and child controls receive their own hit-test
                    // messages. The edge and drag mapping therefore applies only to points on the
                    // form's own surface.
                    if ((int)m.Result == 0x01)
                    {
                        // LParam packs screen X in the low word and Y in the high word, which is
                        // the layout Point(int) decodes.
                        Point screenPoint = new Point(m.LParam.ToInt32());
                        // PointToClient converts the point to coordinates relative to the client
                        // area's top-left corner, so (0,0) is the form's inner corner and the
                        // bands below are measured from there.
                        Point clientPoint = this.PointToClient(screenPoint);
                        // The edges are measured against the full window Size, not the client
                        // size, so borders and the edge bands must line up for this to match.
                        if (clientPoint.Y <= 10)
                        {
                            // Top band: with a width of 800, X from 0 to 10 gives the top-left
                            // corner, 11 to 789 gives the top edge, and 790 or more gives the
                            // top-right corner.
                            if (clientPoint.X <= 10)
                            {
                                // HTTOPLEFT. 12 is HTTOP and 14 is HTTOPRIGHT.
                                m.Result = (System.IntPtr)13;
                            }
                            else if (clientPoint.X < (Size.Width - 10))
                            {
                                m.Result = (System.IntPtr)12;
                            }
                            else
                            {
                                m.Result = (System.IntPtr)14;
                            }
                        }
                        else if (clientPoint.Y <= (Size.Height - 10))
                        {
                            // The middle band covers Y from 11 up to Size.Height - 10. The sides
                            // are tested with the same X limits as the top row.
                            if (clientPoint.X <= 10)
                            {
                                // HTLEFT and HTRIGHT (10 and 11). The interior returns HTCAPTION
                                // (2) so a drag moves the window.
                                m.Result = (System.IntPtr)10;
                            }
                            else if (clientPoint.X < (Size.Width - 10))
                            {
                                // Returning HTCAPTION makes Windows run its own move loop when the
                                // left button is pressed, so dragging needs no mouse-move
                                // handling.
                                m.Result = (System.IntPtr)2;
                            }
                            else
                            {
                                m.Result = (System.IntPtr)11;
                            }
                        }
                        else
                        {
                            // Bottom band: with a height of 600, any Y above 590 lands here. The
                            // same X split then picks the corner code or the bottom-edge code.
                            if (clientPoint.X <= 10)
                            {
                                // HTBOTTOMLEFT, HTBOTTOM and HTBOTTOMRIGHT are 16, 15 and 17.
                                m.Result = (System.IntPtr)16;
                            }
                            else if (clientPoint.X < (Size.Width - 10))
                            {
                                m.Result = (System.IntPtr)15;
                            }
                            else
                            {
                                m.Result = (System.IntPtr)17;
                            }
                        }
                    }
                    // This returns instead of breaking, so base.WndProc is not called a second
                    // time for this message.
                    return;
            }
            // Every message other than WM_NCHITTEST reaches the default handler exactly once,
            // here.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Windows reads CreateParams when the window handle is created, so the extra style applies
        /// from creation onward. Changing it later has no effect until the handle is recreated.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The base value already reflects the form's own properties, such as its border
                // style. The style bit is OR-ed in so that those existing bits are kept.
                CreateParams Params = base.CreateParams;
                // 0x20000 is WS_MINIMIZEBOX. It lets the borderless window minimize from the
                // taskbar.
                Params.Style |= 0x20000;
                return Params;
            }
        }

        #endregion
    }
}
