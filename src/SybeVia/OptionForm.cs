/*
 * Shows the application's capture and recording options, filled from the owning main form and from
 * static settings in CommonClass, and writes the user's choices back. TheForm must be assigned
 * before the dialog loads, because Load and almost every handler call into it. Most choices take
 * effect at once: click handlers call TheForm setters or write CommonClass fields directly. Only
 * the typed bitrate and the renderer choice wait for OK. Default resets renderer, recording and
 * image choices, but leaves ruler, orientation and user-effect settings as they are.
 */
using System;
using CommonUtilsLib;
using ExtensionUnitLib;
using System.Windows.Forms;
using System.IO;

namespace SybeVia
{
    public partial class OptionForm : Form
    {
        /// <summary>
        /// Owning main form. It is dereferenced without null checks throughout, so it must be set
        /// before Show or ShowDialog.
        /// </summary>
        public MainForm TheForm = null;
        /// <summary>
        /// Stored through SetOnExUnitCtl.
        /// </summary>
        public ExUnitCtlCallback<XU_PROPEX_DATA> OnExUnitCtl = null;
        private bool bDebugLog = false;
        private bool IsRecBitrateChanged = false;
        
        public OptionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each group first clears all of its radio buttons and then checks one, so the dialog
        /// reflects current state rather than designer defaults.
        /// </summary>
        private void OptionForm_Load(object sender, EventArgs e)
        {
            CommonUtils.PrintLine(">>> Loading options...", (int)CommonClass.PrintLevel.SHOW_ALL_MSG, "OptionForm_Load");

            //================================
            // Renderer
            //===============================
            btnDxIVideoWindow.Checked = false;
            btnDxVmr9.Checked = false;
            // True selects "Video Window"; anything else selects the button captioned "Auto".
            if(TheForm.IsDxIVideWindowEnabled()) {
                btnDxIVideoWindow.Checked = true;
            }
            else {
                btnDxVmr9.Checked = true;
            }

            //================================
            // Capillary
            //===============================
            btnCapRulerDisable.Checked = false;
            btnCapRulerTop.Checked = false;
            btnCapRulerBottom.Checked = false;
            int iScopeMode = TheForm.GetScopeMode();
            int iCapRuler = TheForm.GetCapRulerPosition();
            // In capillary mode only the BOTTOM bit is read: clear means Top, set means Bottom. A
            // DISABLE bit is ignored here.
            if(iScopeMode == (int)CommonClass.ScopeMode.CAPILLARY) {
                if ((iCapRuler & (int)CommonClass.RulerMask.BOTTOM) == 0) {
                    btnCapRulerTop.Checked = true;
                } else {
                    btnCapRulerBottom.Checked = true;
                }

                // Disable is greyed out because the ruler cannot be turned off in capillary mode.
                btnCapRulerDisable.Enabled = false; //cannot be disabled in capillary
            }
            else if(iScopeMode == (int)CommonClass.ScopeMode.SLAB) {
                // In slab mode the ruler counts as disabled only when every DISABLE bit is set.
                // Otherwise the BOTTOM bit picks Top or Bottom, as in capillary mode.
                if ((iCapRuler & (int)CommonClass.RulerMask.DISABLE) != (int)CommonClass.RulerMask.DISABLE) {
                    if ((iCapRuler & (int)CommonClass.RulerMask.BOTTOM) == 0) {
                        btnCapRulerTop.Checked = true;
                    } else {
                        btnCapRulerBottom.Checked = true;
                    }
                }
                else {
                    btnCapRulerDisable.Checked = true;
                }
            }
            else {
                // Any other scope mode leaves all three ruler buttons disabled and unchecked.
                btnCapRulerDisable.Enabled = false;
                btnCapRulerTop.Enabled = false;
                btnCapRulerBottom.Enabled = false;
            }

            //================================
            // Capillary Orientation
            //===============================
            btnCapRotate.Checked = false;
            btnCapNormal.Checked = false;
            // Any value other than ROTATE is shown as Normal.
            if (TheForm.GetCapOrientation() == (int)CommonClass.CapOrientation.ROTATE) {
                btnCapRotate.Checked = true;
            } else {
                btnCapNormal.Checked = true;
            }

            //================================
            // Image Effect
            //===============================
            btnUserEffectDisable.Checked = false;
            btnUserEffectEnable.Checked = false;
            if (TheForm.IsUserImgEffect()) {
                btnUserEffectEnable.Checked = true;
            } else {
                btnUserEffectDisable.Checked = true;
            }

            //================================
            // Image Quality
            //===============================
            btnImageQualHigh.Checked = false;
            btnImageQualNormal.Checked = false;
            btnImageFmtPng.Checked = false;
            // The PNG flag outranks the quality flag. When both IsImageSavePng and IsHighQualImage
            // are true, only PNG is checked.
            if(CommonClass.IsImageSavePng) {
                btnImageFmtPng.Checked = true;
            }
            else if(CommonClass.IsHighQualImage) {
                btnImageQualHigh.Checked = true;
            }
            else {
                btnImageQualNormal.Checked = true;
            }
            btnImageFmtPng.Visible = true;

            //================================
            // Init some menus.
            //===============================
            grpImgEffectOptions.Visible = false;

            //Encoder Control
            cbEncoder.Items.Add("H.264 (AVC)");
            // Items must exist before SelectedIndex is set. Assigning an index past the item count
            // throws ArgumentOutOfRangeException.
            cbEncoder.Items.Add("H.265 (HEVC)");
            cbEncoder.Items.Add("X264 (AVC)");
            // An out-of-range stored encoder, for example 5 or -1, is reset to 0 so the
            // SelectedIndex assignment cannot throw.
            if (CommonClass.iRecEncoder < 0 || CommonClass.iRecEncoder > 2) {
                CommonClass.iRecEncoder = 0;
            }
            // This assignment raises cbEncoder_SelectedIndexChanged, which writes the same index
            // back to CommonClass.iRecEncoder.
            cbEncoder.SelectedIndex = CommonClass.iRecEncoder;

            // IsRecCBR picks the mode. Bitrate mode enables the text box and disables the quality
            // list; quality mode does the reverse.
            btnRecBitrate.Checked = CommonClass.IsRecCBR ? true : false;
            btnRecQuality.Checked = CommonClass.IsRecCBR ? false : true;
            txtRecBitrate.Text = CommonClass.iRecBitrate.ToString();
            txtRecBitrate.Enabled = CommonClass.IsRecCBR ? true : false;
            cbRecQuality.Items.Add("Normal");
            cbRecQuality.Items.Add("Good");
            cbRecQuality.Items.Add("Best");
            // The same range guard as the encoder, applied to the three quality entries.
            if (CommonClass.iRecQuality < 0 || CommonClass.iRecQuality > 2) {
                CommonClass.iRecQuality = 0;
            }
            cbRecQuality.SelectedIndex = CommonClass.iRecQuality;
            cbRecQuality.Enabled = CommonClass.IsRecCBR ? false : true;
        }

