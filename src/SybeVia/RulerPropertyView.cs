/*
 * A modal dialog edits three ruler settings: color, thickness and length. The constructor fills
 * the controls from the given values, keeping the field defaults for a width or length outside the
 * CommonClass limits. The color button stores the picked color straight into the field, while
 * thickness and length are parsed back from the controls only when the form closes. Apply and
 * Cancel set DialogResult to Yes or No, which closes the form, after which the caller reads
 * RulerColor, RulerWidth and RulerLength.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia
{
    public class RulerPropertyView : Form
    {
        private IContainer components = null;

        private Label label1;
        private ComboBox ComboRulerThickness;
        private Label label2;
        private Label lblRulerColor;
        private Button BtnColor;
        private ColorDialog DlgColor;
        private Label label3;
        private TextBox txtRulerLength;
        private Button BtnRulerPropApply;
        private Button BtnRulerPropCancel;

        /// <summary>
        /// These defaults stay in effect when the constructor gets an out-of-range width or length.
        /// They match the designer's red swatch and its "2" length text.
        /// </summary>
        private Color rulerColor = Color.Red;
        private int rulerWidth = 1;
        private int rulerLength = 2;

        public RulerPropertyView(Color color, int width, int length)
        {
            // This must run first: it creates the controls the lines below fill in and attaches
            // the Click and FormClosing handlers.
            InitializeComponent();

            // A width outside 1-10 keeps the default of 1; a length outside 1-50 keeps the default
            // of 2.
            if ((width >= CommonClass.RULER_WIDTH_MIN) && (width <= CommonClass.RULER_WIDTH_MAX))
            {
                rulerWidth = width;
            }

            if ((length >= CommonClass.RULER_LENGTH_MIN) && (length <= CommonClass.RULER_LENGTH_MAX))
            {
                rulerLength = length;
            }

            // The color is taken as given, with no check.
            rulerColor = color;

            for (int i = CommonClass.RULER_WIDTH_MIN; i <= CommonClass.RULER_WIDTH_MAX; i++)
            {
                ComboRulerThickness.Items.Add(i.ToString());
            }
            // Items hold 1..10 at indexes 0..9, so width 3 selects index 2. The items must be
            // added before this line.
            ComboRulerThickness.SelectedIndex = rulerWidth - 1;
            txtRulerLength.Text = rulerLength.ToString();
            lblRulerColor.BackColor = rulerColor;
        }

        public Color RulerColor
        {
            get { return rulerColor; }
            // Setting a property after construction does not refresh the controls. On close, a
            // valid combo or text value also replaces RulerWidth and RulerLength.
            set { if (rulerColor != value) rulerColor = value; }
        }

        public int RulerWidth
        {
            get { return rulerWidth; }
            set { if (rulerWidth != value) rulerWidth = value; }
        }

        public int RulerLength
        {
            get { return rulerLength; }
            set { if (rulerLength != value) rulerLength = value; }
        }

        private void BtnColor_Click(object sender, EventArgs e)
        {
            // Seeding the dialog opens it on the current color. A cancelled dialog leaves
            // rulerColor and the swatch untouched.
            DlgColor.Color = rulerColor;
            if (DlgColor.ShowDialog(this) == DialogResult.OK)
            {
                // The color is stored at once rather than on Apply, so it is also present after a
                // No result.
                rulerColor = DlgColor.Color;
                lblRulerColor.BackColor = rulerColor;
            }
        }

        /// <summary>
        /// Runs on every close, whatever the DialogResult. Text that is not a number or falls
        /// outside 1-10 or 1-50 leaves the previous value in place. The combo text can be typed
        /// freely, so it is parsed rather than read from SelectedIndex.
        /// </summary>
        private void RulerPropertyView_FormClosing(object sender, FormClosingEventArgs e)
        {
            int rulerW;
            // Empty text fails TryParse, so clearing the combo keeps the earlier width.
            if (int.TryParse(ComboRulerThickness.Text, out rulerW) && (rulerW >= CommonClass.RULER_WIDTH_MIN) && (rulerW <= CommonClass.RULER_WIDTH_MAX))
            {
                rulerWidth = rulerW;
            }

            int rulerL;
            if (int.TryParse(txtRulerLength.Text, out rulerL) && (rulerL >= CommonClass.RULER_LENGTH_MIN) && (rulerL <= CommonClass.RULER_LENGTH_MAX))
            {
                rulerLength = rulerL;
            }
        }

        private void BtnRulerPropApply_Click(object sender, EventArgs e)
        {
            // Callers must test for Yes (Apply) or No (Cancel), not OK/Cancel. Setting
            // DialogResult closes the modal form, which raises FormClosing.
            this.DialogResult = DialogResult.Yes;
        }

        private void BtnRulerPropCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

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
            // base.Dispose also disposes the controls added to Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed tool window with white labels on a dark gray background, placing each
        /// control at an absolute pixel position scaled by font.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ComboRulerThickness = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRulerColor = new System.Windows.Forms.Label();
            this.BtnColor = new System.Windows.Forms.Button();
            this.DlgColor = new System.Windows.Forms.ColorDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.txtRulerLength = new System.Windows.Forms.TextBox();
            this.BtnRulerPropApply = new System.Windows.Forms.Button();
            this.BtnRulerPropCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(21, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ruler Thickness";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboRulerThickness
            // 
            this.ComboRulerThickness.FormattingEnabled = true;
            this.ComboRulerThickness.Location = new System.Drawing.Point(130, 24);
            this.ComboRulerThickness.Name = "ComboRulerThickness";
            this.ComboRulerThickness.Size = new System.Drawing.Size(45, 22);
            this.ComboRulerThickness.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(21, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 22);
            this.label2.TabIndex = 2;
            this.label2.Text = "Ruler Color";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRulerColor
            // 
            this.lblRulerColor.BackColor = System.Drawing.Color.Red;
            this.lblRulerColor.Location = new System.Drawing.Point(130, 91);
            this.lblRulerColor.Name = "lblRulerColor";
            this.lblRulerColor.Size = new System.Drawing.Size(45, 20);
            this.lblRulerColor.TabIndex = 3;
            this.lblRulerColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnColor
            // 
            this.BtnColor.Location = new System.Drawing.Point(190, 89);
            this.BtnColor.Name = "BtnColor";
            this.BtnColor.Size = new System.Drawing.Size(45, 24);
            this.BtnColor.TabIndex = 4;
            this.BtnColor.Text = "...";
            this.BtnColor.UseVisualStyleBackColor = true;
            this.BtnColor.Click += new System.EventHandler(this.BtnColor_Click);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(21, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 22);
            this.label3.TabIndex = 5;
            this.label3.Text = "Ruler Length";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRulerLength
            // 
            this.txtRulerLength.Location = new System.Drawing.Point(130, 58);
            this.txtRulerLength.Name = "txtRulerLength";
            this.txtRulerLength.Size = new System.Drawing.Size(45, 22);
            this.txtRulerLength.TabIndex = 6;
            this.txtRulerLength.Text = "2";
            // 
            // BtnRulerPropApply
            // 
            this.BtnRulerPropApply.Location = new System.Drawing.Point(150, 132);
            this.BtnRulerPropApply.Name = "BtnRulerPropApply";
            this.BtnRulerPropApply.Size = new System.Drawing.Size(65, 24);
            this.BtnRulerPropApply.TabIndex = 7;
            this.BtnRulerPropApply.Text = "Apply";
            this.BtnRulerPropApply.UseVisualStyleBackColor = true;
            this.BtnRulerPropApply.Click += new System.EventHandler(this.BtnRulerPropApply_Click);
            // 
            // BtnRulerPropCancel
            // 
            this.BtnRulerPropCancel.Location = new System.Drawing.Point(230, 132);
            this.BtnRulerPropCancel.Name = "BtnRulerPropCancel";
            this.BtnRulerPropCancel.Size = new System.Drawing.Size(65, 24);
            this.BtnRulerPropCancel.TabIndex = 8;
            this.BtnRulerPropCancel.Text = "Cancel";
            this.BtnRulerPropCancel.UseVisualStyleBackColor = true;
            this.BtnRulerPropCancel.Click += new System.EventHandler(this.BtnRulerPropCancel_Click);
            // 
            // RulerPropertyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.ClientSize = new System.Drawing.Size(305, 165);
            this.Controls.Add(this.BtnRulerPropCancel);
            this.Controls.Add(this.BtnRulerPropApply);
            this.Controls.Add(this.txtRulerLength);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.BtnColor);
            this.Controls.Add(this.lblRulerColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ComboRulerThickness);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RulerPropertyView";
            this.Text = "Ruler Property";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RulerPropertyView_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
