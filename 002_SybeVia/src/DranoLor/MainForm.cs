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
            Label label = (Label)sender;

            switch (label.Name)
            {
                case "lbl_Calendar_Num_1":
                    if (lbl_Calendar_Num_1.Text != "")
                    {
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
                    break;
                case "lbl_Calendar_Num_2":
                    if (lbl_Calendar_Num_2.Text != "")
                    {
                        fCapVisible();

                        if (lbl_Calendar_Num_2.Text.Length <= 2)
                            fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_2.Text)));
                        else
                        {
                            var datetime = dateTimeA.AddMonths(-1);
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
                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_16.Text)));
                    }
                    break;
                case "lbl_Calendar_Num_17":
                    if (lbl_Calendar_Num_17.Text != "")
                    {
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

                        fImageVideoLoad(dateTimeA.Year.ToString() + "-" + String.Format("{0:00}", dateTimeA.Month) + "-" + String.Format("{0:00}", Convert.ToInt16(lbl_Calendar_Num_35.Text)));
                    }
                    break;
            }
        }

        /// <summary>
        /// Redraws the 7x5 day grid for the month of dateTime. It sets dateTimeA, strYear and
        /// strMonth, which the click handler and fFileList read later.
        /// </summary>
        private void SelectMonth(DateTime dateTime)
        {
            // Only the first and last rows need clearing. A grid slot is day plus the weekday of
            // the 1st, with Sunday as 0. The offset is 0..6 and every month has at least 28 days,
            // so slots 8..28 are always rewritten below.
            lbl_Calendar_Num_1.Text = string.Empty;
            lbl_Calendar_Num_2.Text = string.Empty;
            lbl_Calendar_Num_3.Text = string.Empty;
            lbl_Calendar_Num_4.Text = string.Empty;
            lbl_Calendar_Num_5.Text = string.Empty;
            lbl_Calendar_Num_6.Text = string.Empty;
            lbl_Calendar_Num_7.Text = string.Empty;

            lbl_Calendar_Num_29.Text = string.Empty;
            lbl_Calendar_Num_30.Text = string.Empty;
            lbl_Calendar_Num_31.Text = string.Empty;
            lbl_Calendar_Num_32.Text = string.Empty;
            lbl_Calendar_Num_33.Text = string.Empty;
            lbl_Calendar_Num_34.Text = string.Empty;
            lbl_Calendar_Num_35.Text = string.Empty;

            Font f = null;

            // Set before the loop, because the previous-month block below derives its month from
            // dateTimeA.
            dateTimeA = dateTime;
            lbl_Calendar_YM.Text = dateTime.Year.ToString() + ", " + String.Format("{0:00}", dateTime.Month);

            // fFileList builds its folder path from these two fields, so they must name the shown
            // month before the loop runs.
            strYear = dateTime.Year.ToString();
            strMonth = String.Format("{0:00}", dateTime.Month);

            // 현재 달의 시작일
            DateTime currentMonthFirstDay = new DateTime(dateTime.Year, dateTime.Month, 1);
            // 현재 달의 마지막날
            Int32 currentMonthLastDay = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
            // 현재 달의 시작일의 주중 요일값
            Int32 currentMonthFirstDayInt = (Int32)currentMonthFirstDay.DayOfWeek;

            // Example: March 2021 starts on a Monday (1), so day 1 goes to slot 2 and day 31 to
            // slot 32.
            for (Int32 i = 1; i <= currentMonthLastDay; i++)
            {
                // 시작일의 주중 요일값을 현재 일자를 기준으로 한 i값과 현재 일자의 주중요일값을 더한다.
                Int32 ii = i + currentMonthFirstDayInt;

                // 현재 달의 시작일을 기준으로 하여 레이블의 Text를 바인딩한다.
                Label targetLabel = getTargetLabel(ii);

                // getTargetLabel returns null for slots 36 and above. A 31-day month starting on a
                // Saturday would need slots 36 and 37 for days 30 and 31, and those days are not
                // drawn.
                if (targetLabel != null)
                {
                    targetLabel.Width = 25;

                    // Bold, underlined days have at least one stored snapshot or recording.
                    if (fFileList(i.ToString()))
                    {
                        f = new Font("굴림", 9, FontStyle.Bold | FontStyle.Underline);

                        // This compares the day number only. The same day in any other shown month
                        // is coloured green too.
                        if (DateTime.Now.Day.ToString() == i.ToString())
                            targetLabel.ForeColor = System.Drawing.Color.Green;
                        else
                            targetLabel.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        f = new Font("굴림", 9);
                        targetLabel.ForeColor = System.Drawing.Color.White;
                    }

                    targetLabel.Font = f;
                    targetLabel.Text = i.ToString();
                }

            }

            // Slots at the start of the grid that the current month leaves free can show the last
            // day or days of the previous month.
            var datetime = dateTimeA.AddMonths(-1);
            var monthint = datetime.Month;
            Int32 currentMonthLastDayone = DateTime.DaysInMonth(datetime.Year, monthint);

            // For a 30-day previous month, slot 1 is filled only when that month ended on a
            // Sunday. In that case the shown month starts on a Monday, so slot 1 is empty.
            if (currentMonthLastDayone == 30)
            {
                var priorMonthLastDayInt = new DateTime(datetime.Year, monthint, currentMonthLastDayone);
                var lastdaytoint = (Int32)priorMonthLastDayInt.DayOfWeek;

                if (lastdaytoint == 0)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        // strYear and strMonth are switched to the previous month so that
                        // fFileList looks in that month's folder. They keep these values after
                        // SelectMonth returns.
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = datetime.Year.ToString();

                        if (fFileList(currentMonthLastDayone.ToString()))
                        {
                            // The text has the form "day/month", such as "30/4". It is wider than
                            // a day number, so the label is widened and a 6-point font is used.
                            targetLabel1.Width = 33;
                            f = new Font("굴림", 6, FontStyle.Bold | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == currentMonthLastDayone.ToString())
                                targetLabel1.ForeColor = System.Drawing.Color.Green;
                            else
                                targetLabel1.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font("굴림", 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        // The month here is not zero-padded. The click handler reads only the
                        // first two characters, so this works because these days are always 30 or
                        // 31.
                        targetLabel1.Text = currentMonthLastDayone + "/" + monthint;
                    }
                }
            }
            else if (currentMonthLastDayone == 31)
            {
                // A 31-day previous month fills slot 1 when the shown month starts on a Monday,
                // and fills slots 1 and 2 when it starts on a Tuesday.
                DateTime currentMonthFirstDayOne = new DateTime(dateTimeA.Year, dateTimeA.Month, 1);
                Int32 currentMonthFirstDayOneInt = (Int32)currentMonthFirstDayOne.DayOfWeek;

                if (currentMonthFirstDayOneInt == 1)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = datetime.Year.ToString();

                        if (fFileList(currentMonthLastDayone.ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font("굴림", 6, FontStyle.Bold | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == currentMonthLastDayone.ToString())
                                targetLabel1.ForeColor = System.Drawing.Color.Green;
                            else
                                targetLabel1.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font("굴림", 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = currentMonthLastDayone + "/" + monthint;
                    }
                }
                else if (currentMonthFirstDayOneInt == 2)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = datetime.Year.ToString();

                        // On a Tuesday start, slot 1 gets the 30th and slot 2 gets the 31st of the
                        // previous month.
                        if (fFileList((currentMonthLastDayone - 1).ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font("굴림", 6, FontStyle.Bold | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == (currentMonthLastDayone - 1).ToString())
                                targetLabel1.ForeColor = System.Drawing.Color.Green;
                            else
                                targetLabel1.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font("굴림", 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = (currentMonthLastDayone - 1) + "/" + monthint;
                    }

                    targetLabel1 = getTargetLabel(2);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = datetime.Year.ToString();

                        if (fFileList(currentMonthLastDayone.ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font("굴림", 6, FontStyle.Bold | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == currentMonthLastDayone.ToString())
                                targetLabel1.ForeColor = System.Drawing.Color.Green;
                            else
                                targetLabel1.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font("굴림", 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = currentMonthLastDayone + "/" + monthint;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when today is the 30th or 31st and next month's 1st falls on Monday or
        /// Tuesday, the layouts where today would appear in the first grid slots. A 30-day month
        /// only qualifies on the 30th with a Monday start.
        /// </summary>
        private bool fPreMonth()
        {
            bool bResult = false;

            var datetime = DateTime.Now.AddMonths(1);
            var datetimenow = DateTime.Now;

            Int32 currentMonthLastDay = DateTime.DaysInMonth(datetimenow.Year, datetimenow.Month);

            if (currentMonthLastDay == 30)
            {
                DateTime startDay = new DateTime(datetime.Year, datetime.Month, 1);
                Int32 startDayInt = (Int32)startDay.DayOfWeek;

                if (startDayInt == 1)
                {
                    if (DateTime.Now.Day == 30)
                        bResult = true;
                }
            }
            else if (currentMonthLastDay == 31)
            {
                DateTime startDay = new DateTime(datetime.Year, datetime.Month, 1);
                Int32 startDayInt = (Int32)startDay.DayOfWeek;

                if (startDayInt == 1 || startDayInt == 2)
                {
                    if (DateTime.Now.Day == 30 || DateTime.Now.Day == 31)
                        bResult = true;
                }
            }

            return bResult;
        }

        #endregion

        #region Load

        /// <summary>
        /// True when the day folder under the shown strYear/strMonth holds at least one .png in
        /// Image or, failing that, one .mp4 in Video. A missing folder counts as empty.
        /// </summary>
        private bool fFileList(string strDay)
        {
            bool bReturn = false;

            // Day folders are two digits, so "5" becomes "05". The String.Format below leaves
            // strings unchanged.
            if (strDay.Length == 1)
                strDay = "0" + strDay;

            string startupdirctory = Application.StartupPath + "\\\\Valmelin\\\\Image\\\\" + strYear + "\\" + strMonth + "\\" + String.Format("{0:00}", strDay);

            DirectoryInfo workingDir = new DirectoryInfo(startupdirctory);
            if (!workingDir.Exists)
                bReturn = false;
            else
            {
                FileInfo[] imagefileinfos = workingDir.GetFiles("*.png");

                int iCountOne = imagefileinfos.Length;

                if (iCountOne > 0)
                    bReturn = true;
                else
                    bReturn = false;
            }

            // The video folder is checked only when no image was found, so a day with both is
            // detected by its images alone.
            if (bReturn == false)
            {
                startupdirctory = Application.StartupPath + "\\\\Valmelin\\\\Video\\\\" + strYear + "\\" + strMonth + "\\" + String.Format("{0:00}", strDay);

                workingDir = new DirectoryInfo(startupdirctory);
                if (!workingDir.Exists)
                    bReturn = false;
                else
                {
                    FileInfo[] startupfileinfos = workingDir.GetFiles("*.mp4");

                    int iCountTwo = startupfileinfos.Length;

                    if (iCountTwo > 0)
                        bReturn = true;
                    else
                        bReturn = false;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Stops capture and returns controls and device flags to their start state. When bR and
        /// bReMe are both set, it also puts back saved preview images, then restarts the one-second
        /// background timer.
        /// </summary>
        public void ReInit(bool bR)
        {
            // Capture is stopped first, so no frame arrives while the state below is being reset.
            VideoStop();

            iTempIndex = -1;

            cmd_Output_Size.SelectedIndex = 0;

            fControlEnabled(true);

            this.bVideoDevice_0 = false;
            this.bVideoDevice_1 = false;
            this.bVideoDevice_2 = false;

            string strImagePath = "";

            string strImagePath_2 = "";
            string strImagePath_3 = "";
            string strImagePath_4 = "";

            // Saved images are only restored when the caller asks for it with bR and the bReMe
            // setting allows it.
            if (bReMe && bR)
            {
                if (iVideoImageSelect == 1 || iVideoImageSelect == 2)
                {
                    if (iDeviceOneTwo == 1)
                    {
                        // The image is used only when the second source is absent, so it does not
                        // replace a live feed in that preview.
                        if (FinalVideoSource_2 == null)
                        {
                            // "display-bg.png" is the default returned when nothing is stored, and
                            // it means no saved image.
                            strImagePath_2 = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");

                            if (strImagePath_2 != "" && strImagePath_2 != "display-bg.png")
                            {
                                pic_Main_Preview_4.Image = GetCopyImage(strImagePath_2);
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
                    strImagePath_2 = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");
                    strImagePath_3 = CommonClass.Read("Setting", "SelectImage_3", "display-bg.png");
                    strImagePath_4 = CommonClass.Read("Setting", "SelectImage_4", "display-bg.png");

                    if (strImagePath != "" && strImagePath != "display-bg.png")
                    {
                        pic_Main_Preview_3.Image = GetCopyImage(strImagePath);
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
            const int wmNcHitTest = 0x84;
            switch (m.Msg)
            {
                case wmNcHitTest:
                    // The default handler runs first, and its result is only replaced where it
                    // reports HTCLIENT (1). Hit tests over child areas that return other codes are
                    // left alone.
                    base.WndProc(ref m);

                    if ((int)m.Result == 0x01)
                    {
                        // LParam packs screen X in the low word and Y in the high word, which is
                        // the layout Point(int) decodes.
                        Point screenPoint = new Point(m.LParam.ToInt32());
                        Point clientPoint = this.PointToClient(screenPoint);
                        // The edges are measured against the full window Size, not the client
                        // size, so borders and the edge bands must line up for this to match.
                        if (clientPoint.Y <= 10)
                        {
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
                            if (clientPoint.X <= 10)
                            {
                                // HTLEFT and HTRIGHT (10 and 11). The interior returns HTCAPTION
                                // (2) so a drag moves the window.
                                m.Result = (System.IntPtr)10;
                            }
                            else if (clientPoint.X < (Size.Width - 10))
                            {
                                m.Result = (System.IntPtr)2;
                            }
                            else
                            {
                                m.Result = (System.IntPtr)11;
                            }
                        }
                        else
                        {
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
            base.WndProc(ref m);
        }

        protected override CreateParams CreateParams
        {
            get
            {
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
