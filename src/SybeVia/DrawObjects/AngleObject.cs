using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SybeVia.DrawObjects
{
    /// <summary>
    /// Two arms from a common vertex, labelled with the angle between them in degrees (0 to 180).
    /// Handle 1 is the end of the first arm, 2 the vertex, 3 the end of the second arm.
    /// </summary>
    [Serializable]
    internal class AngleObject : DrawObject
    {
        private Point[] points = new Point[3];

        private const int HitWidth = 5;

        public AngleObject() : this(0, 0)
        {
        }

        /// <summary>
        /// Starts with all three points on the vertex; the DrawBox then drags the arms out.
        /// </summary>
        public AngleObject(int x, int y)
        {
            points[0] = points[1] = points[2] = new Point(x, y);
            Initialize();
        }

        public override DrawObject Clone()
        {
            AngleObject drawObject = new AngleObject();
            drawObject.points = (Point[])points.Clone();
            this.FillDrawObjectFields(drawObject);
            return drawObject;
        }

        /// <summary>
        /// Example: arms to the right and straight up give 90.00°, to the right and left 180.00°.
        /// An arm of no length gives 0.
        /// </summary>
        private double Degrees()
        {
            Point v = points[1];
            if (points[0] == v || points[2] == v) return 0;
            double a1 = Math.Atan2(points[0].Y - v.Y, points[0].X - v.X);
            double a2 = Math.Atan2(points[2].Y - v.Y, points[2].X - v.X);
            double deg = Math.Abs(a1 - a2) * 180 / Math.PI;
            return deg > 180 ? 360 - deg : deg;
        }

        public override void Draw(Graphics g)
        {
            Label = string.Format("{0:F2}°", Degrees());

            using (Pen pen = new Pen(Color, PenWidth))
            using (Font drawFont = new Font(Font, FontSize))
            using (SolidBrush drawBrush = new SolidBrush(TextColor))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLines(pen, points);
                g.DrawString(Label, drawFont, drawBrush, points[1].X + 10, points[1].Y + 10);
            }
        }

        public override int HandleCount
        {
            get { return 3; }
        }

        public override Point GetHandle(int handleNumber)
        {
            if (handleNumber < 1 || handleNumber > 3) handleNumber = 2;
            return points[handleNumber - 1];
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber >= 1 && handleNumber <= 3)
                points[handleNumber - 1] = point;
        }

        protected override bool PointInObject(Point point)
        {
            return DistanceToSegment(point, points[0], points[1]) <= HitWidth + PenWidth / 2 ||
                   DistanceToSegment(point, points[1], points[2]) <= HitWidth + PenWidth / 2;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            return SegmentIntersects(rectangle, points[0], points[1]) || SegmentIntersects(rectangle, points[1], points[2]);
        }

        public override void Move(int deltaX, int deltaY)
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i].Offset(deltaX, deltaY);
            }
        }
    }
}
