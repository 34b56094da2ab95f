using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The day ("yyyy-MM-dd") whose media the thumbnail list shows; SelectMonth lists it again.
        /// </summary>
        private string MediaFileDay = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// The thumbnail picked last, for the media menu.
        /// </summary>
        private MediaFile MediaFileSelected;

        private const int THUMB_WIDTH = 160;
        private const int THUMB_HEIGHT = 90;

        /// <summary>
        /// Maps a grid slot to its label through calDayValue. Controls.Find searches child controls
        /// recursively, and [0] throws if no control has that name.
        /// </summary>
        private Label getTargetLabel(Int32 ii)
        {
            if (ii < 36)
                return this.Controls.Find("lblCalNum_" + calDayValue[ii].ToString(), true)[0] as Label;
            else
                return null;
        }

        /// <summary>
        /// Redraws the 7x5 day grid for the month of dateTime and lists the media of the day listed
        /// last. It sets calendarDate, strYear and strMonth, which the click handler and fFileList
        /// read later.
        /// </summary>
        private void SelectMonth(DateTime dateTime)
        {
            // Only the first and last rows need clearing. A grid slot is day plus the weekday of
            // the 1st, with Sunday as 0. The offset is 0..6 and every month has at least 28 days,
            // so slots 8..28 are always rewritten below.
            lblCalNum_1.Text = string.Empty;
            lblCalNum_2.Text = string.Empty;
            lblCalNum_3.Text = string.Empty;
            lblCalNum_4.Text = string.Empty;
            lblCalNum_5.Text = string.Empty;
            lblCalNum_6.Text = string.Empty;
            lblCalNum_7.Text = string.Empty;

            lblCalNum_29.Text = string.Empty;
            lblCalNum_30.Text = string.Empty;
            lblCalNum_31.Text = string.Empty;
            lblCalNum_32.Text = string.Empty;
            lblCalNum_33.Text = string.Empty;
            lblCalNum_34.Text = string.Empty;
            lblCalNum_35.Text = string.Empty;

            Font f = null;

            // Set before the loop, because the previous-month block below derives its month from
            // calendarDate.
            calendarDate = dateTime;
            lblCurrentMonth.Text = dateTime.Year.ToString() + ", " + String.Format("{0:00}", dateTime.Month);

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
                        f = new Font(CALENDAR_FONT_FAMILY, 9, CALENDAR_FONT_STYLE | FontStyle.Underline);

                        // This compares the day number only. The same day in any other shown month
                        // is coloured as today too.
                        if (DateTime.Now.Day.ToString() == i.ToString())
                            targetLabel.ForeColor = TODAY_COLOR;
                        else
                            targetLabel.ForeColor = DEVICE_COLOR;
                    }
                    else
                    {
                        f = new Font(CALENDAR_FONT_FAMILY, 9);
                        targetLabel.ForeColor = System.Drawing.Color.White;
                    }

                    targetLabel.Font = f;
                    targetLabel.Text = i.ToString();
                }

            }

            // Slots at the start of the grid that the current month leaves free can show the last
            // day or days of the previous month.
            var prevMonth = calendarDate.AddMonths(-1);
            var monthint = prevMonth.Month;
            Int32 prevMonthLastDay = DateTime.DaysInMonth(prevMonth.Year, monthint);

            // For a 30-day previous month, slot 1 is filled only when that month ended on a
            // Sunday. In that case the shown month starts on a Monday, so slot 1 is empty.
            if (prevMonthLastDay == 30)
            {
                var prevMonthLastDate = new DateTime(prevMonth.Year, monthint, prevMonthLastDay);
                var lastdaytoint = (Int32)prevMonthLastDate.DayOfWeek;

                if (lastdaytoint == 0)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        // strYear and strMonth are switched to the previous month so that
                        // fFileList looks in that month's folder. They keep these values after
                        // SelectMonth returns.
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = prevMonth.Year.ToString();

                        if (fFileList(prevMonthLastDay.ToString()))
                        {
                            // The text has the form "day/month", such as "30/4". It is wider than
                            // a day number, so the label is widened and a 6-point font is used.
                            targetLabel1.Width = 33;
                            f = new Font(CALENDAR_FONT_FAMILY, 6, CALENDAR_FONT_STYLE | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == prevMonthLastDay.ToString())
                                targetLabel1.ForeColor = TODAY_COLOR;
                            else
                                targetLabel1.ForeColor = DEVICE_COLOR;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font(CALENDAR_FONT_FAMILY, 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        // The month here is not zero-padded. The click handler reads only the
                        // first two characters, so this works because these days are always 30 or
                        // 31.
                        targetLabel1.Text = prevMonthLastDay + "/" + monthint;
                    }
                }
            }
            else if (prevMonthLastDay == 31)
            {
                // A 31-day previous month fills slot 1 when the shown month starts on a Monday,
                // and fills slots 1 and 2 when it starts on a Tuesday.
                DateTime currentMonthFirstDayOne = new DateTime(calendarDate.Year, calendarDate.Month, 1);
                Int32 currentMonthFirstDayOneInt = (Int32)currentMonthFirstDayOne.DayOfWeek;

                if (currentMonthFirstDayOneInt == 1)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = prevMonth.Year.ToString();

                        if (fFileList(prevMonthLastDay.ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font(CALENDAR_FONT_FAMILY, 6, CALENDAR_FONT_STYLE | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == prevMonthLastDay.ToString())
                                targetLabel1.ForeColor = TODAY_COLOR;
                            else
                                targetLabel1.ForeColor = DEVICE_COLOR;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font(CALENDAR_FONT_FAMILY, 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = prevMonthLastDay + "/" + monthint;
                    }
                }
                else if (currentMonthFirstDayOneInt == 2)
                {
                    Label targetLabel1 = getTargetLabel(1);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = prevMonth.Year.ToString();

                        // On a Tuesday start, slot 1 gets the 30th and slot 2 gets the 31st of the
                        // previous month.
                        if (fFileList((prevMonthLastDay - 1).ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font(CALENDAR_FONT_FAMILY, 6, CALENDAR_FONT_STYLE | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == (prevMonthLastDay - 1).ToString())
                                targetLabel1.ForeColor = TODAY_COLOR;
                            else
                                targetLabel1.ForeColor = DEVICE_COLOR;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font(CALENDAR_FONT_FAMILY, 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = (prevMonthLastDay - 1) + "/" + monthint;
                    }

                    targetLabel1 = getTargetLabel(2);

                    if (targetLabel1 != null)
                    {
                        this.strMonth = String.Format("{0:00}", monthint);
                        this.strYear = prevMonth.Year.ToString();

                        if (fFileList(prevMonthLastDay.ToString()))
                        {
                            targetLabel1.Width = 33;
                            f = new Font(CALENDAR_FONT_FAMILY, 6, CALENDAR_FONT_STYLE | FontStyle.Underline);

                            if (DateTime.Now.Day.ToString() == prevMonthLastDay.ToString())
                                targetLabel1.ForeColor = TODAY_COLOR;
                            else
                                targetLabel1.ForeColor = DEVICE_COLOR;
                        }
                        else
                        {
                            targetLabel1.Width = 28;
                            f = new Font(CALENDAR_FONT_FAMILY, 6);
                            targetLabel1.ForeColor = System.Drawing.Color.White;
                        }

                        targetLabel1.Font = f;
                        targetLabel1.Text = prevMonthLastDay + "/" + monthint;
                    }
                }
            }

            // The thumbnails follow the calendar: the day listed last is listed again, so a new
            // capture or a deletion shows at once.
            MediaFileLoad(MediaFileDay);
        }

        /// <summary>
        /// Returns true only when today falls past this month's 35 grid slots and so appears in the
        /// first slots of next month's grid: the 31st (or the 30th of a 30-day month) when next
        /// month starts on a Monday, the 30th and 31st when it starts on a Tuesday.
        /// </summary>
        private bool fPreMonth()
        {
            bool bResult = false;

            var nextMonth = DateTime.Now.AddMonths(1);
            var datetimenow = DateTime.Now;

            Int32 currentMonthLastDay = DateTime.DaysInMonth(datetimenow.Year, datetimenow.Month);

            if (currentMonthLastDay == 30)
            {
                DateTime startDay = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                Int32 startDayInt = (Int32)startDay.DayOfWeek;

                if (startDayInt == 1)
                {
                    if (DateTime.Now.Day == 30)
                        bResult = true;
                }
            }
            else if (currentMonthLastDay == 31)
            {
                DateTime startDay = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                Int32 startDayInt = (Int32)startDay.DayOfWeek;

                if (startDayInt == 1 || startDayInt == 2)
                {
                    // A Monday start pushes only the 31st out of this month's grid, a Tuesday
                    // start the 30th as well.
                    if (DateTime.Now.Day == 31 || (DateTime.Now.Day == 30 && startDayInt == 2))
                        bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// True when the day folder under the shown strYear/strMonth holds at least one .png or
        /// .jpg in Image or, failing that, one .mp4 in Video. A missing folder counts as empty.
        /// </summary>
        private bool fFileList(string strDay)
        {
            bool bReturn = false;

            // Day folders are two digits, so "5" becomes "05". The String.Format below leaves
            // strings unchanged.
            if (strDay.Length == 1)
                strDay = "0" + strDay;

            string dayDirPath = CommonClass.ImageDirPath + strYear + "\\" + strMonth + "\\" + String.Format("{0:00}", strDay);

            DirectoryInfo workingDir = new DirectoryInfo(dayDirPath);
            if (!workingDir.Exists)
                bReturn = false;
            else
            {
                FileInfo[] imagefileinfos = workingDir.GetFiles("*.png");

                int iImageCount = imagefileinfos.Length + workingDir.GetFiles("*.jpg").Length;

                if (iImageCount > 0)
                    bReturn = true;
                else
                    bReturn = false;
            }

            // The video folder is checked only when no image was found, so a day with both is
            // detected by its images alone.
            if (bReturn == false)
            {
                dayDirPath = CommonClass.VideoDirPath + strYear + "\\" + strMonth + "\\" + String.Format("{0:00}", strDay);

                workingDir = new DirectoryInfo(dayDirPath);
                if (!workingDir.Exists)
                    bReturn = false;
                else
                {
                    FileInfo[] videofileinfos = workingDir.GetFiles("*.mp4");

                    int iVideoCount = videofileinfos.Length;

                    if (iVideoCount > 0)
                        bReturn = true;
                    else
                        bReturn = false;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Still capture: the channel's next camera frame (or, without one, the picture its preview
        /// shows) saved in Image\yyyy\MM\dd under the name MediaNameBuild gives, in the format the
        /// options set. The calendar then moves to today, and tmCapture_Tick lists it.
        /// </summary>
        private void MediaFileSaveImage(int channel)
        {
            VideoChannel video = videoChannel[channel];
            Image image = null;
            if (IsCaptureDeviceValid(channel))
            {
                image = video.Camera.SnapshotSourceImage();
            }
            if (image == null)
            {
                Image shown = previewMain[channel].Image ?? previewMain[channel].BackgroundImage;
                if (shown == null)
                {
                    return;
                }
                image = new Bitmap(shown);
            }

            DateTime now = DateTime.Now;
            MediaFileInfo info = new MediaFileInfo(now, video.lensDriver, video.lensGroup, video.lensFocus, video.scopeMode, 0);
            string path = Path.GetFullPath(CommonClass.MediaNameBuild(CommonClass.MediaDirPath, CommonClass.IMAGEDIR_NAME, info));
            // Two captures in the same second differ by their count.
            while (File.Exists(path))
            {
                info.count++;
                path = Path.GetFullPath(CommonClass.MediaNameBuild(CommonClass.MediaDirPath, CommonClass.IMAGEDIR_NAME, info));
            }
            CommonClass.MediaDirCreate(CommonClass.MediaDirPath, CommonClass.IMAGEDIR_NAME, now);

            try
            {
                if (CommonClass.IsImageSavePng)
                {
                    CommonClass.ImageSave(image, path, ImageFormat.Png);
                }
                else
                {
                    // As the measuring window does: a JPEG carries the camera state for measuring
                    // it later.
                    DeviceStatus status = VideoGetDeviceStatus(channel);
                    image = CommonClass.ImageAddMetadata(image, now, CommonClass.encodeCamInfoTag(status), CommonClass.encodeUserInfoTag(status));
                    CommonClass.ImageSave(image, path, ImageFormat.Jpeg);
                }
                CommonUtils.PrintLine("Image saved: " + path);
            }
            catch (Exception e)
            {
                CommonUtils.PrintLine(e.ToString());
            }
            image.Dispose();

            MediaFileDay = now.ToString("yyyy-MM-dd");
            if (fPreMonth() == true)
                this.calendarDate = now.AddMonths(1);
            else
                this.calendarDate = now;
        }

        /// <summary>
        /// Fills the thumbnail list with the images and videos of one day ("yyyy-MM-dd"): files
        /// named as MediaNameBuild names them, captioned by BuildAlias. A video (.mp4) shows the
        /// still saved beside it, or rec_tmp.png, between film stripes with a camera mark.
        /// </summary>
        private void MediaFileLoad(string day)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { MediaFileLoad(day); }));
                return;
            }
            lock (thumbObject)
            {
                MediaFileDay = day;
                MediaFileSelected = null;
                string[] date = day.Split('-');
                string dayPath = date[0] + "\\" + date[1] + "\\" + date[2];

                if (lvThumbnail.SmallImageList != MediaImageList)
                {
                    MediaImageList.ColorDepth = ColorDepth.Depth32Bit;
                    MediaImageList.ImageSize = new Size(THUMB_WIDTH, THUMB_HEIGHT);
                    lvThumbnail.SmallImageList = MediaImageList;
                }
                lvThumbnail.BeginUpdate();
                lvThumbnail.Items.Clear();
                MediaImageList.Images.Clear();
                MediaFileList.Clear();

                DirectoryInfo imageDir = new DirectoryInfo(CommonClass.ImageDirPath + dayPath);
                if (imageDir.Exists)
                {
                    foreach (FileInfo fi in imageDir.GetFiles())
                    {
                        string ext = fi.Extension.ToLower();
                        if (ext == ".png" || ext == ".jpg" || ext == ".bmp" || ext == ".gif")
                        {
                            MediaFileAdd(fi, 0);
                        }
                    }
                }
                DirectoryInfo videoDir = new DirectoryInfo(CommonClass.VideoDirPath + dayPath);
                if (videoDir.Exists)
                {
                    foreach (FileInfo fi in videoDir.GetFiles("*.mp4"))
                    {
                        MediaFileAdd(fi, 1);
                    }
                }
                lvThumbnail.EndUpdate();
                lvThumbnail.Visible = true;
            }
        }

        private void MediaFileAdd(FileInfo fi, int type)
        {
            if (!CommonClass.MediaNameValidate(fi.Name))
            {
                return;
            }
            MediaFile media = new MediaFile();
            media.name = fi.Name;
            media.type = type;
            media.size = (int)fi.Length;
            media.date = fi.LastWriteTime;
            media.alias = CommonClass.BuildAlias(fi.Name);
            media.path = fi.FullName;

            Bitmap thumb = new Bitmap(THUMB_WIDTH, THUMB_HEIGHT);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                try
                {
                    string picture = fi.FullName;
                    if (type == 1)
                    {
                        picture = Path.ChangeExtension(fi.FullName, ".png");
                        if (!File.Exists(picture))
                        {
                            picture = CommonClass.ResourceDirPath + REC_THUMB_TMP_NAME;
                        }
                    }
                    using (Image img = GetCopyImage(picture))
                    {
                        g.DrawImage(img, 0, 0, THUMB_WIDTH, THUMB_HEIGHT);
                    }
                    if (type == 1)
                    {
                        using (Image stripe = new Bitmap(CommonClass.ResourceDirPath + REC_THUMB_STRIPE_NAME))
                        using (Image right = new Bitmap(CommonClass.ResourceDirPath + REC_THUMB_RIGHT_NAME))
                        using (Image mark = new Bitmap(CommonClass.ResourceDirPath + REC_THUMB_MOVIE_NAME))
                        {
                            g.DrawImage(stripe, 0, 0, REC_THUMB_STRIPE_WIDTH, THUMB_HEIGHT);
                            g.DrawImage(right, THUMB_WIDTH - REC_THUMB_STRIPE_WIDTH, 0, REC_THUMB_STRIPE_WIDTH, THUMB_HEIGHT);
                            g.DrawImage(mark, (THUMB_WIDTH - REC_THUMB_MARK_WIDTH) / 2, (THUMB_HEIGHT - REC_THUMB_MARK_WIDTH) / 2, REC_THUMB_MARK_WIDTH, REC_THUMB_MARK_WIDTH);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A file that is not a picture keeps a blank thumbnail.
                    CommonUtils.PrintLine(e.ToString());
                }
            }
            MediaImageList.Images.Add(thumb);
            MediaFileList.Add(media);

            ListViewItem item = new ListViewItem(media.alias, MediaImageList.Images.Count - 1);
            item.Name = media.path;
            item.Tag = media;
            lvThumbnail.Items.Add(item);
        }


        /// <summary>
        /// Jumps the calendar to the month picked ("yyyy/MM") in the list of months with media.
        /// </summary>
        private void lbMediaMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbMediaMonth.SelectedIndex < 0)
            {
                return;
            }
            string[] month = lbMediaMonth.SelectedItem.ToString().Split('/');
            lbMediaMonth.Visible = false;
            CalInitLabel();
            SelectMonth(new DateTime(Convert.ToInt32(month[0]), Convert.ToInt32(month[1]), 1));
        }

        private void lvThumbnail_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                MediaFileSelected = e.Item.Tag as MediaFile;
            }
            else if (MediaFileSelected == e.Item.Tag)
            {
                MediaFileSelected = null;
            }
        }

        /// <summary>
        /// An image opens in the measuring window.
        /// </summary>
        private void lvThumbnail_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = lvThumbnail.GetItemAt(e.X, e.Y);
            if (item == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            MediaFile media = item.Tag as MediaFile;
            if (media.type == 0)
            {
                OpenMeasureView(false, media.path);
            }
        }

        /// <summary>
        /// The right button on a thumbnail selects it and gives the list the media menu. The left
        /// button drags the thumbnail's file out of the list: a file for other programs, its path
        /// as text for a preview. A second click is left to the double-click.
        /// </summary>
        private void lvThumbnail_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = lvThumbnail.GetItemAt(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                lvThumbnail.ContextMenuStrip = null;
                if (item != null)
                {
                    item.Selected = true;
                    MediaFileSelected = item.Tag as MediaFile;
                    OnContextMenuOnThumbnail(sender, e);
                }
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 1 && item != null)
            {
                MediaFile media = item.Tag as MediaFile;
                DataObject data = new DataObject();
                data.SetData(DataFormats.FileDrop, new string[] { media.path });
                data.SetText(media.path);
                lvThumbnail.DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// The media menu belongs to the thumbnail clicked: leaving the list drops it.
        /// </summary>
        private void lvThumbnail_MouseLeave(object sender, EventArgs e)
        {
            lvThumbnail.ContextMenuStrip = null;
        }

        /// <summary>
        /// Deletes the selected media after a confirmation (a video with its still), clears a
        /// preview that shows it, removes a day folder left empty and lists the day again.
        /// </summary>
        private void mnuMediaDeleteItem_Click(object sender, EventArgs e)
        {
            MediaFile media = MediaFileSelected;
            if (media == null)
            {
                return;
            }
            if (MessageBox.Show(LanguageClass.MDeleteok, CommonClass.PROGRAM_TITLE, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (videoChannel[i].IsImageView && !IsCaptureDeviceValid(i) && Path.GetFullPath(videoChannel[i].ImagePath) == media.path)
                {
                    videoChannel[i].IsImageView = false;
                    videoChannel[i].ImagePath = "";
                    previewMain[i].BackgroundImage = ImgBackground;
                    SelectFirstAvailChannel();
                }
            }
            try
            {
                File.Delete(media.path);
                if (media.type == 1)
                {
                    File.Delete(Path.ChangeExtension(media.path, ".png"));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
            CalCleanupDayDirectory(Path.GetDirectoryName(media.path));
            SelectMonth(calendarDate);
        }

        /// <summary>
        /// Saves a copy of the selected media where the user picks: an image in the format of the
        /// name given, a video as its file.
        /// </summary>
        private void mnuMediaSaveAsItem_Click(object sender, EventArgs e)
        {
            MediaFile media = MediaFileSelected;
            if (media == null)
            {
                return;
            }
            SaveFileDialog save = new SaveFileDialog();
            save.Title = LanguageClass.MMenuSaveAs;
            save.FileName = media.name;
            if (media.type == 1)
            {
                save.DefaultExt = "mp4";
                save.Filter = "MPEG (*.mp4)|*.mp4";
            }
            else
            {
                save.DefaultExt = Path.GetExtension(media.name).TrimStart('.');
                save.Filter = "Png (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
                save.FilterIndex = (save.DefaultExt.ToLower() == "jpg") ? 2 : 1;
            }
            if (save.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                if (media.type == 1)
                {
                    File.Copy(media.path, save.FileName, true);
                }
                else
                {
                    ImageFormat format = ImageFormat.Png;
                    switch (Path.GetExtension(save.FileName).ToLower())
                    {
                        case ".jpg":
                        case ".jpeg":
                            format = ImageFormat.Jpeg;
                            break;
                        case ".bmp":
                            format = ImageFormat.Bmp;
                            break;
                        case ".gif":
                            format = ImageFormat.Gif;
                            break;
                    }
                    using (Image image = GetCopyImage(media.path))
                    {
                        CommonClass.ImageSave(image, save.FileName, format);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the folder of the selected media (of the media tree without one) in the file
        /// manager.
        /// </summary>
        private void openMediaFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folder = (MediaFileSelected != null) ? Path.GetDirectoryName(MediaFileSelected.path) : Path.GetFullPath(CommonClass.MediaDirPath);
            try
            {
                Process.Start("explorer.exe", folder);
            }
            catch (Exception ex)
            {
                CommonUtils.PrintLine(ex.ToString());
            }
        }

        private void OnDragOverFileCopy(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void OnDragEnterFileCopy(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Copies dropped images and videos into the media tree: a file named as MediaNameBuild
        /// names media keeps its name and goes to its own day, any other gets a media name of now.
        /// The day of the last file copied is listed.
        /// </summary>
        private void OnDragDropFileCopy(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null)
            {
                return;
            }
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).ToLower();
                string prefix;
                if (ext == ".mp4")
                    prefix = CommonClass.VIDEODIR_NAME;
                else if (ext == ".png" || ext == ".jpg" || ext == ".bmp" || ext == ".gif")
                    prefix = CommonClass.IMAGEDIR_NAME;
                else
                    continue;

                MediaFileInfo info = new MediaFileInfo(DateTime.Now, 0, 0, 0, 0, 0);
                bool isMediaName = false;
                try
                {
                    isMediaName = CommonClass.MediaNameParse(Path.GetFileName(file), ref info) == 0;
                }
                catch (Exception)
                {
                    // Numbers that make no date: not a media name.
                }
                string target = Path.GetFullPath(CommonClass.MediaDirCreate(CommonClass.MediaDirPath, prefix, info.dateTime) + "\\" + Path.GetFileName(file));
                if (!isMediaName)
                {
                    do
                    {
                        target = Path.GetFullPath(Path.ChangeExtension(CommonClass.MediaNameBuild(CommonClass.MediaDirPath, prefix, info), ext));
                        info.count++;
                    } while (File.Exists(target));
                }
                try
                {
                    if (!File.Exists(target))
                    {
                        File.Copy(file, target);
                        MediaFileDay = info.dateTime.ToString("yyyy-MM-dd");
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.PrintLine(ex.ToString());
                }
            }
            SelectMonth(calendarDate);
        }

        /// <summary>
        /// The camera state of a channel, as the measuring window and the image tags take it.
        /// </summary>
        private DeviceStatus VideoGetDeviceStatus(int channel)
        {
            VideoChannel video = videoChannel[channel];
            DeviceStatus status = new DeviceStatus();
            status.scopeMode = video.scopeMode;
            status.lensFocus = video.lensFocus;
            status.outRange = video.bRulerOut ? 1 : 0;
            status.digiZoom = video.digiZoom;
            status.lensDriver = video.lensDriver;
            status.lensGroup = video.lensGroup;
            status.pixWidth = video.pixWidth;
            status.pixHeight = video.pixHeight;
            status.pixDist = video.pixDist;
            return status;
        }

        /// <summary>
        /// Opens the measuring window (manual calibration or auto measure) on the live active
        /// channel, or, given an image path, on that still.
        /// </summary>
        private void OpenMeasureView(bool isManual, string imagePath = "")
        {
            bool isImage = !string.IsNullOrEmpty(imagePath);
            int channel = ActiveChannel;
            if (!isImage && !IsCaptureDeviceValid(channel))
            {
                MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return;
            }
            if (IsMeasureFormOpened())
            {
                measureForm.Close();
            }

            CommonClass.IsManualMeasure = isImage ? false : isManual;
            MeasureView view = new MeasureView();
            view.IsMeasureForImage = isImage;
            view.strMeasureImage = imagePath;
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                view.deviceList[i] = IsCaptureDeviceValid(i) ? videoChannel[i].name : "";
                // The measuring window takes the frames as bitmaps (VideoChannelNewFrame).
                if (IsCaptureDeviceValid(i))
                {
                    videoChannel[i].Camera.SetSampleMode(true);
                }
            }
            view.SetSelectedChannel(channel);
            view.SetCurrentEID(VideoGetEID(channel));
            view.SetVideoSourceList(VideoSrcList);
            view.OnMediaFileSave = OnMeasureMediaFileSave;
            view.OnAutoFocus = OnMeasureAutoFocus;
            view.OnVideoChannelChange = OnMeasureVideoChannelChange;
            view.OnCloseMeasurement = OnMeasureClose;
            measureForm = view;
            if (!isImage)
            {
                view.OnUpdateDeviceStatus(VideoGetDeviceStatus(channel));
            }
            view.Show(this);
        }

        /// <summary>
        /// A still of the measuring window, with its drawings, saved in the media tree and listed.
        /// </summary>
        private void OnMeasureMediaFileSave(Image image, string path, ImageFormat format)
        {
            string file = Path.GetFullPath(path);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                CommonClass.ImageSave(image, file, format);
                CommonUtils.PrintLine("Image saved: " + file);
            }
            catch (Exception e)
            {
                CommonUtils.PrintLine(e.ToString());
            }
            image.Dispose();
            MediaFileDay = Path.GetFileName(file).Substring(0, 10);
            SelectMonth(calendarDate);
            if (measureForm != null)
            {
                measureForm.OnStillCaptureEnd();
            }
        }

        private int OnMeasureAutoFocus(int channel, int lParam)
        {
            DoBackgroundUvcWork(JobItemId.JOB_AUTO_FOCUS, VideoGetEID(channel), 0);
            return 0;
        }

        /// <summary>
        /// The measuring window picked another live channel: it becomes the active one.
        /// </summary>
        private int OnMeasureVideoChannelChange(int channel, int wasImage)
        {
            if (!IsCaptureDeviceValid(channel))
            {
                return -1;
            }
            OnSelectChannel(channel);
            measureForm.SetCurrentEID(VideoGetEID(channel));
            measureForm.OnUpdateDeviceStatus(VideoGetDeviceStatus(channel));
            return 0;
        }

        /// <summary>
        /// The window is going: the cameras stop making bitmaps for it. Frames are delivered under
        /// each camera's frame lock, so no frame is being handed to the window when it is dropped.
        /// </summary>
        private int OnMeasureClose(int channel, int isStillCaptured)
        {
            List<object> frameLocks = new List<object>();
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (IsCaptureDeviceValid(i))
                {
                    frameLocks.Add(videoChannel[i].Camera.FrameLockObject);
                    videoChannel[i].Camera.SetSampleMode(false);
                }
            }
            foreach (object frameLock in frameLocks)
            {
                Monitor.Enter(frameLock);
            }
            measureForm = null;
            foreach (object frameLock in frameLocks)
            {
                Monitor.Exit(frameLock);
            }
            CommonClass.IsManualMeasure = false;
            CommonClass.IsMeasureForImage = false;
            return 0;
        }
    }
}
