/*
 * Handles the main toolbar: each click is routed by the button's control name to snapshot, video,
 * zoom, LED, layout, full-screen, temperature, about or settings actions. Most of these actions
 * run only when iVideoImageSelect is 1 or 2, and the bVideoDevice_0/1/2 flags decide which device
 * path is taken. Device commands go through fSendUVC, which fills a four-byte buffer and sends it
 * to the ID held in CommonClass.EvaPID_1 or EvaPID_2; fEvaIDLoad probes for those IDs again in
 * some states. fImageVideoLoad rebuilds the shared file arrays for one date from the Image and
 * Video folders, sorts them and pages them six at a time through fImageControlView. The handlers
 * share form fields such as iImageCount, iPicOneTwoFour, bDeviceCon and the timers, so the order
 * of these calls matters.
 */
using System;




using System.Drawing;

using System.Linq;


using System.Windows.Forms;

using Tesseract;

using System.Diagnostics;

using System.Management;

using System.IO;

namespace DranoLor

{
    public partial class MainForm : Form

    {

        /// <summary>
        /// Picks the action by matching btn.Name in a switch, so renaming a toolbar button in the
        /// designer silently disconnects it. A name with no matching case does nothing.
        /// </summary>
        private void btn_Main_Toolbar_Click(object sender, EventArgs e)

