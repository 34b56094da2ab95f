/*
 * A modal dialog that edits the style of measurement drawings. The constructor fills the colour
 * swatches and the pen, font and font-size lists from the values passed in, and the colour buttons
 * change only the swatches. Save checks the entries and stores them as MainController's LastUsed
 * values. It then records an undo step, copies those values onto every selected drawing and
 * notifies the controller. Cancel only sets the dialog result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SybeVia.Controller;
using SybeVia.DrawObjects;

namespace SybeVia
{
    /// <summary>
    /// Properties of the drawings: border, background and text colour, pen thickness, a
    /// transparent background, font and font size. Save makes them the properties of new drawings
    /// (the controller's LastUsed values) and applies them to the selected drawings.
    /// </summary>
    public class MeasurePropertyView : Form
    {
        private IContainer components = null;

        private Label lblBorder;
        private Label lblBorderColor;
        private Button BtnBorderColor;
        private Label lblBack;
        private Label lblBackColor;
        private Button BtnBackColor;
        private CheckBox chkTransparent;
        private Label lblText;
        private Label lblTextColor;
        private Button BtnTextColor;
        private Label lblPenWidth;
        private ComboBox ComboPenWidth;
        private Label lblFont;
        private ComboBox ComboFont;
        private Label lblFontSize;
        private ComboBox ComboFontSize;
        private Button BtnSave;
        private Button BtnCancel;
        private ColorDialog DlgColor;

        public MeasurePropertyView(Color borderColor, Color backColor, Color textColor, int penWidth, int fontSize, string font)
        {
            InitializeComponent();

            // Every visible caption is replaced from MeasureLang.MProLabel, so the texts set in
            // InitializeComponent do not show once this runs; index 4 is the window title.
            Text = MeasureLang.MProLabel[4];
            lblBorder.Text = MeasureLang.MProLabel[0];
            lblBack.Text = MeasureLang.MProLabel[1];
            lblPenWidth.Text = MeasureLang.MProLabel[2];
            chkTransparent.Text = MeasureLang.MProLabel[3];
            BtnSave.Text = MeasureLang.MProLabel[5];
            BtnCancel.Text = MeasureLang.MProLabel[6];
            lblFont.Text = MeasureLang.MProLabel[7];
            lblFontSize.Text = MeasureLang.MProLabel[8];
            lblText.Text = MeasureLang.MProLabel[9];

            // The pen list offers 1 to 10, the range Save accepts. The font-size list is a fixed
            // set, but Save also accepts any typed positive size.
            for (int i = 1; i <= 10; i++)
            {
                ComboPenWidth.Items.Add(i.ToString());
            }
            foreach (int size in new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 })
            {
                ComboFontSize.Items.Add(size.ToString());
            }
            foreach (FontFamily family in FontFamily.Families)
            {
                ComboFont.Items.Add(family.Name);
            }

            // The swatches hold the colours; a transparent background keeps white in its swatch.
            lblBorderColor.BackColor = borderColor;
            // Transparency is recognised by an alpha of 0 alone, whatever the RGB values are.
            chkTransparent.Checked = (backColor.A == 0);
            lblBackColor.BackColor = chkTransparent.Checked ? Color.White : backColor;
            lblTextColor.BackColor = textColor;
            // Values are set as text, so a pen width, size or font not in the lists still shows as
            // passed.
            ComboPenWidth.Text = penWidth.ToString();
            ComboFontSize.Text = fontSize.ToString();
            ComboFont.Text = font;
        }

        private void PickColor(Label swatch)
        {
            // The dialog opens on the swatch's current colour, and Cancel leaves the swatch
            // unchanged.
            DlgColor.Color = swatch.BackColor;
            if (DlgColor.ShowDialog(this) == DialogResult.OK)
            {
                swatch.BackColor = DlgColor.Color;
            }
        }

        private void BtnBorderColor_Click(object sender, EventArgs e)
        {
            PickColor(lblBorderColor);
        }

        private void BtnBackColor_Click(object sender, EventArgs e)
        {
            PickColor(lblBackColor);
            // The box is cleared even when the colour dialog was cancelled, so opening the picker
            // always ends transparency.
            chkTransparent.Checked = false;
        }

        private void BtnTextColor_Click(object sender, EventArgs e)
        {
            PickColor(lblTextColor);
        }

        /// <summary>
        /// A thickness outside 1-10, a size that is not a positive number or an empty font name
        /// keeps the value it replaces. The change to the selected drawings can be undone.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            MainController controller = MainController.Instance;

            // The LastUsed values are written first and then copied to each selected drawing. An
            // entry that failed validation therefore carries the previous LastUsed value onto the
            // selected drawings.
            controller.LastUsedColor = lblBorderColor.BackColor;
            // A transparent background is stored as Color.Transparent, which the constructor
            // recognises again by its alpha of 0.
            controller.LastUsedBackgroundColor = chkTransparent.Checked ? Color.Transparent : lblBackColor.BackColor;
            controller.LastUsedTextColor = lblTextColor.BackColor;
            int penWidth;
            if (int.TryParse(ComboPenWidth.Text, out penWidth) && (penWidth >= 1) && (penWidth <= 10))
            {
                controller.LastUsedPenWidth = penWidth;
            }
            int fontSize;
            if (int.TryParse(ComboFontSize.Text, out fontSize) && (fontSize > 0))
            {
                controller.LastUsedFontSize = fontSize;
            }
            if (!string.IsNullOrEmpty(ComboFont.Text))
            {
                controller.LastUsedFont = ComboFont.Text;
            }

            // The undo snapshot of the whole list is taken before any drawing changes, and only
            // when at least one drawing is selected. Command is notified after the edit, while
            // Invalidate is sent in every case so the view redraws.
            if (controller.GraphicModel.GrapList.Exists(o => o.Selected))
            {
                controller.Command.Save(controller.GraphicModel.GrapList);
                foreach (DrawObject obj in controller.GraphicModel.GrapList)
                {
                    if (!obj.Selected) continue;
                    obj.Color = controller.LastUsedColor;
                    obj.BackColor = controller.LastUsedBackgroundColor;
                    obj.TextColor = controller.LastUsedTextColor;
                    obj.PenWidth = controller.LastUsedPenWidth;
                    obj.FontSize = controller.LastUsedFontSize;
                    obj.Font = controller.LastUsedFont;
                }
                controller.Notify(ObserverAction.Command);
            }
            controller.Notify(ObserverAction.Invalidate);

            // Setting DialogResult closes the form when it was shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null in this form, so only base.Dispose runs, and it disposes the
            // controls added to Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblBorder = new System.Windows.Forms.Label();
            this.lblBorderColor = new System.Windows.Forms.Label();
            this.BtnBorderColor = new System.Windows.Forms.Button();
            this.lblBack = new System.Windows.Forms.Label();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.BtnBackColor = new System.Windows.Forms.Button();
            this.chkTransparent = new System.Windows.Forms.CheckBox();
            this.lblText = new System.Windows.Forms.Label();
            this.lblTextColor = new System.Windows.Forms.Label();
            this.BtnTextColor = new System.Windows.Forms.Button();
            this.lblPenWidth = new System.Windows.Forms.Label();
            this.ComboPenWidth = new System.Windows.Forms.ComboBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.ComboFont = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.ComboFontSize = new System.Windows.Forms.ComboBox();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.DlgColor = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // lblBorder
            // 
            this.lblBorder.ForeColor = System.Drawing.Color.White;
            this.lblBorder.Location = new System.Drawing.Point(21, 20);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(120, 22);
            this.lblBorder.TabIndex = 0;
            this.lblBorder.Text = "Border Color";
            this.lblBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBorderColor
            // 
            this.lblBorderColor.Location = new System.Drawing.Point(150, 21);
            this.lblBorderColor.Name = "lblBorderColor";
            this.lblBorderColor.Size = new System.Drawing.Size(45, 20);
            this.lblBorderColor.TabIndex = 1;
            // 
            // BtnBorderColor
            // 
            this.BtnBorderColor.Location = new System.Drawing.Point(205, 19);
            this.BtnBorderColor.Name = "BtnBorderColor";
            this.BtnBorderColor.Size = new System.Drawing.Size(45, 24);
            this.BtnBorderColor.TabIndex = 2;
            this.BtnBorderColor.Text = "...";
            this.BtnBorderColor.UseVisualStyleBackColor = true;
            this.BtnBorderColor.Click += new System.EventHandler(this.BtnBorderColor_Click);
            // 
            // lblBack
            // 
            this.lblBack.ForeColor = System.Drawing.Color.White;
            this.lblBack.Location = new System.Drawing.Point(21, 53);
            this.lblBack.Name = "lblBack";
            this.lblBack.Size = new System.Drawing.Size(120, 22);
            this.lblBack.TabIndex = 3;
            this.lblBack.Text = "Background Color";
            this.lblBack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBackColor
            // 
            this.lblBackColor.Location = new System.Drawing.Point(150, 54);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(45, 20);
            this.lblBackColor.TabIndex = 4;
            // 
            // BtnBackColor
            // 
            this.BtnBackColor.Location = new System.Drawing.Point(205, 52);
            this.BtnBackColor.Name = "BtnBackColor";
            this.BtnBackColor.Size = new System.Drawing.Size(45, 24);
            this.BtnBackColor.TabIndex = 5;
            this.BtnBackColor.Text = "...";
            this.BtnBackColor.UseVisualStyleBackColor = true;
            this.BtnBackColor.Click += new System.EventHandler(this.BtnBackColor_Click);
            // 
            // chkTransparent
            // 
            this.chkTransparent.ForeColor = System.Drawing.Color.White;
            this.chkTransparent.Location = new System.Drawing.Point(260, 53);
            this.chkTransparent.Name = "chkTransparent";
            this.chkTransparent.Size = new System.Drawing.Size(110, 22);
            this.chkTransparent.TabIndex = 6;
            this.chkTransparent.Text = "Transparent";
            // 
            // lblText
            // 
            this.lblText.ForeColor = System.Drawing.Color.White;
            this.lblText.Location = new System.Drawing.Point(21, 86);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(120, 22);
            this.lblText.TabIndex = 7;
            this.lblText.Text = "Font Color";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTextColor
            // 
            this.lblTextColor.Location = new System.Drawing.Point(150, 87);
            this.lblTextColor.Name = "lblTextColor";
            this.lblTextColor.Size = new System.Drawing.Size(45, 20);
            this.lblTextColor.TabIndex = 8;
            // 
            // BtnTextColor
            // 
            this.BtnTextColor.Location = new System.Drawing.Point(205, 85);
            this.BtnTextColor.Name = "BtnTextColor";
            this.BtnTextColor.Size = new System.Drawing.Size(45, 24);
            this.BtnTextColor.TabIndex = 9;
            this.BtnTextColor.Text = "...";
            this.BtnTextColor.UseVisualStyleBackColor = true;
            this.BtnTextColor.Click += new System.EventHandler(this.BtnTextColor_Click);
            // 
            // lblPenWidth
            // 
            this.lblPenWidth.ForeColor = System.Drawing.Color.White;
            this.lblPenWidth.Location = new System.Drawing.Point(21, 119);
            this.lblPenWidth.Name = "lblPenWidth";
            this.lblPenWidth.Size = new System.Drawing.Size(120, 22);
            this.lblPenWidth.TabIndex = 10;
            this.lblPenWidth.Text = "Pen Thickness";
            this.lblPenWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboPenWidth
            // 
            this.ComboPenWidth.FormattingEnabled = true;
            this.ComboPenWidth.Location = new System.Drawing.Point(150, 119);
            this.ComboPenWidth.Name = "ComboPenWidth";
            this.ComboPenWidth.Size = new System.Drawing.Size(45, 22);
            this.ComboPenWidth.TabIndex = 11;
            // 
            // lblFont
            // 
            this.lblFont.ForeColor = System.Drawing.Color.White;
            this.lblFont.Location = new System.Drawing.Point(21, 152);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(120, 22);
            this.lblFont.TabIndex = 12;
            this.lblFont.Text = "Font";
            this.lblFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboFont
            // 
            this.ComboFont.FormattingEnabled = true;
            this.ComboFont.Location = new System.Drawing.Point(150, 152);
            this.ComboFont.Name = "ComboFont";
            this.ComboFont.Size = new System.Drawing.Size(200, 22);
            this.ComboFont.TabIndex = 13;
            // 
            // lblFontSize
            // 
            this.lblFontSize.ForeColor = System.Drawing.Color.White;
            this.lblFontSize.Location = new System.Drawing.Point(21, 185);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(120, 22);
            this.lblFontSize.TabIndex = 14;
            this.lblFontSize.Text = "Font Size";
            this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboFontSize
            // 
            this.ComboFontSize.FormattingEnabled = true;
            this.ComboFontSize.Location = new System.Drawing.Point(150, 185);
            this.ComboFontSize.Name = "ComboFontSize";
            this.ComboFontSize.Size = new System.Drawing.Size(45, 22);
            this.ComboFontSize.TabIndex = 15;
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(205, 225);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(70, 24);
            this.BtnSave.TabIndex = 16;
            this.BtnSave.Text = "Save";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(285, 225);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(70, 24);
            this.BtnCancel.TabIndex = 17;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // MeasurePropertyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.ClientSize = new System.Drawing.Size(375, 260);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.ComboFontSize);
            this.Controls.Add(this.lblFontSize);
            this.Controls.Add(this.ComboFont);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.ComboPenWidth);
            this.Controls.Add(this.lblPenWidth);
            this.Controls.Add(this.BtnTextColor);
            this.Controls.Add(this.lblTextColor);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.chkTransparent);
            this.Controls.Add(this.BtnBackColor);
            this.Controls.Add(this.lblBackColor);
            this.Controls.Add(this.lblBack);
            this.Controls.Add(this.BtnBorderColor);
            this.Controls.Add(this.lblBorderColor);
            this.Controls.Add(this.lblBorder);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MeasurePropertyView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Property";
            this.ResumeLayout(false);
        }
    }
}
