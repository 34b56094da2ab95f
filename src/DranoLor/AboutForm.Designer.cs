using System.ComponentModel;
using System.Windows.Forms;

namespace DranoLor
{
    partial class AboutForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            label2 = new Label();
            label1 = new Label();
            label3 = new Label();
            label4 = new Label();
            lbl_About_Os = new Label();
            lbl_About_Mry = new Label();
            lbl_About_Frv_1 = new Label();
            lbl_About_Frd_1 = new Label();
            btn_About_Close = new Button();
            lbl_About_Frd_2 = new Label();
            lbl_About_Frv_2 = new Label();
            label7 = new Label();
            label8 = new Label();
            lbl_About_Cpu = new Label();
            label6 = new Label();
            SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(118, 31);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(78, 12);
            label2.TabIndex = 1;
            label2.Text = "Window OS :";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(136, 69);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 12);
            label1.TabIndex = 2;
            label1.Text = "Memory :";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(21, 151);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(175, 12);
            label3.TabIndex = 3;
            label3.Text = "Device 1 - Firmware Version :";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(39, 194);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(157, 12);
            label4.TabIndex = 4;
            label4.Text = "Device 1 - Firmware Date :";
            // 
            // lbl_About_Os
            // 
            lbl_About_Os.AutoSize = true;
            lbl_About_Os.Location = new System.Drawing.Point(202, 31);
            lbl_About_Os.Name = "lbl_About_Os";
            lbl_About_Os.Size = new System.Drawing.Size(123, 12);
            lbl_About_Os.TabIndex = 5;
            lbl_About_Os.Text = "Windows 10 Pro 1083";
            // 
            // lbl_About_Mry
            // 
            lbl_About_Mry.AutoSize = true;
            lbl_About_Mry.Location = new System.Drawing.Point(202, 69);
            lbl_About_Mry.Name = "lbl_About_Mry";
            lbl_About_Mry.Size = new System.Drawing.Size(38, 12);
            lbl_About_Mry.TabIndex = 6;
            lbl_About_Mry.Text = "label6";
            // 
            // lbl_About_Frv_1
            // 
            lbl_About_Frv_1.AutoSize = true;
            lbl_About_Frv_1.Location = new System.Drawing.Point(202, 151);
            lbl_About_Frv_1.Name = "lbl_About_Frv_1";
            lbl_About_Frv_1.Size = new System.Drawing.Size(38, 12);
            lbl_About_Frv_1.TabIndex = 7;
            lbl_About_Frv_1.Text = "label7";
            // 
            // lbl_About_Frd_1
            // 
            lbl_About_Frd_1.AutoSize = true;
            lbl_About_Frd_1.Location = new System.Drawing.Point(202, 194);
            lbl_About_Frd_1.Name = "lbl_About_Frd_1";
            lbl_About_Frd_1.Size = new System.Drawing.Size(38, 12);
            lbl_About_Frd_1.TabIndex = 8;
            lbl_About_Frd_1.Text = "label8";
            // 
            // btn_About_Close
            // 
            btn_About_Close.Location = new System.Drawing.Point(355, 332);
            btn_About_Close.Name = "btn_About_Close";
            btn_About_Close.Size = new System.Drawing.Size(75, 23);
            btn_About_Close.TabIndex = 9;
            btn_About_Close.Text = "Close";
            btn_About_Close.UseVisualStyleBackColor = true;
            btn_About_Close.Click += new System.EventHandler(btn_About_Close_Click);
            // 
            // lbl_About_Frd_2
            // 
            lbl_About_Frd_2.AutoSize = true;
            lbl_About_Frd_2.Location = new System.Drawing.Point(202, 281);
            lbl_About_Frd_2.Name = "lbl_About_Frd_2";
            lbl_About_Frd_2.Size = new System.Drawing.Size(38, 12);
            lbl_About_Frd_2.TabIndex = 13;
            lbl_About_Frd_2.Text = "label8";
            // 
            // lbl_About_Frv_2
            // 
            lbl_About_Frv_2.AutoSize = true;
            lbl_About_Frv_2.Location = new System.Drawing.Point(202, 238);
            lbl_About_Frv_2.Name = "lbl_About_Frv_2";
            lbl_About_Frv_2.Size = new System.Drawing.Size(38, 12);
            lbl_About_Frv_2.TabIndex = 12;
            lbl_About_Frv_2.Text = "label7";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(39, 281);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(157, 12);
            label7.TabIndex = 11;
            label7.Text = "Device 2 - Firmware Date :";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(21, 238);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(175, 12);
            label8.TabIndex = 10;
            label8.Text = "Device 2 - Firmware Version :";
            // 
            // lbl_About_Cpu
            // 
            lbl_About_Cpu.AutoSize = true;
            lbl_About_Cpu.Location = new System.Drawing.Point(201, 109);
            lbl_About_Cpu.Name = "lbl_About_Cpu";
            lbl_About_Cpu.Size = new System.Drawing.Size(38, 12);
            lbl_About_Cpu.TabIndex = 15;
            lbl_About_Cpu.Text = "label6";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(157, 109);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(38, 12);
            label6.TabIndex = 14;
            label6.Text = "CPU :";
            // 
            // AboutForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(477, 383);
            Controls.Add(lbl_About_Cpu);
            Controls.Add(label6);
            Controls.Add(lbl_About_Frd_2);
            Controls.Add(lbl_About_Frv_2);
            Controls.Add(label7);
            Controls.Add(label8);
            Controls.Add(btn_About_Close);
            Controls.Add(lbl_About_Frd_1);
            Controls.Add(lbl_About_Frv_1);
            Controls.Add(lbl_About_Mry);
            Controls.Add(lbl_About_Os);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label1);
            Controls.Add(label2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "AboutForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "About";
            Load += new System.EventHandler(AboutForm_Load);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private Label label2;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label lbl_About_Os;
        private Label lbl_About_Mry;
        private Label lbl_About_Frv_1;
        private Label lbl_About_Frd_1;
        private Button btn_About_Close;
        private Label lbl_About_Frd_2;
        private Label lbl_About_Frv_2;
        private Label label7;
        private Label label8;
        private Label lbl_About_Cpu;
        private Label label6;
    }
}
