namespace SybeVia
{
    partial class OptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.doubleBufferPanel1 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnDxVmr9 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDxIVideoWindow = new System.Windows.Forms.RadioButton();
            this.btnOptionOk = new System.Windows.Forms.Button();
            this.btnOptDefault = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.doubleBufferPanel4 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnCapNormal = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCapRotate = new System.Windows.Forms.RadioButton();
            this.doubleBufferPanel3 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnCapRulerDisable = new System.Windows.Forms.RadioButton();
            this.btnCapRulerBottom = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCapRulerTop = new System.Windows.Forms.RadioButton();
            this.grpImgEffectOptions = new System.Windows.Forms.GroupBox();
            this.doubleBufferPanel5 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnUserEffectSave = new System.Windows.Forms.Button();
            this.btnUserEffectEnable = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.btnUserEffectDisable = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbEncoder = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRecQuality = new System.Windows.Forms.RadioButton();
            this.btnRecBitrate = new System.Windows.Forms.RadioButton();
            this.cbRecQuality = new System.Windows.Forms.ComboBox();
            this.txtRecBitrate = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.doubleBufferPanel2 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnImageFmtPng = new System.Windows.Forms.RadioButton();
            this.btnImageQualNormal = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.btnImageQualHigh = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.doubleBufferPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.doubleBufferPanel4.SuspendLayout();
            this.doubleBufferPanel3.SuspendLayout();
            this.grpImgEffectOptions.SuspendLayout();
            this.doubleBufferPanel5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.doubleBufferPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.doubleBufferPanel1);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(11, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 70);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " DirectShow Options ";
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.btnDxVmr9);
            this.doubleBufferPanel1.Controls.Add(this.label1);
            this.doubleBufferPanel1.Controls.Add(this.btnDxIVideoWindow);
            this.doubleBufferPanel1.Location = new System.Drawing.Point(20, 28);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel1.TabIndex = 0;
            // 
            // btnDxVmr9
            // 
            this.btnDxVmr9.AutoSize = true;
            this.btnDxVmr9.ForeColor = System.Drawing.Color.White;
            this.btnDxVmr9.Location = new System.Drawing.Point(145, 8);
            this.btnDxVmr9.Name = "btnDxVmr9";
            this.btnDxVmr9.Size = new System.Drawing.Size(52, 18);
            this.btnDxVmr9.TabIndex = 7;
            this.btnDxVmr9.TabStop = true;
            this.btnDxVmr9.Text = "Auto";
            this.btnDxVmr9.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 22);
            this.label1.TabIndex = 5;
            this.label1.Text = "DX Renderer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDxIVideoWindow
            // 
            this.btnDxIVideoWindow.AutoSize = true;
            this.btnDxIVideoWindow.ForeColor = System.Drawing.Color.White;
            this.btnDxIVideoWindow.Location = new System.Drawing.Point(230, 8);
            this.btnDxIVideoWindow.Name = "btnDxIVideoWindow";
            this.btnDxIVideoWindow.Size = new System.Drawing.Size(105, 18);
            this.btnDxIVideoWindow.TabIndex = 6;
            this.btnDxIVideoWindow.TabStop = true;
            this.btnDxIVideoWindow.Text = "Video Window";
            this.btnDxIVideoWindow.UseVisualStyleBackColor = true;
            // 
            // btnOptionOk
            // 
            this.btnOptionOk.Location = new System.Drawing.Point(373, 431);
            this.btnOptionOk.Name = "btnOptionOk";
            this.btnOptionOk.Size = new System.Drawing.Size(65, 24);
            this.btnOptionOk.TabIndex = 8;
            this.btnOptionOk.Text = "OK";
            this.btnOptionOk.UseVisualStyleBackColor = true;
            this.btnOptionOk.Click += new System.EventHandler(this.btnOptionOk_Click);
            // 
            // btnOptDefault
            // 
            this.btnOptDefault.Location = new System.Drawing.Point(12, 431);
            this.btnOptDefault.Name = "btnOptDefault";
            this.btnOptDefault.Size = new System.Drawing.Size(65, 24);
            this.btnOptDefault.TabIndex = 9;
            this.btnOptDefault.Text = "Default";
            this.btnOptDefault.UseVisualStyleBackColor = true;
            this.btnOptDefault.Click += new System.EventHandler(this.btnOptDefault_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.doubleBufferPanel4);
            this.groupBox2.Controls.Add(this.doubleBufferPanel3);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(12, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(425, 108);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Capillary  ";
            // 
            // doubleBufferPanel4
            // 
            this.doubleBufferPanel4.Controls.Add(this.btnCapNormal);
            this.doubleBufferPanel4.Controls.Add(this.label4);
            this.doubleBufferPanel4.Controls.Add(this.btnCapRotate);
            this.doubleBufferPanel4.Location = new System.Drawing.Point(20, 29);
            this.doubleBufferPanel4.Name = "doubleBufferPanel4";
            this.doubleBufferPanel4.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel4.TabIndex = 8;
            // 
            // btnCapNormal
            // 
            this.btnCapNormal.AutoSize = true;
            this.btnCapNormal.ForeColor = System.Drawing.Color.White;
            this.btnCapNormal.Location = new System.Drawing.Point(315, 8);
            this.btnCapNormal.Name = "btnCapNormal";
            this.btnCapNormal.Size = new System.Drawing.Size(62, 18);
            this.btnCapNormal.TabIndex = 7;
            this.btnCapNormal.TabStop = true;
            this.btnCapNormal.Text = "Normal";
            this.btnCapNormal.UseVisualStyleBackColor = true;
            this.btnCapNormal.Click += new System.EventHandler(this.btnCapNormal_Click);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(8, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 22);
            this.label4.TabIndex = 5;
            this.label4.Text = "View Orientation";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCapRotate
            // 
            this.btnCapRotate.AutoSize = true;
            this.btnCapRotate.ForeColor = System.Drawing.Color.White;
            this.btnCapRotate.Location = new System.Drawing.Point(145, 8);
            this.btnCapRotate.Name = "btnCapRotate";
            this.btnCapRotate.Size = new System.Drawing.Size(62, 18);
            this.btnCapRotate.TabIndex = 6;
            this.btnCapRotate.TabStop = true;
            this.btnCapRotate.Text = "Rotate";
            this.btnCapRotate.UseVisualStyleBackColor = true;
            this.btnCapRotate.Click += new System.EventHandler(this.btnCapRotate_Click);
            // 
            // doubleBufferPanel3
            // 
            this.doubleBufferPanel3.Controls.Add(this.btnCapRulerDisable);
            this.doubleBufferPanel3.Controls.Add(this.btnCapRulerBottom);
            this.doubleBufferPanel3.Controls.Add(this.label3);
            this.doubleBufferPanel3.Controls.Add(this.btnCapRulerTop);
            this.doubleBufferPanel3.Location = new System.Drawing.Point(20, 66);
            this.doubleBufferPanel3.Name = "doubleBufferPanel3";
            this.doubleBufferPanel3.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel3.TabIndex = 0;
            // 
            // btnCapRulerDisable
            // 
            this.btnCapRulerDisable.AutoSize = true;
            this.btnCapRulerDisable.ForeColor = System.Drawing.Color.White;
            this.btnCapRulerDisable.Location = new System.Drawing.Point(145, 8);
            this.btnCapRulerDisable.Name = "btnCapRulerDisable";
            this.btnCapRulerDisable.Size = new System.Drawing.Size(62, 18);
            this.btnCapRulerDisable.TabIndex = 8;
            this.btnCapRulerDisable.TabStop = true;
            this.btnCapRulerDisable.Text = "Disable";
            this.btnCapRulerDisable.UseVisualStyleBackColor = true;
            this.btnCapRulerDisable.Click += new System.EventHandler(this.btnCapRulerDisable_Click);
            // 
            // btnCapRulerBottom
            // 
            this.btnCapRulerBottom.AutoSize = true;
            this.btnCapRulerBottom.ForeColor = System.Drawing.Color.White;
            this.btnCapRulerBottom.Location = new System.Drawing.Point(315, 8);
            this.btnCapRulerBottom.Name = "btnCapRulerBottom";
            this.btnCapRulerBottom.Size = new System.Drawing.Size(66, 18);
            this.btnCapRulerBottom.TabIndex = 7;
            this.btnCapRulerBottom.TabStop = true;
            this.btnCapRulerBottom.Text = "Bottom";
            this.btnCapRulerBottom.UseVisualStyleBackColor = true;
            this.btnCapRulerBottom.Click += new System.EventHandler(this.btnCapRulerBottom_Click);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(8, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 22);
            this.label3.TabIndex = 5;
            this.label3.Text = "Ruler Position";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCapRulerTop
            // 
            this.btnCapRulerTop.AutoSize = true;
            this.btnCapRulerTop.ForeColor = System.Drawing.Color.White;
            this.btnCapRulerTop.Location = new System.Drawing.Point(230, 8);
            this.btnCapRulerTop.Name = "btnCapRulerTop";
            this.btnCapRulerTop.Size = new System.Drawing.Size(47, 18);
            this.btnCapRulerTop.TabIndex = 6;
            this.btnCapRulerTop.TabStop = true;
            this.btnCapRulerTop.Text = "Top";
            this.btnCapRulerTop.UseVisualStyleBackColor = true;
            this.btnCapRulerTop.Click += new System.EventHandler(this.btnCapRulerTop_Click);
            // 
            // grpImgEffectOptions
            // 
            this.grpImgEffectOptions.Controls.Add(this.doubleBufferPanel5);
            this.grpImgEffectOptions.ForeColor = System.Drawing.Color.White;
            this.grpImgEffectOptions.Location = new System.Drawing.Point(12, 381);
            this.grpImgEffectOptions.Name = "grpImgEffectOptions";
            this.grpImgEffectOptions.Size = new System.Drawing.Size(425, 52);
            this.grpImgEffectOptions.TabIndex = 5;
            this.grpImgEffectOptions.TabStop = false;
            this.grpImgEffectOptions.Text = " Image Effect Options ";
            this.grpImgEffectOptions.Visible = false;
            // 
            // doubleBufferPanel5
            // 
            this.doubleBufferPanel5.Controls.Add(this.btnUserEffectSave);
            this.doubleBufferPanel5.Controls.Add(this.btnUserEffectEnable);
            this.doubleBufferPanel5.Controls.Add(this.label5);
            this.doubleBufferPanel5.Controls.Add(this.btnUserEffectDisable);
            this.doubleBufferPanel5.Location = new System.Drawing.Point(20, 17);
            this.doubleBufferPanel5.Name = "doubleBufferPanel5";
            this.doubleBufferPanel5.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel5.TabIndex = 0;
            // 
            // btnUserEffectSave
            // 
            this.btnUserEffectSave.ForeColor = System.Drawing.Color.Black;
            this.btnUserEffectSave.Location = new System.Drawing.Point(315, 5);
            this.btnUserEffectSave.Name = "btnUserEffectSave";
            this.btnUserEffectSave.Size = new System.Drawing.Size(68, 24);
            this.btnUserEffectSave.TabIndex = 10;
            this.btnUserEffectSave.Text = "Save";
            this.btnUserEffectSave.UseVisualStyleBackColor = true;
            this.btnUserEffectSave.Click += new System.EventHandler(this.btnUserEffectSave_Click);
            // 
            // btnUserEffectEnable
            // 
            this.btnUserEffectEnable.AutoSize = true;
            this.btnUserEffectEnable.ForeColor = System.Drawing.Color.White;
            this.btnUserEffectEnable.Location = new System.Drawing.Point(227, 8);
            this.btnUserEffectEnable.Name = "btnUserEffectEnable";
            this.btnUserEffectEnable.Size = new System.Drawing.Size(61, 18);
            this.btnUserEffectEnable.TabIndex = 7;
            this.btnUserEffectEnable.TabStop = true;
            this.btnUserEffectEnable.Text = "Enable";
            this.btnUserEffectEnable.UseVisualStyleBackColor = true;
            this.btnUserEffectEnable.Click += new System.EventHandler(this.btnUserEffectEnable_Click);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(8, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 22);
            this.label5.TabIndex = 5;
            this.label5.Text = "User Image Effect";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnUserEffectDisable
            // 
            this.btnUserEffectDisable.AutoSize = true;
            this.btnUserEffectDisable.ForeColor = System.Drawing.Color.White;
            this.btnUserEffectDisable.Location = new System.Drawing.Point(145, 8);
            this.btnUserEffectDisable.Name = "btnUserEffectDisable";
            this.btnUserEffectDisable.Size = new System.Drawing.Size(62, 18);
            this.btnUserEffectDisable.TabIndex = 6;
            this.btnUserEffectDisable.TabStop = true;
            this.btnUserEffectDisable.Text = "Disable";
            this.btnUserEffectDisable.UseVisualStyleBackColor = true;
            this.btnUserEffectDisable.Click += new System.EventHandler(this.btnUserEffectDisable_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label6);
            this.groupBox7.Controls.Add(this.cbEncoder);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.btnRecQuality);
            this.groupBox7.Controls.Add(this.btnRecBitrate);
            this.groupBox7.Controls.Add(this.cbRecQuality);
            this.groupBox7.Controls.Add(this.txtRecBitrate);
            this.groupBox7.ForeColor = System.Drawing.Color.White;
            this.groupBox7.Location = new System.Drawing.Point(12, 214);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(425, 94);
            this.groupBox7.TabIndex = 16;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Recording Control";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(122, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 22);
            this.label6.TabIndex = 16;
            this.label6.Text = "■  Video Codec";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEncoder
            // 
            this.cbEncoder.FormattingEnabled = true;
            this.cbEncoder.Location = new System.Drawing.Point(122, 56);
            this.cbEncoder.Name = "cbEncoder";
            this.cbEncoder.Size = new System.Drawing.Size(108, 22);
            this.cbEncoder.TabIndex = 15;
            this.cbEncoder.SelectedIndexChanged += new System.EventHandler(this.cbEncoder_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(31, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 22);
            this.label2.TabIndex = 6;
            this.label2.Text = "Encoder :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRecQuality
            // 
            this.btnRecQuality.AutoSize = true;
            this.btnRecQuality.Location = new System.Drawing.Point(335, 33);
            this.btnRecQuality.Name = "btnRecQuality";
            this.btnRecQuality.Size = new System.Drawing.Size(62, 18);
            this.btnRecQuality.TabIndex = 14;
            this.btnRecQuality.TabStop = true;
            this.btnRecQuality.Text = "Quality";
            this.btnRecQuality.UseVisualStyleBackColor = true;
            this.btnRecQuality.Click += new System.EventHandler(this.btnRecQuality_Click);
            // 
            // btnRecBitrate
            // 
            this.btnRecBitrate.AutoSize = true;
            this.btnRecBitrate.Location = new System.Drawing.Point(248, 33);
            this.btnRecBitrate.Name = "btnRecBitrate";
            this.btnRecBitrate.Size = new System.Drawing.Size(61, 18);
            this.btnRecBitrate.TabIndex = 13;
            this.btnRecBitrate.TabStop = true;
            this.btnRecBitrate.Text = "Bitrate";
            this.btnRecBitrate.UseVisualStyleBackColor = true;
            this.btnRecBitrate.Click += new System.EventHandler(this.btnRecBitrate_Click);
            // 
            // cbRecQuality
            // 
            this.cbRecQuality.FormattingEnabled = true;
            this.cbRecQuality.Location = new System.Drawing.Point(335, 56);
            this.cbRecQuality.Name = "cbRecQuality";
            this.cbRecQuality.Size = new System.Drawing.Size(70, 22);
            this.cbRecQuality.TabIndex = 12;
            this.cbRecQuality.SelectedIndexChanged += new System.EventHandler(this.cbRecQuality_SelectedIndexChanged);
            // 
            // txtRecBitrate
            // 
            this.txtRecBitrate.Location = new System.Drawing.Point(248, 56);
            this.txtRecBitrate.Name = "txtRecBitrate";
            this.txtRecBitrate.Size = new System.Drawing.Size(70, 22);
            this.txtRecBitrate.TabIndex = 11;
            this.txtRecBitrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRecBitrate.TextChanged += new System.EventHandler(this.txtRecBitrate_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.doubleBufferPanel2);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(11, 318);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(425, 62);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Capture Image Quality ";
            // 
            // doubleBufferPanel2
            // 
            this.doubleBufferPanel2.Controls.Add(this.btnImageFmtPng);
            this.doubleBufferPanel2.Controls.Add(this.btnImageQualNormal);
            this.doubleBufferPanel2.Controls.Add(this.label7);
            this.doubleBufferPanel2.Controls.Add(this.btnImageQualHigh);
            this.doubleBufferPanel2.Location = new System.Drawing.Point(20, 23);
            this.doubleBufferPanel2.Name = "doubleBufferPanel2";
            this.doubleBufferPanel2.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel2.TabIndex = 0;
            // 
            // btnImageFmtPng
            // 
            this.btnImageFmtPng.AutoSize = true;
            this.btnImageFmtPng.ForeColor = System.Drawing.Color.White;
            this.btnImageFmtPng.Location = new System.Drawing.Point(316, 7);
            this.btnImageFmtPng.Name = "btnImageFmtPng";
            this.btnImageFmtPng.Size = new System.Drawing.Size(48, 18);
            this.btnImageFmtPng.TabIndex = 9;
            this.btnImageFmtPng.TabStop = true;
            this.btnImageFmtPng.Text = "PNG";
            this.btnImageFmtPng.UseVisualStyleBackColor = true;
            this.btnImageFmtPng.Click += new System.EventHandler(this.btnImageFmtPng_Click);
            // 
            // btnImageQualNormal
            // 
            this.btnImageQualNormal.AutoSize = true;
            this.btnImageQualNormal.ForeColor = System.Drawing.Color.White;
            this.btnImageQualNormal.Location = new System.Drawing.Point(229, 7);
            this.btnImageQualNormal.Name = "btnImageQualNormal";
            this.btnImageQualNormal.Size = new System.Drawing.Size(54, 18);
            this.btnImageQualNormal.TabIndex = 7;
            this.btnImageQualNormal.TabStop = true;
            this.btnImageQualNormal.Text = "Good";
            this.btnImageQualNormal.UseVisualStyleBackColor = true;
            this.btnImageQualNormal.Click += new System.EventHandler(this.btnImageQualNormal_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(14, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 22);
            this.label7.TabIndex = 5;
            this.label7.Text = "■  JPEG : ";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnImageQualHigh
            // 
            this.btnImageQualHigh.AutoSize = true;
            this.btnImageQualHigh.ForeColor = System.Drawing.Color.White;
            this.btnImageQualHigh.Location = new System.Drawing.Point(147, 7);
            this.btnImageQualHigh.Name = "btnImageQualHigh";
            this.btnImageQualHigh.Size = new System.Drawing.Size(49, 18);
            this.btnImageQualHigh.TabIndex = 6;
            this.btnImageQualHigh.TabStop = true;
            this.btnImageQualHigh.Text = "Best";
            this.btnImageQualHigh.UseVisualStyleBackColor = true;
            this.btnImageQualHigh.Click += new System.EventHandler(this.btnImageQualHigh_Click);
            // 
            // OptionForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.ClientSize = new System.Drawing.Size(449, 463);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.grpImgEffectOptions);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOptDefault);
            this.Controls.Add(this.btnOptionOk);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OptionForm";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.doubleBufferPanel4.ResumeLayout(false);
            this.doubleBufferPanel4.PerformLayout();
            this.doubleBufferPanel3.ResumeLayout(false);
            this.doubleBufferPanel3.PerformLayout();
            this.grpImgEffectOptions.ResumeLayout(false);
            this.doubleBufferPanel5.ResumeLayout(false);
            this.doubleBufferPanel5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.doubleBufferPanel2.ResumeLayout(false);
            this.doubleBufferPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnUserEffectSave;
        private System.Windows.Forms.RadioButton btnUserEffectEnable;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton btnUserEffectDisable;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel5;
        private System.Windows.Forms.GroupBox grpImgEffectOptions;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel3;
        private System.Windows.Forms.RadioButton btnCapRulerDisable;
        private System.Windows.Forms.RadioButton btnCapRulerBottom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton btnCapRulerTop;
        private System.Windows.Forms.RadioButton btnCapNormal;
        private System.Windows.Forms.Label label4;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel4;
        private System.Windows.Forms.RadioButton btnCapRotate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnOptDefault;
        private System.Windows.Forms.Button btnOptionOk;
        private System.Windows.Forms.RadioButton btnDxVmr9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton btnDxIVideoWindow;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbEncoder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton btnRecQuality;
        private System.Windows.Forms.RadioButton btnRecBitrate;
        private System.Windows.Forms.ComboBox cbRecQuality;
        private System.Windows.Forms.TextBox txtRecBitrate;
        private System.Windows.Forms.GroupBox groupBox3;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel2;
        private System.Windows.Forms.RadioButton btnImageQualNormal;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton btnImageQualHigh;
        private System.Windows.Forms.RadioButton btnImageFmtPng;
    }
}