        {

            Bitmap bitmap = null;

            Process prc = null;

            AboutForm abo;

            Button btn;

            // The cast throws InvalidCastException if this handler is wired to anything other than
            // a Button.
            btn = (Button)sender;

            switch (btn.Name)

            {

                // The home button has no action in this handler.
                case "btn_Main_Toolbar_1"://홈

                    break;

                case "btn_Main_Toolbar_2"://스냅

                    // Snapshots need device 1 or 2 to be selected; any other selection only shows
                    // the TDeviceSelect message.
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        // The snap button is disabled before capture starts, and nothing in this
                        // handler enables it again.
                        btn_Main_Toolbar_2.Enabled = false;

                        if (iVideoImageSelect == 1)

                        {

                            // Only the label over the selected preview shows "Capturing"; the
                            // other one is hidden so that a single label is visible at a time.
                            lbl_Pre_Caturing_1.Text = "Capturing";

                            lbl_Pre_Caturing_1.BringToFront();

                            lbl_Pre_Caturing_1.Visible = true;

                            lbl_Pre_Caturing_2.Visible = false;

                            // The save entry is added only when bVideoDevice_0 is false, but the
                            // label and tim_Cature still start when the flag is set.
                            if (!bVideoDevice_0)

                            {

                                fImageSaveImageAdd();

                            }

                        }

                        else if (iVideoImageSelect == 2)

                        {

                            lbl_Pre_Caturing_2.Text = "Capturing";

                            lbl_Pre_Caturing_2.BringToFront();

                            lbl_Pre_Caturing_2.Visible = true;

                            lbl_Pre_Caturing_1.Visible = false;

                            if (!bVideoDevice_0)

                            {

                                fImageSaveImageAdd();

                            }

                        }

                        // tim_Cature is armed with a 1000 ms interval after the label is shown.
                        tim_Cature.Interval = 1000;

                        tim_Cature.Enabled = true;

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_3"://비디오

                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        // fCapVisible runs first so that a visible capture preview is hidden
                        // before the video action.
                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            // bReMe is cleared before fImageSaveVideoAdd records the new entry;
                            // the settings path sets it back to true.
                            bReMe = false;

                            fImageSaveVideoAdd();

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_4"://설정

                    // Setting all three bVideoDevice flags to true makes every later
                    // !bVideoDevice_0 check in this handler skip its device command until the
                    // flags change again.
                    fCapVisible();

                    bVideoDevice_0 = true;

                    bVideoDevice_1 = true;

                    bVideoDevice_2 = true;

                    bReMe = true;

                    VideoStop();

                    tim_RealTimer_Back.Enabled = false;

                    // The external executable is launched with no arguments. A failed start is
                    // swallowed by the empty catch, so the device shutdown and the settings writes
                    // below still happen.
                    prc = new Process();//프로그램 실행시킴

                    prc.StartInfo.FileName = "FenveTra.exe";

                    try

                    {

                        prc.Start();

                    }

                    catch

                    {

                    }

                    // fSendUVC sends only while a process named "CommunicationModule" is running,
                    // so killing it here stops the device commands that would otherwise be sent.
                    fProcessKill("CommunicationModule");



                    // Unlike the real-time button, this path always runs, also sets bReMe and
                    // kills the communication process, and writes CMDe as "0" instead of "1".
                    fControlEnabled(false);

                    // tim_Measurement starts with a 1000 ms interval after the controls are
                    // disabled.
                    tim_Measurement.Interval = 1000;

                    tim_Measurement.Enabled = true;

                    CommonClass.Write("Setting", "Measurement", "1");

                    CommonClass.Write("Setting", "CMDe", "0");

                    break;

                // Zoom in, zoom out and center differ only in the code passed to fSendUVC: 1, 2
                // and 3 in that order.
                case "btn_Main_Toolbar_5"://줌 +

                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            fSendUVC(1);

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_6"://줌 -

                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            fSendUVC(2);

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_7"://센터

                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            fSendUVC(3);

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                // The one-screen layout sets iOneTwoFour to 1 and swaps the three layout buttons'
                // images so that only the pressed one carries its Btn_o_ image.
                case "btn_Main_Toolbar_8"://화면1개

                    fCapVisible();

                    iOneTwoFour = 1;



                    bitmap = new Bitmap(strReFilePath + "top\\Btn_o_19.bmp");

                    // The old background bitmap is disposed before the new one is assigned, so
                    // repeated clicks do not pile up undisposed GDI images.
                    btn_Main_Toolbar_8.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_8.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_20.bmp");

                    btn_Main_Toolbar_9.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_9.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_21.bmp");

                    btn_Main_Toolbar_13.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_13.BackgroundImage = bitmap;





                    // Only the preview whose number equals iVideoImageSelect stays visible, for
                    // selections 1 to 6. For example, selection 4 shows pic_Main_Preview_4 and
                    // hides the other five. Any other selection leaves all six as they were.
                    iPicOneTwoFour = 1;

                    if (iVideoImageSelect == 1)

                    {

                        pic_Main_Preview_1.Visible = true;

                        pic_Main_Preview_3.Visible = false;



                        pic_Main_Preview_2.Visible = false;

                        pic_Main_Preview_4.Visible = false;



                        pic_Main_Preview_5.Visible = false;

                        pic_Main_Preview_6.Visible = false;

                    }

                    else if (iVideoImageSelect == 3)

                    {

                        pic_Main_Preview_3.Visible = true;

                        pic_Main_Preview_1.Visible = false;



                        pic_Main_Preview_2.Visible = false;

                        pic_Main_Preview_4.Visible = false;



                        pic_Main_Preview_5.Visible = false;

                        pic_Main_Preview_6.Visible = false;

                    }

                    else if (iVideoImageSelect == 2)

                    {

                        pic_Main_Preview_2.Visible = true;

                        pic_Main_Preview_4.Visible = false;



                        pic_Main_Preview_1.Visible = false;

                        pic_Main_Preview_3.Visible = false;



                        pic_Main_Preview_5.Visible = false;

                        pic_Main_Preview_6.Visible = false;

                    }

                    else if (iVideoImageSelect == 4)

                    {

                        pic_Main_Preview_4.Visible = true;

                        pic_Main_Preview_2.Visible = false;



                        pic_Main_Preview_1.Visible = false;

                        pic_Main_Preview_3.Visible = false;



                        pic_Main_Preview_5.Visible = false;

                        pic_Main_Preview_6.Visible = false;

                    }

                    else if (iVideoImageSelect == 5)

                    {

                        pic_Main_Preview_1.Visible = false;

                        pic_Main_Preview_3.Visible = false;



                        pic_Main_Preview_2.Visible = false;

                        pic_Main_Preview_4.Visible = false;



                        pic_Main_Preview_5.Visible = true;

                        pic_Main_Preview_6.Visible = false;

                    }

                    else if (iVideoImageSelect == 6)

                    {

                        pic_Main_Preview_1.Visible = false;

                        pic_Main_Preview_3.Visible = false;



                        pic_Main_Preview_2.Visible = false;

                        pic_Main_Preview_4.Visible = false;



                        pic_Main_Preview_5.Visible = false;

                        pic_Main_Preview_6.Visible = true;

                    }

                    // fPictureView is called only after the visibility flags are settled.
                    fPictureView();

                    break;

                // The two-screen layout sets both layout counters to 2 and hides previews 5 and 6.
                // Previews 1 to 3 keep their current visibility.
                case "btn_Main_Toolbar_9"://화면2개



                    fCapVisible();

                    iOneTwoFour = 2;



                    bitmap = new Bitmap(strReFilePath + "top\\Btn_o_20.bmp");

                    btn_Main_Toolbar_9.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_9.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_19.bmp");

                    btn_Main_Toolbar_8.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_8.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_21.bmp");

                    btn_Main_Toolbar_13.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_13.BackgroundImage = bitmap;



                    iPicOneTwoFour = 2;

                    // Preview 4 is shown only while FinalVideoSource_2 is null. Otherwise its
                    // visibility is left unchanged.
                    if (FinalVideoSource_2 == null)

                        pic_Main_Preview_4.Visible = true;



                    pic_Main_Preview_5.Visible = false;

                    pic_Main_Preview_6.Visible = false;

                    fPictureView();

                    break;

                case "btn_Main_Toolbar_10"://전체화면

                    fCapVisible();

                    // Full screen is entered only for selections 1 through 6. With any other
                    // selection the click does nothing after fCapVisible.
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2 || iVideoImageSelect == 3 || iVideoImageSelect == 4 || iVideoImageSelect == 5 || iVideoImageSelect == 6)

                    {

                        // The three panel flags and buttons are cleared before
                        // fControlResizeVisible lays out the top, left and bottom areas again.
                        bBtnTop = false;

                        bBtnLeft = false;

                        bBtnButtom = false;



                        btn_Main_Buttom.Visible = false;

                        btn_Main_Left.Visible = false;

                        btn_Main_Top.Visible = false;



                        FullScreen = true;

                        // bMax is false when this handler maximized the form and true when the
                        // form was already maximized.
                        if (this.WindowState != FormWindowState.Maximized)

                        {

                            bMax = false;

                            this.WindowState = FormWindowState.Maximized;

                            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                        }

                        else

                            bMax = true;



                        // The border is removed after maximizing, so the borderless window covers
                        // the maximized area.
                        this.FormBorderStyle = FormBorderStyle.None;

                        fControlResizeVisible("top");

                        fControlResizeVisible("left");

                        fControlResizeVisible("buttom");



                    }

                    break;

                case "btn_Main_Toolbar_11"://온도측정



                    // Temperature reading has two device states. If bVideoDevice_1 alone is set,
                    // one OCR check on the first device decides the outcome. If bVideoDevice_2
                    // alone is set, both devices are checked. Any other flag combination does
                    // nothing and shows no message.
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        if (!bVideoDevice_0 && bVideoDevice_1 && !bVideoDevice_2)

                        {

                            if (fOcrImageText(false))

                            {

                                TemperatureForm TF = new TemperatureForm();

                                TF.lbl_Device_Name.Text = CommonClass.G_SCOPE_DEVICE_NAME_1;



                                // The code 1 command is sent before the modal dialog opens, so it
                                // reaches the device while the dialog is showing.
                                fSendUVC(1);

                                TF.ShowDialog();

                            }

                            else

                                MessageBox.Show(LanguageClass.TNoTemp, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                        }

                        else if (!bVideoDevice_0 && !bVideoDevice_1 && bVideoDevice_2)

                        {

                            // With both video sources null, the dual-device branch does nothing
                            // and shows no message.
                            if (FinalVideoSource_1 != null || FinalVideoSource_2 != null)

                            {

                                // fOcrImageText(false) checks the first device and
                                // fOcrImageText(true) the second. The four combinations of the two
                                // results pick which device gets the command and which name the
                                // dialog shows.
                                bool bTempOcrImageText1 = fOcrImageText(false);

                                bool bTempOcrImageText2 = fOcrImageText(true);



                                if (bTempOcrImageText1 && !bTempOcrImageText2)

                                {

                                    TemperatureForm TF = new TemperatureForm();

                                    TF.lbl_Device_Name.Text = CommonClass.G_SCOPE_DEVICE_NAME_1;





                                    // This buffer holds the same bytes that fSendUVC(1) builds. It
                                    // is sent directly, without fSendUVC's running-process check,
                                    // and always to EvaPID_1 whatever iVideoImageSelect is. The
                                    // return code is not checked.
                                    byte[] bytes4 = new byte[4];

                                    bytes4[0] = 0;

                                    bytes4[1] = 0;

                                    bytes4[2] = 0;

                                    bytes4[3] = 0x25;

                                    // fEvaIDLoad releases and probes the IDs again just before the
                                    // send, so EvaPID_1 holds the current result of that probe.
                                    fEvaIDLoad();

                                    int iResult = CommonClass.sendExtensionUnitCommandWithID(CommonClass.UVC_EVA_SNAP_CONTROL_D, 1, bytes4, 4, CommonClass.EvaPID_1);



                                    TF.ShowDialog();

                                }

                                else if (!bTempOcrImageText1 & bTempOcrImageText2)

                                {

                                    TemperatureForm TF = new TemperatureForm();

                                    TF.lbl_Device_Name.Text = CommonClass.G_SCOPE_DEVICE_NAME_2;



                                    byte[] bytes4 = new byte[4];

                                    bytes4[0] = 0;

                                    bytes4[1] = 0;

                                    bytes4[2] = 0;

                                    bytes4[3] = 0x25;

                                    fEvaIDLoad();

                                    // Same send as the first-device case, but aimed at EvaPID_2,
                                    // the second ID found by fEvaIDLoad.
                                    int iResult = CommonClass.sendExtensionUnitCommandWithID(CommonClass.UVC_EVA_SNAP_CONTROL_D, 1, bytes4, 4, CommonClass.EvaPID_2);



                                    TF.ShowDialog();

                                }

                                else if (bTempOcrImageText1 & bTempOcrImageText2)

                                {

                                    // When both devices return text, the selected device decides
                                    // the dialog's name. fSendUVC(1) does the ID probe itself in
                                    // this flag state.
                                    TemperatureForm TF = new TemperatureForm();

                                    if (iVideoImageSelect == 1)

                                    {

                                        fSendUVC(1);

                                        TF.lbl_Device_Name.Text = CommonClass.G_SCOPE_DEVICE_NAME_1;

                                    }

                                    else if (iVideoImageSelect == 2)

                                    {

                                        fSendUVC(1);

                                        TF.lbl_Device_Name.Text = CommonClass.G_SCOPE_DEVICE_NAME_2;

                                    }

                                    TF.ShowDialog();



                                }

                                else if (!bTempOcrImageText1 && !bTempOcrImageText2)

                                    MessageBox.Show(LanguageClass.TNoTemp, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);



                            }

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_12"://실시간



                    // Real-time mode needs device 1 or 2 selected and bVideoDevice_0 false. It
                    // then shuts down the video like the settings path, but leaves bReMe and the
                    // communication process as they are.
                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            bVideoDevice_0 = true;

                            bVideoDevice_1 = true;

                            bVideoDevice_2 = true;

                            VideoStop();



                            tim_RealTimer_Back.Enabled = false;

                            prc = new Process();//프로그램 실행시킴

                            prc.StartInfo.FileName = "FenveTra.exe";

                            try

                            {

                                prc.Start();

                            }

                            catch

                            {

                            }



                            fControlEnabled(false);

                            tim_Measurement.Interval = 1000;

                            tim_Measurement.Enabled = true;

                            CommonClass.Write("Setting", "Measurement", "1");

                            // CMDe is written as "1" here and as "0" by the settings button; the
                            // two paths otherwise write the same Measurement value.
                            CommonClass.Write("Setting", "CMDe", "1");

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                // The four-screen layout shows previews 5 and 6, and preview 4 only while
                // FinalVideoSource_2 is null.
                case "btn_Main_Toolbar_13"://화면4개



                    fCapVisible();

                    iOneTwoFour = 4;



                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_20.bmp");

                    btn_Main_Toolbar_9.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_9.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_n_19.bmp");

                    btn_Main_Toolbar_8.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_8.BackgroundImage = bitmap;

                    bitmap = new Bitmap(strReFilePath + "top\\Btn_o_21.bmp");

                    btn_Main_Toolbar_13.BackgroundImage?.Dispose();
                    btn_Main_Toolbar_13.BackgroundImage = bitmap;



                    iPicOneTwoFour = 4;

                    if (FinalVideoSource_2 == null)

                        pic_Main_Preview_4.Visible = true;

                    pic_Main_Preview_5.Visible = true;

                    pic_Main_Preview_6.Visible = true;

                    fPictureView();

                    break;

                case "btn_Main_Toolbar_14"://LED On Off

                    if (iVideoImageSelect == 1 || iVideoImageSelect == 2)

                    {

                        fCapVisible();

                        if (!bVideoDevice_0)

                        {

                            // bLEDOnOff keeps one state per device and is indexed directly by
                            // iVideoImageSelect (1 or 2), so it needs at least three slots. Each
                            // click flips the state and sends code 5 to switch on or code 6 to
                            // switch off.
                            if (!bLEDOnOff[iVideoImageSelect])

                            {

                                bLEDOnOff[iVideoImageSelect] = true;

                                // The button image and tooltip are changed before the command is
                                // sent, so they show the new state even if the send does nothing.
                                bitmap = new Bitmap(strReFilePath + "top\\Btn_o_6.bmp");

                                btn_Main_Toolbar_14.BackgroundImage?.Dispose();
                                btn_Main_Toolbar_14.BackgroundImage = bitmap;

                                toolTip1.SetToolTip(btn_Main_Toolbar_14, "LED On");

                                fSendUVC(5);

                            }

                            else if (bLEDOnOff[iVideoImageSelect])

                            {

                                bLEDOnOff[iVideoImageSelect] = false;

                                bitmap = new Bitmap(strReFilePath + "top\\Btn_n_6.bmp");

                                btn_Main_Toolbar_14.BackgroundImage?.Dispose();
                                btn_Main_Toolbar_14.BackgroundImage = bitmap;

                                toolTip1.SetToolTip(btn_Main_Toolbar_14, "LED Off");

                                fSendUVC(6);

                            }

                        }

                    }

                    else

                        MessageBox.Show(LanguageClass.TDeviceSelect, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                    break;

                case "btn_Main_Toolbar_15"://정보 보기

                    // The about dialog is modal, so the form waits until it is closed.
                    abo = new AboutForm();

                    abo.ShowDialog();

                    break;

            }

        }

        /// <summary>
        /// Sends only while a process named "CommunicationModule" is running; otherwise every iT
        /// value does nothing. Code 4 reads stored zoom data into the labels instead of sending.
        /// Every other code sets the last buffer byte and sends the buffer. A code with no mapping
        /// leaves that byte at its default 0 and still sends.
        /// </summary>
        private void fSendUVC(int iT)

        {

            if (CommonClass.fProcessExe("CommunicationModule"))

            {

                int iResult;

                string strZI = "";

                byte[] bytes4 = new byte[4];

                bytes4[0] = 0;

                bytes4[1] = 0;

                bytes4[2] = 0;

                if (iT == 1)

                    bytes4[3] = 0x25;

                else if (iT == 2)

                    bytes4[3] = 0x28;

                else if (iT == 3)

                    bytes4[3] = 0x29;

                else if (iT == 5)

                    bytes4[3] = 0x10;

                else if (iT == 6)

                    bytes4[3] = 0x12;

                else if (iT == 8)

                    bytes4[3] = 0x14;

                else if (iT == 7)

                    bytes4[3] = 0x00;

                else if (iT == 9)

                    bytes4[3] = 0x01;

                else if (iT == 4)

                    bytes4[3] = 0x0C;





                // The target ID follows iVideoImageSelect: 1 sends to EvaPID_1 and 2 to EvaPID_2.
                // Other selections send nothing. The IDs are probed again only in the dual-device
                // flag state. The result code is not used.
                if (iT != 4)

                {

                    if (iVideoImageSelect == 1)

                    {

                        if (!bVideoDevice_0 && !bVideoDevice_1 && bVideoDevice_2)

                            fEvaIDLoad();

                        iResult = CommonClass.sendExtensionUnitCommandWithID(CommonClass.UVC_EVA_SNAP_CONTROL_D, 1, bytes4, 4, CommonClass.EvaPID_1);

                    }

                    else if (iVideoImageSelect == 2)

                    {

                        if (!bVideoDevice_0 && !bVideoDevice_1 && bVideoDevice_2)

                            fEvaIDLoad();

                        iResult = CommonClass.sendExtensionUnitCommandWithID(CommonClass.UVC_EVA_SNAP_CONTROL_D, 1, bytes4, 4, CommonClass.EvaPID_2);

                    }

                }

                else

                {

                    // In the single-device state, code 4 reads "1-ZoomPoint". The last character
                    // becomes the mode in strSybeViaMode[0]. The label drops one trailing
                    // character, or two when the text contains "Cap". For example, a 6-character
                    // value holding "Cap" gives a 4-character label.
                    if (!bVideoDevice_0 && bVideoDevice_1 && !bVideoDevice_2)

                    {

                        strZI = ByteArrayToString(CommonClass.Read("Setting", "1-ZoomPoint", "0"), false);

                        // ByteArrayToString gives an empty string for a mode it does not know,
                        // so each branch checks the length before calling Substring.
                        if (strZI.Length > 1)

                        {

                            strSybeViaMode[0] = strZI.Substring(strZI.Length - 1, 1);



                            if (strZI.Contains("Cap"))

                                lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 2);

                            else

                                lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 1);



                            // The stored add-image data is loaded only while device 1 is the
                            // selected one.
                            if (iVideoImageSelect == 1)

                                ByteRealAddImage(CommonClass.Read("Setting", "1-AddImage", "0"));

                        }

                    }

                    else if (!bVideoDevice_0 && !bVideoDevice_1 && bVideoDevice_2)

                    {

                        // In the dual-device state with the one-screen layout, only device 1 is
                        // refreshed, and bDeviceCon is reset to false so that the next
                        // multi-screen call starts again from device 1.
                        if (iPicOneTwoFour == 1)

                        {

                            strZI = ByteArrayToString(CommonClass.Read("Setting", "1-ZoomPoint", "0"), false);

                            if (strZI.Length > 1)

                            {

                                strSybeViaMode[0] = strZI.Substring(strZI.Length - 1, 1);

                                if (strZI.Contains("Cap"))

                                    lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 2);

                                else

                                    lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 1);

                                if (iVideoImageSelect == 1)

                                    ByteRealAddImage(CommonClass.Read("Setting", "1-AddImage", "0"));

                            }



                            bDeviceCon = false;

                        }

                        else

                        {





                            // In multi-screen layouts, bDeviceCon makes successive calls take
                            // turns. A call with it false refreshes device 1. A call with it true
                            // refreshes device 2 and resets it.
                            if (!bDeviceCon)

                            {

                                strZI = ByteArrayToString(CommonClass.Read("Setting", "1-ZoomPoint", "0"), false);

                                if (strZI.Length > 1)

                                {

                                    strSybeViaMode[0] = strZI.Substring(strZI.Length - 1, 1);

                                    if (strZI.Contains("Cap"))

                                        lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 2);

                                    else

                                        lbl_Device_Zoom_1.Text = strZI.Substring(0, strZI.Length - 1);



                                    if (iVideoImageSelect == 1)

                                        ByteRealAddImage(CommonClass.Read("Setting", "1-AddImage", "0"));

                                }



                                // bDeviceCon moves to the device 2 turn only when bDisconnected is
                                // true. Otherwise both device 2 labels read "Disconnected" and the
                                // next call refreshes device 1 again.
                                if (bDisconnected)

                                {

                                    bDeviceCon = true;

                                }

                                else

                                {

                                    bDeviceCon = false;

                                    lbl_Device_Name_2.Text = "Disconnected";

                                    lbl_Device_Zoom_2.Text = "Disconnected";

                                }

                            }

                            else

                            {

                                // When FinalVideoSource_2 is null, the device 2 zoom label is
                                // cleared and no settings are read. Either way bDeviceCon returns
                                // to false afterwards.
                                if (FinalVideoSource_2 != null)

                                {

                                    // The true flag makes ByteArrayToString read the value for the
                                    // second device, and the mode goes into strSybeViaMode[1].
                                    strZI = ByteArrayToString(CommonClass.Read("Setting", "2-ZoomPoint", "0"), true);

                                    if (strZI.Length > 1)

                                    {

                                        strSybeViaMode[1] = strZI.Substring(strZI.Length - 1, 1);

                                        if (strZI.Contains("Cap"))

                                            lbl_Device_Zoom_2.Text = strZI.Substring(0, strZI.Length - 2);

                                        else

                                            lbl_Device_Zoom_2.Text = strZI.Substring(0, strZI.Length - 1);



                                        if (iVideoImageSelect == 2)

                                            ByteRealAddImage(CommonClass.Read("Setting", "2-AddImage", "0"));

                                    }

                                }

                                else

                                    lbl_Device_Zoom_2.Text = "";



                                bDeviceCon = false;

                            }

                        }

                    }





                }

            }

        }

        /// <summary>
        /// Does nothing unless the capture preview is visible. When it is, the preview and both
        /// "Capturing" labels are hidden together.
        /// </summary>
        private void fCapVisible()

        {

            if (pic_Capture_Viwe.Visible)

            {

                pic_Capture_Viwe.Visible = false;

                lbl_Pre_Caturing_1.Visible = false;

                lbl_Pre_Caturing_2.Visible = false;



            }

        }

        /// <summary>
        /// BitConverter.ToString writes each byte as two uppercase hex digits joined by '-'. For
        /// example, bytes {0x12, 0x0A} give "12-0A", and "12" is stored as the type for the device
        /// chosen by bType: false for device 1, true for device 2.
        /// </summary>
        private void ByteToString_Type(byte[] ba, bool bType)

        {

            string strHex;

            string[] strParts;

            strHex = BitConverter.ToString(ba);

            strParts = strHex.Split('-');

            // The type is taken only when the second hex byte is 0A. Otherwise the stored type
            // stays unchanged. The array needs at least two bytes, or indexing strParts[1] throws.
            if (strParts[1] == "0A")

            {

                if (!bType)

                    CommonClass.G_SCOPE_Type_1 = strParts[0];

                else

                    CommonClass.G_SCOPE_Type_2 = strParts[0];

            }

        }

        /// <summary>
        /// Returns the second byte as two hex digits. For example, {0x01, 0x3F} gives "3F". The
        /// array needs at least two bytes: an empty or one-byte array leaves too few parts after
        /// the split, and strParts[1] throws.
        /// </summary>
        private string ByteToString_Ver(byte[] ba)

        {

            string strVer = "-1";

            string strHex;

            string[] strParts;

            strHex = BitConverter.ToString(ba);

            strParts = strHex.Split('-');

            strVer = strParts[1];

            return strVer;

        }

        /// <summary>
        /// Releases both current IDs, then probes IDs 89 through 95 (88 + i for i from 1 to 7). An
        /// ID counts as found when createInstanceEVA returns 0 or more and isConnectedEVA returns
        /// more than 0. Both results are saved to settings.
        /// </summary>
        private void fEvaIDLoad()

        {

            int iResult;

            int iFirstFound = 0;

            iResult = CommonClass.releaseEVA(CommonClass.EvaPID_1);

            iResult = CommonClass.releaseEVA(CommonClass.EvaPID_2);



            // Each ID is written to EvaPID_1 before it is probed, so when nothing is found,
            // EvaPID_1 ends at 95, the last ID tried.
            for (int i = 1; i < 8; i++)

            {

                CommonClass.EvaPID_1 = 88 + i;

                iResult = CommonClass.createInstanceEVA(CommonClass.EvaPID_1);

                if (iResult >= 0)

                {

                    iResult = CommonClass.isConnectedEVA(CommonClass.EvaPID_1);

                    if (iResult > 0)

                    {

                        iFirstFound = i;

                        break;

                    }

                }

            }

            // When the first loop finds nothing, iFirstFound stays 0 and this loop rescans from ID 89.
            for (int i = iFirstFound + 1; i < 8; i++)

            {

                // The second search starts just after the first hit. For example, a hit at 90
                // makes it scan 91 to 95. A hit at 95 makes this loop run zero times, so EvaPID_2
                // keeps the value it had on entry.
                CommonClass.EvaPID_2 = 88 + i;

                iResult = CommonClass.createInstanceEVA(CommonClass.EvaPID_2);

                if (iResult >= 0)

                {

                    iResult = CommonClass.isConnectedEVA(CommonClass.EvaPID_2);

                    if (iResult > 0)

                    {

                        break;

                    }

                }

            }

            CommonClass.Write("Setting", "EvaPID_1", CommonClass.EvaPID_1.ToString());

            CommonClass.Write("Setting", "EvaPID_2", CommonClass.EvaPID_2.ToString());

        }

        /// <summary>
        /// Records a new image entry for the current time, then shows a month in SelectMonth: next
        /// month when fPreMonth() is true, otherwise the current one.
        /// </summary>
        private void fImageSaveImageAdd()

        {



            DateTime dateTime = DateTime.Now;

            // iImageCount is incremented here, while fImageVideoLoad rebuilds it from the files on
            // disk.
            iImageCount++;



            // The timestamp passed here is taken once at entry. The month choice below reads the
            // clock again.
            fImageVideoSaveCreate(dateTime, "\\Image");



            if (fPreMonth())

                dateTimeA = System.DateTime.Now.AddMonths(1);

            else

                dateTimeA = System.DateTime.Now;



            SelectMonth(dateTimeA);

        }

        /// <summary>
        /// Same flow as fImageSaveImageAdd, but the entry is created under the Video folder.
        /// </summary>
        private void fImageSaveVideoAdd()

        {

            DateTime dateTime = DateTime.Now;

            iImageCount++;

            fImageVideoSaveCreate(dateTime, "\\Video");

            if (fPreMonth())

                dateTimeA = System.DateTime.Now.AddMonths(1);

            else

                dateTimeA = System.DateTime.Now;



            SelectMonth(dateTimeA);

        }



        //6개 사진 위치 변경

        private void fImageVideoLoad(string strDate)

        {

            // Builds the file list for strDate. strDate must have at least three '-'-separated
            // parts a-b-c, which map to the folders a\b\c under Image and Video. Images and videos
            // are merged into one list, sorted, and shown in the first page of six slots.
            string strTi;

            string strNa;

            string[] strDateParts;



            System.IO.DirectoryInfo DI;

            string str_sPath;



            // Clears slots 0 to 4999, so both shared arrays must hold at least 5000 entries.
            // Cleared slots read as "", which is how fImageControlView recognizes empty slots.
            for (int i = 0; i < 5000; i++)

            {

                strArrayAllPath[i] = "";

                strArrayFilename[i] = "";

            }



            strSelectDate = strDate;

            iImageCount = 0;



            strDateParts = strDate.Split('-');

            str_sPath = System.Windows.Forms.Application.StartupPath + "\\\\Valmelin\\\\Image\\\\" + strDateParts[0] + "\\" + strDateParts[1] + "\\" + strDateParts[2];

            DI = new DirectoryInfo(str_sPath);



            if (DI.Exists)

            {

                // Image files qualify when the name contains .png, .jpg, .bmp or .gif in all
                // lowercase or all uppercase, anywhere in the name, so mixed case such as ".Png"
                // is skipped. The name must also split into exactly 10 parts on '-', which means
                // nine hyphens.
                System.IO.FileInfo[] fii = DI.GetFiles("*.*");

                if (fii.Length != 0)

                {

                    foreach (System.IO.FileInfo tempfi in DI.GetFiles("*.*"))

                    {

                        if (tempfi.Name.Contains(".PNG") == true || tempfi.Name.Contains(".png") == true || tempfi.Name.Contains(".JPG") == true ||

                            tempfi.Name.Contains(".jpg") == true || tempfi.Name.Contains(".BMP") == true || tempfi.Name.Contains(".bmp") == true ||

                            tempfi.Name.Contains(".GIF") == true || tempfi.Name.Contains(".gif") == true)

                        {

                            string[] strTemp = tempfi.Name.Split('-');

                            if (strTemp.Length == 10)

                            {

                                // The count is incremented before the store, so entries fill
                                // indexes 1 to iImageCount and index 0 stays empty.
                                iImageCount++;

                                strSaveFileAllPath = str_sPath + "\\" + tempfi.Name;



                                strArrayFilename[iImageCount] = tempfi.Name;

                                strArrayAllPath[iImageCount] = strSaveFileAllPath;



                            }



                        }

                    }

                }



            }



            str_sPath = System.Windows.Forms.Application.StartupPath + "\\\\Valmelin\\\\Video\\\\" + strDateParts[0] + "\\" + strDateParts[1] + "\\" + strDateParts[2];

            DI = new DirectoryInfo(str_sPath);



            if (DI.Exists)

            {

                // The video folder is searched only with the "*.png" pattern. The same ten-part
                // name check applies, and the entries go on after the image entries in the same
                // arrays.
                System.IO.FileInfo[] fii = DI.GetFiles("*.png");

                if (fii.Length != 0)

                {

                    foreach (System.IO.FileInfo tempfi in DI.GetFiles("*.png"))

                    {



                        string[] strTemp = tempfi.Name.Split('-');



                        if (strTemp.Length == 10)

                        {

                            iImageCount++;

                            strSaveFileAllPath = str_sPath + "\\" + tempfi.Name;

                            strArrayFilename[iImageCount] = tempfi.Name;

                            strArrayAllPath[iImageCount] = strSaveFileAllPath;

                        }





                    }

                }





            }



            // Exchange sort over indexes 1 to iImageCount. For each name, characters 11 to 18 are
            // split on '-' and the first three parts are joined into a number. For example,
            // "14-05-09" becomes 140509. Larger numbers move toward index 1. A name shorter than
            // 19 characters, with fewer than two '-' in that range, or with non-digits there,
            // throws.
            for (int j = 1; j < iImageCount; j++)

            {

                for (int i = j + 1; i <= iImageCount; i++)

                {

                    strTi = strArrayFilename[i].Substring(11, 8);

                    string[] strCha1 = strTi.Split('-');

                    double doublenum1 = System.Convert.ToDouble(strCha1[0] + strCha1[1] + strCha1[2]);



                    strTi = strArrayFilename[j].Substring(11, 8);

                    string[] strCha2 = strTi.Split('-');

                    double doublenum2 = System.Convert.ToDouble(strCha2[0] + strCha2[1] + strCha2[2]);



                    if (doublenum2 < doublenum1)

                    {

                        // The path and the name are swapped together, so index i of both arrays
                        // always refers to the same file.
                        strNa = strArrayAllPath[i];

                        strTi = strArrayFilename[i];



                        strArrayAllPath[i] = strArrayAllPath[j];

                        strArrayFilename[i] = strArrayFilename[j];



                        strArrayAllPath[j] = strNa;

                        strArrayFilename[j] = strTi;

                    }



                }

            }



            // Works out the pages of six entries. For example, 14 files give D = 2, M = 2 and T =
            // 3 pages; 12 files give T = 2; no files give T = 0.
            iView_Image_Index = 0;

            iView_Image_D = iImageCount / 6;

            iView_Image_M = iImageCount % 6;

            if (iView_Image_M > 0)

                iView_Image_T = iView_Image_D + 1;

            else

                iView_Image_T = iView_Image_D;



            // The view is reset to page 1: links labelled 1 to 5, page counters set to 1, and the
            // controls reset before the slots are filled.
            fLinkLabelView(1);

            iView_Image_I = 1;

            iView_Image_L = 1;

            fImage_G_Index(iView_Image_L);

            fImageControlInit();



            // With iView_Image_Index at 0, slots 1 to 6 get entries 1 to 6. Slots past iImageCount
            // hit cleared entries and are skipped.
            for (int k = 1; k <= 6; k++)

                fImageControlView(k, k + iView_Image_Index);



            // The large preview is cleared. fPicLblBac then gets 1 when at least one file was
            // found and 0 when none were.
            pic_Select_PictureBox.Image = null;

            if (iImageCount > 0)

                fPicLblBac(1);

            else

                fPicLblBac(0);

        }

        /// <summary>
        /// Maps slot 1 to 6 to its picture box and label, and loads the image at iImage_Index with
        /// GetCopyImage. A null or empty name, or a slot number outside 1 to 6, leaves every
        /// control as it is.
        /// </summary>
        private void fImageControlView(int iPic_Index, int iImage_Index)

        {

            if (strArrayFilename[iImage_Index] != null && strArrayFilename[iImage_Index] != "")

            {

                if (iPic_Index == 1)

                {



                    pic_Picture_ImageView_1.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_1.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_1.Text = fPicLabelView(iImage_Index);



                }

                else if (iPic_Index == 2)

                {

                    pic_Picture_ImageView_2.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_2.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_2.Text = fPicLabelView(iImage_Index);



                }

                else if (iPic_Index == 3)

                {

                    pic_Picture_ImageView_3.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_3.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_3.Text = fPicLabelView(iImage_Index);

                }

                else if (iPic_Index == 4)

                {

                    pic_Picture_ImageView_4.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_4.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_4.Text = fPicLabelView(iImage_Index);

                }

                else if (iPic_Index == 5)

                {

                    pic_Picture_ImageView_5.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_5.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_5.Text = fPicLabelView(iImage_Index);

                }

                else if (iPic_Index == 6)

                {

                    pic_Picture_ImageView_6.BorderStyle = BorderStyle.None;

                    pic_Picture_ImageView_6.Image = GetCopyImage(strArrayAllPath[iImage_Index]);

                    lbl_Picture_ImageView_6.Text = fPicLabelView(iImage_Index);

                }

            }

        }

        /// <summary>
        /// Labels five page links in a row, starting at iStart.
        /// </summary>
        private void fLinkLabelView(int iStart)

        {/*리마인드 Index*/

            // For example, iStart 6 labels the links 6, 7, 8, 9 and 10.
            Llb_Buttom_Image_1.Text = iStart.ToString();

            Llb_Buttom_Image_2.Text = (iStart + 1).ToString();

            Llb_Buttom_Image_3.Text = (iStart + 2).ToString();

            Llb_Buttom_Image_4.Text = (iStart + 3).ToString();

            Llb_Buttom_Image_5.Text = (iStart + 4).ToString();





        }

        /// <summary>
        /// Colors the link red when page iTempT exists, that is when iTempT ≤ iView_Image_T, and
        /// gray otherwise. For example, with 3 pages, link 3 is red and link 4 gray. With no files,
        /// every link is gray.
        /// </summary>
        private void Lib_Button_I(System.Windows.Forms.LinkLabel linkLabel, int iTempT)

        {

            if (iView_Image_T >= iTempT)

                linkLabel.LinkColor = Color.Red;

            else

                linkLabel.LinkColor = Color.Gray;

        }

    }

}
