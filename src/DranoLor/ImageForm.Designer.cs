using System.ComponentModel;
using System.Windows.Forms;

namespace DranoLor
{
    partial class ImageForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageForm));
            pic_Image_Right = new PictureBox();
            pic_Image_Left = new PictureBox();
            pic_Image_Size_View = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pic_Image_Right).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pic_Image_Left).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pic_Image_Size_View).BeginInit();
            SuspendLayout();
            // 
            // pic_Image_Right
            // 
            pic_Image_Right.Image = (System.Drawing.Image)resources.GetObject("pic_Image_Right.Image");
            pic_Image_Right.Location = new System.Drawing.Point(556, 294);
            pic_Image_Right.Name = "pic_Image_Right";
            pic_Image_Right.Size = new System.Drawing.Size(50, 50);
            pic_Image_Right.SizeMode = PictureBoxSizeMode.StretchImage;
            pic_Image_Right.TabIndex = 5;
            pic_Image_Right.TabStop = false;
            pic_Image_Right.Click += new System.EventHandler(pic_Image_Right_Click);
            // 
            // pic_Image_Left
            // 
            pic_Image_Left.Image = (System.Drawing.Image)resources.GetObject("pic_Image_Left.Image");
            pic_Image_Left.Location = new System.Drawing.Point(429, 143);
            pic_Image_Left.Name = "pic_Image_Left";
            pic_Image_Left.Size = new System.Drawing.Size(50, 50);
            pic_Image_Left.SizeMode = PictureBoxSizeMode.StretchImage;
            pic_Image_Left.TabIndex = 4;
            pic_Image_Left.TabStop = false;
            pic_Image_Left.Click += new System.EventHandler(pic_Image_Left_Click);
            // 
            // pic_Image_Size_View
            // 
            pic_Image_Size_View.Location = new System.Drawing.Point(194, 107);
            pic_Image_Size_View.Name = "pic_Image_Size_View";
            pic_Image_Size_View.Size = new System.Drawing.Size(100, 50);
            pic_Image_Size_View.SizeMode = PictureBoxSizeMode.AutoSize;
            pic_Image_Size_View.TabIndex = 3;
            pic_Image_Size_View.TabStop = false;
            pic_Image_Size_View.Click += new System.EventHandler(pic_Image_Size_View_Click);
            // 
            // ImageForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(pic_Image_Right);
            Controls.Add(pic_Image_Left);
            Controls.Add(pic_Image_Size_View);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ImageForm";
            Text = "ImageForm";
            Load += new System.EventHandler(ImageForm_Load);
            ((System.ComponentModel.ISupportInitialize)pic_Image_Right).EndInit();
            ((System.ComponentModel.ISupportInitialize)pic_Image_Left).EndInit();
            ((System.ComponentModel.ISupportInitialize)pic_Image_Size_View).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        
        private PictureBox pic_Image_Right;
        private PictureBox pic_Image_Left;
        private PictureBox pic_Image_Size_View;

        private int iArrayAllPathCount = 0;
        private int iArrayAllPathIdex = 0;
        private int iArrayDFNameCount = 0;

        private string[] strArrayAllPath;
        private string[] strArrayDFName;
        private string[] strArrayFileName;

        private bool bLRButton = false;
    }
}
