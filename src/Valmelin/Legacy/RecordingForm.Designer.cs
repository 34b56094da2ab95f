namespace Valmelin
{
    partial class RecordingForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingForm));
            this.pnl_Recording_View = new System.Windows.Forms.Panel();
            this.pnl_Top = new System.Windows.Forms.Panel();
            this.lbl_Rec_Time = new System.Windows.Forms.Label();
            this.grp_Rec_Preview = new System.Windows.Forms.GroupBox();
            this.lbl_Pic = new System.Windows.Forms.Label();
            this.pic_Rec_Preview = new System.Windows.Forms.PictureBox();
            this.lbl_Exit = new System.Windows.Forms.Label();
            this.txt_Rec_FilePath = new System.Windows.Forms.TextBox();
            this.btn_Rec_Exit = new System.Windows.Forms.Button();
            this.tim_Rec = new System.Windows.Forms.Timer(this.components);
            this.pnl_Recording_View.SuspendLayout();
            this.pnl_Top.SuspendLayout();
            this.grp_Rec_Preview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Rec_Preview)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Recording_View
            // 
            this.pnl_Recording_View.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.pnl_Recording_View.Controls.Add(this.pnl_Top);
            this.pnl_Recording_View.Controls.Add(this.grp_Rec_Preview);
            this.pnl_Recording_View.Controls.Add(this.lbl_Exit);
            this.pnl_Recording_View.Controls.Add(this.txt_Rec_FilePath);
            this.pnl_Recording_View.Controls.Add(this.btn_Rec_Exit);
            this.pnl_Recording_View.Location = new System.Drawing.Point(0, 0);
            this.pnl_Recording_View.Name = "pnl_Recording_View";
            this.pnl_Recording_View.Size = new System.Drawing.Size(1118, 720);
            this.pnl_Recording_View.TabIndex = 29;
            // 
            // pnl_Top
            // 
            this.pnl_Top.Controls.Add(this.lbl_Rec_Time);
            this.pnl_Top.Location = new System.Drawing.Point(3, 2);
            this.pnl_Top.Name = "pnl_Top";
            this.pnl_Top.Size = new System.Drawing.Size(1083, 29);
            this.pnl_Top.TabIndex = 46;
            this.pnl_Top.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_Top_MouseDown);
            this.pnl_Top.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_Top_MouseMove);
            // 
            // lbl_Rec_Time
            // 
            this.lbl_Rec_Time.AutoSize = true;
            this.lbl_Rec_Time.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Rec_Time.ForeColor = System.Drawing.Color.Red;
            this.lbl_Rec_Time.Location = new System.Drawing.Point(6, 8);
            this.lbl_Rec_Time.Name = "lbl_Rec_Time";
            this.lbl_Rec_Time.Size = new System.Drawing.Size(73, 16);
            this.lbl_Rec_Time.TabIndex = 45;
            this.lbl_Rec_Time.Text = "Recording";
            // 
            // grp_Rec_Preview
            // 
            this.grp_Rec_Preview.BackColor = System.Drawing.Color.FromArgb(55, 63, 72);
            this.grp_Rec_Preview.Controls.Add(this.lbl_Pic);
            this.grp_Rec_Preview.Controls.Add(this.pic_Rec_Preview);
            this.grp_Rec_Preview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grp_Rec_Preview.Location = new System.Drawing.Point(8, 25);
            this.grp_Rec_Preview.Name = "grp_Rec_Preview";
            this.grp_Rec_Preview.Size = new System.Drawing.Size(1102, 636);
            this.grp_Rec_Preview.TabIndex = 38;
            this.grp_Rec_Preview.TabStop = false;
            // 
            // lbl_Pic
            // 
            this.lbl_Pic.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Pic.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Pic.Image")));
            this.lbl_Pic.Location = new System.Drawing.Point(1045, 25);
            this.lbl_Pic.Name = "lbl_Pic";
            this.lbl_Pic.Size = new System.Drawing.Size(31, 20);
            this.lbl_Pic.TabIndex = 31;
            // 
            // pic_Rec_Preview
            // 
            this.pic_Rec_Preview.Location = new System.Drawing.Point(7, 16);
            this.pic_Rec_Preview.Margin = new System.Windows.Forms.Padding(2);
            this.pic_Rec_Preview.Name = "pic_Rec_Preview";
            this.pic_Rec_Preview.Size = new System.Drawing.Size(1088, 612);
            this.pic_Rec_Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_Rec_Preview.TabIndex = 30;
            this.pic_Rec_Preview.TabStop = false;
            // 
            // lbl_Exit
            // 
            this.lbl_Exit.AutoSize = true;
            this.lbl_Exit.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbl_Exit.ForeColor = System.Drawing.Color.White;
            this.lbl_Exit.Location = new System.Drawing.Point(1092, 9);
            this.lbl_Exit.Name = "lbl_Exit";
            this.lbl_Exit.Size = new System.Drawing.Size(16, 13);
            this.lbl_Exit.TabIndex = 45;
            this.lbl_Exit.Text = "X";
            this.lbl_Exit.Click += new System.EventHandler(this.lbl_Exit_Click);
            this.lbl_Exit.MouseEnter += new System.EventHandler(this.lbl_Exit_MouseEnter);
            this.lbl_Exit.MouseLeave += new System.EventHandler(this.lbl_Exit_MouseLeave);
            // 
            // txt_Rec_FilePath
            // 
            this.txt_Rec_FilePath.Location = new System.Drawing.Point(34, 730);
            this.txt_Rec_FilePath.Name = "txt_Rec_FilePath";
            this.txt_Rec_FilePath.Size = new System.Drawing.Size(464, 22);
            this.txt_Rec_FilePath.TabIndex = 42;
            // 
            // btn_Rec_Exit
            // 
            this.btn_Rec_Exit.Location = new System.Drawing.Point(1036, 668);
            this.btn_Rec_Exit.Name = "btn_Rec_Exit";
            this.btn_Rec_Exit.Size = new System.Drawing.Size(75, 35);
            this.btn_Rec_Exit.TabIndex = 39;
            this.btn_Rec_Exit.Text = "닫기";
            this.btn_Rec_Exit.UseVisualStyleBackColor = true;
            this.btn_Rec_Exit.Click += new System.EventHandler(this.btn_Rec_Exit_Click);
            // 
            // tim_Rec
            // 
            this.tim_Rec.Tick += new System.EventHandler(this.tim_Rec_Tick);
            // 
            // RecordingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1117, 710);
            this.Controls.Add(this.pnl_Recording_View);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RecordingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "%";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecordingForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecordingForm_FormClosed);
            this.Load += new System.EventHandler(this.RecordingForm_Load);
            this.pnl_Recording_View.ResumeLayout(false);
            this.pnl_Recording_View.PerformLayout();
            this.pnl_Top.ResumeLayout(false);
            this.pnl_Top.PerformLayout();
            this.grp_Rec_Preview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Rec_Preview)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnl_Recording_View;
        private System.Windows.Forms.GroupBox grp_Rec_Preview;
        private System.Windows.Forms.PictureBox pic_Rec_Preview;
        private System.Windows.Forms.Label lbl_Exit;
        private System.Windows.Forms.TextBox txt_Rec_FilePath;
        private System.Windows.Forms.Button btn_Rec_Exit;
        private System.Windows.Forms.Label lbl_Pic;
        private System.Windows.Forms.Timer tim_Rec;
        private System.Windows.Forms.Panel pnl_Top;
        private System.Windows.Forms.Label lbl_Rec_Time;
    }
}
