namespace SybeVia
{
    partial class AboutForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_About_Os = new System.Windows.Forms.Label();
            this.lbl_About_Board = new System.Windows.Forms.Label();
            this.btn_About_Close = new System.Windows.Forms.Button();
            this.lbl_About_Cpu = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblFWDate_3 = new System.Windows.Forms.Label();
            this.lblFWVersion_3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblFWDate_2 = new System.Windows.Forms.Label();
            this.lblFWVersion_2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblFWDate_1 = new System.Windows.Forms.Label();
            this.lblFWVersion_1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFWDate_0 = new System.Windows.Forms.Label();
            this.lblFWVersion_0 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDeviceName3 = new System.Windows.Forms.Label();
            this.lblDeviceName2 = new System.Windows.Forms.Label();
            this.lblDeviceName1 = new System.Windows.Forms.Label();
            this.lblDeviceName0 = new System.Windows.Forms.Label();
            this.lbl_About_Graphic = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnEnailLog = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(129, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "Windows OS :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(168, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Board :";
            // 
            // lbl_About_Os
            // 
            this.lbl_About_Os.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_About_Os.Location = new System.Drawing.Point(219, 21);
            this.lbl_About_Os.Name = "lbl_About_Os";
            this.lbl_About_Os.Size = new System.Drawing.Size(315, 14);
            this.lbl_About_Os.TabIndex = 5;
            this.lbl_About_Os.Text = "Windows 10 Pro 1083";
            // 
            // lbl_About_Board
            // 
            this.lbl_About_Board.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_About_Board.Location = new System.Drawing.Point(219, 69);
            this.lbl_About_Board.Name = "lbl_About_Board";
            this.lbl_About_Board.Size = new System.Drawing.Size(315, 14);
            this.lbl_About_Board.TabIndex = 6;
            this.lbl_About_Board.Text = "Intel";
            // 
            // btn_About_Close
            // 
            this.btn_About_Close.Location = new System.Drawing.Point(468, 352);
            this.btn_About_Close.Name = "btn_About_Close";
            this.btn_About_Close.Size = new System.Drawing.Size(75, 27);
            this.btn_About_Close.TabIndex = 9;
            this.btn_About_Close.Text = "Close";
            this.btn_About_Close.UseVisualStyleBackColor = true;
            this.btn_About_Close.Click += new System.EventHandler(this.btn_About_Close_Click);
            // 
            // lbl_About_Cpu
            // 
            this.lbl_About_Cpu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_About_Cpu.Location = new System.Drawing.Point(219, 45);
            this.lbl_About_Cpu.Name = "lbl_About_Cpu";
            this.lbl_About_Cpu.Size = new System.Drawing.Size(315, 14);
            this.lbl_About_Cpu.TabIndex = 15;
            this.lbl_About_Cpu.Text = "Intel / 8 GB";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(137, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 14);
            this.label6.TabIndex = 14;
            this.label6.Text = "CPU && RAM :";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(12, 15);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 96);
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // lblFWDate_3
            // 
            this.lblFWDate_3.BackColor = System.Drawing.Color.Transparent;
            this.lblFWDate_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWDate_3.Location = new System.Drawing.Point(319, 198);
            this.lblFWDate_3.Name = "lblFWDate_3";
            this.lblFWDate_3.Size = new System.Drawing.Size(206, 22);
            this.lblFWDate_3.TabIndex = 55;
            this.lblFWDate_3.Text = "label8";
            this.lblFWDate_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFWVersion_3
            // 
            this.lblFWVersion_3.BackColor = System.Drawing.Color.Transparent;
            this.lblFWVersion_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWVersion_3.Location = new System.Drawing.Point(319, 173);
            this.lblFWVersion_3.Name = "lblFWVersion_3";
            this.lblFWVersion_3.Size = new System.Drawing.Size(206, 22);
            this.lblFWVersion_3.TabIndex = 54;
            this.lblFWVersion_3.Text = "label7";
            this.lblFWVersion_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(205, 197);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(110, 22);
            this.label12.TabIndex = 53;
            this.label12.Text = "Release Date :";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Location = new System.Drawing.Point(205, 174);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(110, 22);
            this.label13.TabIndex = 52;
            this.label13.Text = "Firmware Version :";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFWDate_2
            // 
            this.lblFWDate_2.BackColor = System.Drawing.Color.Transparent;
            this.lblFWDate_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWDate_2.Location = new System.Drawing.Point(319, 145);
            this.lblFWDate_2.Name = "lblFWDate_2";
            this.lblFWDate_2.Size = new System.Drawing.Size(206, 22);
            this.lblFWDate_2.TabIndex = 51;
            this.lblFWDate_2.Text = "label8";
            this.lblFWDate_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFWVersion_2
            // 
            this.lblFWVersion_2.BackColor = System.Drawing.Color.Transparent;
            this.lblFWVersion_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWVersion_2.Location = new System.Drawing.Point(319, 121);
            this.lblFWVersion_2.Name = "lblFWVersion_2";
            this.lblFWVersion_2.Size = new System.Drawing.Size(206, 22);
            this.lblFWVersion_2.TabIndex = 50;
            this.lblFWVersion_2.Text = "label7";
            this.lblFWVersion_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(205, 145);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 22);
            this.label10.TabIndex = 49;
            this.label10.Text = "Release Date :";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(205, 121);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(110, 22);
            this.label11.TabIndex = 48;
            this.label11.Text = "Firmware Version :";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFWDate_1
            // 
            this.lblFWDate_1.BackColor = System.Drawing.Color.Transparent;
            this.lblFWDate_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWDate_1.Location = new System.Drawing.Point(319, 92);
            this.lblFWDate_1.Name = "lblFWDate_1";
            this.lblFWDate_1.Size = new System.Drawing.Size(206, 22);
            this.lblFWDate_1.TabIndex = 47;
            this.lblFWDate_1.Text = "label8";
            this.lblFWDate_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFWVersion_1
            // 
            this.lblFWVersion_1.BackColor = System.Drawing.Color.Transparent;
            this.lblFWVersion_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWVersion_1.Location = new System.Drawing.Point(319, 68);
            this.lblFWVersion_1.Name = "lblFWVersion_1";
            this.lblFWVersion_1.Size = new System.Drawing.Size(206, 22);
            this.lblFWVersion_1.TabIndex = 46;
            this.lblFWVersion_1.Text = "label7";
            this.lblFWVersion_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(205, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 22);
            this.label7.TabIndex = 45;
            this.label7.Text = "Release Date :";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(205, 68);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 22);
            this.label8.TabIndex = 44;
            this.label8.Text = "Firmware Version :";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFWDate_0
            // 
            this.lblFWDate_0.BackColor = System.Drawing.Color.Transparent;
            this.lblFWDate_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWDate_0.Location = new System.Drawing.Point(319, 38);
            this.lblFWDate_0.Name = "lblFWDate_0";
            this.lblFWDate_0.Size = new System.Drawing.Size(206, 22);
            this.lblFWDate_0.TabIndex = 43;
            this.lblFWDate_0.Text = "label8";
            this.lblFWDate_0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFWVersion_0
            // 
            this.lblFWVersion_0.BackColor = System.Drawing.Color.Transparent;
            this.lblFWVersion_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFWVersion_0.Location = new System.Drawing.Point(319, 15);
            this.lblFWVersion_0.Name = "lblFWVersion_0";
            this.lblFWVersion_0.Size = new System.Drawing.Size(206, 22);
            this.lblFWVersion_0.TabIndex = 42;
            this.lblFWVersion_0.Text = "label7";
            this.lblFWVersion_0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(205, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 22);
            this.label4.TabIndex = 41;
            this.label4.Text = "Release Date :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(205, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 22);
            this.label3.TabIndex = 40;
            this.label3.Text = "Firmware Version :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDeviceName3);
            this.groupBox1.Controls.Add(this.lblDeviceName2);
            this.groupBox1.Controls.Add(this.lblDeviceName1);
            this.groupBox1.Controls.Add(this.lblDeviceName0);
            this.groupBox1.Controls.Add(this.lblFWDate_3);
            this.groupBox1.Controls.Add(this.lblFWVersion_3);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.lblFWDate_2);
            this.groupBox1.Controls.Add(this.lblFWVersion_2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.lblFWDate_1);
            this.groupBox1.Controls.Add(this.lblFWVersion_1);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.lblFWDate_0);
            this.groupBox1.Controls.Add(this.lblFWVersion_0);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 117);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(530, 229);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            // 
            // lblDeviceName3
            // 
            this.lblDeviceName3.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDeviceName3.Location = new System.Drawing.Point(12, 174);
            this.lblDeviceName3.Name = "lblDeviceName3";
            this.lblDeviceName3.Size = new System.Drawing.Size(190, 22);
            this.lblDeviceName3.TabIndex = 59;
            this.lblDeviceName3.Text = "Valmelin4 :";
            this.lblDeviceName3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDeviceName2
            // 
            this.lblDeviceName2.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDeviceName2.Location = new System.Drawing.Point(12, 121);
            this.lblDeviceName2.Name = "lblDeviceName2";
            this.lblDeviceName2.Size = new System.Drawing.Size(190, 22);
            this.lblDeviceName2.TabIndex = 58;
            this.lblDeviceName2.Text = "Valmelin3 :";
            this.lblDeviceName2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDeviceName1
            // 
            this.lblDeviceName1.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDeviceName1.Location = new System.Drawing.Point(12, 68);
            this.lblDeviceName1.Name = "lblDeviceName1";
            this.lblDeviceName1.Size = new System.Drawing.Size(190, 22);
            this.lblDeviceName1.TabIndex = 57;
            this.lblDeviceName1.Text = "Valmelin2 :";
            this.lblDeviceName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDeviceName0
            // 
            this.lblDeviceName0.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDeviceName0.Location = new System.Drawing.Point(12, 15);
            this.lblDeviceName0.Name = "lblDeviceName0";
            this.lblDeviceName0.Size = new System.Drawing.Size(190, 22);
            this.lblDeviceName0.TabIndex = 56;
            this.lblDeviceName0.Text = "Valmelin1 :";
            this.lblDeviceName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_About_Graphic
            // 
            this.lbl_About_Graphic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_About_Graphic.Location = new System.Drawing.Point(219, 93);
            this.lbl_About_Graphic.Name = "lbl_About_Graphic";
            this.lbl_About_Graphic.Size = new System.Drawing.Size(315, 14);
            this.lbl_About_Graphic.TabIndex = 58;
            this.lbl_About_Graphic.Text = "Intel";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(159, 93);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 14);
            this.label9.TabIndex = 57;
            this.label9.Text = "Graphic :";
            // 
            // btnEnailLog
            // 
            this.btnEnailLog.Location = new System.Drawing.Point(12, 352);
            this.btnEnailLog.Name = "btnEnailLog";
            this.btnEnailLog.Size = new System.Drawing.Size(75, 27);
            this.btnEnailLog.TabIndex = 59;
            this.btnEnailLog.Text = "Email Log";
            this.btnEnailLog.UseVisualStyleBackColor = true;
            this.btnEnailLog.Click += new System.EventHandler(this.btnEnailLog_Click);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(554, 387);
            this.Controls.Add(this.btnEnailLog);
            this.Controls.Add(this.lbl_About_Graphic);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl_About_Cpu);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_About_Close);
            this.Controls.Add(this.lbl_About_Board);
            this.Controls.Add(this.lbl_About_Os);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_About_Os;
        private System.Windows.Forms.Label lbl_About_Board;
        private System.Windows.Forms.Button btn_About_Close;
        private System.Windows.Forms.Label lbl_About_Cpu;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblFWDate_3;
        private System.Windows.Forms.Label lblFWVersion_3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblFWDate_2;
        private System.Windows.Forms.Label lblFWVersion_2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblFWDate_1;
        private System.Windows.Forms.Label lblFWVersion_1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblFWDate_0;
        private System.Windows.Forms.Label lblFWVersion_0;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblDeviceName3;
        private System.Windows.Forms.Label lblDeviceName2;
        private System.Windows.Forms.Label lblDeviceName1;
        private System.Windows.Forms.Label lblDeviceName0;
        private System.Windows.Forms.Label lbl_About_Graphic;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnEnailLog;
    }
}
