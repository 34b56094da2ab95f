/*
 * Turns on the WinForms styles that make this panel draw through an off-screen buffer, and applies
 * them at once with UpdateStyles.
 */
using System.Windows.Forms;

namespace DoubleBufferControl
{
    public class DoubleBufferPanel : Panel
    {
        public DoubleBufferPanel()
        {
            this.SetStyle(ControlStyles.UserPaint |
                      ControlStyles.AllPaintingInWmPaint |
                      ControlStyles.OptimizedDoubleBuffer,
                      true);

            this.UpdateStyles();
        }
    }
}
