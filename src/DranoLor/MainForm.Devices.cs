using AForge.Controls;
using AForge.Video.DirectShow;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing.Imaging;
using AForge.Video;
using System.Runtime.CompilerServices;
using System.Management;
using System.Data;
using ColorSlider;
using Tesseract;
using System.Net.Mail;
using System.Net.Mime;

namespace DranoLor
{
    public partial class MainForm : Form
    {
         void mnu_Nomal_Screen_Item_Click(object sender, EventArgs e)
        {

            if (!bMax)
                WindowState = FormWindowState.Normal;
            else if (bMax)
                WindowState = FormWindowState.Maximized;

            this.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.FormBorderStyle = FormBorderStyle.Sizable;


            bBtnTop = true;
            bBtnLeft = true;
            bBtnButtom = true;
            Bitmap bitmatLogo = null;
#if true
            fCapVisible();
            bitmatLogo = new Bitmap(strReFilePath + @"display-icon-left.png");
            btn_Main_Left.BackgroundImage?.Dispose();
            btn_Main_Left.BackgroundImage = bitmatLogo;
            bitmatLogo = new Bitmap(strReFilePath + @"display-icon-up.png");
            btn_Main_Top.BackgroundImage?.Dispose();
            btn_Main_Top.BackgroundImage = bitmatLogo;
            bitmatLogo = new Bitmap(strReFilePath + @"display-icon-down.png");
            btn_Main_Buttom.BackgroundImage?.Dispose();
            btn_Main_Buttom.BackgroundImage = bitmatLogo;
                      
            btn_Main_Buttom.Visible = true;
            btn_Main_Left.Visible = true;
            btn_Main_Top.Visible = true;

            FullScreen = false;
            fControlResizeVisible("top");
            fControlResizeVisible("left");
            fControlResizeVisible("buttom");
#endif
        }

         void pic_Main_Preview_1_Click(object sender, EventArgs e)
        {
            if (!bVideoDevice_0)
            {
                if ((bVideoDevice_1 || bVideoDevice_2))
                {
                    fStyleBorder(1, 0, 0);

                    iRecordSelect = 0;

                    fEffectLoad(1);
                }
            }
        }

         void pic_Main_Preview_2_Click(object sender, EventArgs e)
        {
            if (!bVideoDevice_0)
            {
                if (bVideoDevice_2 && bDisconnected)
                {
                    fStyleBorder(2, 0, 0);

                    iRecordSelect = 1;

                    fEffectLoad(2);
                }
            }
        }

         void pic_Main_Preview_2_MouseDown(object sender, MouseEventArgs e)
        {
            if (FullScreen)
            {
                if (e.Button == MouseButtons.Right)
                {
                    mnu_Nomal_Screen_Item.Visible = true;
                    mnu_Disconnet.Visible = false;
                    mnu_Nomal_Screen.Show(Cursor.Position.X, Cursor.Position.Y);
                }
                else
                    return;
            }
            else
            {
                if (e.Button == MouseButtons.Right)
                {

                    mnu_Nomal_Screen_Item.Visible = false;

                    if (iPicOneTwoFour != 1)
                    {
                        mnu_Disconnet.Text = LanguageClass.MMenuDisCon;

                        if (bDeviceRight_2)
                            mnu_Disconnet.Visible = true;
                        else
                            mnu_Disconnet.Visible = false;

                        mnu_Nomal_Screen.Show(Cursor.Position.X, Cursor.Position.Y);
                    }
                    else
                        mnu_Disconnet.Visible = false;
                }
            }
        }

