using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtilsLib;
using SybeVia.Controller;

namespace SybeVia.DrawObjects
{
    /// <summary>
    /// Base of every drawing on the measuring preview: its look (outline, fill and text colour,
    /// pen width, font), selection, handles for resizing, and the measured value it shows.
    /// Coordinates are preview pixels (1280x720).
    /// </summary>
    [Serializable]
    public abstract class DrawObject
    {
        public bool Selected { get; set; }
        public Color Color { get; set; }
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public int PenWidth { get; set; }
        public string Font { get; set; }
        public int FontSize { get; set; }

        /// <summary>
        /// The measured value (or text) as last drawn.
        /// </summary>
        public string Label { get; protected set; }

        public abstract DrawObject Clone();

        public abstract void Draw(Graphics g);

        public abstract int HandleCount { get; }

        public abstract Point GetHandle(int handleNumber);

        public abstract Cursor GetHandleCursor(int handleNumber);

        public abstract void MoveHandleTo(Point point, int handleNumber);

        public abstract bool IntersectsWith(Rectangle rectangle);

        public abstract void Move(int deltaX, int deltaY);

        protected abstract bool PointInObject(Point point);

        /// <summary>
        /// 1 to HandleCount when selected and on a handle, 0 on the object, -1 elsewhere.
        /// </summary>
        public virtual int HitTest(Point point)
        {
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            return PointInObject(point) ? 0 : -1;
        }

        public virtual void Normalize()
        {
        }

        /// <summary>
        /// A 7x7 square centred on the handle.
        /// </summary>
        public Rectangle GetHandleRectangle(int handleNumber)
        {
            Point point = GetHandle(handleNumber);
            return new Rectangle(point.X - 3, point.Y - 3, 7, 7);
        }

        /// <summary>
        /// The handles of a selected object, drawn over it.
        /// </summary>
        public void DrawTracker(Graphics g)
        {
            if (!Selected) return;
            for (int i = 1; i <= HandleCount; i++)
            {
                g.FillRectangle(Brushes.Black, GetHandleRectangle(i));
                g.DrawRectangle(Pens.White, GetHandleRectangle(i));
            }
        }

        /// <summary>
        /// A new drawing takes the properties last saved in the property dialog.
        /// </summary>
        protected void Initialize()
        {
            Color = MainController.Instance.LastUsedColor;
            BackColor = MainController.Instance.LastUsedBackgroundColor;
            TextColor = MainController.Instance.LastUsedTextColor;
            PenWidth = MainController.Instance.LastUsedPenWidth;
            Font = MainController.Instance.LastUsedFont;
            FontSize = MainController.Instance.LastUsedFontSize;
        }

        protected void FillDrawObjectFields(DrawObject drawObject)
        {
            drawObject.Selected = Selected;
            drawObject.Color = Color;
            drawObject.BackColor = BackColor;
            drawObject.TextColor = TextColor;
            drawObject.PenWidth = PenWidth;
            drawObject.Font = Font;
            drawObject.FontSize = FontSize;
        }

        /// <summary>
        /// The length between two points as text: the lens tables in auto measurement, the
        /// applied calibration in manual measurement.
        /// </summary>
        protected static string MeasureText(float stx, float sty, float enx, float eny)
        {
            if (CommonClass.IsManualMeasure)
                return Measurement.fManualMeasurement(stx, sty, enx, eny, 0);
            return Measurement.fAutoMeasurement(stx, sty, enx, eny, 0);
        }

        /// <summary>
        /// Distance from a point to the segment p1-p2, in pixels.
        /// </summary>
        protected static double DistanceToSegment(Point point, Point p1, Point p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double t = 0;
            if (dx != 0 || dy != 0)
            {
                t = ((point.X - p1.X) * dx + (point.Y - p1.Y) * dy) / (dx * dx + dy * dy);
                t = Math.Max(0, Math.Min(1, t));
            }
            return CommonClass.GetDistance(point.X, point.Y, p1.X + t * dx, p1.Y + t * dy);
        }

        /// <summary>
        /// True when any pixel of the segment p1-p2 lies in the rectangle.
        /// </summary>
        protected static bool SegmentIntersects(Rectangle rectangle, Point p1, Point p2)
        {
            int steps = Math.Max(1, (int)CommonClass.GetDistance(p1.X, p1.Y, p2.X, p2.Y));
            for (int i = 0; i <= steps; i++)
            {
                if (rectangle.Contains(p1.X + (p2.X - p1.X) * i / steps, p1.Y + (p2.Y - p1.Y) * i / steps))
                    return true;
            }
            return false;
        }
    }
}
