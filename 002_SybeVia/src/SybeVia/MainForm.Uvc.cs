using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SybeVia
{
    public partial class MainForm : Form
    {
        // SKELETON(uvc)
        private void UvcCameraGetStatus(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraGetPixDist(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCaptureGetStatus(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraGetVersion(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraProductDate(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraGetSerialNo(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraGetType(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraAutoFocus(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraNearFocus(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraFarFocus(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraLedOn(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraLedOff(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraEffectLoad(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraEffectDefault(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraSetDate(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraSetTime(int eid)
        {
        }

        // SKELETON(uvc)
        private void UvcCameraEffectSet(int eid, int value)
        {
        }

        // SKELETON(uvc)
        private void OnLoadSettings()
        {
        }

        // SKELETON(uvc)
        public bool IsDxIVideWindowEnabled()
        {
            return false;
        }

        // SKELETON(uvc)
        public bool IsDxCrossbarFilterEnabled()
        {
            return false;
        }

        // SKELETON(uvc)
        public int GetScopeMode()
        {
            return 0;
        }

        // SKELETON(uvc)
        public int GetCapRulerPosition()
        {
            return 0;
        }

        // SKELETON(uvc)
        public int GetCapOrientation()
        {
            return 0;
        }

        // SKELETON(uvc)
        public bool IsUserImgEffect()
        {
            return false;
        }

        // SKELETON(uvc)
        public void OnUpdateVmrSettings(bool isVideoWindow)
        {
        }

        // SKELETON(uvc)
        public void OnUpdateCrossbarSettings(bool isEnabled)
        {
        }

        // SKELETON(uvc)
        public void SetCapRulerPosition(int position)
        {
        }

        // SKELETON(uvc)
        public void SetCapOrientation(bool isNormal)
        {
        }

        // SKELETON(uvc)
        public bool OnSaveUserImgEffect(bool isEnabled)
        {
            return false;
        }

        // SKELETON(uvc)
        public void SetUserImgEffect(bool isEnabled)
        {
        }

        // SKELETON(uvc)
        public void SetImageSaveHighQual(bool isHighQuality)
        {
        }

        // SKELETON(uvc)
        public void SetImageSavePng(bool isPng)
        {
        }

        // SKELETON(uvc)
        private void OpenAboutView()
        {
        }
    }
}
