using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Valmelin
{
    partial class RecordingForm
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
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingForm));
            this.pnlRecordingView = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblEncoder = new System.Windows.Forms.Label();
            this.lblRecTime = new System.Windows.Forms.Label();
            this.cbVideoFormat = new System.Windows.Forms.ComboBox();
            this.btnPreviewStop = new System.Windows.Forms.Button();
            this.btnPreviewStart = new System.Windows.Forms.Button();
            this.cbVideoResolution = new System.Windows.Forms.ComboBox();
            this.cbVideoDevice = new System.Windows.Forms.ComboBox();
            this.btnRecord = new System.Windows.Forms.Button();
            this.lblExit = new System.Windows.Forms.Label();
            this.btnRecExit = new System.Windows.Forms.Button();
            this.grpRecPreview = new System.Windows.Forms.GroupBox();
            this.lblRecIndicator = new System.Windows.Forms.Label();
            this.picRecPreview = new System.Windows.Forms.PictureBox();
            this.tmRecord = new System.Windows.Forms.Timer(this.components);
            this.pnlRecordingView.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.grpRecPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRecPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlRecordingView
            // 
            this.pnlRecordingView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(63)))), ((int)(((byte)(72)))));
            this.pnlRecordingView.Controls.Add(this.pnlTop);
            this.pnlRecordingView.Controls.Add(this.cbVideoFormat);
            this.pnlRecordingView.Controls.Add(this.btnPreviewStop);
            this.pnlRecordingView.Controls.Add(this.btnPreviewStart);
            this.pnlRecordingView.Controls.Add(this.cbVideoResolution);
            this.pnlRecordingView.Controls.Add(this.cbVideoDevice);
            this.pnlRecordingView.Controls.Add(this.btnRecord);
            this.pnlRecordingView.Controls.Add(this.lblExit);
            this.pnlRecordingView.Controls.Add(this.btnRecExit);
            this.pnlRecordingView.Controls.Add(this.grpRecPreview);
            this.pnlRecordingView.Location = new System.Drawing.Point(0, 0);
            this.pnlRecordingView.Name = "pnlRecordingView";
            this.pnlRecordingView.Size = new System.Drawing.Size(1118, 710);
            this.pnlRecordingView.TabIndex = 29;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblEncoder);
            this.pnlTop.Controls.Add(this.lblRecTime);
            this.pnlTop.Location = new System.Drawing.Point(3, 2);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1083, 29);
            this.pnlTop.TabIndex = 46;
            this.pnlTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseDown);
            this.pnlTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseMove);
            // 
            // lblEncoder
            // 
            this.lblEncoder.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEncoder.ForeColor = System.Drawing.Color.Red;
            this.lblEncoder.Location = new System.Drawing.Point(451, 7);
            this.lblEncoder.Name = "lblEncoder";
            this.lblEncoder.Size = new System.Drawing.Size(200, 16);
            this.lblEncoder.TabIndex = 46;
            this.lblEncoder.Text = "GPU : Intel";
            this.lblEncoder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEncoder.Visible = false;
            // 
            // lblRecTime
            // 
            this.lblRecTime.AutoSize = true;
            this.lblRecTime.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecTime.ForeColor = System.Drawing.Color.Red;
            this.lblRecTime.Location = new System.Drawing.Point(5, 9);
            this.lblRecTime.Name = "lblRecTime";
            this.lblRecTime.Size = new System.Drawing.Size(73, 16);
            this.lblRecTime.TabIndex = 45;
            this.lblRecTime.Text = "Recording";
            this.lblRecTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVideoFormat
            // 
            this.cbVideoFormat.FormattingEnabled = true;
            this.cbVideoFormat.Location = new System.Drawing.Point(261, 675);
            this.cbVideoFormat.Name = "cbVideoFormat";
            this.cbVideoFormat.Size = new System.Drawing.Size(96, 22);
            this.cbVideoFormat.TabIndex = 52;
            this.cbVideoFormat.SelectedIndexChanged += new System.EventHandler(this.cbVideoFormat_SelectedIndexChanged);
            // 
            // btnPreviewStop
            // 
            this.btnPreviewStop.Location = new System.Drawing.Point(596, 669);
            this.btnPreviewStop.Name = "btnPreviewStop";
            this.btnPreviewStop.Size = new System.Drawing.Size(75, 35);
            this.btnPreviewStop.TabIndex = 51;
            this.btnPreviewStop.Text = "Stop";
            this.btnPreviewStop.UseVisualStyleBackColor = true;
            this.btnPreviewStop.Click += new System.EventHandler(this.btnPreviewStop_Click);
            // 
            // btnPreviewStart
            // 
            this.btnPreviewStart.Location = new System.Drawing.Point(515, 669);
            this.btnPreviewStart.Name = "btnPreviewStart";
            this.btnPreviewStart.Size = new System.Drawing.Size(75, 35);
            this.btnPreviewStart.TabIndex = 50;
            this.btnPreviewStart.Text = "Start";
            this.btnPreviewStart.UseVisualStyleBackColor = true;
            this.btnPreviewStart.Click += new System.EventHandler(this.btnPreviewStart_Click);
            // 
            // cbVideoResolution
            // 
            this.cbVideoResolution.FormattingEnabled = true;
            this.cbVideoResolution.Location = new System.Drawing.Point(363, 675);
            this.cbVideoResolution.Name = "cbVideoResolution";
            this.cbVideoResolution.Size = new System.Drawing.Size(133, 22);
            this.cbVideoResolution.TabIndex = 49;
            // 
            // cbVideoDevice
            // 
            this.cbVideoDevice.FormattingEnabled = true;
            this.cbVideoDevice.Location = new System.Drawing.Point(9, 675);
            this.cbVideoDevice.Name = "cbVideoDevice";
            this.cbVideoDevice.Size = new System.Drawing.Size(246, 22);
            this.cbVideoDevice.TabIndex = 48;
            this.cbVideoDevice.SelectedIndexChanged += new System.EventHandler(this.cbVideoDevice_SelectedIndexChanged);
            // 
            // btnRecord
            // 
            this.btnRecord.Location = new System.Drawing.Point(698, 669);
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(75, 35);
            this.btnRecord.TabIndex = 47;
            this.btnRecord.Text = "Record";
            this.btnRecord.UseVisualStyleBackColor = true;
            this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
            // 
            // lblExit
            // 
            this.lblExit.AutoSize = true;
            this.lblExit.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblExit.ForeColor = System.Drawing.Color.White;
            this.lblExit.Location = new System.Drawing.Point(1092, 9);
            this.lblExit.Name = "lblExit";
            this.lblExit.Size = new System.Drawing.Size(16, 13);
            this.lblExit.TabIndex = 45;
            this.lblExit.Text = "X";
            this.lblExit.Click += new System.EventHandler(this.lblExit_Click);
            this.lblExit.MouseEnter += new System.EventHandler(this.lblExit_MouseEnter);
            this.lblExit.MouseLeave += new System.EventHandler(this.lblExit_MouseLeave);
            // 
            // btnRecExit
            // 
            this.btnRecExit.Location = new System.Drawing.Point(1036, 668);
            this.btnRecExit.Name = "btnRecExit";
            this.btnRecExit.Size = new System.Drawing.Size(75, 35);
            this.btnRecExit.TabIndex = 39;
            this.btnRecExit.Text = "닫기";
            this.btnRecExit.UseVisualStyleBackColor = true;
            this.btnRecExit.Click += new System.EventHandler(this.btnRecExit_Click);
            // 
            // grpRecPreview
            // 
            this.grpRecPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(63)))), ((int)(((byte)(72)))));
            this.grpRecPreview.Controls.Add(this.lblRecIndicator);
            this.grpRecPreview.Controls.Add(this.picRecPreview);
            this.grpRecPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpRecPreview.Location = new System.Drawing.Point(8, 25);
            this.grpRecPreview.Name = "grpRecPreview";
            this.grpRecPreview.Size = new System.Drawing.Size(1102, 636);
            this.grpRecPreview.TabIndex = 38;
            this.grpRecPreview.TabStop = false;
            // 
            // lblRecIndicator
            // 
            this.lblRecIndicator.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecIndicator.Image = global::G_MediaRecorder.Properties.Resources.rec;
            this.lblRecIndicator.Location = new System.Drawing.Point(1058, 25);
            this.lblRecIndicator.Name = "lblRecIndicator";
            this.lblRecIndicator.Size = new System.Drawing.Size(24, 14);
            this.lblRecIndicator.TabIndex = 31;
            // 
            // picRecPreview
            // 
            this.picRecPreview.Location = new System.Drawing.Point(7, 16);
            this.picRecPreview.Margin = new System.Windows.Forms.Padding(2);
            this.picRecPreview.Name = "picRecPreview";
            this.picRecPreview.Size = new System.Drawing.Size(1088, 612);
            this.picRecPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picRecPreview.TabIndex = 30;
            this.picRecPreview.TabStop = false;
            // 
            // tmRecord
            // 
            this.tmRecord.Tick += new System.EventHandler(this.tmRecord_Tick);
            // 
            // RecordingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1118, 710);
            this.Controls.Add(this.pnlRecordingView);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RecordingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "%";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecordingForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecordingForm_FormClosed);
            this.Load += new System.EventHandler(this.RecordingForm_Load);
            this.pnlRecordingView.ResumeLayout(false);
            this.pnlRecordingView.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.grpRecPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picRecPreview)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlRecordingView;
        private System.Windows.Forms.GroupBox grpRecPreview;
        private System.Windows.Forms.PictureBox picRecPreview;
        private System.Windows.Forms.Label lblExit;
        private System.Windows.Forms.Button btnRecExit;
        private System.Windows.Forms.Label lblRecIndicator;
        private System.Windows.Forms.Timer tmRecord;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblRecTime;
        private System.Windows.Forms.Button btnRecord;
        private System.Windows.Forms.ComboBox cbVideoDevice;
        private System.Windows.Forms.ComboBox cbVideoResolution;
        private System.Windows.Forms.Button btnPreviewStart;
        private System.Windows.Forms.Button btnPreviewStop;
        private System.Windows.Forms.ComboBox cbVideoFormat;
        private System.Windows.Forms.Label lblEncoder;
    }
}
