/*
 * Captures still frames and video thumbnails from one of two AForge camera previews, saves them as
 * PNG files under a year, month and day folder tree, and hands video recording to an external
 * program. fImageVideoSaveCreate drives a capture: it builds the folder and file name, has
 * fExportToBmp render the current frame, and for video also has fImageM compose a thumbnail and
 * fRecordingSize stop previews and launch the recorder. fStyleBorder and btn_Picture_View pick
 * which of six preview panes is selected and write that choice under the Setting section through
 * CommonClass.Write. iVideoImageSelect then steers fEffectSet to camera 1 or 2. The remaining
 * handlers swap button bitmaps, releasing the replaced one, and fPicLabelView turns a stored file
 * name's time into a 12-hour label.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using ColorSlider;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace DranoLor
{
	public partial class MainForm : Form
	{
	    /// <summary>
	    /// Gives link L, from 1 to 5, the Lime link colour and passes each of the other four links
	    /// to Lib_Button_I along with its own Text parsed as a number; any other L changes nothing.
	    /// </summary>
	    private void fImage_G_Index(int L)
	    {
	        if (L == 1)
	        {
	            Llb_Buttom_Image_1.LinkColor = Color.Lime;
	            // Convert.ToInt16 parses the link's Text, so text that is not a whole number in
	            // the Int16 range throws here and the later links are left as they were.
	            Lib_Button_I(Llb_Buttom_Image_2, Convert.ToInt16(Llb_Buttom_Image_2.Text));
	            Lib_Button_I(Llb_Buttom_Image_3, Convert.ToInt16(Llb_Buttom_Image_3.Text));
	            Lib_Button_I(Llb_Buttom_Image_4, Convert.ToInt16(Llb_Buttom_Image_4.Text));
	            Lib_Button_I(Llb_Buttom_Image_5, Convert.ToInt16(Llb_Buttom_Image_5.Text));
	        }
	        else if (L == 2)
	        {
	            Llb_Buttom_Image_2.LinkColor = Color.Lime;
	            Lib_Button_I(Llb_Buttom_Image_1, Convert.ToInt16(Llb_Buttom_Image_1.Text));
	            Lib_Button_I(Llb_Buttom_Image_3, Convert.ToInt16(Llb_Buttom_Image_3.Text));
	            Lib_Button_I(Llb_Buttom_Image_4, Convert.ToInt16(Llb_Buttom_Image_4.Text));
	            Lib_Button_I(Llb_Buttom_Image_5, Convert.ToInt16(Llb_Buttom_Image_5.Text));
	        }
	        else if (L == 3)
	        {
	            Llb_Buttom_Image_3.LinkColor = Color.Lime;
	            Lib_Button_I(Llb_Buttom_Image_2, Convert.ToInt16(Llb_Buttom_Image_2.Text));
	            Lib_Button_I(Llb_Buttom_Image_1, Convert.ToInt16(Llb_Buttom_Image_1.Text));
	            Lib_Button_I(Llb_Buttom_Image_4, Convert.ToInt16(Llb_Buttom_Image_4.Text));
	            Lib_Button_I(Llb_Buttom_Image_5, Convert.ToInt16(Llb_Buttom_Image_5.Text));
	        }
	        else if (L == 4)
	        {
	            Llb_Buttom_Image_4.LinkColor = Color.Lime;
	            Lib_Button_I(Llb_Buttom_Image_2, Convert.ToInt16(Llb_Buttom_Image_2.Text));
	            Lib_Button_I(Llb_Buttom_Image_3, Convert.ToInt16(Llb_Buttom_Image_3.Text));
	            Lib_Button_I(Llb_Buttom_Image_1, Convert.ToInt16(Llb_Buttom_Image_1.Text));
	            Lib_Button_I(Llb_Buttom_Image_5, Convert.ToInt16(Llb_Buttom_Image_5.Text));
	        }
	        else if (L == 5)
	        {
	            Llb_Buttom_Image_5.LinkColor = Color.Lime;
	            Lib_Button_I(Llb_Buttom_Image_2, Convert.ToInt16(Llb_Buttom_Image_2.Text));
	            Lib_Button_I(Llb_Buttom_Image_3, Convert.ToInt16(Llb_Buttom_Image_3.Text));
	            Lib_Button_I(Llb_Buttom_Image_4, Convert.ToInt16(Llb_Buttom_Image_4.Text));
	            Lib_Button_I(Llb_Buttom_Image_1, Convert.ToInt16(Llb_Buttom_Image_1.Text));
	        }
	    }

	    /// <summary>
	    /// Builds the on-screen time label for entry iImage_Index of strArrayFilename, reading the
	    /// time straight out of the stored name rather than from file metadata.
	    /// </summary>
	    private string fPicLabelView(int iImage_Index)
	    {
	        // Takes the 8 characters from offset 11. In the name pattern written by
	        // fImageVideoSaveCreate, a 10-character year-month-day and a dash come first, so this
	        // slice is the "HH-mm-ss" part.
	        string strTime = strArrayFilename[iImage_Index].Substring(11, 8);
	        string[] strParts = strTime.Split(new char[]{'-'});
	        string strAmPm;
	        // Hours 0 to 11 get "AM " and 12 to 23 get "PM ", and hours past 12 are shown on the
	        // 12-hour clock, so "14-05-09" shows as "PM 02:05:09".
	        if (Convert.ToInt16(strParts[0]) < 12)
	        {
	            strAmPm = "AM ";
	        }
	        else
	        {
	            strAmPm = "PM ";
	            // Hour 12 keeps "12" with "PM ", and hour 0 keeps "00" with "AM ", because only
	            // hours above 12 are reduced.
	            if (Convert.ToInt16(strParts[0]) > 12)
	                strParts[0] = string.Format("{0:00}", Convert.ToInt16(strParts[0]) - 12);
	        }
	        return strAmPm + strParts[0] + ":" + strParts[1] + ":" + strParts[2];
	    }

	    /// <summary>
	    /// Clears all six thumbnail panes and their captions. It only drops the references; it does
	    /// not dispose the images.
	    /// </summary>
	    private void fImageControlInit()
	    {
	        pic_Picture_ImageView_1.Image = null;
	        lbl_Picture_ImageView_1.Text = "";
	        pic_Picture_ImageView_2.Image = null;
	        lbl_Picture_ImageView_2.Text = "";
	        pic_Picture_ImageView_3.Image = null;
	        lbl_Picture_ImageView_3.Text = "";
	        pic_Picture_ImageView_4.Image = null;
	        lbl_Picture_ImageView_4.Text = "";
	        pic_Picture_ImageView_5.Image = null;
	        lbl_Picture_ImageView_5.Text = "";
	        pic_Picture_ImageView_6.Image = null;
	        lbl_Picture_ImageView_6.Text = "";
	    }

	    /// <summary>
	    /// Saves one capture from the camera chosen by iDeviceOneTwo and records its full path.
	    /// strFImageVideo selects the mode: "\\Image" saves a full-size still, "\\Video" saves a
	    /// thumbnail and starts recording, and any other value only creates the folders and records
	    /// the path. Only a NullReferenceException is absorbed, so any other failure reaches the
	    /// caller.
	    /// </summary>
	    private void fImageVideoSaveCreate(DateTime dateTime, string strFImageVideo)
	    {
	        try
	        {
	            string strType = "";
	            string strPoint = "";
	            string strZoom = "";
	            // Each folder level (root, mode, year, two-digit month, two-digit day) is checked
	            // and created in turn, so a missing level at any depth is filled in before the
	            // file is written.
	            DirectoryInfo directoryInfo = new DirectoryInfo(strSaveFilePath);
	            if (!directoryInfo.Exists)
	            {
	                directoryInfo.Create();
	            }
	            directoryInfo = null;
	            // strFImageVideo is appended with no separator, so it must carry its own leading
	            // backslash, as "\\Image" and "\\Video" do.
	            directoryInfo = new DirectoryInfo(strSaveFilePath + strFImageVideo);
	            if (!directoryInfo.Exists)
	            {
	                directoryInfo.Create();
	            }
	            directoryInfo = null;
	            directoryInfo = new DirectoryInfo(strSaveFilePath + strFImageVideo + "\\" + dateTime.Year.ToString());
	            if (!directoryInfo.Exists)
	            {
	                directoryInfo.Create();
	            }
	            directoryInfo = null;
	            directoryInfo = new DirectoryInfo(strSaveFilePath + strFImageVideo + "\\" + dateTime.Year.ToString() + "\\" + string.Format("{0:00}", dateTime.Month));
	            if (!directoryInfo.Exists)
	            {
	                directoryInfo.Create();
	            }
	            directoryInfo = null;
	            directoryInfo = new DirectoryInfo(strSaveFilePath + strFImageVideo + "\\" + dateTime.Year.ToString() + "\\" + string.Format("{0:00}", dateTime.Month) + "\\" + string.Format("{0:00}", dateTime.Day));
	            if (!directoryInfo.Exists)
	            {
	                directoryInfo.Create();
	            }
	            // When iDeviceOneTwo is neither 1 nor 2, type, point and zoom stay empty, the name
	            // gets adjacent dashes, and neither mode branch exports anything.
	            if (iDeviceOneTwo == 1)
	            {
	                strType = CommonClass.G_SCOPE_Type_1;
	                strPoint = CommonClass.G_SCOPE_Point_1;
	                strZoom = CommonClass.G_SCOPE_Zoom_1;
	            }
	            else if (iDeviceOneTwo == 2)
	            {
	                strType = CommonClass.G_SCOPE_Type_2;
	                strPoint = CommonClass.G_SCOPE_Point_2;
	                strZoom = CommonClass.G_SCOPE_Zoom_2;
	            }
	            directoryInfo = null;
	            // Name pattern: year-month-day-hour-minute-second-type-point-zoom-0.png, with
	            // every date and time part two digits except the year. For example, a 14:05:09
	            // capture gives a name ending "-14-05-09-" followed by the scope fields and
	            // "-0.png".
	            strSaveFileAllPath = strSaveFilePath + strFImageVideo + "\\" + dateTime.Year.ToString() + "\\" + string.Format("{0:00}", dateTime.Month) + "\\" + string.Format("{0:00}", dateTime.Day) + "\\" + dateTime.Year.ToString() + "-" + string.Format("{0:00}", dateTime.Month) + "-" + string.Format("{0:00}", dateTime.Day) + "-" + string.Format("{0:00}", dateTime.Hour) + "-" + string.Format("{0:00}", dateTime.Minute) + "-" + string.Format("{0:00}", dateTime.Second) + "-" + strType + "-" + strPoint + "-" + strZoom + "-0.png";
	            // Stills are exported at the camera's native frame size, passed as height then
	            // width to match fExportToBmp's parameter order, and are shown over the preview.
	            if (strFImageVideo == "\\Image")
	            {
	                if (iDeviceOneTwo == 1)
	                {
	                    fExportToBmp(pic_Main_Preview_1, strSaveFileAllPath, FinalVideoSource_1.VideoResolution.FrameSize.Height, FinalVideoSource_1.VideoResolution.FrameSize.Width, bImageTemp: true);
	                }
	                else if (iDeviceOneTwo == 2)
	                {
	                    fExportToBmp(pic_Main_Preview_2, strSaveFileAllPath, FinalVideoSource_2.VideoResolution.FrameSize.Height, FinalVideoSource_2.VideoResolution.FrameSize.Width, bImageTemp: true);
	                }
	            }
	            else if (strFImageVideo == "\\Video")
	            {
	                // Video captures save a 320 by 200 frame (width by height) with no overlay,
	                // and fImageM then rewrites that file as the composed thumbnail.
	                if (iDeviceOneTwo == 1)
	                {
	                    fExportToBmp(pic_Main_Preview_1, strSaveFileAllPath, 200, 320, bImageTemp: false);
	                }
	                else if (iDeviceOneTwo == 2)
	                {
	                    fExportToBmp(pic_Main_Preview_2, strSaveFileAllPath, 200, 320, bImageTemp: false);
	                }
	                // fRecordingSize runs after the thumbnail exists and stops all previews.
	                // Grabbing the frame after this call would find no running preview.
	                fImageM(strSaveFileAllPath);
	                if (iDeviceOneTwo == 1)
	                {
	                    fRecordingSize(FinalVideoSource_1.VideoResolution.FrameSize.Width, FinalVideoSource_1.VideoResolution.FrameSize.Height);
	                }
	                else if (iDeviceOneTwo == 2)
	                {
	                    fRecordingSize(FinalVideoSource_2.VideoResolution.FrameSize.Width, FinalVideoSource_2.VideoResolution.FrameSize.Height);
	                }
	            }
	            // Slot iImageCount gets the new path; this method does not advance iImageCount.
	            strArrayAllPath[iImageCount] = strSaveFileAllPath;
	            // The gallery reloads for the current day from the system clock, not from the
	            // dateTime argument, so a capture stamped with another day does not appear in this
	            // reload.
	            fImageVideoLoad(DateTime.Now.ToString("yyyy-MM-dd"));
	        }
	        catch (NullReferenceException)
	        {
	        }
	    }

	    /// <summary>
	    /// Replaces the image at strFileN with a 200 by 90 thumbnail. The file's image is laid at
	    /// the top left and two decoration strips from strReFilePath are drawn over the left and
	    /// right edges.
	    /// </summary>
	    private void fImageM(string strFileN)
	    {
	        Bitmap bitmap = new Bitmap(200, 90);
	        Graphics graphics = Graphics.FromImage(bitmap);
	        Image copyImage = GetCopyImage(strFileN);
	        Image imageRight = Image.FromFile(strReFilePath + "avi2.png");
	        Image imageLeft = Image.FromFile(strReFilePath + "avi1.png");
	        // The two-argument DrawImage draws at the image's own physical size, so a 320 by 200
	        // source is clipped to the 200 by 90 canvas and only its top-left region remains.
	        graphics.DrawImage(copyImage, 0, 0);
	        // The right strip spans x 170 to 200 and the left strip x 0 to 20, so both fill the
	        // full 90-pixel height and cover the frame's edges.
	        graphics.DrawImage(imageRight, 170, 0, 30, 90);
	        graphics.DrawImage(imageLeft, 0, 0, 20, 90);
	        // The result goes to "MyTest.png" in the process's working directory, because strFileN
	        // cannot simply be overwritten while its contents are still being read.
	        bitmap.Save("MyTest.png");
	        // All images, including the two opened with Image.FromFile, are disposed before the
	        // delete and move below. Image.FromFile keeps its file open until disposal, and an
	        // open file would block those steps.
	        graphics.Dispose();
	        bitmap.Dispose();
	        copyImage.Dispose();
	        imageRight.Dispose();
	        imageLeft.Dispose();
	        FileInfo fileInfo = new FileInfo(strFileN);
	        if (fileInfo.Exists)
	        {
	            fileInfo.Delete();
	        }
	        FileInfo tempFileInfo = new FileInfo("MyTest.png");
	        if (tempFileInfo.Exists)
	        {
	            try
	            {
	                // A failed move is absorbed; the original has already been deleted, so
	                // strFileN is left missing and the thumbnail stays in MyTest.png.
	                tempFileInfo.MoveTo(strFileN);
	            }
	            catch
	            {
	            }
	        }
	    }

	    /// <summary>
	    /// Stops every preview, stores the record size, records which device to use under
	    /// Setting/RecordSelect, and launches Valmelin.exe, then arms the one-second tim_Video poll.
	    /// If it fails to start, the devices are reinitialised at once and no poll is armed.
	    /// </summary>
	    private void fRecordingSize(int iw, int ih)
	    {
	        bVideoDevice_0 = true;
	        bVideoDevice_1 = true;
	        bVideoDevice_2 = true;
	        VideoStop();
	        tim_RealTimer_Back.Enabled = false;
	        // Parameters arrive width first (iw) and height second (ih), the reverse of
	        // fExportToBmp's order; callers pass FrameSize.Width then FrameSize.Height.
	        iHei = ih;
	        iWid = iw;
	        // An iRecordSelect other than 0 or 1 writes nothing, so the previously stored
	        // RecordSelect device name is what the launched program finds.
	        if (iRecordSelect == 0)
	        {
	            CommonClass.Write("Setting", "RecordSelect", strDeviceName_1);
	        }
	        else if (iRecordSelect == 1)
	        {
	            CommonClass.Write("Setting", "RecordSelect", strDeviceName_2);
	        }
	        Process process = new Process();
	        process.StartInfo.FileName = "Valmelin.exe";
	        try
	        {
	            process.Start();
	        }
	        catch
	        {
	            ReInit(true);
	            return;
	        }
	        tim_Video.Interval = 1000;
	        tim_Video.Enabled = true;
	    }

	    /// <summary>
	    /// Grabs the current frame of pictureBox, shows it in pic_Temp at iw by ih, and saves a
	    /// rendering of that control to path in the format chosen by its extension. With bImageTemp
	    /// true, the frame is also shown in the capture overlay; otherwise the overlay is hidden.
	    /// </summary>
	    public void fExportToBmp(AForge.Controls.VideoSourcePlayer pictureBox, string path, int ih, int iw, bool bImageTemp)
	    {
	        try
	        {
	            // The saved file's pixel size comes from these two values, because the snapshot
	            // below is created at pic_Temp's size.
	            pic_Temp.Width = iw;
	            pic_Temp.Height = ih;
	            Bitmap frame = pictureBox.GetCurrentVideoFrame();
	            // The frame is cloned and the grabbed copy disposed at once, so pic_Temp holds a
	            // bitmap that this method alone owns.
	            Bitmap bitmap = (Bitmap)frame.Clone();
	            frame.Dispose();
	            Image oldImage = pic_Temp.Image;
	            pic_Temp.Image = bitmap;
	            if (bImageTemp)
	            {
	                pic_Capture_Viwe.Image = pic_Temp.Image;
	                // The overlay sits 1 pixel inside the preview on every side, so the preview's
	                // border, drawn from sBorderStyle, stays visible around it.
	                pic_Capture_Viwe.Top = pictureBox.Top + 1;
	                pic_Capture_Viwe.Left = pictureBox.Left + 1;
	                pic_Capture_Viwe.Height = pictureBox.Height - 2;
	                pic_Capture_Viwe.Width = pictureBox.Width - 2;
	                pic_Capture_Viwe.Visible = true;
	            }
	            else
	            {
	                pic_Capture_Viwe.Visible = false;
	                pic_Capture_Viwe.Image = null;
	            }
	            // The previous pic_Temp image is disposed only after both pic_Temp and the overlay
	            // have been given their new images. The overlay may have been showing that old
	            // image from an earlier call.
	            oldImage?.Dispose();
	            using (Bitmap snapshot = new Bitmap(pic_Temp.Width, pic_Temp.Height))
	            {
	                // DrawToBitmap captures the control as drawn, so the saved pixels follow
	                // pic_Temp's display of the frame rather than the raw frame.
	                pic_Temp.DrawToBitmap(snapshot, pic_Temp.ClientRectangle);
	                ImageFormat format = null;
	                string extension = Path.GetExtension(path);
	                // The comparison ignores case and accepts both ".jpeg" and ".jpg". A path with
	                // no extension yields an empty string and falls to the default case.
	                switch (extension.ToLower())
	                {
	                case ".bmp":
	                    format = ImageFormat.Bmp;
	                    break;
	                case ".png":
	                    format = ImageFormat.Png;
	                    break;
	                case ".jpeg":
	                case ".jpg":
	                    format = ImageFormat.Jpeg;
	                    break;
	                case ".gif":
	                    format = ImageFormat.Gif;
	                    break;
	                default:
	                    // This exception is not a NullReferenceException, so it passes through
	                    // both this method's handler and fImageVideoSaveCreate's handler to their
	                    // caller.
	                    throw new NotSupportedException("File extension is not supported");
	                }
	                snapshot.Save(path, format);
	            }
	        }
	        catch (NullReferenceException)
	        {
	        }
	    }

	    /// <summary>
	    /// iTemp 1 to 6 picks the bordered preview pane: 1 and 2 are the live cameras, 3 to 6 are
	    /// image panes. iT is the image slot 1 to 4, and iSelectIndex indexes strArrayAllPath.
	    /// </summary>
	    private void fStyleBorder(int iTemp, int iT, int iSelectIndex)
	    {
	        fCapVisible();
	        // Exactly one of slots 1 to 6 becomes Solid when iTemp is in that range; any other
	        // iTemp leaves every slot None.
	        for (int i = 1; i <= 6; i++)
	        {
	            if (i == iTemp)
	            {
	                sBorderStyle[i] = ButtonBorderStyle.Solid;
	            }
	            else
	            {
	                sBorderStyle[i] = ButtonBorderStyle.None;
	            }
	        }
	        // Only the panes visible in the current layout are invalidated: panes 1 and 3 for
	        // layout 1, panes 1 to 4 for layout 2, and all six for layout 4. Any other layout
	        // value repaints nothing.
	        if (iPicOneTwoFour == 1)
	        {
	            pic_Main_Preview_1.Invalidate();
	            pic_Main_Preview_3.Invalidate();
	        }
	        else if (iPicOneTwoFour == 2)
	        {
	            pic_Main_Preview_1.Invalidate();
	            pic_Main_Preview_2.Invalidate();
	            pic_Main_Preview_3.Invalidate();
	            pic_Main_Preview_4.Invalidate();
	        }
	        else if (iPicOneTwoFour == 4)
	        {
	            pic_Main_Preview_1.Invalidate();
	            pic_Main_Preview_2.Invalidate();
	            pic_Main_Preview_3.Invalidate();
	            pic_Main_Preview_4.Invalidate();
	            pic_Main_Preview_5.Invalidate();
	            pic_Main_Preview_6.Invalidate();
	        }
	        iVideoImageSelect = iTemp;
	        // The selection is stored even when the chosen camera is absent. In that case
	        // iDeviceOneTwo keeps its earlier value, so captures still come from the previous
	        // device.
	        CommonClass.Write("Setting", "VideoImageSelect", iVideoImageSelect.ToString());
	        if (iVideoImageSelect == 1 || iVideoImageSelect == 2)
	        {
	            if (iVideoImageSelect == 1)
	            {
	                if (FinalVideoSource_1 != null)
	                {
	                    iDeviceOneTwo = iVideoImageSelect;
	                    strSelectimage[iVideoImageSelect] = "display-bg.png";
	                    CommonClass.Write("Setting", "SelectImage_" + iVideoImageSelect, strSelectimage[iVideoImageSelect]);
	                }
	            }
	            else if (iVideoImageSelect == 2 && FinalVideoSource_2 != null)
	            {
	                iDeviceOneTwo = iVideoImageSelect;
	                strSelectimage[iVideoImageSelect] = "display-bg.png";
	                CommonClass.Write("Setting", "SelectImage_" + iVideoImageSelect, strSelectimage[iVideoImageSelect]);
	            }
	        }
	        else if (iVideoImageSelect == 3 || iVideoImageSelect == 4 || iVideoImageSelect == 5 || iVideoImageSelect == 6)
	        {
	            // A zero iSelectIndex means the slot holds no saved file, so nothing is
	            // persisted for that pane.
	            if (iSelectIndex > 0 && (iT >= 1 && iT <= 4))
	            {
	                bPicMainView[iT] = true;
	                iDeviceOneTwo = iVideoImageSelect;
	                // The stored path for slot iT comes from strArrayAllPath at iSelectIndex.
	                // Convert.ToInt16 throws OverflowException for an index above 32767.
	                strSelectimage[iT] = strArrayAllPath[Convert.ToInt16(iSelectIndex)];
	                CommonClass.Write("Setting", "SelectImage_" + iT, strSelectimage[iT]);
	            }
	        }
	    }

	    /// <summary>
	    /// iSelectImage reflects which sources are open: 1 for none, 2 for camera 1 only, 3 for
	    /// both. Camera 2 alone leaves the previous value. iSlot 1 to 4 maps to panes 3 to 6.
	    /// </summary>
	    private void btn_Picture_View(PictureBox picture, int iSelectIndex, int iSlot)
	    {
	        // While bControlEnabled is false, a click changes nothing, not even iSelectImage.
	        if (bControlEnabled)
	        {
	            if (FinalVideoSource_1 == null && FinalVideoSource_2 == null)
	            {
	                iSelectImage = 1;
	            }
	            if (FinalVideoSource_1 != null && FinalVideoSource_2 == null)
	            {
	                iSelectImage = 2;
	            }
	            if (FinalVideoSource_1 != null && FinalVideoSource_2 != null)
	            {
	                iSelectImage = 3;
	            }
	            if (iSlot == 1)
	            {
	                // The border and selection are updated first, then the clicked thumbnail's
	                // image is placed in the matching large pane. An iSlot outside 1 to 4 updates
	                // only iSelectImage.
	                fStyleBorder(3, iSlot, iSelectIndex);
	                // The large pane receives the same Image object as the thumbnail, not a copy,
	                // so disposing either one affects both.
	                pic_Main_Preview_3.Image = picture.Image;
	            }
	            else if (iSlot == 2)
	            {
	                fStyleBorder(4, iSlot, iSelectIndex);
	                pic_Main_Preview_4.Image = picture.Image;
	            }
	            else if (iSlot == 3)
	            {
	                fStyleBorder(5, iSlot, iSelectIndex);
	                pic_Main_Preview_5.Image = picture.Image;
	            }
	            else if (iSlot == 4)
	            {
	                fStyleBorder(6, iSlot, iSelectIndex);
	                pic_Main_Preview_6.Image = picture.Image;
	            }
	        }
	    }

	    /// <summary>
	    /// Swaps in the hover bitmap "top\\Btn_o_N.bmp" for the toolbar button under the pointer. N
	    /// is a fixed per-button number, not the button's own number; for example, toolbar 4 uses
	    /// 18. A sender with any other name keeps its image.
	    /// </summary>
	    private void btn_Main_Toolbar_MouseEnter(object sender, EventArgs e)
	    {
	        Button button = (Button)sender;
	        Bitmap backgroundImage = null;
	        Image oldImage = button.BackgroundImage;
	        switch (button.Name)
	        {
	        case "btn_Main_Toolbar_2":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_2.bmp");
	            btn_Main_Toolbar_2.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_3":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_3.bmp");
	            btn_Main_Toolbar_3.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_4":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_18.bmp");
	            btn_Main_Toolbar_4.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_5":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_12.bmp");
	            btn_Main_Toolbar_5.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_6":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_13.bmp");
	            btn_Main_Toolbar_6.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_7":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_14.bmp");
	            btn_Main_Toolbar_7.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_8":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_19.bmp");
	            btn_Main_Toolbar_8.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_9":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_20.bmp");
	            btn_Main_Toolbar_9.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_10":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_22.bmp");
	            btn_Main_Toolbar_10.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_11":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_16.bmp");
	            btn_Main_Toolbar_11.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_12":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_11.bmp");
	            btn_Main_Toolbar_12.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_13":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_o_21.bmp");
	            btn_Main_Toolbar_13.BackgroundImage = backgroundImage;
	            break;
	        }
	        // The old image is disposed only when a new one was assigned, so unmatched buttons
	        // keep a live image.
	        if (backgroundImage != null) oldImage?.Dispose();
	    }

	    /// <summary>
	    /// Restores the normal bitmap "top\\Btn_n_N.bmp" using the same button-to-N mapping as the
	    /// hover handler.
	    /// </summary>
	    private void btn_Main_Toolbar_MouseLeave(object sender, EventArgs e)
	    {
	        Button button = (Button)sender;
	        Bitmap backgroundImage = null;
	        Image oldImage = button.BackgroundImage;
	        switch (button.Name)
	        {
	        case "btn_Main_Toolbar_2":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_2.bmp");
	            btn_Main_Toolbar_2.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_3":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_3.bmp");
	            btn_Main_Toolbar_3.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_4":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_18.bmp");
	            btn_Main_Toolbar_4.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_5":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_12.bmp");
	            btn_Main_Toolbar_5.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_6":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_13.bmp");
	            btn_Main_Toolbar_6.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_7":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_14.bmp");
	            btn_Main_Toolbar_7.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_8":
	            // Toolbar 8, 9 and 13 keep their hover bitmap while iOneTwoFour is 1, 2 or 4
	            // respectively, so the button for the current layout stays highlighted after the
	            // pointer leaves.
	            if (iOneTwoFour != 1)
	            {
	                backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_19.bmp");
	                btn_Main_Toolbar_8.BackgroundImage = backgroundImage;
	            }
	            break;
	        case "btn_Main_Toolbar_9":
	            if (iOneTwoFour != 2)
	            {
	                backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_20.bmp");
	                btn_Main_Toolbar_9.BackgroundImage = backgroundImage;
	            }
	            break;
	        case "btn_Main_Toolbar_10":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_22.bmp");
	            btn_Main_Toolbar_10.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_11":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_16.bmp");
	            btn_Main_Toolbar_11.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_12":
	            backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_11.bmp");
	            btn_Main_Toolbar_12.BackgroundImage = backgroundImage;
	            break;
	        case "btn_Main_Toolbar_13":
	            if (iOneTwoFour != 4)
	            {
	                backgroundImage = new Bitmap(strReFilePath + "top\\Btn_n_21.bmp");
	                btn_Main_Toolbar_13.BackgroundImage = backgroundImage;
	            }
	            break;
	        }
	        if (backgroundImage != null) oldImage?.Dispose();
	    }

	    /// <summary>
	    /// Applies one video property to the camera selected in iVideoImageSelect: iIndex 1 is
	    /// brightness, 2 contrast, 3 hue and 4 saturation. When an image pane (3 to 6) is selected
	    /// or the camera is absent, nothing changes.
	    /// </summary>
	    private void fEffectSet(int iIndex, int iValue)
	    {
	        try
	        {
	            if (iIndex == 1)
	            {
	                if (iVideoImageSelect == 1)
	                {
	                    if (FinalVideoSource_1 != null)
	                    {
	                        // The device call comes first, so if it throws, the label and the
	                        // stored string both keep their old values and the exception is
	                        // absorbed below.
	                        FinalVideoSource_1.SetVideoProperty(VideoProcAmpProperty.Brightness, iValue, VideoProcAmpFlags.None);
	                        // The label shows the value padded to three digits, so 5 shows as
	                        // "005".
	                        lbl_Image_Brightness.Text = $"{iValue:000}";
	                        iBrightnessIni_1 = iValue.ToString();
	                    }
	                }
	                else if (iVideoImageSelect == 2 && FinalVideoSource_2 != null)
	                {
	                    FinalVideoSource_2.SetVideoProperty(VideoProcAmpProperty.Brightness, iValue, VideoProcAmpFlags.None);
	                    lbl_Image_Brightness.Text = $"{iValue:000}";
	                    iBrightnessIni_2 = iValue.ToString();
	                }
	            }
	            else if (iIndex == 2)
	            {
	                if (iVideoImageSelect == 1)
	                {
	                    if (FinalVideoSource_1 != null)
	                    {
	                        FinalVideoSource_1.SetVideoProperty(VideoProcAmpProperty.Contrast, iValue, VideoProcAmpFlags.None);
	                        lbl_Image_Contrast.Text = $"{iValue:000}";
	                        iContrastIni_1 = iValue.ToString();
	                    }
	                }
	                else if (iVideoImageSelect == 2 && FinalVideoSource_2 != null)
	                {
	                    FinalVideoSource_2.SetVideoProperty(VideoProcAmpProperty.Contrast, iValue, VideoProcAmpFlags.None);
	                    lbl_Image_Contrast.Text = $"{iValue:000}";
	                    iContrastIni_2 = iValue.ToString();
	                }
	            }
	            else if (iIndex == 3)
	            {
	                if (iVideoImageSelect == 1)
	                {
	                    if (FinalVideoSource_1 != null)
	                    {
	                        FinalVideoSource_1.SetVideoProperty(VideoProcAmpProperty.Hue, iValue, VideoProcAmpFlags.None);
	                        lbl_Image_Hue.Text = $"{iValue:000}";
	                        iHueIni_1 = iValue.ToString();
	                    }
	                }
	                else if (iVideoImageSelect == 2 && FinalVideoSource_2 != null)
	                {
	                    FinalVideoSource_2.SetVideoProperty(VideoProcAmpProperty.Hue, iValue, VideoProcAmpFlags.None);
	                    lbl_Image_Hue.Text = $"{iValue:000}";
	                    iHueIni_2 = iValue.ToString();
	                }
	            }
	            else if (iIndex == 4)
	            {
	                if (iVideoImageSelect == 1)
	                {
	                    if (FinalVideoSource_1 != null)
	                    {
	                        FinalVideoSource_1.SetVideoProperty(VideoProcAmpProperty.Saturation, iValue, VideoProcAmpFlags.None);
	                        lbl_Image_Saturation.Text = $"{iValue:000}";
	                        iSaturationIni_1 = iValue.ToString();
	                    }
	                }
	                else if (iVideoImageSelect == 2 && FinalVideoSource_2 != null)
	                {
	                    FinalVideoSource_2.SetVideoProperty(VideoProcAmpProperty.Saturation, iValue, VideoProcAmpFlags.None);
	                    lbl_Image_Saturation.Text = $"{iValue:000}";
	                    iSaturationIni_2 = iValue.ToString();
	                }
	            }
	        }
	        catch
	        {
	        }
	    }

	    /// <summary>
	    /// Toggles bBtnTop, shows the down icon when it becomes false and the up icon when it
	    /// becomes true, then has the layout refreshed for the "top" area.
	    /// </summary>
	    private void btn_Main_Top_Click(object sender, EventArgs e)
	    {
	        if (bBtnTop)
	        {
	            bBtnTop = false;
	            Bitmap backgroundImage = new Bitmap(strReFilePath + "display-icon-down.png");
	            btn_Main_Top.BackgroundImage?.Dispose();
	            btn_Main_Top.BackgroundImage = backgroundImage;
	        }
	        else
	        {
	            bBtnTop = true;
	            Bitmap backgroundImage = new Bitmap(strReFilePath + "display-icon-up.png");
	            btn_Main_Top.BackgroundImage?.Dispose();
	            btn_Main_Top.BackgroundImage = backgroundImage;
	        }
	        // Visibility and sizing are refreshed after bBtnTop changes, so both calls see the new
	        // state.
	        fCapVisible();
	        fControlResizeVisible("top");
	    }
	}
}
