using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        private const int MAXCHANNELS = 4;

        // SKELETON(channel)
        private bool IsCaptureDeviceValid(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsCaptureDeviceInit(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsCaptureDeviceDisconnected(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsImageViewValid(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsPreviewHidden(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsVideoRecording()
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsVideoRecording(int channel)
        {
            return false;
        }

        // SKELETON(channel)
        private bool IsMeasureFormOpened()
        {
            return false;
        }

        // SKELETON(channel)
        private int ChannelFromView(object sender, EventArgs e)
        {
            return -1;
        }

        // SKELETON(channel)
        private void SelectFirstAvailChannel()
        {
        }

        // SKELETON(channel)
        private int VideoGetEID(int channel)
        {
            return 0;
        }

        // SKELETON(channel)
        private void UpdateCameraDevice(bool isRemoved, string devicePath)
        {
        }

        // SKELETON(channel)
        private void UpdateOutputControl(int channel, int fmtIdx, int resIdx)
        {
        }

        // SKELETON(channel)
        private void VideoChannelStart(int channel, int fmtIdx, int resIdx)
        {
        }

        // SKELETON(channel)
        private void VideoChannelStop(int channel)
        {
        }

        // SKELETON(channel)
        private void VideoChannelPause(int channel)
        {
        }

        // SKELETON(channel)
        private void VideoChannelResume(int channel)
        {
        }

        // SKELETON(channel)
        private void OnSetBorder(int channel)
        {
        }

        // SKELETON(channel)
        private void OnSetRecIndicator(int channel)
        {
        }

        // SKELETON(channel)
        private void OnSetRuler(int channel)
        {
        }

        // SKELETON(channel)
        private void OnShowSelectionMark(int channel)
        {
        }

        // SKELETON(channel)
        private void OnHideSelectionMark(int channel)
        {
        }

        // SKELETON(channel)
        private void OnShowOsdCaptureText(int channel)
        {
        }

        // SKELETON(channel)
        private void OnShowOsdPausedText(int channel)
        {
        }

        // SKELETON(channel)
        private void OnUpdateRulerScale(int channel)
        {
        }

        // SKELETON(channel)
        private void OnMoveOsdCtrl(int channel)
        {
        }

        // SKELETON(channel)
        private void OnMoveOsdRuler(int channel)
        {
        }

        // SKELETON(channel)
        private void OnSetRotate(int channel, bool rotated)
        {
        }

        // SKELETON(channel)
        private void OnUpdateDeviceName()
        {
        }

        // SKELETON(channel)
        private void OnRestoreChannelView()
        {
        }

        // SKELETON(channel)
        private void OnUpdateScopeMode(int channel)
        {
        }

        // SKELETON(channel)
        private void OnValmelinStart(int processId)
        {
        }

        // SKELETON(channel)
        private void OnValmelinStop()
        {
        }

        // SKELETON(channel)
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        // SKELETON(channel)
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        // SKELETON(channel)
        private void MainForm_Move(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void MainForm_Resize(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void grp_Device_Name_Paint(object sender, PaintEventArgs e)
        {
        }

        // SKELETON(channel)
        private void btnMainExpandBottom_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void picMainPreview_0_DoubleClick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void picMainPreview_1_DoubleClick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void picMainPreview_2_DoubleClick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void picMainPreview_3_DoubleClick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void mnuScreenNormalItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void mnuScreenRotateItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void mnuScreenAutoFocusItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void mnuChannelControlItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void mnuChannelRulerConfigItem_Click(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void tmDelayedInit_Tick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void tmRecIndicator_Tick(object sender, EventArgs e)
        {
        }

        // SKELETON(channel)
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
        }

        // SKELETON(channel)
        private void OnDragOverTextCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(channel)
        private void OnDragEnterTextCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(channel)
        private void OnDragDropTextCopy(object sender, DragEventArgs e)
        {
        }

        // SKELETON(channel)
        private void btnMainToolbar_Click(object sender, EventArgs e)
        {
        }
    }
}
