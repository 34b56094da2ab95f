namespace DranoLor
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private void cal_User_Month_lbl_Click(object sender, System.EventArgs e, string s)
		{
			if (bControlEnabled) fImageVideoLoad(s);
		}
		private void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mousePoint = new System.Drawing.Point(e.X, e.Y);
		}
		private void btn_Main_Buttom_Click(object sender, System.EventArgs e)
		{
			if (bBtnButtom)
			{
				bBtnButtom = false;
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(strReFilePath + "display-icon-up.png");
				btn_Main_Buttom.BackgroundImage?.Dispose();
				btn_Main_Buttom.BackgroundImage = bitmap;
			}
			else
			{
				bBtnButtom = true;
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(strReFilePath + "display-icon-down.png");
				btn_Main_Buttom.BackgroundImage?.Dispose();
				btn_Main_Buttom.BackgroundImage = bitmap;
			}
			fCapVisible();
			fControlResizeVisible("buttom");
		}
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			fControlResizeVisible("top");
			fControlResizeVisible("left");
			fControlResizeVisible("buttom");
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
