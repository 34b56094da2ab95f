/*
 * Shows an AlphaForm overlay, owned by a borderless black form at the screen's top-left corner,
 * grabs the screen, and checks that the mark and a horizontal-ruler tick are drawn in their
 * colours while the black form shows through elsewhere; turning the mark and the ruler off must
 * bring the black back at the tick.
 */
using System.Drawing;
using System.Windows.Forms;
using PerPixelAlphaForm;
using Xunit;

namespace Valmelin.Tests
{
    public class AlphaFormTests
    {
        [Fact]
        public void OverlayShowsMarkAndRulerAndLeavesThePreviewVisible()
        {
            using (Form preview = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 400, 300), BackColor = Color.Black })
            using (AlphaForm osd = new AlphaForm { Owner = preview })
            {
                preview.Show();
                // The overlay covers exactly the preview, and with a manual start position at
                // (0,0) the form, the overlay and the captured bitmap share coordinates, so
                // GetPixel(240, 150) is the same spot in all three.
                osd.Bounds = preview.Bounds;
                osd.RulerColor = Color.Yellow;
                osd.RulerWidth = 2;
                osd.MarkEnabled = true;
                osd.HorzRulerEnabled = true;
                osd.Show();
                MessageLoop.Run(300);

                Bitmap screen = new Bitmap(400, 300);
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(0, 0, 0, 0, screen.Size);
                }
                Assert.Equal(Color.FromArgb(0, 160, 232).ToArgb(), screen.GetPixel(0, 100).ToArgb());   // mark
                Assert.Equal(Color.Yellow.ToArgb(), screen.GetPixel(240, 150).ToArgb());               // a ruler tick
                Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(100, 100).ToArgb());                // the preview below

                osd.MarkEnabled = false;
                osd.HorzRulerEnabled = false;
                MessageLoop.Run(100);
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(0, 0, 0, 0, screen.Size);
                }
                Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(240, 150).ToArgb());
            }
        }
    }
}
