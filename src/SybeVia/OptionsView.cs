/*
 * An options dialog that reads the renderer, crossbar, ruler and orientation settings from TheForm
 * when it loads, and sends settings back to it. The renderer and crossbar choices are sent only
 * when OK is pressed. The ruler and orientation radio buttons are applied to TheForm as soon as
 * they are clicked, after a check on the current scope mode. TheForm must be assigned before the
 * dialog is shown, because Load reads from it straight away. The log e-mail handler attaches the
 * log through MAPI when Outlook is registered, and otherwise puts the log text into a mailto body.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonUtilsLib;
using Microsoft.Win32;
using System.Management;
using ExtensionUnitLib;


using EmailTo;
using DirectShowLib;


namespace SybeVia
{
    public class OptionsView : Form
    {
        /// <summary>
        /// Scope modes, compared against the value returned by TheForm.GetScopeMode().
        /// </summary>
        private const int SCO_SLAB = 1;
        private const int SCO_CAPILLARY = 10;
        /// <summary>
        /// Ruler values are read as bit flags in Load: bit 0 set means bottom and clear means top,
        /// and bit 1 means hide. For example, 3 in slab mode shows Disable, while 3 in capillary
        /// mode shows Bottom.
        /// </summary>
        private const int CAP_RULER_TOP = 0;
        private const int CAP_RULER_BOTTOM = 1;
        private const int CAP_RULER_HIDE = 2;
        /// <summary>
        /// The orientation flags passed to SetCapOrientation are inverted: false means rotate and
        /// true means normal.
        /// </summary>
        private const bool CAP_ORIENTATION_ROTATE = false;
        private const bool CAP_ORIENTATION_NORMAL = true;

        /// <summary>
        /// Owner window that every setting is read from and written to; it must be non-null before
        /// Load runs.
        /// </summary>
        public MainForm TheForm;

        /// <summary>
        /// Only stored here, through SetOnExUnitCtl.
        /// </summary>
        public ExUnitCtlCallback<XU_PROPEX_DATA> OnExUnitCtl;

        bool bDebugLog = false;

        private GroupBox groupBox1;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel2;
        private RadioButton btnDxXbarFilterEnable;
        private RadioButton btnDxXbarFilterDisable;
        private Label label2;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel1;
        private RadioButton btnDxVmr9;
        private Label label1;
        private RadioButton btnDxIVideoWindow;
        private Button btnOptionOk;
        private Button btnOptDefault;
        private GroupBox groupBox2;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel3;
        private RadioButton btnCapRulerBottom;
        private Label label3;
        private RadioButton btnCapRulerTop;
        private DoubleBufferControl.DoubleBufferPanel doubleBufferPanel4;
        private RadioButton btnCapNormal;
        private Label label4;
        private RadioButton btnCapRotate;
        private RadioButton btnCapRulerDisable;

        public OptionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each radio pair is cleared before one button is checked, so exactly one shows as
        /// selected for each option that has a value.
        /// </summary>
        private void OptionsView_Load(object sender, EventArgs e)
        {
            CommonUtils.PrintLine(">>> Loading options...");

            btnDxIVideoWindow.Checked = false;
            btnDxVmr9.Checked = false;
            if (TheForm.IsDxIVideWindowEnabled())
            {
                btnDxIVideoWindow.Checked = true;
            }
            else
            {
                btnDxVmr9.Checked = true;
            }

            btnDxXbarFilterDisable.Checked = false;
            btnDxXbarFilterEnable.Checked = false;
            if (TheForm.IsDxCrossbarFilterEnabled())
            {
                btnDxXbarFilterEnable.Checked = true;
            }
            else
            {
                btnDxXbarFilterDisable.Checked = true;
            }

            btnCapRulerDisable.Checked = false;
            btnCapRulerTop.Checked = false;
            btnCapRulerBottom.Checked = false;
            int nMode = TheForm.GetScopeMode();
            int nRulerPos = TheForm.GetCapRulerPosition();
            // Capillary mode always shows the ruler at top or bottom, so the Disable choice is
            // greyed out.
            if (nMode == SCO_CAPILLARY)
            {
                // Only bit 0 is tested, so a stored hide bit is ignored in this mode.
                if ((nRulerPos & CAP_RULER_BOTTOM) == CAP_RULER_TOP)
                    btnCapRulerTop.Checked = true;
                else
                    btnCapRulerBottom.Checked = true;
                btnCapRulerDisable.Enabled = false;
            }
            else if (nMode == SCO_SLAB)
            {
                // Slab mode tests the hide bit first; bit 0 picks top or bottom only when hide is
                // clear.
                if ((nRulerPos & CAP_RULER_HIDE) != CAP_RULER_HIDE)
                {
                    if ((nRulerPos & CAP_RULER_BOTTOM) == CAP_RULER_TOP)
                        btnCapRulerTop.Checked = true;
                    else
                        btnCapRulerBottom.Checked = true;
                }
                else        // hide is on
                {
                    btnCapRulerDisable.Checked = true;
                }
            }
            else
            {
                // In any other mode, all three ruler buttons are disabled and none is checked.
                btnCapRulerDisable.Enabled = false;
                btnCapRulerTop.Enabled = false;
                btnCapRulerBottom.Enabled = false;
            }

            btnCapRotate.Checked = false;
            btnCapNormal.Checked = false;
            // A value of 0 selects Rotate and any other value selects Normal, which matches
            // CAP_ORIENTATION_ROTATE being false.
            if (TheForm.GetCapOrientation() == 0)
            {
                btnCapRotate.Checked = true;
            }
            else
            {
                btnCapNormal.Checked = true;
            }
        }

        private void OptionsView_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSendEmail_Click(object sender, EventArgs e)
        {
            // Without a log file there is nothing to send, so the user is told and the handler
            // stops.
            if (!File.Exists(CommonUtils.APP_LOG_PATH))
            {
                MessageBox.Show("No log file!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return;
            }

            // GetTypeFromProgID returns null when the ProgID is not registered, so this is the
            // test for whether Outlook is present.
            Type officeType = Type.GetTypeFromProgID("Outlook.Application");
            if (officeType != null)
            {
                MAPI mapi = new MAPI();
                mapi.AddAttachment(CommonUtils.APP_LOG_PATH);
                mapi.SendMailPopup(CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log", CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log file.");
            }
            else
            {
                // MailTo has some limitaion of the length of the message.
                string szMsg = "";
                string[] readText = File.ReadAllLines(CommonUtils.APP_LOG_PATH);
                foreach (string line in readText)
                {
                    // Lines are joined with a percent-encoded CRLF, so the lines "a" and "b"
                    // become "a%0D%0Ab%0D%0A%0D%0A" after the extra trailing pair is added.
                    szMsg = szMsg + line + "%0D%0A";     // CRLF
                }
                szMsg = szMsg + "%0D%0A";
                CommonUtils.SendMailWithMailTo("", CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log", szMsg);
            }
        }
        public void SetOnExUnitCtl(ExUnitCtlCallback<XU_PROPEX_DATA> callback)
        {
            this.OnExUnitCtl = callback;
        }

        /// <summary>
        /// Builds the layout of the dialog. The crossbar panel is set to Visible = false, but OK
        /// still reads its radio buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsView));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.doubleBufferPanel1 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnDxVmr9 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDxIVideoWindow = new System.Windows.Forms.RadioButton();
            this.doubleBufferPanel2 = new DoubleBufferControl.DoubleBufferPanel();
            this.btnDxXbarFilterEnable = new System.Windows.Forms.RadioButton();
            this.btnDxXbarFilterDisable = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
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
            this.groupBox1.SuspendLayout();
            this.doubleBufferPanel1.SuspendLayout();
            this.doubleBufferPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.doubleBufferPanel4.SuspendLayout();
            this.doubleBufferPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.doubleBufferPanel1);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(11, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 89);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " DirectShow Options ";
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.btnDxVmr9);
            this.doubleBufferPanel1.Controls.Add(this.label1);
            this.doubleBufferPanel1.Controls.Add(this.btnDxIVideoWindow);
            this.doubleBufferPanel1.Location = new System.Drawing.Point(20, 33);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(395, 31);
            this.doubleBufferPanel1.TabIndex = 0;
            // 
            // btnDxVmr9
            // 
            this.btnDxVmr9.AutoSize = true;
            this.btnDxVmr9.ForeColor = System.Drawing.Color.White;
            this.btnDxVmr9.Location = new System.Drawing.Point(315, 8);
            this.btnDxVmr9.Name = "btnDxVmr9";
            this.btnDxVmr9.Size = new System.Drawing.Size(60, 18);
            this.btnDxVmr9.TabIndex = 7;
            this.btnDxVmr9.TabStop = true;
            this.btnDxVmr9.Text = "VMR-9";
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
            this.btnDxIVideoWindow.Location = new System.Drawing.Point(145, 8);
            this.btnDxIVideoWindow.Name = "btnDxIVideoWindow";
            this.btnDxIVideoWindow.Size = new System.Drawing.Size(105, 18);
            this.btnDxIVideoWindow.TabIndex = 6;
            this.btnDxIVideoWindow.TabStop = true;
            this.btnDxIVideoWindow.Text = "Video Window";
            this.btnDxIVideoWindow.UseVisualStyleBackColor = true;
            // 
            // doubleBufferPanel2
            // 
            this.doubleBufferPanel2.Controls.Add(this.btnDxXbarFilterEnable);
            this.doubleBufferPanel2.Controls.Add(this.btnDxXbarFilterDisable);
            this.doubleBufferPanel2.Controls.Add(this.label2);
            this.doubleBufferPanel2.Location = new System.Drawing.Point(33, 236);
            this.doubleBufferPanel2.Name = "doubleBufferPanel2";
            this.doubleBufferPanel2.Size = new System.Drawing.Size(394, 34);
            this.doubleBufferPanel2.TabIndex = 1;
            this.doubleBufferPanel2.Visible = false;
            // 
            // btnDxXbarFilterEnable
            // 
            this.btnDxXbarFilterEnable.AutoSize = true;
            this.btnDxXbarFilterEnable.ForeColor = System.Drawing.Color.White;
            this.btnDxXbarFilterEnable.Location = new System.Drawing.Point(315, 8);
            this.btnDxXbarFilterEnable.Name = "btnDxXbarFilterEnable";
            this.btnDxXbarFilterEnable.Size = new System.Drawing.Size(61, 18);
            this.btnDxXbarFilterEnable.TabIndex = 12;
            this.btnDxXbarFilterEnable.TabStop = true;
            this.btnDxXbarFilterEnable.Text = "Enable";
            this.btnDxXbarFilterEnable.UseVisualStyleBackColor = true;
            // 
            // btnDxXbarFilterDisable
            // 
            this.btnDxXbarFilterDisable.AutoSize = true;
            this.btnDxXbarFilterDisable.ForeColor = System.Drawing.Color.White;
            this.btnDxXbarFilterDisable.Location = new System.Drawing.Point(217, 8);
            this.btnDxXbarFilterDisable.Name = "btnDxXbarFilterDisable";
            this.btnDxXbarFilterDisable.Size = new System.Drawing.Size(62, 18);
            this.btnDxXbarFilterDisable.TabIndex = 11;
            this.btnDxXbarFilterDisable.TabStop = true;
            this.btnDxXbarFilterDisable.Text = "Disable";
            this.btnDxXbarFilterDisable.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(8, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 22);
            this.label2.TabIndex = 10;
            this.label2.Text = "Crossbar Filter";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOptionOk
            // 
            this.btnOptionOk.Location = new System.Drawing.Point(373, 276);
            this.btnOptionOk.Name = "btnOptionOk";
            this.btnOptionOk.Size = new System.Drawing.Size(65, 24);
            this.btnOptionOk.TabIndex = 8;
            this.btnOptionOk.Text = "OK";
            this.btnOptionOk.UseVisualStyleBackColor = true;
            this.btnOptionOk.Click += new System.EventHandler(this.btnOptionOk_Click);
            // 
            // btnOptDefault
            // 
            this.btnOptDefault.Location = new System.Drawing.Point(12, 276);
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
            this.groupBox2.Location = new System.Drawing.Point(12, 117);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(426, 113);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Capillary  ";
            // 
            // doubleBufferPanel4
            // 
            this.doubleBufferPanel4.Controls.Add(this.btnCapNormal);
            this.doubleBufferPanel4.Controls.Add(this.label4);
            this.doubleBufferPanel4.Controls.Add(this.btnCapRotate);
            this.doubleBufferPanel4.Location = new System.Drawing.Point(20, 32);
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
            this.doubleBufferPanel3.Location = new System.Drawing.Point(20, 69);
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
            // OptionsView
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.ClientSize = new System.Drawing.Size(449, 312);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOptDefault);
            this.Controls.Add(this.doubleBufferPanel2);
            this.Controls.Add(this.btnOptionOk);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OptionsView";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsView_Load);
            this.groupBox1.ResumeLayout(false);
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel1.PerformLayout();
            this.doubleBufferPanel2.ResumeLayout(false);
            this.doubleBufferPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.doubleBufferPanel4.ResumeLayout(false);
            this.doubleBufferPanel4.PerformLayout();
            this.doubleBufferPanel3.ResumeLayout(false);
            this.doubleBufferPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only the renderer and crossbar settings are committed here; ruler and orientation
        /// changes were already applied on click.
        /// </summary>
        private void btnOptionOk_Click(object sender, EventArgs e)
        {
            bool bIvWindow = false, bXbar = false;

            if (btnDxIVideoWindow.Checked)
                bIvWindow = true;

            if (btnDxXbarFilterEnable.Checked)
                bXbar = true;

            TheForm.OnUpdateVmrSettings(bIvWindow);
            TheForm.OnUpdateCrossbarSettings(bXbar);

            Close();
        }

        /// <summary>
        /// Sets the radio buttons only, and nothing reaches TheForm until OK is pressed. The
        /// defaults are VMR-9 with the crossbar enabled.
        /// </summary>
        private void btnOptDefault_Click(object sender, EventArgs e)
        {
            btnDxIVideoWindow.Checked = false;
            btnDxVmr9.Checked = true;
            btnDxXbarFilterDisable.Checked = false;
            btnDxXbarFilterEnable.Checked = true;
        }

        #region --- Capillary Tab ---
        /// <summary>
        /// Shows a message and returns false unless the scope is in capillary mode; it gates the
        /// orientation buttons.
        /// </summary>
        private bool OnCheckCapillary()
        {
            if (TheForm.GetScopeMode() != SCO_CAPILLARY)
            {
                MessageBox.Show("The scope is not in capillary mode!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts either capillary or slab mode, since Load offers ruler choices in both.
        /// </summary>
        private bool OnCheckCapRuler()
        {
            if (TheForm.GetScopeMode() != SCO_CAPILLARY && TheForm.GetScopeMode() != SCO_SLAB)
            {
                MessageBox.Show("The scope is not in capillary mode!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);

                return false;
            }

            return true;
        }

        private void btnCapRulerDisable_Click(object sender, EventArgs e)
        {
            if (!OnCheckCapRuler())
                return;

            TheForm.SetCapRulerPosition(CAP_RULER_HIDE);
        }
        private void btnCapRulerTop_Click(object sender, EventArgs e)
        {
            if (!OnCheckCapRuler())
                return;

            TheForm.SetCapRulerPosition(CAP_RULER_TOP);
        }
        private void btnCapRulerBottom_Click(object sender, EventArgs e)
        {
            if (!OnCheckCapRuler())
                return;

            TheForm.SetCapRulerPosition(CAP_RULER_BOTTOM);
        }
        private void btnCapRotate_Click(object sender, EventArgs e)
        {
            if (!OnCheckCapillary())
                return;

            // With the default auto-check, a radio button is already checked when Click fires, so
            // this normally passes CAP_ORIENTATION_ROTATE.
            TheForm.SetCapOrientation(btnCapRotate.Checked ? CAP_ORIENTATION_ROTATE : CAP_ORIENTATION_NORMAL);
        }
        private void btnCapNormal_Click(object sender, EventArgs e)
        {
            if (!OnCheckCapillary())
                return;

            TheForm.SetCapOrientation(CAP_ORIENTATION_NORMAL);
        }
        #endregion
    }


}
