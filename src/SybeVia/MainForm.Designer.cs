using DoubleBufferControl;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace SybeVia
{
    partial class MainForm
    {
        #region Windows Form 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.grp_Device_Name = new System.Windows.Forms.GroupBox();
            this.lbl_Device_Zoom_4 = new System.Windows.Forms.Label();
            this.lbl_Device_Zoom_3 = new System.Windows.Forms.Label();
            this.lbl_Device_Name_4 = new System.Windows.Forms.Label();
            this.lbl_Device_Name_3 = new System.Windows.Forms.Label();
            this.pnlDeviceIcon_3 = new DoubleBufferControl.DoubleBufferPanel();
            this.pnlDeviceIcon_2 = new DoubleBufferControl.DoubleBufferPanel();
            this.lbl_Device_Zoom_2 = new System.Windows.Forms.Label();
            this.lbl_Device_Zoom_1 = new System.Windows.Forms.Label();
            this.lbl_Device_Name_2 = new System.Windows.Forms.Label();
            this.lbl_Device_Name_1 = new System.Windows.Forms.Label();
            this.pnlDeviceIcon_1 = new DoubleBufferControl.DoubleBufferPanel();
            this.pnlDeviceIcon_0 = new DoubleBufferControl.DoubleBufferPanel();
            this.grp_Image_Effect = new System.Windows.Forms.GroupBox();
            this.btnEffectSave = new System.Windows.Forms.Button();
            this.wtb_Image_Saturation = new ColorSlider.ColorSlider();
            this.wtb_Image_Hue = new ColorSlider.ColorSlider();
            this.wtb_Image_Contrast = new ColorSlider.ColorSlider();
            this.wtb_Image_Brightness = new ColorSlider.ColorSlider();
            this.btnEffectDefault = new System.Windows.Forms.Button();
            this.lbl_Image_Saturation = new System.Windows.Forms.Label();
            this.pnlImageEffectTitle = new DoubleBufferControl.DoubleBufferPanel();
            this.lblEffectTitle = new System.Windows.Forms.Label();
            this.lblSaturation = new System.Windows.Forms.Label();
            this.lbl_Image_Hue = new System.Windows.Forms.Label();
            this.lblHue = new System.Windows.Forms.Label();
            this.lbl_Image_Contrast = new System.Windows.Forms.Label();
            this.lblContrast = new System.Windows.Forms.Label();
            this.lbl_Image_Brightness = new System.Windows.Forms.Label();
            this.lblBrightness = new System.Windows.Forms.Label();
            this.mnuScreen = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuNormalScreenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreenRotateItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAutoFocusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMedia = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMediaDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMediaSaveAsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMediaFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grp_Set_GroupBox = new System.Windows.Forms.GroupBox();
            this.btnVideoResolConfigCancel = new System.Windows.Forms.Button();
            this.btnVideoResolConfigConfirm = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tkb_Quality = new System.Windows.Forms.TrackBar();
            this.txt_Quality = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nud_Frame_Interval_P = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nud_Frame_Interval_I = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbVideoResolution = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbVideoFormat = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_LR = new System.Windows.Forms.TextBox();
            this.chk_LR = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nud_Frame_Speed = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.txt_Video_Standard = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tmCapture = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmEffectDefault = new System.Windows.Forms.Timer(this.components);
            this.mnuClearImage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuClearImageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChannel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuChannelControlItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChannelRulerConfigItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmDeviceStatus = new System.Windows.Forms.Timer(this.components);
            this.tmDelayedInit = new System.Windows.Forms.Timer(this.components);
            this.colorDlgRuler = new System.Windows.Forms.ColorDialog();
            this.tmRecIndicator = new System.Windows.Forms.Timer(this.components);
            this.pnlMainBottom = new DoubleBufferControl.DoubleBufferPanel();
            this.lvThumbnail = new System.Windows.Forms.ListView();
            this.pnlMainTop = new DoubleBufferControl.DoubleBufferPanel();
            this.btnMainToolbarRuler = new System.Windows.Forms.Button();
            this.btnMainToolbarRotation = new System.Windows.Forms.Button();
            this.btnMainToolbarInfo = new System.Windows.Forms.Button();
            this.btnMainToolbarLed = new System.Windows.Forms.Button();
            this.btnMainToolbarFourChannel = new System.Windows.Forms.Button();
            this.btnMainToolbarManualMeasure = new System.Windows.Forms.Button();
            this.btnMainToolbarTemp = new System.Windows.Forms.Button();
            this.btnMainToolbarFullScreen = new System.Windows.Forms.Button();
            this.btnMainToolbarTwoChannel = new System.Windows.Forms.Button();
            this.btnMainToolbarCapture = new System.Windows.Forms.Button();
            this.btnMainToolbarRecord = new System.Windows.Forms.Button();
            this.btnMainToolbarAutoMeasure = new System.Windows.Forms.Button();
            this.btnMainToolbarAutoFocus = new System.Windows.Forms.Button();
            this.btnMainToolbarNearFocus = new System.Windows.Forms.Button();
            this.btnMainToolbarFarFocus = new System.Windows.Forms.Button();
            this.btnMainToolbarOneChannel = new System.Windows.Forms.Button();
            this.pnlMainView = new DoubleBufferControl.DoubleBufferPanel();
            this.lblRecIndicator = new System.Windows.Forms.Label();
            this.lblCapturing3 = new System.Windows.Forms.Label();
            this.lblCapturing2 = new System.Windows.Forms.Label();
            this.lblCapturing1 = new System.Windows.Forms.Label();
            this.lblCapturing0 = new System.Windows.Forms.Label();
            this.picMainPreview_0 = new System.Windows.Forms.PictureBox();
            this.picMainPreview_1 = new System.Windows.Forms.PictureBox();
            this.picMainPreview_2 = new System.Windows.Forms.PictureBox();
            this.picMainPreview_3 = new System.Windows.Forms.PictureBox();
            this.btnMainExpandBottom = new System.Windows.Forms.Button();
            this.btnMainExpandLeft = new System.Windows.Forms.Button();
            this.btnMainExpandTop = new System.Windows.Forms.Button();
            this.pnlMainLeft = new DoubleBufferControl.DoubleBufferPanel();
            this.pnl_Input_Image_Size = new DoubleBufferControl.DoubleBufferPanel();
            this.label24 = new System.Windows.Forms.Label();
            this.btn_Main_Input_Size = new System.Windows.Forms.Button();
            this.pnl_cal_User_Month = new DoubleBufferControl.DoubleBufferPanel();
            this.lbMediaMonth = new System.Windows.Forms.ListBox();
            this.lblCalNum_1 = new System.Windows.Forms.Label();
            this.lblCalNum_29 = new System.Windows.Forms.Label();
            this.lblCalNum_35 = new System.Windows.Forms.Label();
            this.lblCalNum_22 = new System.Windows.Forms.Label();
            this.lblCalNum_34 = new System.Windows.Forms.Label();
            this.lblCalNum_28 = new System.Windows.Forms.Label();
            this.lblCalNum_33 = new System.Windows.Forms.Label();
            this.lblCalNum_32 = new System.Windows.Forms.Label();
            this.lblCalNum_27 = new System.Windows.Forms.Label();
            this.lblCalNum_31 = new System.Windows.Forms.Label();
            this.lblCalNum_30 = new System.Windows.Forms.Label();
            this.lblCalNum_26 = new System.Windows.Forms.Label();
            this.lblCalNum_25 = new System.Windows.Forms.Label();
            this.lblCalNum_24 = new System.Windows.Forms.Label();
            this.lblCalNum_23 = new System.Windows.Forms.Label();
            this.lblCalNum_15 = new System.Windows.Forms.Label();
            this.lblCalNum_21 = new System.Windows.Forms.Label();
            this.lblCalNum_8 = new System.Windows.Forms.Label();
            this.lblCalNum_20 = new System.Windows.Forms.Label();
            this.lblCalNum_14 = new System.Windows.Forms.Label();
            this.lblCalNum_19 = new System.Windows.Forms.Label();
            this.lblCalNum_7 = new System.Windows.Forms.Label();
            this.lblCalNum_18 = new System.Windows.Forms.Label();
            this.lblCalNum_13 = new System.Windows.Forms.Label();
            this.lblCalNum_17 = new System.Windows.Forms.Label();
            this.lblCalNum_6 = new System.Windows.Forms.Label();
            this.lblCalNum_16 = new System.Windows.Forms.Label();
            this.lblCalNum_12 = new System.Windows.Forms.Label();
            this.lblCalNum_5 = new System.Windows.Forms.Label();
            this.lblCalNum_11 = new System.Windows.Forms.Label();
            this.lblCalNum_4 = new System.Windows.Forms.Label();
            this.lblCalNum_10 = new System.Windows.Forms.Label();
            this.lblCalNum_3 = new System.Windows.Forms.Label();
            this.lblCalNum_9 = new System.Windows.Forms.Label();
            this.lblCalNum_2 = new System.Windows.Forms.Label();
            this.lblCurrentMonth = new System.Windows.Forms.Label();
            this.pnl_Calendar_Next = new DoubleBufferControl.DoubleBufferPanel();
            this.pnl_Calendar_Previous = new DoubleBufferControl.DoubleBufferPanel();
            this.grp_Device_Name.SuspendLayout();
            this.grp_Image_Effect.SuspendLayout();
            this.pnlImageEffectTitle.SuspendLayout();
            this.mnuScreen.SuspendLayout();
            this.mnuMedia.SuspendLayout();
            this.grp_Set_GroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkb_Quality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Interval_P)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Interval_I)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Speed)).BeginInit();
            this.mnuClearImage.SuspendLayout();
            this.mnuChannel.SuspendLayout();
            this.pnlMainBottom.SuspendLayout();
            this.pnlMainTop.SuspendLayout();
            this.pnlMainView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_3)).BeginInit();
            this.pnlMainLeft.SuspendLayout();
            this.pnl_Input_Image_Size.SuspendLayout();
            this.pnl_cal_User_Month.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Device_Name
            // 
            this.grp_Device_Name.BackColor = System.Drawing.Color.Transparent;
            this.grp_Device_Name.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Zoom_4);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Zoom_3);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Name_4);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Name_3);
            this.grp_Device_Name.Controls.Add(this.pnlDeviceIcon_3);
            this.grp_Device_Name.Controls.Add(this.pnlDeviceIcon_2);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Zoom_2);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Zoom_1);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Name_2);
            this.grp_Device_Name.Controls.Add(this.lbl_Device_Name_1);
            this.grp_Device_Name.Controls.Add(this.pnlDeviceIcon_1);
            this.grp_Device_Name.Controls.Add(this.pnlDeviceIcon_0);
            this.grp_Device_Name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grp_Device_Name.Location = new System.Drawing.Point(11, 57);
            this.grp_Device_Name.Name = "grp_Device_Name";
            this.grp_Device_Name.Size = new System.Drawing.Size(218, 186);
            this.grp_Device_Name.TabIndex = 21;
            this.grp_Device_Name.TabStop = false;
            this.grp_Device_Name.Paint += new System.Windows.Forms.PaintEventHandler(this.grp_Device_Name_Paint);
            // 
            // lbl_Device_Zoom_4
            // 
            this.lbl_Device_Zoom_4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Zoom_4.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Zoom_4.Location = new System.Drawing.Point(70, 160);
            this.lbl_Device_Zoom_4.Name = "lbl_Device_Zoom_4";
            this.lbl_Device_Zoom_4.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Zoom_4.TabIndex = 11;
            this.lbl_Device_Zoom_4.Text = "Zoom";
            this.lbl_Device_Zoom_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Zoom_3
            // 
            this.lbl_Device_Zoom_3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Zoom_3.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Zoom_3.Location = new System.Drawing.Point(71, 117);
            this.lbl_Device_Zoom_3.Name = "lbl_Device_Zoom_3";
            this.lbl_Device_Zoom_3.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Zoom_3.TabIndex = 10;
            this.lbl_Device_Zoom_3.Text = "Zoom";
            this.lbl_Device_Zoom_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Name_4
            // 
            this.lbl_Device_Name_4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Name_4.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Name_4.Location = new System.Drawing.Point(70, 142);
            this.lbl_Device_Name_4.Name = "lbl_Device_Name_4";
            this.lbl_Device_Name_4.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Name_4.TabIndex = 9;
            this.lbl_Device_Name_4.Text = "Valmelin";
            this.lbl_Device_Name_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Name_3
            // 
            this.lbl_Device_Name_3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Name_3.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Name_3.Location = new System.Drawing.Point(70, 98);
            this.lbl_Device_Name_3.Name = "lbl_Device_Name_3";
            this.lbl_Device_Name_3.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Name_3.TabIndex = 8;
            this.lbl_Device_Name_3.Text = "Valmelin";
            this.lbl_Device_Name_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlDeviceIcon_3
            // 
            this.pnlDeviceIcon_3.AutoSize = true;
            this.pnlDeviceIcon_3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDeviceIcon_3.BackgroundImage")));
            this.pnlDeviceIcon_3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDeviceIcon_3.Location = new System.Drawing.Point(13, 149);
            this.pnlDeviceIcon_3.Name = "pnlDeviceIcon_3";
            this.pnlDeviceIcon_3.Size = new System.Drawing.Size(50, 25);
            this.pnlDeviceIcon_3.TabIndex = 7;
            // 
            // pnlDeviceIcon_2
            // 
            this.pnlDeviceIcon_2.AutoSize = true;
            this.pnlDeviceIcon_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDeviceIcon_2.BackgroundImage")));
            this.pnlDeviceIcon_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDeviceIcon_2.Location = new System.Drawing.Point(13, 106);
            this.pnlDeviceIcon_2.Name = "pnlDeviceIcon_2";
            this.pnlDeviceIcon_2.Size = new System.Drawing.Size(50, 25);
            this.pnlDeviceIcon_2.TabIndex = 6;
            // 
            // lbl_Device_Zoom_2
            // 
            this.lbl_Device_Zoom_2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Zoom_2.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Zoom_2.Location = new System.Drawing.Point(70, 74);
            this.lbl_Device_Zoom_2.Name = "lbl_Device_Zoom_2";
            this.lbl_Device_Zoom_2.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Zoom_2.TabIndex = 5;
            this.lbl_Device_Zoom_2.Text = "Zoom";
            this.lbl_Device_Zoom_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Zoom_1
            // 
            this.lbl_Device_Zoom_1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Zoom_1.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Zoom_1.Location = new System.Drawing.Point(70, 31);
            this.lbl_Device_Zoom_1.Name = "lbl_Device_Zoom_1";
            this.lbl_Device_Zoom_1.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Zoom_1.TabIndex = 4;
            this.lbl_Device_Zoom_1.Text = "Zoom";
            this.lbl_Device_Zoom_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Name_2
            // 
            this.lbl_Device_Name_2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Name_2.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Name_2.Location = new System.Drawing.Point(70, 55);
            this.lbl_Device_Name_2.Name = "lbl_Device_Name_2";
            this.lbl_Device_Name_2.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Name_2.TabIndex = 3;
            this.lbl_Device_Name_2.Text = "Valmelin";
            this.lbl_Device_Name_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Device_Name_1
            // 
            this.lbl_Device_Name_1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Device_Name_1.ForeColor = System.Drawing.Color.White;
            this.lbl_Device_Name_1.Location = new System.Drawing.Point(70, 12);
            this.lbl_Device_Name_1.Name = "lbl_Device_Name_1";
            this.lbl_Device_Name_1.Size = new System.Drawing.Size(142, 20);
            this.lbl_Device_Name_1.TabIndex = 2;
            this.lbl_Device_Name_1.Text = "Valmelin";
            this.lbl_Device_Name_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlDeviceIcon_1
            // 
            this.pnlDeviceIcon_1.AutoSize = true;
            this.pnlDeviceIcon_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDeviceIcon_1.BackgroundImage")));
            this.pnlDeviceIcon_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDeviceIcon_1.Location = new System.Drawing.Point(13, 62);
            this.pnlDeviceIcon_1.Name = "pnlDeviceIcon_1";
            this.pnlDeviceIcon_1.Size = new System.Drawing.Size(50, 25);
            this.pnlDeviceIcon_1.TabIndex = 1;
            // 
            // pnlDeviceIcon_0
            // 
            this.pnlDeviceIcon_0.AutoSize = true;
            this.pnlDeviceIcon_0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDeviceIcon_0.BackgroundImage")));
            this.pnlDeviceIcon_0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDeviceIcon_0.Location = new System.Drawing.Point(13, 20);
            this.pnlDeviceIcon_0.Name = "pnlDeviceIcon_0";
            this.pnlDeviceIcon_0.Size = new System.Drawing.Size(50, 25);
            this.pnlDeviceIcon_0.TabIndex = 0;
            // 
            // grp_Image_Effect
            // 
            this.grp_Image_Effect.BackColor = System.Drawing.Color.Transparent;
            this.grp_Image_Effect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grp_Image_Effect.Controls.Add(this.btnEffectSave);
            this.grp_Image_Effect.Controls.Add(this.wtb_Image_Saturation);
            this.grp_Image_Effect.Controls.Add(this.wtb_Image_Hue);
            this.grp_Image_Effect.Controls.Add(this.wtb_Image_Contrast);
            this.grp_Image_Effect.Controls.Add(this.wtb_Image_Brightness);
            this.grp_Image_Effect.Controls.Add(this.btnEffectDefault);
            this.grp_Image_Effect.Controls.Add(this.lbl_Image_Saturation);
            this.grp_Image_Effect.Controls.Add(this.pnlImageEffectTitle);
            this.grp_Image_Effect.Controls.Add(this.lblSaturation);
            this.grp_Image_Effect.Controls.Add(this.lbl_Image_Hue);
            this.grp_Image_Effect.Controls.Add(this.lblHue);
            this.grp_Image_Effect.Controls.Add(this.lbl_Image_Contrast);
            this.grp_Image_Effect.Controls.Add(this.lblContrast);
            this.grp_Image_Effect.Controls.Add(this.lbl_Image_Brightness);
            this.grp_Image_Effect.Controls.Add(this.lblBrightness);
            this.grp_Image_Effect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grp_Image_Effect.Location = new System.Drawing.Point(11, 234);
            this.grp_Image_Effect.Name = "grp_Image_Effect";
            this.grp_Image_Effect.Size = new System.Drawing.Size(218, 259);
            this.grp_Image_Effect.TabIndex = 22;
            this.grp_Image_Effect.TabStop = false;
            // 
            // btnEffectSave
            // 
            this.btnEffectSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEffectSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEffectSave.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEffectSave.ForeColor = System.Drawing.Color.White;
            this.btnEffectSave.Location = new System.Drawing.Point(179, 224);
            this.btnEffectSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnEffectSave.Name = "btnEffectSave";
            this.btnEffectSave.Size = new System.Drawing.Size(20, 26);
            this.btnEffectSave.TabIndex = 45;
            this.btnEffectSave.Text = "저장";
            this.btnEffectSave.UseVisualStyleBackColor = true;
            this.btnEffectSave.Click += new System.EventHandler(this.btnEffectSave_Click);
            this.btnEffectSave.MouseEnter += new System.EventHandler(this.btnEffectSave_MouseEnter);
            this.btnEffectSave.MouseLeave += new System.EventHandler(this.btnEffectSave_MouseLeave);
            // 
            // wtb_Image_Saturation
            // 
            this.wtb_Image_Saturation.BackColor = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Saturation.BarPenColorBottom = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Saturation.BarPenColorTop = System.Drawing.Color.FromArgb(55, 60, 74);
            this.wtb_Image_Saturation.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.wtb_Image_Saturation.ColorSchema = ColorSlider.ColorSlider.ColorSchemas.GreenColors;
            this.wtb_Image_Saturation.ElapsedInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Saturation.ElapsedPenColorBottom = System.Drawing.Color.Salmon;
            this.wtb_Image_Saturation.ElapsedPenColorTop = System.Drawing.Color.LightCoral;
            this.wtb_Image_Saturation.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.wtb_Image_Saturation.ForeColor = System.Drawing.Color.White;
            this.wtb_Image_Saturation.LargeChange = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Saturation.Location = new System.Drawing.Point(14, 189);
            this.wtb_Image_Saturation.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.wtb_Image_Saturation.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.wtb_Image_Saturation.Name = "wtb_Image_Saturation";
            this.wtb_Image_Saturation.ScaleDivisions = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.wtb_Image_Saturation.ScaleSubDivisions = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Saturation.ShowDivisionsText = false;
            this.wtb_Image_Saturation.ShowSmallScale = false;
            this.wtb_Image_Saturation.Size = new System.Drawing.Size(190, 26);
            this.wtb_Image_Saturation.SmallChange = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wtb_Image_Saturation.TabIndex = 44;
            this.wtb_Image_Saturation.Text = "wtb_Image_Chroma";
            this.wtb_Image_Saturation.ThumbInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Saturation.ThumbPenColor = System.Drawing.Color.Red;
            this.wtb_Image_Saturation.ThumbRoundRectSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Saturation.ThumbSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Saturation.TickAdd = 0F;
            this.wtb_Image_Saturation.TickColor = System.Drawing.Color.White;
            this.wtb_Image_Saturation.TickDivide = 0F;
            this.wtb_Image_Saturation.TickStyle = System.Windows.Forms.TickStyle.None;
            this.wtb_Image_Saturation.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.wtb_Image_Saturation.ValueChanged += new System.EventHandler(this.wtb_Image_Saturation_ValueChanged);
            // 
            // wtb_Image_Hue
            // 
            this.wtb_Image_Hue.BackColor = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Hue.BarPenColorBottom = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Hue.BarPenColorTop = System.Drawing.Color.FromArgb(55, 60, 74);
            this.wtb_Image_Hue.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.wtb_Image_Hue.ColorSchema = ColorSlider.ColorSlider.ColorSchemas.GreenColors;
            this.wtb_Image_Hue.ElapsedInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Hue.ElapsedPenColorBottom = System.Drawing.Color.Salmon;
            this.wtb_Image_Hue.ElapsedPenColorTop = System.Drawing.Color.LightCoral;
            this.wtb_Image_Hue.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.wtb_Image_Hue.ForeColor = System.Drawing.Color.White;
            this.wtb_Image_Hue.LargeChange = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Hue.Location = new System.Drawing.Point(14, 146);
            this.wtb_Image_Hue.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.wtb_Image_Hue.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.wtb_Image_Hue.Name = "wtb_Image_Hue";
            this.wtb_Image_Hue.ScaleDivisions = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.wtb_Image_Hue.ScaleSubDivisions = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Hue.ShowDivisionsText = false;
            this.wtb_Image_Hue.ShowSmallScale = false;
            this.wtb_Image_Hue.Size = new System.Drawing.Size(190, 26);
            this.wtb_Image_Hue.SmallChange = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wtb_Image_Hue.TabIndex = 43;
            this.wtb_Image_Hue.Text = "colorSlider2";
            this.wtb_Image_Hue.ThumbInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Hue.ThumbPenColor = System.Drawing.Color.Red;
            this.wtb_Image_Hue.ThumbRoundRectSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Hue.ThumbSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Hue.TickAdd = 0F;
            this.wtb_Image_Hue.TickColor = System.Drawing.Color.White;
            this.wtb_Image_Hue.TickDivide = 0F;
            this.wtb_Image_Hue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.wtb_Image_Hue.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.wtb_Image_Hue.ValueChanged += new System.EventHandler(this.wtb_Image_Hue_ValueChanged);
            // 
            // wtb_Image_Contrast
            // 
            this.wtb_Image_Contrast.BackColor = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Contrast.BarPenColorBottom = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Contrast.BarPenColorTop = System.Drawing.Color.FromArgb(55, 60, 74);
            this.wtb_Image_Contrast.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.wtb_Image_Contrast.ColorSchema = ColorSlider.ColorSlider.ColorSchemas.GreenColors;
            this.wtb_Image_Contrast.ElapsedInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Contrast.ElapsedPenColorBottom = System.Drawing.Color.Salmon;
            this.wtb_Image_Contrast.ElapsedPenColorTop = System.Drawing.Color.LightCoral;
            this.wtb_Image_Contrast.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.wtb_Image_Contrast.ForeColor = System.Drawing.Color.White;
            this.wtb_Image_Contrast.LargeChange = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Contrast.Location = new System.Drawing.Point(14, 103);
            this.wtb_Image_Contrast.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.wtb_Image_Contrast.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.wtb_Image_Contrast.Name = "wtb_Image_Contrast";
            this.wtb_Image_Contrast.ScaleDivisions = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.wtb_Image_Contrast.ScaleSubDivisions = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Contrast.ShowDivisionsText = false;
            this.wtb_Image_Contrast.ShowSmallScale = false;
            this.wtb_Image_Contrast.Size = new System.Drawing.Size(190, 26);
            this.wtb_Image_Contrast.SmallChange = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wtb_Image_Contrast.TabIndex = 42;
            this.wtb_Image_Contrast.Text = "colorSlider1";
            this.wtb_Image_Contrast.ThumbInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Contrast.ThumbPenColor = System.Drawing.Color.Red;
            this.wtb_Image_Contrast.ThumbRoundRectSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Contrast.ThumbSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Contrast.TickAdd = 0F;
            this.wtb_Image_Contrast.TickColor = System.Drawing.Color.White;
            this.wtb_Image_Contrast.TickDivide = 0F;
            this.wtb_Image_Contrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.wtb_Image_Contrast.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.wtb_Image_Contrast.ValueChanged += new System.EventHandler(this.wtb_Image_Contrast_ValueChanged);
            // 
            // wtb_Image_Brightness
            // 
            this.wtb_Image_Brightness.BackColor = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Brightness.BarPenColorBottom = System.Drawing.Color.FromArgb(87, 94, 110);
            this.wtb_Image_Brightness.BarPenColorTop = System.Drawing.Color.FromArgb(55, 60, 74);
            this.wtb_Image_Brightness.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.wtb_Image_Brightness.ColorSchema = ColorSlider.ColorSlider.ColorSchemas.GreenColors;
            this.wtb_Image_Brightness.ElapsedInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Brightness.ElapsedPenColorBottom = System.Drawing.Color.Salmon;
            this.wtb_Image_Brightness.ElapsedPenColorTop = System.Drawing.Color.LightCoral;
            this.wtb_Image_Brightness.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.wtb_Image_Brightness.ForeColor = System.Drawing.Color.White;
            this.wtb_Image_Brightness.LargeChange = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Brightness.Location = new System.Drawing.Point(14, 62);
            this.wtb_Image_Brightness.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.wtb_Image_Brightness.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.wtb_Image_Brightness.Name = "wtb_Image_Brightness";
            this.wtb_Image_Brightness.ScaleDivisions = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.wtb_Image_Brightness.ScaleSubDivisions = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.wtb_Image_Brightness.ShowDivisionsText = false;
            this.wtb_Image_Brightness.ShowSmallScale = false;
            this.wtb_Image_Brightness.Size = new System.Drawing.Size(190, 26);
            this.wtb_Image_Brightness.SmallChange = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wtb_Image_Brightness.TabIndex = 41;
            this.wtb_Image_Brightness.Text = "colorSlider7";
            this.wtb_Image_Brightness.ThumbInnerColor = System.Drawing.Color.Red;
            this.wtb_Image_Brightness.ThumbPenColor = System.Drawing.Color.Red;
            this.wtb_Image_Brightness.ThumbRoundRectSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Brightness.ThumbSize = new System.Drawing.Size(16, 16);
            this.wtb_Image_Brightness.TickAdd = 0F;
            this.wtb_Image_Brightness.TickColor = System.Drawing.Color.White;
            this.wtb_Image_Brightness.TickDivide = 0F;
            this.wtb_Image_Brightness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.wtb_Image_Brightness.Value = new decimal(new int[] {
            72,
            0,
            0,
            0});
            this.wtb_Image_Brightness.ValueChanged += new System.EventHandler(this.wtb_Image_Brightness_ValueChanged);
            // 
            // btnEffectDefault
            // 
            this.btnEffectDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEffectDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEffectDefault.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEffectDefault.ForeColor = System.Drawing.Color.White;
            this.btnEffectDefault.Location = new System.Drawing.Point(53, 224);
            this.btnEffectDefault.Margin = new System.Windows.Forms.Padding(0);
            this.btnEffectDefault.Name = "btnEffectDefault";
            this.btnEffectDefault.Size = new System.Drawing.Size(112, 26);
            this.btnEffectDefault.TabIndex = 36;
            this.btnEffectDefault.Text = "기본값";
            this.btnEffectDefault.UseVisualStyleBackColor = true;
            this.btnEffectDefault.Click += new System.EventHandler(this.btnEffectDefault_Click);
            this.btnEffectDefault.MouseEnter += new System.EventHandler(this.btnEffectDefault_MouseEnter);
            this.btnEffectDefault.MouseLeave += new System.EventHandler(this.btnEffectDefault_MouseLeave);
            // 
            // lbl_Image_Saturation
            // 
            this.lbl_Image_Saturation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Image_Saturation.ForeColor = System.Drawing.Color.White;
            this.lbl_Image_Saturation.Location = new System.Drawing.Point(163, 175);
            this.lbl_Image_Saturation.Name = "lbl_Image_Saturation";
            this.lbl_Image_Saturation.Size = new System.Drawing.Size(37, 12);
            this.lbl_Image_Saturation.TabIndex = 15;
            this.lbl_Image_Saturation.Text = "000";
            this.lbl_Image_Saturation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlImageEffectTitle
            // 
            this.pnlImageEffectTitle.AutoSize = true;
            this.pnlImageEffectTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImageEffectTitle.BackgroundImage")));
            this.pnlImageEffectTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImageEffectTitle.Controls.Add(this.lblEffectTitle);
            this.pnlImageEffectTitle.Location = new System.Drawing.Point(28, 17);
            this.pnlImageEffectTitle.Name = "pnlImageEffectTitle";
            this.pnlImageEffectTitle.Size = new System.Drawing.Size(160, 25);
            this.pnlImageEffectTitle.TabIndex = 1;
            // 
            // lblEffectTitle
            // 
            this.lblEffectTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEffectTitle.ForeColor = System.Drawing.Color.White;
            this.lblEffectTitle.Location = new System.Drawing.Point(41, 3);
            this.lblEffectTitle.Name = "lblEffectTitle";
            this.lblEffectTitle.Size = new System.Drawing.Size(80, REC_THUMB_STRIPE_WIDTH);
            this.lblEffectTitle.TabIndex = 4;
            this.lblEffectTitle.Text = "이미지 효과";
            this.lblEffectTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSaturation
            // 
            this.lblSaturation.AutoSize = true;
            this.lblSaturation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaturation.ForeColor = System.Drawing.Color.White;
            this.lblSaturation.Location = new System.Drawing.Point(17, 175);
            this.lblSaturation.Name = "lblSaturation";
            this.lblSaturation.Size = new System.Drawing.Size(44, 14);
            this.lblSaturation.TabIndex = 14;
            this.lblSaturation.Text = "채도(S)";
            this.lblSaturation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Image_Hue
            // 
            this.lbl_Image_Hue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Image_Hue.ForeColor = System.Drawing.Color.White;
            this.lbl_Image_Hue.Location = new System.Drawing.Point(163, 132);
            this.lbl_Image_Hue.Name = "lbl_Image_Hue";
            this.lbl_Image_Hue.Size = new System.Drawing.Size(37, 12);
            this.lbl_Image_Hue.TabIndex = 12;
            this.lbl_Image_Hue.Text = "000";
            this.lbl_Image_Hue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHue
            // 
            this.lblHue.AutoSize = true;
            this.lblHue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHue.ForeColor = System.Drawing.Color.White;
            this.lblHue.Location = new System.Drawing.Point(17, 132);
            this.lblHue.Name = "lblHue";
            this.lblHue.Size = new System.Drawing.Size(45, 14);
            this.lblHue.TabIndex = 11;
            this.lblHue.Text = "색상(H)";
            this.lblHue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Image_Contrast
            // 
            this.lbl_Image_Contrast.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Image_Contrast.ForeColor = System.Drawing.Color.White;
            this.lbl_Image_Contrast.Location = new System.Drawing.Point(163, 90);
            this.lbl_Image_Contrast.Name = "lbl_Image_Contrast";
            this.lbl_Image_Contrast.Size = new System.Drawing.Size(37, 12);
            this.lbl_Image_Contrast.TabIndex = 9;
            this.lbl_Image_Contrast.Text = "000";
            this.lbl_Image_Contrast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblContrast
            // 
            this.lblContrast.AutoSize = true;
            this.lblContrast.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContrast.ForeColor = System.Drawing.Color.White;
            this.lblContrast.Location = new System.Drawing.Point(17, 90);
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.Size = new System.Drawing.Size(44, 14);
            this.lblContrast.TabIndex = 8;
            this.lblContrast.Text = "대비(C)";
            this.lblContrast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Image_Brightness
            // 
            this.lbl_Image_Brightness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Image_Brightness.ForeColor = System.Drawing.Color.White;
            this.lbl_Image_Brightness.Location = new System.Drawing.Point(163, 48);
            this.lbl_Image_Brightness.Name = "lbl_Image_Brightness";
            this.lbl_Image_Brightness.Size = new System.Drawing.Size(37, 12);
            this.lbl_Image_Brightness.TabIndex = 6;
            this.lbl_Image_Brightness.Text = "000";
            this.lbl_Image_Brightness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBrightness
            // 
            this.lblBrightness.AutoSize = true;
            this.lblBrightness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBrightness.ForeColor = System.Drawing.Color.White;
            this.lblBrightness.Location = new System.Drawing.Point(17, 48);
            this.lblBrightness.Name = "lblBrightness";
            this.lblBrightness.Size = new System.Drawing.Size(44, 14);
            this.lblBrightness.TabIndex = 5;
            this.lblBrightness.Text = "밝기(B)";
            this.lblBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mnuScreen
            // 
            this.mnuScreen.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuScreen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNormalScreenItem,
            this.mnuScreenRotateItem,
            this.toolStripSeparator1,
            this.mnuAutoFocusItem});
            this.mnuScreen.Name = "mnuFullScreen";
            this.mnuScreen.Size = new System.Drawing.Size(154, 76);
            // 
            // mnuNormalScreenItem
            // 
            this.mnuNormalScreenItem.Name = "mnuNormalScreenItem";
            this.mnuNormalScreenItem.Size = new System.Drawing.Size(153, 22);
            this.mnuNormalScreenItem.Text = "Normal Screen";
            this.mnuNormalScreenItem.Click += new System.EventHandler(this.mnuScreenNormalItem_Click);
            // 
            // mnuScreenRotateItem
            // 
            this.mnuScreenRotateItem.Name = "mnuScreenRotateItem";
            this.mnuScreenRotateItem.Size = new System.Drawing.Size(153, 22);
            this.mnuScreenRotateItem.Text = "Rotate Screen";
            this.mnuScreenRotateItem.Click += new System.EventHandler(this.mnuScreenRotateItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(150, 6);
            // 
            // mnuAutoFocusItem
            // 
            this.mnuAutoFocusItem.Name = "mnuAutoFocusItem";
            this.mnuAutoFocusItem.Size = new System.Drawing.Size(153, 22);
            this.mnuAutoFocusItem.Text = "Auto Focus";
            this.mnuAutoFocusItem.Click += new System.EventHandler(this.mnuScreenAutoFocusItem_Click);
            // 
            // mnuMedia
            // 
            this.mnuMedia.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuMedia.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMediaDeleteItem,
            this.mnuMediaSaveAsItem,
            this.openMediaFolderToolStripMenuItem});
            this.mnuMedia.Name = "mnu_Image";
            this.mnuMedia.Size = new System.Drawing.Size(188, 70);
            // 
            // mnuMediaDeleteItem
            // 
            this.mnuMediaDeleteItem.Name = "mnuMediaDeleteItem";
            this.mnuMediaDeleteItem.Size = new System.Drawing.Size(187, 22);
            this.mnuMediaDeleteItem.Text = "Delete";
            this.mnuMediaDeleteItem.Click += new System.EventHandler(this.mnuMediaDeleteItem_Click);
            // 
            // mnuMediaSaveAsItem
            // 
            this.mnuMediaSaveAsItem.Name = "mnuMediaSaveAsItem";
            this.mnuMediaSaveAsItem.Size = new System.Drawing.Size(187, 22);
            this.mnuMediaSaveAsItem.Text = "Save As";
            this.mnuMediaSaveAsItem.Click += new System.EventHandler(this.mnuMediaSaveAsItem_Click);
            // 
            // openMediaFolderToolStripMenuItem
            // 
            this.openMediaFolderToolStripMenuItem.Name = "openMediaFolderToolStripMenuItem";
            this.openMediaFolderToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.openMediaFolderToolStripMenuItem.Text = "Open media folder...";
            this.openMediaFolderToolStripMenuItem.Click += new System.EventHandler(this.openMediaFolderToolStripMenuItem_Click);
            // 
            // grp_Set_GroupBox
            // 
            this.grp_Set_GroupBox.Controls.Add(this.btnVideoResolConfigCancel);
            this.grp_Set_GroupBox.Controls.Add(this.btnVideoResolConfigConfirm);
            this.grp_Set_GroupBox.Controls.Add(this.groupBox3);
            this.grp_Set_GroupBox.Controls.Add(this.groupBox2);
            this.grp_Set_GroupBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grp_Set_GroupBox.Location = new System.Drawing.Point(253, 228);
            this.grp_Set_GroupBox.Name = "grp_Set_GroupBox";
            this.grp_Set_GroupBox.Size = new System.Drawing.Size(234, 193);
            this.grp_Set_GroupBox.TabIndex = 25;
            this.grp_Set_GroupBox.TabStop = false;
            this.grp_Set_GroupBox.Visible = false;
            // 
            // btnVideoResolConfigCancel
            // 
            this.btnVideoResolConfigCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVideoResolConfigCancel.Location = new System.Drawing.Point(156, 158);
            this.btnVideoResolConfigCancel.Name = "btnVideoResolConfigCancel";
            this.btnVideoResolConfigCancel.Size = new System.Drawing.Size(75, 23);
            this.btnVideoResolConfigCancel.TabIndex = 4;
            this.btnVideoResolConfigCancel.Text = "Cancel";
            this.btnVideoResolConfigCancel.UseVisualStyleBackColor = true;
            this.btnVideoResolConfigCancel.Click += new System.EventHandler(this.btnVideoResolConfigCancel_Click);
            // 
            // btnVideoResolConfigConfirm
            // 
            this.btnVideoResolConfigConfirm.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVideoResolConfigConfirm.Location = new System.Drawing.Point(75, 158);
            this.btnVideoResolConfigConfirm.Name = "btnVideoResolConfigConfirm";
            this.btnVideoResolConfigConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnVideoResolConfigConfirm.TabIndex = 3;
            this.btnVideoResolConfigConfirm.Text = "Confirm";
            this.btnVideoResolConfigConfirm.UseVisualStyleBackColor = true;
            this.btnVideoResolConfigConfirm.Click += new System.EventHandler(this.btnVideoResolConfigConfirm_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tkb_Quality);
            this.groupBox3.Controls.Add(this.txt_Quality);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.nud_Frame_Interval_P);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.nud_Frame_Interval_I);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(486, 21);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(221, 233);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "groupBox3";
            // 
            // tkb_Quality
            // 
            this.tkb_Quality.Location = new System.Drawing.Point(8, 178);
            this.tkb_Quality.Maximum = 100;
            this.tkb_Quality.Name = "tkb_Quality";
            this.tkb_Quality.Size = new System.Drawing.Size(207, 45);
            this.tkb_Quality.TabIndex = 12;
            this.tkb_Quality.Scroll += new System.EventHandler(this.tkb_Quality_Scroll);
            // 
            // txt_Quality
            // 
            this.txt_Quality.Location = new System.Drawing.Point(129, 137);
            this.txt_Quality.Name = "txt_Quality";
            this.txt_Quality.Size = new System.Drawing.Size(81, 22);
            this.txt_Quality.TabIndex = 11;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 135);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(117, 23);
            this.label8.TabIndex = 10;
            this.label8.Text = "프레임 속도(R) :";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_Frame_Interval_P
            // 
            this.nud_Frame_Interval_P.Location = new System.Drawing.Point(131, 89);
            this.nud_Frame_Interval_P.Name = "nud_Frame_Interval_P";
            this.nud_Frame_Interval_P.Size = new System.Drawing.Size(81, 22);
            this.nud_Frame_Interval_P.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 23);
            this.label1.TabIndex = 8;
            this.label1.Text = "프레임 속도(R) :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_Frame_Interval_I
            // 
            this.nud_Frame_Interval_I.Location = new System.Drawing.Point(131, 50);
            this.nud_Frame_Interval_I.Name = "nud_Frame_Interval_I";
            this.nud_Frame_Interval_I.Size = new System.Drawing.Size(81, 22);
            this.nud_Frame_Interval_I.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 23);
            this.label6.TabIndex = 6;
            this.label6.Text = "프레임 속도(R) :";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbVideoResolution);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cbVideoFormat);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txt_LR);
            this.groupBox2.Controls.Add(this.chk_LR);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.nud_Frame_Speed);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txt_Video_Standard);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(7, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(221, 130);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            // 
            // cbVideoResolution
            // 
            this.cbVideoResolution.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbVideoResolution.FormattingEnabled = true;
            this.cbVideoResolution.Location = new System.Drawing.Point(85, 98);
            this.cbVideoResolution.Name = "cbVideoResolution";
            this.cbVideoResolution.Size = new System.Drawing.Size(121, 22);
            this.cbVideoResolution.TabIndex = 12;
            this.cbVideoResolution.Text = "1280x720";
            this.cbVideoResolution.SelectedIndexChanged += new System.EventHandler(this.cbVideoResolution_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(25, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 26);
            this.label5.TabIndex = 11;
            this.label5.Text = "Resolution";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbVideoFormat
            // 
            this.cbVideoFormat.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbVideoFormat.FormattingEnabled = true;
            this.cbVideoFormat.Location = new System.Drawing.Point(85, 46);
            this.cbVideoFormat.Name = "cbVideoFormat";
            this.cbVideoFormat.Size = new System.Drawing.Size(121, 22);
            this.cbVideoFormat.TabIndex = 10;
            this.cbVideoFormat.Text = "MJPEG";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(25, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 26);
            this.label2.TabIndex = 9;
            this.label2.Text = "Format";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_LR
            // 
            this.txt_LR.Enabled = false;
            this.txt_LR.Location = new System.Drawing.Point(148, -38);
            this.txt_LR.Name = "txt_LR";
            this.txt_LR.Size = new System.Drawing.Size(60, 22);
            this.txt_LR.TabIndex = 8;
            this.txt_LR.Text = "SnapShot";
            // 
            // chk_LR
            // 
            this.chk_LR.AutoSize = true;
            this.chk_LR.Enabled = false;
            this.chk_LR.Location = new System.Drawing.Point(127, -35);
            this.chk_LR.Name = "chk_LR";
            this.chk_LR.Size = new System.Drawing.Size(15, 14);
            this.chk_LR.TabIndex = 7;
            this.chk_LR.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(28, -41);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 26);
            this.label10.TabIndex = 6;
            this.label10.Text = "프레임 속도(R) :";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nud_Frame_Speed
            // 
            this.nud_Frame_Speed.Location = new System.Drawing.Point(127, -70);
            this.nud_Frame_Speed.Name = "nud_Frame_Speed";
            this.nud_Frame_Speed.Size = new System.Drawing.Size(81, 22);
            this.nud_Frame_Speed.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(11, -72);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 23);
            this.label12.TabIndex = 3;
            this.label12.Text = "프레임 속도(R) :";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_Video_Standard
            // 
            this.txt_Video_Standard.Enabled = false;
            this.txt_Video_Standard.Location = new System.Drawing.Point(127, -103);
            this.txt_Video_Standard.Name = "txt_Video_Standard";
            this.txt_Video_Standard.Size = new System.Drawing.Size(81, 22);
            this.txt_Video_Standard.TabIndex = 2;
            this.txt_Video_Standard.Text = "None";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(9, -105);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(114, 23);
            this.label14.TabIndex = 0;
            this.label14.Text = "Frame Speed(R) :";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tmCapture
            // 
            this.tmCapture.Tick += new System.EventHandler(this.tmCapture_Tick);
            // 
            // tmEffectDefault
            // 
            this.tmEffectDefault.Tick += new System.EventHandler(this.tmEffectDefault_Tick);
            // 
            // mnuClearImage
            // 
            this.mnuClearImage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuClearImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuClearImageItem});
            this.mnuClearImage.Name = "mnuClearImage";
            this.mnuClearImage.Size = new System.Drawing.Size(111, 26);
            // 
            // mnuClearImageItem
            // 
            this.mnuClearImageItem.Name = "mnuClearImageItem";
            this.mnuClearImageItem.Size = new System.Drawing.Size(110, 22);
            this.mnuClearImageItem.Text = "Delete";
            this.mnuClearImageItem.Click += new System.EventHandler(this.mnuClearImageItem_Click);
            // 
            // mnuChannel
            // 
            this.mnuChannel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuChannel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChannelControlItem,
            this.mnuChannelRulerConfigItem});
            this.mnuChannel.Name = "mnuChannel";
            this.mnuChannel.Size = new System.Drawing.Size(153, 48);
            // 
            // mnuChannelControlItem
            // 
            this.mnuChannelControlItem.Name = "mnuChannelControlItem";
            this.mnuChannelControlItem.Size = new System.Drawing.Size(152, 22);
            this.mnuChannelControlItem.Text = "Disconnect";
            this.mnuChannelControlItem.Click += new System.EventHandler(this.mnuChannelControlItem_Click);
            // 
            // mnuChannelRulerConfigItem
            // 
            this.mnuChannelRulerConfigItem.Name = "mnuChannelRulerConfigItem";
            this.mnuChannelRulerConfigItem.Size = new System.Drawing.Size(152, 22);
            this.mnuChannelRulerConfigItem.Text = "Ruler Property";
            this.mnuChannelRulerConfigItem.Click += new System.EventHandler(this.mnuChannelRulerConfigItem_Click);
            // 
            // tmDeviceStatus
            // 
            this.tmDeviceStatus.Interval = 1000;
            this.tmDeviceStatus.Tick += new System.EventHandler(this.tmDeviceStatus_Tick);
            // 
            // tmDelayedInit
            // 
            this.tmDelayedInit.Interval = 500;
            this.tmDelayedInit.Tick += new System.EventHandler(this.tmDelayedInit_Tick);
            // 
            // tmRecIndicator
            // 
            this.tmRecIndicator.Tick += new System.EventHandler(this.tmRecIndicator_Tick);
            // 
            // pnlMainBottom
            // 
            this.pnlMainBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMainBottom.BackgroundImage")));
            this.pnlMainBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMainBottom.Controls.Add(this.lvThumbnail);
            this.pnlMainBottom.Location = new System.Drawing.Point(244, 529);
            this.pnlMainBottom.Name = "pnlMainBottom";
            this.pnlMainBottom.Size = new System.Drawing.Size(833, 198);
            this.pnlMainBottom.TabIndex = 2;
            // 
            // lvThumbnail
            // 
            this.lvThumbnail.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvThumbnail.AllowDrop = true;
            this.lvThumbnail.BackColor = System.Drawing.Color.FromArgb(42, 45, 51);
            this.lvThumbnail.BackgroundImageTiled = true;
            this.lvThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvThumbnail.ForeColor = System.Drawing.SystemColors.Window;
            this.lvThumbnail.HideSelection = false;
            this.lvThumbnail.Location = new System.Drawing.Point(10, 10);
            this.lvThumbnail.Name = "lvThumbnail";
            this.lvThumbnail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lvThumbnail.Size = new System.Drawing.Size(814, 180);
            this.lvThumbnail.TabIndex = 49;
            this.lvThumbnail.UseCompatibleStateImageBehavior = false;
            this.lvThumbnail.View = System.Windows.Forms.View.SmallIcon;
            this.lvThumbnail.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvThumbnail_ItemSelectionChanged);
            this.lvThumbnail.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvThumbnail_MouseDoubleClick);
            this.lvThumbnail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvThumbnail_MouseDown);
            this.lvThumbnail.MouseLeave += new System.EventHandler(this.lvThumbnail_MouseLeave);
            // 
            // pnlMainTop
            // 
            this.pnlMainTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMainTop.BackgroundImage")));
            this.pnlMainTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMainTop.Controls.Add(this.btnMainToolbarRuler);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarRotation);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarInfo);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarLed);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarFourChannel);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarManualMeasure);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarTemp);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarFullScreen);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarTwoChannel);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarCapture);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarRecord);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarAutoMeasure);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarAutoFocus);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarNearFocus);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarFarFocus);
            this.pnlMainTop.Controls.Add(this.btnMainToolbarOneChannel);
            this.pnlMainTop.Cursor = System.Windows.Forms.Cursors.No;
            this.pnlMainTop.Location = new System.Drawing.Point(0, 0);
            this.pnlMainTop.Name = "pnlMainTop";
            this.pnlMainTop.Size = new System.Drawing.Size(1080, 60);
            this.pnlMainTop.TabIndex = 0;
            // 
            // btnMainToolbarRuler
            // 
            this.btnMainToolbarRuler.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarRuler.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarRuler.BackgroundImage")));
            this.btnMainToolbarRuler.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarRuler.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarRuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarRuler.Location = new System.Drawing.Point(637, 3);
            this.btnMainToolbarRuler.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarRuler.Name = "btnMainToolbarRuler";
            this.btnMainToolbarRuler.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarRuler.TabIndex = 55;
            this.btnMainToolbarRuler.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarRotation
            // 
            this.btnMainToolbarRotation.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarRotation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarRotation.BackgroundImage")));
            this.btnMainToolbarRotation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarRotation.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarRotation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarRotation.Location = new System.Drawing.Point(692, 3);
            this.btnMainToolbarRotation.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarRotation.Name = "btnMainToolbarRotation";
            this.btnMainToolbarRotation.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarRotation.TabIndex = 54;
            this.btnMainToolbarRotation.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarInfo
            // 
            this.btnMainToolbarInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarInfo.BackgroundImage")));
            this.btnMainToolbarInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarInfo.Location = new System.Drawing.Point(1021, 3);
            this.btnMainToolbarInfo.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarInfo.Name = "btnMainToolbarInfo";
            this.btnMainToolbarInfo.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarInfo.TabIndex = 53;
            this.btnMainToolbarInfo.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarLed
            // 
            this.btnMainToolbarLed.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarLed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarLed.BackgroundImage")));
            this.btnMainToolbarLed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarLed.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarLed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarLed.Location = new System.Drawing.Point(832, 3);
            this.btnMainToolbarLed.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarLed.Name = "btnMainToolbarLed";
            this.btnMainToolbarLed.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarLed.TabIndex = 52;
            this.btnMainToolbarLed.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarFourChannel
            // 
            this.btnMainToolbarFourChannel.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarFourChannel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarFourChannel.BackgroundImage")));
            this.btnMainToolbarFourChannel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarFourChannel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarFourChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarFourChannel.Location = new System.Drawing.Point(512, 3);
            this.btnMainToolbarFourChannel.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarFourChannel.Name = "btnMainToolbarFourChannel";
            this.btnMainToolbarFourChannel.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarFourChannel.TabIndex = 51;
            this.btnMainToolbarFourChannel.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarManualMeasure
            // 
            this.btnMainToolbarManualMeasure.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarManualMeasure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarManualMeasure.BackgroundImage")));
            this.btnMainToolbarManualMeasure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarManualMeasure.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarManualMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarManualMeasure.Location = new System.Drawing.Point(153, 3);
            this.btnMainToolbarManualMeasure.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarManualMeasure.Name = "btnMainToolbarManualMeasure";
            this.btnMainToolbarManualMeasure.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarManualMeasure.TabIndex = 46;
            this.btnMainToolbarManualMeasure.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarTemp
            // 
            this.btnMainToolbarTemp.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarTemp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarTemp.BackgroundImage")));
            this.btnMainToolbarTemp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarTemp.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarTemp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarTemp.Location = new System.Drawing.Point(762, 3);
            this.btnMainToolbarTemp.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarTemp.Name = "btnMainToolbarTemp";
            this.btnMainToolbarTemp.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarTemp.TabIndex = 23;
            this.btnMainToolbarTemp.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarFullScreen
            // 
            this.btnMainToolbarFullScreen.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarFullScreen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarFullScreen.BackgroundImage")));
            this.btnMainToolbarFullScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarFullScreen.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarFullScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarFullScreen.Location = new System.Drawing.Point(567, 3);
            this.btnMainToolbarFullScreen.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarFullScreen.Name = "btnMainToolbarFullScreen";
            this.btnMainToolbarFullScreen.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarFullScreen.TabIndex = 22;
            this.btnMainToolbarFullScreen.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarTwoChannel
            // 
            this.btnMainToolbarTwoChannel.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarTwoChannel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarTwoChannel.BackgroundImage")));
            this.btnMainToolbarTwoChannel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarTwoChannel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarTwoChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarTwoChannel.Location = new System.Drawing.Point(457, 3);
            this.btnMainToolbarTwoChannel.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarTwoChannel.Name = "btnMainToolbarTwoChannel";
            this.btnMainToolbarTwoChannel.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarTwoChannel.TabIndex = 21;
            this.btnMainToolbarTwoChannel.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarCapture
            // 
            this.btnMainToolbarCapture.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarCapture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarCapture.BackgroundImage")));
            this.btnMainToolbarCapture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarCapture.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarCapture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarCapture.Location = new System.Drawing.Point(28, 3);
            this.btnMainToolbarCapture.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarCapture.Name = "btnMainToolbarCapture";
            this.btnMainToolbarCapture.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarCapture.TabIndex = 9;
            this.btnMainToolbarCapture.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarRecord
            // 
            this.btnMainToolbarRecord.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarRecord.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarRecord.BackgroundImage")));
            this.btnMainToolbarRecord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarRecord.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMainToolbarRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarRecord.Location = new System.Drawing.Point(83, 3);
            this.btnMainToolbarRecord.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarRecord.Name = "btnMainToolbarRecord";
            this.btnMainToolbarRecord.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarRecord.TabIndex = 10;
            this.btnMainToolbarRecord.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarAutoMeasure
            // 
            this.btnMainToolbarAutoMeasure.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarAutoMeasure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarAutoMeasure.BackgroundImage")));
            this.btnMainToolbarAutoMeasure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarAutoMeasure.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarAutoMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarAutoMeasure.Location = new System.Drawing.Point(209, 3);
            this.btnMainToolbarAutoMeasure.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarAutoMeasure.Name = "btnMainToolbarAutoMeasure";
            this.btnMainToolbarAutoMeasure.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarAutoMeasure.TabIndex = 11;
            this.btnMainToolbarAutoMeasure.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarAutoFocus
            // 
            this.btnMainToolbarAutoFocus.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarAutoFocus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarAutoFocus.BackgroundImage")));
            this.btnMainToolbarAutoFocus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarAutoFocus.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarAutoFocus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarAutoFocus.Location = new System.Drawing.Point(279, 3);
            this.btnMainToolbarAutoFocus.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarAutoFocus.Name = "btnMainToolbarAutoFocus";
            this.btnMainToolbarAutoFocus.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarAutoFocus.TabIndex = 12;
            this.btnMainToolbarAutoFocus.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarNearFocus
            // 
            this.btnMainToolbarNearFocus.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarNearFocus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarNearFocus.BackgroundImage")));
            this.btnMainToolbarNearFocus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarNearFocus.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarNearFocus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarNearFocus.Location = new System.Drawing.Point(331, 3);
            this.btnMainToolbarNearFocus.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarNearFocus.Name = "btnMainToolbarNearFocus";
            this.btnMainToolbarNearFocus.Size = new System.Drawing.Size(50, 24);
            this.btnMainToolbarNearFocus.TabIndex = 13;
            this.btnMainToolbarNearFocus.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarFarFocus
            // 
            this.btnMainToolbarFarFocus.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarFarFocus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarFarFocus.BackgroundImage")));
            this.btnMainToolbarFarFocus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarFarFocus.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarFarFocus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarFarFocus.Location = new System.Drawing.Point(331, 29);
            this.btnMainToolbarFarFocus.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarFarFocus.Name = "btnMainToolbarFarFocus";
            this.btnMainToolbarFarFocus.Size = new System.Drawing.Size(50, 24);
            this.btnMainToolbarFarFocus.TabIndex = 14;
            this.btnMainToolbarFarFocus.UseVisualStyleBackColor = false;
            // 
            // btnMainToolbarOneChannel
            // 
            this.btnMainToolbarOneChannel.BackColor = System.Drawing.Color.Transparent;
            this.btnMainToolbarOneChannel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainToolbarOneChannel.BackgroundImage")));
            this.btnMainToolbarOneChannel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMainToolbarOneChannel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMainToolbarOneChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainToolbarOneChannel.Location = new System.Drawing.Point(402, 3);
            this.btnMainToolbarOneChannel.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainToolbarOneChannel.Name = "btnMainToolbarOneChannel";
            this.btnMainToolbarOneChannel.Size = new System.Drawing.Size(50, 50);
            this.btnMainToolbarOneChannel.TabIndex = 15;
            this.btnMainToolbarOneChannel.UseVisualStyleBackColor = false;
            // 
            // pnlMainView
            // 
            this.pnlMainView.BackColor = System.Drawing.Color.FromArgb(55, 62, 73);
            this.pnlMainView.Controls.Add(this.lblRecIndicator);
            this.pnlMainView.Controls.Add(this.lblCapturing3);
            this.pnlMainView.Controls.Add(this.lblCapturing2);
            this.pnlMainView.Controls.Add(this.lblCapturing1);
            this.pnlMainView.Controls.Add(this.lblCapturing0);
            this.pnlMainView.Controls.Add(this.picMainPreview_0);
            this.pnlMainView.Controls.Add(this.picMainPreview_1);
            this.pnlMainView.Controls.Add(this.picMainPreview_2);
            this.pnlMainView.Controls.Add(this.picMainPreview_3);
            this.pnlMainView.Controls.Add(this.btnMainExpandBottom);
            this.pnlMainView.Controls.Add(this.btnMainExpandLeft);
            this.pnlMainView.Controls.Add(this.btnMainExpandTop);
            this.pnlMainView.Location = new System.Drawing.Point(242, 59);
            this.pnlMainView.Name = "pnlMainView";
            this.pnlMainView.Size = new System.Drawing.Size(838, 468);
            this.pnlMainView.TabIndex = 23;
            // 
            // lblRecIndicator
            // 
            this.lblRecIndicator.Image = global::SybeVia.Properties.Resources.rec;
            this.lblRecIndicator.Location = new System.Drawing.Point(9, 5);
            this.lblRecIndicator.Name = "lblRecIndicator";
            this.lblRecIndicator.Size = new System.Drawing.Size(24, 14);
            this.lblRecIndicator.TabIndex = 46;
            this.lblRecIndicator.Visible = false;
            // 
            // lblCapturing3
            // 
            this.lblCapturing3.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapturing3.ForeColor = System.Drawing.Color.Red;
            this.lblCapturing3.Location = new System.Drawing.Point(724, 95);
            this.lblCapturing3.Name = "lblCapturing3";
            this.lblCapturing3.Size = new System.Drawing.Size(102, 25);
            this.lblCapturing3.TabIndex = 45;
            this.lblCapturing3.Text = "Capturing";
            this.lblCapturing3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCapturing3.Visible = false;
            // 
            // lblCapturing2
            // 
            this.lblCapturing2.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapturing2.ForeColor = System.Drawing.Color.Red;
            this.lblCapturing2.Location = new System.Drawing.Point(724, 66);
            this.lblCapturing2.Name = "lblCapturing2";
            this.lblCapturing2.Size = new System.Drawing.Size(102, 25);
            this.lblCapturing2.TabIndex = 44;
            this.lblCapturing2.Text = "Capturing";
            this.lblCapturing2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCapturing2.Visible = false;
            // 
            // lblCapturing1
            // 
            this.lblCapturing1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapturing1.ForeColor = System.Drawing.Color.Red;
            this.lblCapturing1.Location = new System.Drawing.Point(724, 37);
            this.lblCapturing1.Name = "lblCapturing1";
            this.lblCapturing1.Size = new System.Drawing.Size(102, 25);
            this.lblCapturing1.TabIndex = 14;
            this.lblCapturing1.Text = "Capturing";
            this.lblCapturing1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCapturing1.Visible = false;
            // 
            // lblCapturing0
            // 
            this.lblCapturing0.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapturing0.ForeColor = System.Drawing.Color.Red;
            this.lblCapturing0.Location = new System.Drawing.Point(724, 8);
            this.lblCapturing0.Name = "lblCapturing0";
            this.lblCapturing0.Size = new System.Drawing.Size(102, 25);
            this.lblCapturing0.TabIndex = 13;
            this.lblCapturing0.Text = "Capturing";
            this.lblCapturing0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCapturing0.Visible = false;
            // 
            // picMainPreview_0
            // 
            this.picMainPreview_0.BackColor = System.Drawing.Color.Transparent;
            this.picMainPreview_0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picMainPreview_0.Location = new System.Drawing.Point(6, 19);
            this.picMainPreview_0.Name = "picMainPreview_0";
            this.picMainPreview_0.Size = new System.Drawing.Size(410, 215);
            this.picMainPreview_0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMainPreview_0.TabIndex = 42;
            this.picMainPreview_0.TabStop = false;
            this.picMainPreview_0.Visible = false;
            this.picMainPreview_0.Click += new System.EventHandler(this.picMainPreview_0_Click);
            this.picMainPreview_0.Paint += new System.Windows.Forms.PaintEventHandler(this.picMainPreview_0_Paint);
            this.picMainPreview_0.DoubleClick += new System.EventHandler(this.picMainPreview_0_DoubleClick);
            this.picMainPreview_0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMainPreview_0_MouseDown);
            // 
            // picMainPreview_1
            // 
            this.picMainPreview_1.BackColor = System.Drawing.Color.Transparent;
            this.picMainPreview_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picMainPreview_1.Location = new System.Drawing.Point(421, 19);
            this.picMainPreview_1.Name = "picMainPreview_1";
            this.picMainPreview_1.Size = new System.Drawing.Size(410, 215);
            this.picMainPreview_1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMainPreview_1.TabIndex = 42;
            this.picMainPreview_1.TabStop = false;
            this.picMainPreview_1.Visible = false;
            this.picMainPreview_1.Click += new System.EventHandler(this.picMainPreview_1_Click);
            this.picMainPreview_1.Paint += new System.Windows.Forms.PaintEventHandler(this.picMainPreview_1_Paint);
            this.picMainPreview_1.DoubleClick += new System.EventHandler(this.picMainPreview_1_DoubleClick);
            this.picMainPreview_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMainPreview_1_MouseDown);
            // 
            // picMainPreview_2
            // 
            this.picMainPreview_2.BackColor = System.Drawing.Color.Transparent;
            this.picMainPreview_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picMainPreview_2.Location = new System.Drawing.Point(6, 238);
            this.picMainPreview_2.Name = "picMainPreview_2";
            this.picMainPreview_2.Size = new System.Drawing.Size(410, 215);
            this.picMainPreview_2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMainPreview_2.TabIndex = 42;
            this.picMainPreview_2.TabStop = false;
            this.picMainPreview_2.Visible = false;
            this.picMainPreview_2.Click += new System.EventHandler(this.picMainPreview_2_Click);
            this.picMainPreview_2.Paint += new System.Windows.Forms.PaintEventHandler(this.picMainPreview_2_Paint);
            this.picMainPreview_2.DoubleClick += new System.EventHandler(this.picMainPreview_2_DoubleClick);
            this.picMainPreview_2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMainPreview_2_MouseDown);
            // 
            // picMainPreview_3
            // 
            this.picMainPreview_3.BackColor = System.Drawing.Color.Transparent;
            this.picMainPreview_3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picMainPreview_3.Location = new System.Drawing.Point(421, 239);
            this.picMainPreview_3.Name = "picMainPreview_3";
            this.picMainPreview_3.Size = new System.Drawing.Size(410, 215);
            this.picMainPreview_3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMainPreview_3.TabIndex = 43;
            this.picMainPreview_3.TabStop = false;
            this.picMainPreview_3.Visible = false;
            this.picMainPreview_3.Click += new System.EventHandler(this.picMainPreview_3_Click);
            this.picMainPreview_3.Paint += new System.Windows.Forms.PaintEventHandler(this.picMainPreview_3_Paint);
            this.picMainPreview_3.DoubleClick += new System.EventHandler(this.picMainPreview_3_DoubleClick);
            this.picMainPreview_3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMainPreview_3_MouseDown);
            // 
            // btnMainExpandBottom
            // 
            this.btnMainExpandBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainExpandBottom.BackgroundImage")));
            this.btnMainExpandBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMainExpandBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainExpandBottom.Location = new System.Drawing.Point(445, 493);
            this.btnMainExpandBottom.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainExpandBottom.Name = "btnMainExpandBottom";
            this.btnMainExpandBottom.Size = new System.Drawing.Size(16, 16);
            this.btnMainExpandBottom.TabIndex = 12;
            this.btnMainExpandBottom.UseVisualStyleBackColor = true;
            this.btnMainExpandBottom.Click += new System.EventHandler(this.btnMainExpandBottom_Click);
            // 
            // btnMainExpandLeft
            // 
            this.btnMainExpandLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainExpandLeft.BackgroundImage")));
            this.btnMainExpandLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMainExpandLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainExpandLeft.Location = new System.Drawing.Point(0, 270);
            this.btnMainExpandLeft.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainExpandLeft.Name = "btnMainExpandLeft";
            this.btnMainExpandLeft.Size = new System.Drawing.Size(16, 16);
            this.btnMainExpandLeft.TabIndex = 11;
            this.btnMainExpandLeft.UseVisualStyleBackColor = true;
            this.btnMainExpandLeft.Click += new System.EventHandler(this.btnMainExpandLeft_Click);
            // 
            // btnMainExpandTop
            // 
            this.btnMainExpandTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMainExpandTop.BackgroundImage")));
            this.btnMainExpandTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMainExpandTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainExpandTop.Location = new System.Drawing.Point(445, 0);
            this.btnMainExpandTop.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainExpandTop.Name = "btnMainExpandTop";
            this.btnMainExpandTop.Size = new System.Drawing.Size(16, 16);
            this.btnMainExpandTop.TabIndex = 10;
            this.btnMainExpandTop.UseVisualStyleBackColor = true;
            this.btnMainExpandTop.Click += new System.EventHandler(this.btnMainExpandTop_Click);
            // 
            // pnlMainLeft
            // 
            this.pnlMainLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMainLeft.BackgroundImage")));
            this.pnlMainLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMainLeft.Controls.Add(this.pnl_Input_Image_Size);
            this.pnlMainLeft.Controls.Add(this.btn_Main_Input_Size);
            this.pnlMainLeft.Controls.Add(this.pnl_cal_User_Month);
            this.pnlMainLeft.Location = new System.Drawing.Point(5, 54);
            this.pnlMainLeft.Name = "pnlMainLeft";
            this.pnlMainLeft.Size = new System.Drawing.Size(237, 664);
            this.pnlMainLeft.TabIndex = 20;
            // 
            // pnl_Input_Image_Size
            // 
            this.pnl_Input_Image_Size.AutoSize = true;
            this.pnl_Input_Image_Size.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Input_Image_Size.BackgroundImage")));
            this.pnl_Input_Image_Size.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnl_Input_Image_Size.Controls.Add(this.label24);
            this.pnl_Input_Image_Size.Location = new System.Drawing.Point(28, 443);
            this.pnl_Input_Image_Size.Name = "pnl_Input_Image_Size";
            this.pnl_Input_Image_Size.Size = new System.Drawing.Size(165, 25);
            this.pnl_Input_Image_Size.TabIndex = 2;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(42, 5);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(62, 14);
            this.label24.TabIndex = 4;
            this.label24.Text = "Input Size";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Main_Input_Size
            // 
            this.btn_Main_Input_Size.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Main_Input_Size.BackgroundImage")));
            this.btn_Main_Input_Size.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Main_Input_Size.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Main_Input_Size.Location = new System.Drawing.Point(199, 448);
            this.btn_Main_Input_Size.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Main_Input_Size.Name = "btn_Main_Input_Size";
            this.btn_Main_Input_Size.Size = new System.Drawing.Size(16, 16);
            this.btn_Main_Input_Size.TabIndex = 8;
            this.btn_Main_Input_Size.UseVisualStyleBackColor = true;
            this.btn_Main_Input_Size.Click += new System.EventHandler(this.btn_Main_Input_Size_Click);
            // 
            // pnl_cal_User_Month
            // 
            this.pnl_cal_User_Month.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_cal_User_Month.BackgroundImage")));
            this.pnl_cal_User_Month.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnl_cal_User_Month.Controls.Add(this.lbMediaMonth);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_1);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_29);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_35);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_22);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_34);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_28);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_33);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_32);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_27);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_31);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_30);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_26);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_25);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_24);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_23);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_15);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_21);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_8);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_20);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_14);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_19);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_7);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_18);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_13);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_17);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_6);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_16);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_12);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_5);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_11);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_4);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_10);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_3);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_9);
            this.pnl_cal_User_Month.Controls.Add(this.lblCalNum_2);
            this.pnl_cal_User_Month.Controls.Add(this.lblCurrentMonth);
            this.pnl_cal_User_Month.Controls.Add(this.pnl_Calendar_Next);
            this.pnl_cal_User_Month.Controls.Add(this.pnl_Calendar_Previous);
            this.pnl_cal_User_Month.Location = new System.Drawing.Point(2, 472);
            this.pnl_cal_User_Month.Name = "pnl_cal_User_Month";
            this.pnl_cal_User_Month.Size = new System.Drawing.Size(232, 205);
            this.pnl_cal_User_Month.TabIndex = 9;
            // 
            // lbMediaMonth
            // 
            this.lbMediaMonth.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lbMediaMonth.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbMediaMonth.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMediaMonth.ForeColor = System.Drawing.Color.White;
            this.lbMediaMonth.FormattingEnabled = true;
            this.lbMediaMonth.HorizontalScrollbar = true;
            this.lbMediaMonth.ItemHeight = 16;
            this.lbMediaMonth.Items.AddRange(new object[] {
            "0000"});
            this.lbMediaMonth.Location = new System.Drawing.Point(113, 29);
            this.lbMediaMonth.Name = "lbMediaMonth";
            this.lbMediaMonth.Size = new System.Drawing.Size(82, 112);
            this.lbMediaMonth.TabIndex = 44;
            this.lbMediaMonth.SelectedIndexChanged += new System.EventHandler(this.lbMediaMonth_SelectedIndexChanged);
            // 
            // lblCalNum_1
            // 
            this.lblCalNum_1.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_1.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_1.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_1.Location = new System.Drawing.Point(5, 46);
            this.lblCalNum_1.Name = "lblCalNum_1";
            this.lblCalNum_1.Size = new System.Drawing.Size(28, 25);
            this.lblCalNum_1.TabIndex = 66;
            this.lblCalNum_1.Text = "00/00";
            this.lblCalNum_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_29
            // 
            this.lblCalNum_29.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_29.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_29.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_29.Location = new System.Drawing.Point(5, 171);
            this.lblCalNum_29.Name = "lblCalNum_29";
            this.lblCalNum_29.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_29.TabIndex = 52;
            this.lblCalNum_29.Text = "00";
            this.lblCalNum_29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_35
            // 
            this.lblCalNum_35.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_35.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_35.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_35.Location = new System.Drawing.Point(196, 171);
            this.lblCalNum_35.Name = "lblCalNum_35";
            this.lblCalNum_35.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_35.TabIndex = 64;
            this.lblCalNum_35.Text = "00";
            this.lblCalNum_35.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_22
            // 
            this.lblCalNum_22.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_22.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_22.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_22.Location = new System.Drawing.Point(5, 139);
            this.lblCalNum_22.Name = "lblCalNum_22";
            this.lblCalNum_22.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_22.TabIndex = 53;
            this.lblCalNum_22.Text = "00";
            this.lblCalNum_22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_34
            // 
            this.lblCalNum_34.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_34.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_34.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_34.Location = new System.Drawing.Point(165, 171);
            this.lblCalNum_34.Name = "lblCalNum_34";
            this.lblCalNum_34.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_34.TabIndex = 62;
            this.lblCalNum_34.Text = "00";
            this.lblCalNum_34.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_28
            // 
            this.lblCalNum_28.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_28.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_28.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_28.Location = new System.Drawing.Point(196, 139);
            this.lblCalNum_28.Name = "lblCalNum_28";
            this.lblCalNum_28.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_28.TabIndex = 65;
            this.lblCalNum_28.Text = "00";
            this.lblCalNum_28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_33
            // 
            this.lblCalNum_33.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_33.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_33.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_33.Location = new System.Drawing.Point(132, 171);
            this.lblCalNum_33.Name = "lblCalNum_33";
            this.lblCalNum_33.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_33.TabIndex = 60;
            this.lblCalNum_33.Text = "00";
            this.lblCalNum_33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_32
            // 
            this.lblCalNum_32.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_32.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_32.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_32.Location = new System.Drawing.Point(102, 171);
            this.lblCalNum_32.Name = "lblCalNum_32";
            this.lblCalNum_32.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_32.TabIndex = 58;
            this.lblCalNum_32.Text = "00";
            this.lblCalNum_32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_27
            // 
            this.lblCalNum_27.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_27.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblCalNum_27.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_27.Location = new System.Drawing.Point(165, 139);
            this.lblCalNum_27.Name = "lblCalNum_27";
            this.lblCalNum_27.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_27.TabIndex = 63;
            this.lblCalNum_27.Text = "00";
            this.lblCalNum_27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_31
            // 
            this.lblCalNum_31.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_31.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_31.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_31.Location = new System.Drawing.Point(70, 171);
            this.lblCalNum_31.Name = "lblCalNum_31";
            this.lblCalNum_31.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_31.TabIndex = 56;
            this.lblCalNum_31.Text = "00";
            this.lblCalNum_31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_30
            // 
            this.lblCalNum_30.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_30.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_30.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_30.Location = new System.Drawing.Point(38, 171);
            this.lblCalNum_30.Name = "lblCalNum_30";
            this.lblCalNum_30.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_30.TabIndex = 54;
            this.lblCalNum_30.Text = "00";
            this.lblCalNum_30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_26
            // 
            this.lblCalNum_26.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_26.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_26.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_26.Location = new System.Drawing.Point(132, 139);
            this.lblCalNum_26.Name = "lblCalNum_26";
            this.lblCalNum_26.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_26.TabIndex = 61;
            this.lblCalNum_26.Text = "00";
            this.lblCalNum_26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_25
            // 
            this.lblCalNum_25.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_25.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_25.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_25.Location = new System.Drawing.Point(102, 139);
            this.lblCalNum_25.Name = "lblCalNum_25";
            this.lblCalNum_25.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_25.TabIndex = 59;
            this.lblCalNum_25.Text = "00";
            this.lblCalNum_25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_24
            // 
            this.lblCalNum_24.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_24.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_24.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_24.Location = new System.Drawing.Point(70, 139);
            this.lblCalNum_24.Name = "lblCalNum_24";
            this.lblCalNum_24.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_24.TabIndex = 57;
            this.lblCalNum_24.Text = "00";
            this.lblCalNum_24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_23
            // 
            this.lblCalNum_23.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_23.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_23.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_23.Location = new System.Drawing.Point(38, 139);
            this.lblCalNum_23.Name = "lblCalNum_23";
            this.lblCalNum_23.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_23.TabIndex = 55;
            this.lblCalNum_23.Text = "00";
            this.lblCalNum_23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_15
            // 
            this.lblCalNum_15.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_15.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_15.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_15.Location = new System.Drawing.Point(5, 108);
            this.lblCalNum_15.Name = "lblCalNum_15";
            this.lblCalNum_15.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_15.TabIndex = 45;
            this.lblCalNum_15.Text = "00";
            this.lblCalNum_15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_21
            // 
            this.lblCalNum_21.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_21.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_21.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_21.Location = new System.Drawing.Point(196, 108);
            this.lblCalNum_21.Name = "lblCalNum_21";
            this.lblCalNum_21.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_21.TabIndex = 51;
            this.lblCalNum_21.Text = "00";
            this.lblCalNum_21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_8
            // 
            this.lblCalNum_8.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_8.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_8.Location = new System.Drawing.Point(5, 76);
            this.lblCalNum_8.Name = "lblCalNum_8";
            this.lblCalNum_8.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_8.TabIndex = 45;
            this.lblCalNum_8.Text = "00";
            this.lblCalNum_8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_20
            // 
            this.lblCalNum_20.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_20.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_20.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_20.Location = new System.Drawing.Point(165, 108);
            this.lblCalNum_20.Name = "lblCalNum_20";
            this.lblCalNum_20.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_20.TabIndex = 50;
            this.lblCalNum_20.Text = "00";
            this.lblCalNum_20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_14
            // 
            this.lblCalNum_14.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_14.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_14.Location = new System.Drawing.Point(196, 76);
            this.lblCalNum_14.Name = "lblCalNum_14";
            this.lblCalNum_14.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_14.TabIndex = 51;
            this.lblCalNum_14.Text = "00";
            this.lblCalNum_14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_19
            // 
            this.lblCalNum_19.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_19.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_19.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_19.Location = new System.Drawing.Point(132, 108);
            this.lblCalNum_19.Name = "lblCalNum_19";
            this.lblCalNum_19.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_19.TabIndex = 49;
            this.lblCalNum_19.Text = "00";
            this.lblCalNum_19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_7
            // 
            this.lblCalNum_7.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_7.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_7.Location = new System.Drawing.Point(196, 46);
            this.lblCalNum_7.Name = "lblCalNum_7";
            this.lblCalNum_7.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_7.TabIndex = 8;
            this.lblCalNum_7.Text = "00";
            this.lblCalNum_7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_18
            // 
            this.lblCalNum_18.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_18.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_18.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_18.Location = new System.Drawing.Point(102, 108);
            this.lblCalNum_18.Name = "lblCalNum_18";
            this.lblCalNum_18.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_18.TabIndex = 48;
            this.lblCalNum_18.Text = "00";
            this.lblCalNum_18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_13
            // 
            this.lblCalNum_13.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_13.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_13.Location = new System.Drawing.Point(165, 76);
            this.lblCalNum_13.Name = "lblCalNum_13";
            this.lblCalNum_13.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_13.TabIndex = 50;
            this.lblCalNum_13.Text = "00";
            this.lblCalNum_13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_17
            // 
            this.lblCalNum_17.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_17.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_17.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_17.Location = new System.Drawing.Point(70, 108);
            this.lblCalNum_17.Name = "lblCalNum_17";
            this.lblCalNum_17.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_17.TabIndex = 47;
            this.lblCalNum_17.Text = "00";
            this.lblCalNum_17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_6
            // 
            this.lblCalNum_6.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_6.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_6.Location = new System.Drawing.Point(165, 46);
            this.lblCalNum_6.Name = "lblCalNum_6";
            this.lblCalNum_6.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_6.TabIndex = 7;
            this.lblCalNum_6.Text = "00";
            this.lblCalNum_6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_16
            // 
            this.lblCalNum_16.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_16.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_16.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_16.Location = new System.Drawing.Point(38, 108);
            this.lblCalNum_16.Name = "lblCalNum_16";
            this.lblCalNum_16.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_16.TabIndex = 46;
            this.lblCalNum_16.Text = "00";
            this.lblCalNum_16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_12
            // 
            this.lblCalNum_12.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_12.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_12.Location = new System.Drawing.Point(132, 76);
            this.lblCalNum_12.Name = "lblCalNum_12";
            this.lblCalNum_12.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_12.TabIndex = 49;
            this.lblCalNum_12.Text = "00";
            this.lblCalNum_12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_5
            // 
            this.lblCalNum_5.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_5.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_5.Location = new System.Drawing.Point(132, 46);
            this.lblCalNum_5.Name = "lblCalNum_5";
            this.lblCalNum_5.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_5.TabIndex = 6;
            this.lblCalNum_5.Text = "00";
            this.lblCalNum_5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_11
            // 
            this.lblCalNum_11.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_11.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_11.Location = new System.Drawing.Point(102, 76);
            this.lblCalNum_11.Name = "lblCalNum_11";
            this.lblCalNum_11.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_11.TabIndex = 48;
            this.lblCalNum_11.Text = "00";
            this.lblCalNum_11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_4
            // 
            this.lblCalNum_4.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_4.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_4.Location = new System.Drawing.Point(102, 46);
            this.lblCalNum_4.Name = "lblCalNum_4";
            this.lblCalNum_4.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_4.TabIndex = 5;
            this.lblCalNum_4.Text = "00";
            this.lblCalNum_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_10
            // 
            this.lblCalNum_10.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_10.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_10.Location = new System.Drawing.Point(70, 76);
            this.lblCalNum_10.Name = "lblCalNum_10";
            this.lblCalNum_10.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_10.TabIndex = 47;
            this.lblCalNum_10.Text = "00";
            this.lblCalNum_10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_3
            // 
            this.lblCalNum_3.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_3.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_3.Location = new System.Drawing.Point(70, 46);
            this.lblCalNum_3.Name = "lblCalNum_3";
            this.lblCalNum_3.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_3.TabIndex = 4;
            this.lblCalNum_3.Text = "00";
            this.lblCalNum_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_9
            // 
            this.lblCalNum_9.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_9.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_9.Location = new System.Drawing.Point(38, 76);
            this.lblCalNum_9.Name = "lblCalNum_9";
            this.lblCalNum_9.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_9.TabIndex = 46;
            this.lblCalNum_9.Text = "00";
            this.lblCalNum_9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalNum_2
            // 
            this.lblCalNum_2.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.lblCalNum_2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalNum_2.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCalNum_2.Location = new System.Drawing.Point(38, 46);
            this.lblCalNum_2.Name = "lblCalNum_2";
            this.lblCalNum_2.Size = new System.Drawing.Size(25, 25);
            this.lblCalNum_2.TabIndex = 3;
            this.lblCalNum_2.Text = "00";
            this.lblCalNum_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCurrentMonth
            // 
            this.lblCurrentMonth.AutoSize = true;
            this.lblCurrentMonth.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentMonth.ForeColor = System.Drawing.Color.White;
            this.lblCurrentMonth.Location = new System.Drawing.Point(82, 7);
            this.lblCurrentMonth.Name = "lblCurrentMonth";
            this.lblCurrentMonth.Size = new System.Drawing.Size(58, 16);
            this.lblCurrentMonth.TabIndex = 2;
            this.lblCurrentMonth.Text = "0000, 00";
            this.lblCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCurrentMonth.Click += new System.EventHandler(this.lblCurrentMonth_Click);
            // 
            // pnl_Calendar_Next
            // 
            this.pnl_Calendar_Next.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Calendar_Next.BackgroundImage")));
            this.pnl_Calendar_Next.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnl_Calendar_Next.Location = new System.Drawing.Point(193, 10);
            this.pnl_Calendar_Next.Name = "pnl_Calendar_Next";
            this.pnl_Calendar_Next.Size = new System.Drawing.Size(14, 10);
            this.pnl_Calendar_Next.TabIndex = 1;
            this.pnl_Calendar_Next.Click += new System.EventHandler(this.pnl_Calendar_Next_Click);
            this.pnl_Calendar_Next.MouseEnter += new System.EventHandler(this.pnl_Calendar_Next_MouseEnter);
            this.pnl_Calendar_Next.MouseLeave += new System.EventHandler(this.pnl_Calendar_Next_MouseLeave);
            // 
            // pnl_Calendar_Previous
            // 
            this.pnl_Calendar_Previous.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Calendar_Previous.BackgroundImage")));
            this.pnl_Calendar_Previous.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnl_Calendar_Previous.Location = new System.Drawing.Point(17, 11);
            this.pnl_Calendar_Previous.Name = "pnl_Calendar_Previous";
            this.pnl_Calendar_Previous.Size = new System.Drawing.Size(13, 10);
            this.pnl_Calendar_Previous.TabIndex = 0;
            this.pnl_Calendar_Previous.Click += new System.EventHandler(this.pnl_Calendar_Previous_Click);
            this.pnl_Calendar_Previous.MouseEnter += new System.EventHandler(this.pnl_Calendar_Previous_MouseEnter);
            this.pnl_Calendar_Previous.MouseLeave += new System.EventHandler(this.pnl_Calendar_Previous_MouseLeave);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.ClientSize = new System.Drawing.Size(1080, 730);
            this.Controls.Add(this.grp_Set_GroupBox);
            this.Controls.Add(this.grp_Device_Name);
            this.Controls.Add(this.grp_Image_Effect);
            this.Controls.Add(this.pnlMainBottom);
            this.Controls.Add(this.pnlMainTop);
            this.Controls.Add(this.pnlMainView);
            this.Controls.Add(this.pnlMainLeft);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(815, 518);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Valmelin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.grp_Device_Name.ResumeLayout(false);
            this.grp_Device_Name.PerformLayout();
            this.grp_Image_Effect.ResumeLayout(false);
            this.grp_Image_Effect.PerformLayout();
            this.pnlImageEffectTitle.ResumeLayout(false);
            this.mnuScreen.ResumeLayout(false);
            this.mnuMedia.ResumeLayout(false);
            this.grp_Set_GroupBox.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkb_Quality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Interval_P)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Interval_I)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Frame_Speed)).EndInit();
            this.mnuClearImage.ResumeLayout(false);
            this.mnuChannel.ResumeLayout(false);
            this.pnlMainBottom.ResumeLayout(false);
            this.pnlMainTop.ResumeLayout(false);
            this.pnlMainView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainPreview_3)).EndInit();
            this.pnlMainLeft.ResumeLayout(false);
            this.pnlMainLeft.PerformLayout();
            this.pnl_Input_Image_Size.ResumeLayout(false);
            this.pnl_Input_Image_Size.PerformLayout();
            this.pnl_cal_User_Month.ResumeLayout(false);
            this.pnl_cal_User_Month.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
