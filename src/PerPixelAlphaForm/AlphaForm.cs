using System;
using System.Drawing;
using System.Windows.Forms;

namespace PerPixelAlphaForm
{
    /// <summary>
    /// Borderless overlay window laid over a camera preview. It shows only what it is given: a
    /// bitmap (at its own size, from the top-left corner), the selection mark (a 2 px border round
    /// the window) and a horizontal and/or vertical ruler crossing at the centre. Every other pixel
    /// is see-through and lets the mouse through to the preview below.
    /// </summary>
    public partial class AlphaForm : Form
    {
        // Pixels of this colour are not shown (the same key DsCamera uses for its GDI overlay).
        private static readonly Color COLOR_KEY = Color.Violet;
        // Selection mark colour, as the preview border's.
        private static readonly Color MARK_COLOR = Color.FromArgb(0, 160, 232);
        // Distance between two ruler ticks in pixels; every fifth tick from the centre is long.
        private const int RULER_UNIT = 40;
        // Space kept free at each end of a ruler.
        private const int RULER_MARGIN = 20;

        private Bitmap _Bitmap;
        private Bitmap _OverlayImage;
        private bool _bMarkEnabled;
        private bool _bHorzRulerEnabled;
        private bool _bVertRulerEnabled;
        private Color _RulerColor = Color.Red;
        private float _RulerWidth = 1.0f;
        private int _RulerLength = 2;

        public AlphaForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = COLOR_KEY;
            TransparencyKey = COLOR_KEY;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Shows the bitmap (null for none) with the given opacity, 0 (invisible) to 255 (opaque),
        /// which applies to the whole overlay.
        /// </summary>
        public void SelectBitmap(Bitmap bitmap, int alpha)
        {
            _Bitmap = bitmap;
            Opacity = Math.Min(Math.Max(alpha, 0), 255) / 255.0;
            UpdateOverlay();
        }

        public bool MarkEnabled
        {
            get { return _bMarkEnabled; }
            set { _bMarkEnabled = value; UpdateOverlay(); }
        }

        public bool HorzRulerEnabled
        {
            get { return _bHorzRulerEnabled; }
            set { _bHorzRulerEnabled = value; UpdateOverlay(); }
        }

        public bool VertRulerEnabled
        {
            get { return _bVertRulerEnabled; }
            set { _bVertRulerEnabled = value; UpdateOverlay(); }
        }

        public Color RulerColor
        {
            get { return _RulerColor; }
            set { _RulerColor = value; UpdateOverlay(); }
        }

        /// <summary>
        /// Pen width of the ruler lines.
        /// </summary>
        public float RulerWidth
        {
            get { return _RulerWidth; }
            set { _RulerWidth = value; UpdateOverlay(); }
        }

        /// <summary>
        /// Half-length of a short tick in pixels; long ticks are twice as long.
        /// </summary>
        public int RulerLength
        {
            get { return _RulerLength; }
            set { _RulerLength = value; UpdateOverlay(); }
        }

        // Don't take the focus from the main window when shown.
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateOverlay();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateOverlay();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_OverlayImage != null)
            {
                e.Graphics.DrawImageUnscaled(_OverlayImage, 0, 0);
            }
        }

        /// <summary>
        /// Draws the overlay image again from the current settings and shows it.
        /// </summary>
        private void UpdateOverlay()
        {
            int width = ClientSize.Width;
            int height = ClientSize.Height;
            if (width <= 0 || height <= 0)
            {
                return;
            }

            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            {
                // No antialiasing: blended edge pixels would no longer match the key colour.
                g.Clear(COLOR_KEY);
                if (_Bitmap != null)
                {
                    g.DrawImage(_Bitmap, 0, 0, _Bitmap.Width, _Bitmap.Height);
                }
                if (_bMarkEnabled)
                {
                    using (Pen pen = new Pen(MARK_COLOR, 2))
                    {
                        g.DrawRectangle(pen, 1, 1, width - 2, height - 2);
                    }
                }
                if (_bHorzRulerEnabled || _bVertRulerEnabled)
                {
                    DrawRuler(g, width, height);
                }
            }

            Bitmap old = _OverlayImage;
            _OverlayImage = image;
            old?.Dispose();
            if (IsHandleCreated)
            {
                ApplyShape(image, COLOR_KEY);
            }
            Invalidate();
        }

        private void DrawRuler(Graphics g, int width, int height)
        {
            int centerX = width / 2;
            int centerY = height / 2;
            using (Pen pen = new Pen(_RulerColor, _RulerWidth))
            {
                for (int i = -(centerX - RULER_MARGIN) / RULER_UNIT; i <= (centerX - RULER_MARGIN) / RULER_UNIT && _bHorzRulerEnabled; i++)
                {
                    int len = (i % 5 == 0) ? _RulerLength * 2 : _RulerLength;
                    int pos = centerX + i * RULER_UNIT;
                    if (i != 0)
                    {
                        g.DrawLine(pen, pos, centerY - len, pos, centerY + len);
                    }
                }
                for (int i = -(centerY - RULER_MARGIN) / RULER_UNIT; i <= (centerY - RULER_MARGIN) / RULER_UNIT && _bVertRulerEnabled; i++)
                {
                    int len = (i % 5 == 0) ? _RulerLength * 2 : _RulerLength;
                    int pos = centerY + i * RULER_UNIT;
                    if (i != 0)
                    {
                        g.DrawLine(pen, centerX - len, pos, centerX + len, pos);
                    }
                }
            }
            // The origin point where the rulers cross.
            int dot = Math.Max(2, (int)(_RulerWidth * 2));
            using (Brush brush = new SolidBrush(_RulerColor))
            {
                g.FillEllipse(brush, centerX - dot / 2, centerY - dot / 2, dot, dot);
            }
        }
    }
}