        private void fEffectLoad(int Iindex)
        {
            try
            {
                VideoProcAmpFlags flags;
                int LDefaultValue = 1;
                int LStepValue = 0;

                if (Iindex == 1)
                {

                    FinalVideoSource_1.GetVideoPropertyRange(VideoProcAmpProperty.Brightness, out iMinBrightness, out iMaxBrightness, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_1.GetVideoProperty(VideoProcAmpProperty.Brightness, out iBrightness_1, out flags);

                    wtb_Image_Brightness.Minimum = iMinBrightness;
                    wtb_Image_Brightness.Maximum = iMaxBrightness;
                    wtb_Image_Brightness.Value = iBrightness_1;
                    lbl_Image_Brightness.Text = string.Format("{0:000}", wtb_Image_Brightness.Value);

                    FinalVideoSource_1.GetVideoPropertyRange(VideoProcAmpProperty.Contrast, out iMinContrast, out iMaxContrast, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_1.GetVideoProperty(VideoProcAmpProperty.Contrast, out iContrast_1, out flags);

                    wtb_Image_Contrast.Minimum = iMinContrast;
                    wtb_Image_Contrast.Maximum = iMaxContrast;
                    wtb_Image_Contrast.Value = iContrast_1;
                    lbl_Image_Contrast.Text = string.Format("{0:000}", wtb_Image_Contrast.Value);


                    FinalVideoSource_1.GetVideoPropertyRange(VideoProcAmpProperty.Hue, out iMinHue, out iMaxHue, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_1.GetVideoProperty(VideoProcAmpProperty.Hue, out iHue_1, out flags);

                    wtb_Image_Hue.Minimum = iMinHue;
                    wtb_Image_Hue.Maximum = iMaxHue;
                    wtb_Image_Hue.Value = iHue_1;
                    lbl_Image_Hue.Text = string.Format("{0:000}", wtb_Image_Hue.Value);

                    FinalVideoSource_1.GetVideoPropertyRange(VideoProcAmpProperty.Saturation, out iMinSaturation, out iMaxSaturation, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_1.GetVideoProperty(VideoProcAmpProperty.Saturation, out iSaturation_1, out flags);
                    wtb_Image_Saturation.Minimum = iMinSaturation;
                    wtb_Image_Saturation.Maximum = iMaxSaturation;
                    wtb_Image_Saturation.Value = iSaturation_1;
                    lbl_Image_Saturation.Text = string.Format("{0:000}", wtb_Image_Saturation.Value);
                }
                else if (Iindex == 2)
                {
                    FinalVideoSource_2.GetVideoPropertyRange(VideoProcAmpProperty.Brightness, out iMinBrightness, out iMaxBrightness, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_2.GetVideoProperty(VideoProcAmpProperty.Brightness, out iBrightness_2, out flags);

                    wtb_Image_Brightness.Minimum = iMinBrightness;
                    wtb_Image_Brightness.Maximum = iMaxBrightness;
                    wtb_Image_Brightness.Value = iBrightness_2;
                    lbl_Image_Brightness.Text = string.Format("{0:000}", wtb_Image_Brightness.Value);

                    FinalVideoSource_2.GetVideoPropertyRange(VideoProcAmpProperty.Contrast, out iMinContrast, out iMaxContrast, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_2.GetVideoProperty(VideoProcAmpProperty.Contrast, out iContrast_2, out flags);

                    wtb_Image_Contrast.Minimum = iMinContrast;
                    wtb_Image_Contrast.Maximum = iMaxContrast;
                    wtb_Image_Contrast.Value = iContrast_2;
                    lbl_Image_Contrast.Text = string.Format("{0:000}", wtb_Image_Contrast.Value);


                    FinalVideoSource_2.GetVideoPropertyRange(VideoProcAmpProperty.Hue, out iMinHue, out iMaxHue, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_2.GetVideoProperty(VideoProcAmpProperty.Hue, out iHue_2, out flags);

                    wtb_Image_Hue.Minimum = iMinHue;
                    wtb_Image_Hue.Maximum = iMaxHue;
                    wtb_Image_Hue.Value = iHue_2;
                    lbl_Image_Hue.Text = string.Format("{0:000}", wtb_Image_Hue.Value);

                    FinalVideoSource_2.GetVideoPropertyRange(VideoProcAmpProperty.Saturation, out iMinSaturation, out iMaxSaturation, out LDefaultValue, out LStepValue, out flags);
                    FinalVideoSource_2.GetVideoProperty(VideoProcAmpProperty.Saturation, out iSaturation_2, out flags);
                    wtb_Image_Saturation.Minimum = iMinSaturation;
                    wtb_Image_Saturation.Maximum = iMaxSaturation;
                    wtb_Image_Saturation.Value = iSaturation_2;
                    lbl_Image_Saturation.Text = string.Format("{0:000}", wtb_Image_Saturation.Value);
                }
            }
            catch
            {

            }
        }

        #region : 기기이름

        private string fDeviceName(int iPID)
        {
            string strName = "";
            if (iPID == 89) { strName = "Smart G-Scope G1"; }
            else if (iPID == 90) { strName = "Smart G-Scope G2"; }
            else if (iPID == 91) { strName = "Smart G-Scope G3"; }
            else if (iPID == 92) { strName = "Smart G-Scope G4"; }
            else if (iPID == 93) { strName = "Smart G-Scope G5"; }
            else if (iPID == 94) { strName = "Valmelin"; }
            else if (iPID == 95) { strName = "Smart G-Scope G7"; }

            return strName;
        }

        #endregion

        #region : 가상타이머

        void tim_RealTimer_Back_Tick(object sender, EventArgs e)
        {
            VideoCaptureDevices = new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.VideoInputDevice);

            int index = -1;

            iConDeivie_1 = -1;
            iConDeivie_2 = -1;
            int iUvcCount = 0;
            int Temp = -1;
            foreach (FilterInfo UvcDevice in this.VideoCaptureDevices)
            {
                index++;
                if (VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_9059")
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905a") 
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905b")
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905c")
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905d")
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905e")
                    || VideoCaptureDevices[index].MonikerString.Contains("vid_636c&pid_905f"))
                {
                    iUvcCount++;
                    if (iUvcCount == 1)
                        iConDeivie_1 = index;
                    else if (iUvcCount == 2)
                        iConDeivie_2 = index;
                }
            }

            if (iUvcCount >= 2)
            {
                if (VideoCaptureDevices[iConDeivie_1].Name.Substring(0, 1) == "A" || VideoCaptureDevices[iConDeivie_2].Name.Substring(0, 1) == "U")
                {
                    if (VideoCaptureDevices[iConDeivie_2].Name.Trim().Substring(VideoCaptureDevices[iConDeivie_2].Name.Trim().Length - 1, 1) != "7")
                    {
                        if (VideoCaptureDevices[iConDeivie_2].Name.CompareTo(VideoCaptureDevices[iConDeivie_1].Name) > 0)
                        {
                            Temp = iConDeivie_1;
                            iConDeivie_1 = iConDeivie_2;
                            iConDeivie_2 = Temp;
                        }
                    }
                }
            }

            if (iUvcCount <= 0)
            {
                if (!bVideoDevice_0)
                {
                    bVideoDevice_0 = true;
                    bVideoDevice_1 = false;
                    bVideoDevice_2 = false;

                    fStyleBorder(3, 1, 0);

                    VideoStop();

                    fPictureView();

                    lbl_Device_Name_1.Text = "";
                    lbl_Device_Name_2.Text = "";

                    lbl_Device_Zoom_1.Text = "";
                    lbl_Device_Zoom_2.Text = "";

                    strDeviceName_1 = "";
                    strDeviceName_2 = "";

                    iSelectNumber_1 = 9;
                    iSelectNumber_2 = 9;

                    CommonClass.G_SCOPE_DEVICE_NAME_1 = "";
                    CommonClass.G_SCOPE_DEVICE_NAME_2 = "";

                    pic_Main_Preview_3.Visible = true;
                    pic_Main_Preview_4.Visible = true;

                    CommonClass.Write("Setting", "DeviceCount", "0");
                    CommonClass.Write("Setting", "1-Version", "");
                    CommonClass.Write("Setting", "1-Date", "");
                    CommonClass.Write("Setting", "2-Version", "");
                    CommonClass.Write("Setting", "2-Date", "");

                    if (iPicOneTwoFour == 1)
                    {
                        pic_Main_Preview_3.Visible = true;
                        pic_Main_Preview_1.Visible = false;
                        pic_Main_Preview_2.Visible = false;
                        pic_Main_Preview_4.Visible = false;
                        pic_Main_Preview_5.Visible = false;
                        pic_Main_Preview_6.Visible = false;
                    }

                    bTemperature[0] = false;
                    bTemperature[1] = false;

                    bTemperature_1 = false;
                    bTemperature_2 = false;
                    bTemperature_3 = false;
                    bTemperature_4 = false;

                    bVerDate = false;
                    iVerDate = 0;
                    tim_VerDate.Enabled = false;

                    iSameConnected = 0;

                    CommonClass.Write("Setting", "SameConnected", Convert.ToString(iSameConnected));

                    bLEDOnOff[1] = true;
                    bLEDOnOff[2] = true;

                    bDisconnected = true;
                    bDeviceRight_1 = false;
                    bDeviceRight_2 = false;

                    tim_Temperature.Enabled = false;
                }
            }
            else
            {
                if (iUvcCount == 1)
                {
                    if (!bVideoDevice_1)
                    {

                        iRecordSelect = 0;
                        bVideoDevice_0 = false;
                        bVideoDevice_1 = true;
                        bVideoDevice_2 = false;

                        CommonClass.Write("Setting", "DeviceCount", "0");
                        CommonClass.Write("Setting", "1-Version", "");
                        CommonClass.Write("Setting", "1-Date", "");
                        CommonClass.Write("Setting", "2-Version", "");
                        CommonClass.Write("Setting", "2-Date", "");

                        fStyleBorder(1, 0, 0);

                        VideoStop();

                        if (FinalVideoSource_1 == null)
                        {

                            FinalVideoSource_1 = new VideoCaptureDevice(VideoCaptureDevices[iConDeivie_1].MonikerString.ToString());

                            if (iTempIndex < 0 || iTempIndex > 3)
                                FinalVideoSource_1.VideoResolution = FinalVideoSource_1.VideoCapabilities[0];
                            else
                                FinalVideoSource_1.VideoResolution = FinalVideoSource_1.VideoCapabilities[iTempIndex];

                            pic_Main_Preview_1.VideoSource = FinalVideoSource_1;
                            pic_Main_Preview_1.Start();

                            for (int i = 0; i <= 8; i++)
                            {
                                CommonClass.EvaPID_1 = 88 + i;
                                int iResult = CommonClass.createInstanceEVA(CommonClass.EvaPID_1);
                                if (iResult >= 0)
                                {
                                    iResult = CommonClass.isConnectedEVA(CommonClass.EvaPID_1);
                                    if (iResult > 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            strDeviceName_1 = VideoCaptureDevices[iConDeivie_1].Name.Trim();
                            strDeviceName_2 = "";

                            lbl_Device_Name_1.Text = fDeviceName(CommonClass.EvaPID_1).Trim();
                            CommonClass.G_SCOPE_DEVICE_NAME_1 = lbl_Device_Name_1.Text;

                            iSelectNumber_2 = 9;

                            bTemperature[0] = false;
                            bTemperature[1] = false;

                            bVerDate = false;
                            iVerDate = 1;
                            tim_VerDate.Interval = 500;
                            tim_VerDate.Enabled = true;

                            iSameConnected = 0;
                            CommonClass.Write("Setting", "SameConnected", Convert.ToString(iSameConnected));

                            bLEDOnOff[1] = true;

                            tim_Temperature.Interval = 2000;
                            tim_Temperature.Enabled = true;

                            tim_Type.Interval = 2000;
                            tim_Type.Enabled = true;
                        }

                        pic_Main_Preview_3.Visible = false;

                        if (iPicOneTwoFour == 1)
                        {
                            pic_Main_Preview_1.Visible = true;
                            pic_Main_Preview_3.Visible = false;
                            pic_Main_Preview_2.Visible = false;
                            pic_Main_Preview_4.Visible = false;
                            pic_Main_Preview_5.Visible = false;
                            pic_Main_Preview_6.Visible = false;

                            fControlResizeVisible("top");
                            fControlResizeVisible("left");
                            fControlResizeVisible("buttom");
                        }
                        else if (iPicOneTwoFour == 2 || iPicOneTwoFour == 4)
                        {
                            pic_Main_Preview_4.Visible = true;

                            Bitmap bitmatLogo = new Bitmap(strReFilePath + @"display-bg.png");
                            pic_Main_Preview_4.BackgroundImage = bitmatLogo;

                            strSelectimage[2] = CommonClass.Read("Setting", "SelectImage_2", "display-bg.png");
                        }

                        CommonClass.Write("Setting", "DeviceCount", "1");

                        bDisconnected = true;
                        bDeviceRight_2 = true;
                        bDeviceRight_1 = false;

                        lbl_Device_Name_2.Text = "";
                        lbl_Device_Zoom_2.Text = "";
                    }

                    if (FinalVideoSource_1 != null)
                    {
                        fSendUVC(iSelectNumber_1);
                    }
                }
                else if (iUvcCount == 2)
                {
                    int iCount = 0;

                    if (!bVideoDevice_2)
                    {
                        iSelectNumber_1 = 9;
                        iSelectNumber_2 = 9;

                        CommonClass.Write("Setting", "DeviceCount", "0");
                        CommonClass.Write("Setting", "1-Version", "");
                        CommonClass.Write("Setting", "1-Date", "");
                        CommonClass.Write("Setting", "2-Version", "");
                        CommonClass.Write("Setting", "2-Date", "");

                        iRecordSelect = 0;
                        bVideoDevice_0 = false;
                        bVideoDevice_1 = false;
                        bVideoDevice_2 = true;

                        fStyleBorder(1, 0, 0);

                        VideoStop();

                        if (FinalVideoSource_1 == null)
                        {

                            FinalVideoSource_1 = new VideoCaptureDevice(VideoCaptureDevices[iConDeivie_1].MonikerString.ToString());

                            if (iTempIndex < 0 || iTempIndex > 3)
                                FinalVideoSource_1.VideoResolution = FinalVideoSource_1.VideoCapabilities[0];
                            else
                                FinalVideoSource_1.VideoResolution = FinalVideoSource_1.VideoCapabilities[iTempIndex];

                            pic_Main_Preview_1.VideoSource = FinalVideoSource_1;
                            pic_Main_Preview_1.Start();

                            for (int i = 0; i <= 8; i++)
                            {
                                CommonClass.EvaPID_1 = 88 + i;
                                int iResult = CommonClass.createInstanceEVA(CommonClass.EvaPID_1);
                                if (iResult >= 0)
                                {
                                    iResult = CommonClass.isConnectedEVA(CommonClass.EvaPID_1);
                                    if (iResult > 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            strDeviceName_1 = VideoCaptureDevices[iConDeivie_1].Name.Trim();
                            iCount = CommonClass.EvaPID_1;

                            lbl_Device_Name_1.Text = fDeviceName(CommonClass.EvaPID_1).Trim();
                            CommonClass.G_SCOPE_DEVICE_NAME_1 = lbl_Device_Name_1.Text;

                            strSelectimage[1] = "display-bg.png";
                            CommonClass.Write("Setting", "SelectImage_1", strSelectimage[1]);

                            bTemperature[0] = false;
                            bTemperature[1] = false;

                            iSameConnected = 0;
                            CommonClass.Write("Setting", "SameConnected", Convert.ToString(iSameConnected));

                            bLEDOnOff[1] = true;

                            tim_Temperature.Interval = 2000;
                            tim_Temperature.Enabled = true;

                            tim_Type.Interval = 2000;
                            tim_Type.Enabled = true;

                            CommonClass.Write("Setting", "DeviceCount", "1");
                        }

                        pic_Main_Preview_3.Visible = false;
                        pic_Main_Preview_4.Visible = false;

                        if (FinalVideoSource_2 == null && bDisconnected)
                        {
                            FinalVideoSource_2 = new VideoCaptureDevice(VideoCaptureDevices[iConDeivie_2].MonikerString.ToString());

                            if (iTempIndex < 0 || iTempIndex > 3)
                                FinalVideoSource_2.VideoResolution = FinalVideoSource_2.VideoCapabilities[0];
                            else
                                FinalVideoSource_2.VideoResolution = FinalVideoSource_2.VideoCapabilities[iTempIndex];

                            for (int i = 0; i <= 8; i++)
                            {
                                CommonClass.EvaPID_2 = 88 + i;
                                if (CommonClass.EvaPID_2 == iCount)
                                    continue;


                                int iResult = CommonClass.createInstanceEVA(CommonClass.EvaPID_2);
                                if (iResult >= 0)
                                {
                                    iResult = CommonClass.isConnectedEVA(CommonClass.EvaPID_2);
                                    if (iResult > 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (CommonClass.EvaPID_2 >= 96)
                            {
                                VideoStop();

                                lbl_Device_Name_1.Text = "";
                                lbl_Device_Zoom_1.Text = "";

                                bSameConnected = true;
                                iSameConnected = 1;
                                iSelectNumber_1 = 9;
                                iSelectNumber_2 = 9;
                                CommonClass.Write("Setting", "SameConnected", Convert.ToString(iSameConnected));

                                MessageBox.Show(LanguageClass.TDeviceSame, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);

                                tim_RealTimer_Back.Enabled = false;
                                tim_SameConnected.Interval = 1000;
                                tim_SameConnected.Enabled = true;
                            }
                            else
                            {
                                lbl_Device_Name_2.Text = fDeviceName(CommonClass.EvaPID_2).Trim();
                                CommonClass.G_SCOPE_DEVICE_NAME_2 = lbl_Device_Name_2.Text;

                                pic_Main_Preview_2.VideoSource = FinalVideoSource_2;
                                pic_Main_Preview_2.Start();

                                bTemperature[0] = false;
                                bTemperature[1] = false;

                                bVerDate = false;
                                iVerDate = 2;

                                tim_VerDate.Interval = 500;
                                tim_VerDate.Enabled = true;

                                strDeviceName_2 = VideoCaptureDevices[iConDeivie_2].Name.Trim();

                                iSameConnected = 0;
                                CommonClass.Write("Setting", "SameConnected", Convert.ToString(iSameConnected));

                                bLEDOnOff[2] = true;

                                tim_Temperature.Interval = 2000;
                                tim_Temperature.Enabled = true;

                                CommonClass.Write("Setting", "DeviceCount", "2");
                            }
                        }
                        else if (FinalVideoSource_2 == null && !bDisconnected)
                        {
                            Bitmap bitmatLogo = new Bitmap(strReFilePath + @"display-bg.png");
                            pic_Main_Preview_4.BackgroundImage = bitmatLogo;

                            strSelectimage[2] = "display-bg.png";
                            CommonClass.Write("Setting", "SelectImage_2", strSelectimage[2]);

                            pic_Main_Preview_4.Visible = true;

                            iSelectNumber_1 = 9;

                            iVerDate = 1;
                            tim_VerDate.Interval = 500;
                            tim_VerDate.Enabled = true;
                        }
                    }

                    if (FinalVideoSource_1 != null || FinalVideoSource_2 != null)
                    {
                        fSendUVC(iSelectNumber_1);
                    }

                    bDeviceRight_1 = true;
                    bDeviceRight_2 = true;

                }
            }
            if (!bSameConnected)
            {
                tim_RealTimer_Back.Interval = 500;
                tim_RealTimer_Back.Enabled = true;
            }
        }

        #endregion

        #region : 이펙트 기본

        void fEffect()
        {
            if (iVideoImageSelect == 1 || iVideoImageSelect == 2)
                fEffectLoad(iVideoImageSelect);
        }

        #endregion

        #region : 기본데이타

        string ByteArrayToString(string strret, bool bDevice)
        {
            string strHarwareMode = "";

            string data = strret;
            string[] strParts = data.Split('-');
            if (strHexData != strParts[0])
            {
                fCapVisible();
                strHexData = strParts[0];
            }

            int iModeTemp = -1;
            if (data.Trim() != "00-00-00-00" && data.Trim() != "00-00-00-0c" && data.Trim() != "00-00-00-0C" && data.Trim() != "" && data.Trim() != "0")
            {
                iModeTemp = Convert.ToInt32(strParts[1], 16);

                if (!bDevice)
                {
                    CommonClass.G_SCOPE_Zoom_1 = iModeTemp.ToString();
                    CommonClass.G_SCOPE_Point_1 = ((Convert.ToInt32(strParts[0], 16)) & 0xFF).ToString();
                }
                else if (bDevice)
                {
                    CommonClass.G_SCOPE_Zoom_2 = iModeTemp.ToString();
                    CommonClass.G_SCOPE_Point_2 = ((Convert.ToInt32(strParts[0], 16)) & 0xFF).ToString();
                }

                iModeTemp_1 = iModeTemp;
            }
            else
            {
                iModeTemp = iModeTemp_1;
                if (iModeTemp < 0)
                    iModeTemp = 0;
            }

            if (iModeTemp == CommonClass.G_SCOPE_X40_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X40_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X40_MODE;
                    fEffect();
                }

                strHarwareMode = "Zoom : 40X" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X100_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X100_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X100_MODE;
                    fEffect();
                }

                strHarwareMode = "Zoom : 100X" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X180_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X180_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X180_MODE;
                    fEffect();
                }

                strHarwareMode = "Zoom : 180X" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X250_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X250_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X250_MODE;
                    fEffect();
                }

                strHarwareMode = "Zoom : 250X" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X100_E_MODE)
            {

            }
            else if (iModeTemp == CommonClass.G_SCOPE_X40_E_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X40_E_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X40_E_MODE;
                    fEffect();
                }

                strHarwareMode = "OtoScope" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X40_EYE_E_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X40_EYE_E_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X40_EYE_E_MODE;
                    fEffect();
                }

                strHarwareMode = "EyeScope" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_X250_M_MODE)
            {
                if (iModeDef != CommonClass.G_SCOPE_X250_M_MODE)
                {
                    iModeDef = CommonClass.G_SCOPE_X250_M_MODE;
                    tim_Defualt_Effect.Interval = 1000;
                    tim_Defualt_Effect.Enabled = true;
                }
                
                strHarwareMode = "Capillary" + iModeTemp.ToString();
            }
            else if (iModeTemp == CommonClass.G_SCOPE_TEMP_MODE)
            {
                iModeDef = CommonClass.G_SCOPE_TEMP_MODE;
                strHarwareMode = "Temperature" + iModeTemp.ToString();
            }
            return strHarwareMode;
        }

        #endregion

        #region : 기본이미지

        private void ByteRealAddImage(string strret)
        {
            if (strret != null && strret != "")
            {
                string data = strret;
                string[] strParts = data.Split('-');
                if (Convert.ToByte(strParts[1], 16) == 1)
                    bEffectReal = true;
                else
                    bEffectReal = false;

                if (strParts[0].Trim() == "81")
                {
                    btn_Main_Toolbar_2.Enabled = false;

                    if (iVideoImageSelect == 1)
                    {
                        lbl_Pre_Caturing_1.Text = "Capturing";
                        lbl_Pre_Caturing_1.BringToFront();
                        lbl_Pre_Caturing_1.Visible = true;

                        if (!bVideoDevice_0)
                        {
                            if (!bPre_Caturing)
                            {
                                bPre_Caturing = true;
                                fImageSaveImageAdd();
                            }
                        }
                    }
                    else if (iVideoImageSelect == 2)
                    {
                        lbl_Pre_Caturing_2.Text = "Capturing";
                        lbl_Pre_Caturing_2.BringToFront();
                        lbl_Pre_Caturing_2.Visible = true;

                        if (!bVideoDevice_0)
                        {
                            if (!bPre_Caturing)
                            {
                                bPre_Caturing = true;
                                fImageSaveImageAdd();
                            }
                        }
                    }

                    tim_Cature.Interval = 1000;
                    tim_Cature.Enabled = true;
                }
            }
        }

        #endregion

        #region : 영상바이트 변환

        private byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        #endregion

        #region : 프로그램종료

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                pic_Main_Preview_1.SignalToStop();
                pic_Main_Preview_1.WaitForStop();
                pic_Main_Preview_2.SignalToStop();
                pic_Main_Preview_2.WaitForStop();
                VideoCaptureDevices = null;

                CommonClass.Write("Setting", "SelectImage_1", "display-bg.png");
                CommonClass.Write("Setting", "SelectImage_2", "display-bg.png");
                CommonClass.Write("Setting", "SelectImage_3", "display-bg.png");
                CommonClass.Write("Setting", "SelectImage_4", "display-bg.png");

                fProcessKill("Valmelin");
                fProcessKill("G-ScopeM");
                fProcessKill("CommunicationModule");
            }
            catch (NullReferenceException) { }


            if (this.WindowState == FormWindowState.Normal)
            {
                CommonClass.Write("Setting", "MainFormTop", Convert.ToString(this.Top));
                CommonClass.Write("Setting", "MainFormleft", Convert.ToString(this.Left));
                CommonClass.Write("Setting", "MainFormHeight", Convert.ToString(this.Height));
                CommonClass.Write("Setting", "MainFormWidth", Convert.ToString(this.Width));
            }
        }

        #endregion

        #region : 비디오 포기

        private void VideoStop()
        {
            if (FinalVideoSource_1 != null)
            {
                iModeDef = -1;

                pic_Main_Preview_3.Visible = true;

                pic_Main_Preview_1.SignalToStop();
                pic_Main_Preview_1.WaitForStop();

                FinalVideoSource_1 = null;
                bTypeLoad = false;

                CommonClass.releaseEVA(CommonClass.EvaPID_1);
            }

            if (FinalVideoSource_2 != null)
            {
                iModeDef = -1;

                pic_Main_Preview_4.Visible = true;

                pic_Main_Preview_2.SignalToStop();
                pic_Main_Preview_2.WaitForStop();

                FinalVideoSource_2 = null;
                bTypeLoad = false;

                CommonClass.releaseEVA(CommonClass.EvaPID_2);
            }
        }

        #endregion

        void pic_Main_Preview_1_MouseDown(object sender, MouseEventArgs e)
        {
            if (FullScreen)
            {
                if (e.Button == MouseButtons.Right)
                {
                    mnu_Nomal_Screen_Item.Visible = true;
                    mnu_Disconnet.Visible = false;
                    mnu_Nomal_Screen.Visible = true;
                    mnu_Nomal_Screen.Text = LanguageClass.MMenuSize;
                    mnu_Disconnet.Visible = false;
                    mnu_Nomal_Screen.Show(Cursor.Position.X, Cursor.Position.Y);
                }
                else
                    return;
            }
            else
                mnu_Nomal_Screen.Visible = false;
        }


    }
}
