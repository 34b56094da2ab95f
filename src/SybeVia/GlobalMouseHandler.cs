/*
 * Acting as a Windows Forms message filter, it checks each message passed to PreFilterMessage and
 * raises TheMouseDown on a left-button press; returning false lets every message, including that
 * press, continue to its control.
 */
using System.Windows.Forms;

namespace SybeVia
{
    public delegate void MouseDownEvent();

    public class GlobalMouseHandler : IMessageFilter
    {
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;

        public event MouseDownEvent TheMouseDown;

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_LBUTTONDOWN) && (TheMouseDown != null))
            {
                TheMouseDown();
            }
            return false;
        }
    }
}
