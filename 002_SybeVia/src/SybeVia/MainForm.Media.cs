using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Maps a grid slot to its label through calDayValue. Controls.Find searches child controls
        /// recursively, and [0] throws if no control has that name.
        /// </summary>
        private Label getTargetLabel(Int32 ii)
        {
            if (ii < 36)
                return this.Controls.Find("lblCalNum_" + calDayValue[ii].ToString(), true)[0] as Label;
            else
                return null;
        }

        // SKELETON(media)
        private void MediaFileSaveImage(int channel)
        {
        }

        // SKELETON(media)
        private void MediaFileLoad(string day)
        {
        }

        // SKELETON(media)
        private void SelectMonth(DateTime dateTime)
        {
        }

        // SKELETON(media)
        private bool fPreMonth()
        {
            return false;
        }

        // SKELETON(media)
        private void lbMediaMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // SKELETON(media)
        private void lvThumbnail_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        // SKELETON(media)
        private void lvThumbnail_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        // SKELETON(media)
        private void lvThumbnail_MouseDown(object sender, MouseEventArgs e)
        {
        }

        // SKELETON(media)
        private void lvThumbnail_MouseLeave(object sender, EventArgs e)
        {
        }

        // SKELETON(media)
        private void mnuMediaDeleteItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(media)
        private void mnuMediaSaveAsItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(media)
        private void openMediaFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(media)
        private void OnDragOverFileCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(media)
        private void OnDragEnterFileCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(media)
        private void OnDragDropFileCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(media)
        private void OpenMeasureView(bool isManual)
        {
        }
    }
}