        private void OptionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void btnSendEmail_Click(object sender, EventArgs e)
        {
            // Without a log file the user is told and nothing is sent.
            if(File.Exists(CommonUtils.APP_LOG_PATH) == false) {
                MessageBox.Show("No log file!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return;
            }

            //Outlook Email
            if (Type.GetTypeFromProgID("Outlook.Application") != null) {
                EmailTo.MAPI mapi = new EmailTo.MAPI();
                mapi.AddAttachment(CommonUtils.APP_LOG_PATH);
                mapi.SendMailPopup(CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log",
                    CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log file.");
            }
            else {
                //Mail Client
                string strMsg = "";
                string[] strLines = File.ReadAllLines(CommonUtils.APP_LOG_PATH);
                foreach (string strLine in strLines) {
                    strMsg += strLine;
                    // The body travels in a mailto link, so CRLF is written URL-encoded. Lines "a"
                    // and "b" become "a%0D%0Ab%0D%0A", and the final separator below is appended
                    // after that.
                    strMsg += "%0D%0A"; //line separator after logging line
                }
                strMsg += "%0D%0A";     //end for log file body
                CommonUtils.SendMailWithMailTo("", CommonClass.PROGRAM_NAME + " v" + CommonClass.PROGRAM_VERSION + " log",  strMsg);
            }
        }

        public void SetOnExUnitCtl(ExUnitCtlCallback<XU_PROPEX_DATA> callback)
        {
            OnExUnitCtl = callback;
        }

        private void btnOptionOk_Click(object sender, EventArgs e)
        {
            // The typed bitrate is stored only if it parses as an int. "4000" becomes 4000; "4k"
            // or empty text keeps the previous value. Zero and negative numbers parse and are
            // stored.
            int iNewBitrate = 0;
            if(int.TryParse(txtRecBitrate.Text, out iNewBitrate)) {
                CommonClass.iRecBitrate = iNewBitrate;
            }

            // The renderer choice is applied only here, so changing the radio buttons and then
            // closing without OK leaves the renderer unchanged.
            TheForm.OnUpdateVmrSettings(btnDxIVideoWindow.Checked ? true : false);
            Close();
        }
        
        /// <summary>
        /// Recording defaults are written to CommonClass directly. The SelectedIndex assignments
        /// then raise the combo handlers, which write the same values again. The renderer buttons
        /// change only on screen until OK is pressed.
        /// </summary>
        private void btnOptDefault_Click(object sender, EventArgs e)
        {
            /* Video Renderer */
            btnDxIVideoWindow.Checked = false;
            btnDxVmr9.Checked = true;

            /* Bitrate */
            CommonClass.IsRecCBR = false;
            CommonClass.iRecQuality = (int)CommonClass.RecQuality.NORMAL;
            cbRecQuality.SelectedIndex = CommonClass.iRecQuality;
            cbRecQuality.Enabled = true;

            CommonClass.iRecEncoder = (int)CommonClass.RecEncoder.H264;
            cbEncoder.SelectedIndex = CommonClass.iRecEncoder;
            CommonClass.iRecBitrate = CommonClass.DEF_REC_BITRATE;
            txtRecBitrate.Text = CommonClass.iRecBitrate.ToString();
            txtRecBitrate.Enabled = false;
            
            btnRecBitrate.Checked = false;
            btnRecQuality.Checked = true;

            /* Image */
            btnImageQualHigh.Checked = false;
            btnImageQualNormal.Checked = true;
            btnImageFmtPng.Checked = false;
            // Both image flags are cleared through TheForm, which gives the JPEG "Good" state that
            // Load would show.
            TheForm.SetImageSaveHighQual(false);
            TheForm.SetImageSavePng(false);
        }

        /// <summary>
        /// Shows a message and returns false unless the scope is in capillary mode. The orientation
        /// handlers stop when it returns false.
        /// </summary>
        private bool OnCheckCapillary()
        {
            // Orientation requires capillary mode. Ruler changes in OnCheckCapRuler also allow
            // slab mode.
            if(TheForm.GetScopeMode() != (int)CommonClass.ScopeMode.CAPILLARY) {
                MessageBox.Show("The scope is not in capillary mode!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts capillary or slab mode, the same two modes in which Load enables the ruler
        /// buttons.
        /// </summary>
        private bool OnCheckCapRuler()
        {
            if (TheForm.GetScopeMode() != (int)CommonClass.ScopeMode.CAPILLARY &&
                TheForm.GetScopeMode() != (int)CommonClass.ScopeMode.SLAB) {
                MessageBox.Show("The scope is not in capillary mode!", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        private void btnCapRulerDisable_Click(object sender, EventArgs e)
        {
            if (OnCheckCapRuler() == false) { return; }
            // Stores the DISABLE mask as the whole position value. Load reads this back as Disable
            // only in slab mode.
            TheForm.SetCapRulerPosition((int)CommonClass.RulerMask.DISABLE);
        }

        private void btnCapRulerTop_Click(object sender, EventArgs e)
        {
            if (OnCheckCapRuler() == false) { return; }
            // Zero clears both BOTTOM and DISABLE, which Load reads back as Top.
            TheForm.SetCapRulerPosition(0);
        }

        private void btnCapRulerBottom_Click(object sender, EventArgs e)
        {
            if (OnCheckCapRuler() == false) { return; }
            // BOTTOM alone, without DISABLE, is read back by Load as Bottom in either mode.
            TheForm.SetCapRulerPosition((int)CommonClass.RulerMask.BOTTOM);
        }

        private void btnCapRotate_Click(object sender, EventArgs e)
        {
            if (OnCheckCapillary() == false) { return; }
            TheForm.SetCapOrientation(btnCapRotate.Checked ? false : true);
        }

        private void btnCapNormal_Click(object sender, EventArgs e)
        {
            if (OnCheckCapillary() == false) { return; }
            TheForm.SetCapOrientation(btnCapNormal.Checked ? true : true);
        }
        
        private void btnUserEffectSave_Click(object sender, EventArgs e)
        {
            // Confirms only when TheForm reports success. A false result produces no message here.
            if (TheForm.OnSaveUserImgEffect(btnUserEffectEnable.Checked ? true : false)) {
                MessageBox.Show("User image effects saved.", CommonClass.PROGRAM_TITLE, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Applies immediately; Save is a separate step that persists the choice.
        /// </summary>
        private void btnUserEffectDisable_Click(object sender, EventArgs e)
        {
            TheForm.SetUserImgEffect(false);
        }

        private void btnUserEffectEnable_Click(object sender, EventArgs e)
        {
            TheForm.SetUserImgEffect(true);
        }
        
        /// <summary>
        /// Both JPEG quality buttons also clear the PNG flag, so picking a quality switches the
        /// format back to JPEG.
        /// </summary>
        private void btnImageQualHigh_Click(object sender, EventArgs e)
        {
            TheForm.SetImageSaveHighQual(true);
            TheForm.SetImageSavePng(false);
        }

        private void btnImageQualNormal_Click(object sender, EventArgs e)
        {
            TheForm.SetImageSaveHighQual(false);
            TheForm.SetImageSavePng(false);
        }

        private void btnImageFmtPng_Click(object sender, EventArgs e)
        {
            // The warning appears on every click, and PNG is set anyway. The high-quality flag is
            // left untouched, but Load's PNG-first check keeps the display consistent.
            MessageBox.Show("Use with caution!\r\n" + 
                "PNG has better image quality than JPEG, " +
                "but the file size is 10 times larger and " +
                "does not support JPEG EXIF information, " + 
                "which allows optional information to be saved.");

            TheForm.SetImageSavePng(true);
        }

        private void cbEncoder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection stores -1. Load's range guard resets that to 0 the next time
            // the dialog opens.
            CommonClass.iRecEncoder = cbEncoder.SelectedIndex;
        }

        /// <summary>
        /// The CBR mode switch applies immediately, while the bitrate number itself is stored only
        /// by OK.
        /// </summary>
        private void btnRecBitrate_Click(object sender, EventArgs e)
        {
            txtRecBitrate.Enabled = true;
            cbRecQuality.Enabled = false;
            CommonClass.IsRecCBR = true;
        }

        private void btnRecQuality_Click(object sender, EventArgs e)
        {
            cbRecQuality.Enabled = true;
            txtRecBitrate.Enabled = false;
            CommonClass.IsRecCBR = false;
        }

        private void txtRecBitrate_TextChanged(object sender, EventArgs e)
        {
            IsRecBitrateChanged = true;
        }

        private void cbRecQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Quality index is written on every change, including the change raised by Load and by
            // Default.
            CommonClass.iRecQuality = cbRecQuality.SelectedIndex;
        }
    }
}
