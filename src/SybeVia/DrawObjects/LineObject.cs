using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia.DrawObjects
{
    /// <summary>
    /// Measured straight line, labelled with its length. Handle 1 is the start, 2 the end.
    /// </summary>
    [Serializable]
    internal class LineObject : DrawObject
    {
        private Point startPoint;
        private Point endPoint;

        /// <summary>
        /// How far from the line, in pixels, a click still hits it.
        /// </summary>
        private const int HitWidth = 5;

        public LineObject() : this(0, 0, 1, 0)
        {
        }

        public LineObject(int x1, int y1, int x2, int y2)
        {
            startPoint = new Point(x1, y1);
            endPoint = new Point(x2, y2);
            Initialize();
        }

        public override DrawObject Clone()
        {
            LineObject drawObject = new LineObject(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            this.FillDrawObjectFields(drawObject);
            return drawObject;
        }

        public override void Draw(Graphics g)
        {
            // While calibrating (manual measurement before Apply) the line is the reference: its
            // pixel length is what the typed calibration length stands for.
            if (CommonClass.IsManualMeasure && !CommonClass.IsManualUnitApplied)
            {
                int px = Convert.ToInt32(Measurement.DistantMeasurement(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y));
                if (px > 0) Measurement.measureUnitPx = px;
            }
            Label = MeasureText(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);

            using (Pen pen = new Pen(Color, PenWidth))
            using (Font drawFont = new Font(Font, FontSize))
            using (SolidBrush drawBrush = new SolidBrush(TextColor))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, startPoint, endPoint);
                // The label sits just below the middle of the line.
                g.DrawString(Label, drawFont, drawBrush, (startPoint.X + endPoint.X) / 2 + 5, (startPoint.Y + endPoint.Y) / 2 + 5);
            }
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override Point GetHandle(int handleNumber)
        {
            return handleNumber == 1 ? startPoint : endPoint;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
                startPoint = point;
            else
                endPoint = point;
        }

        protected override bool PointInObject(Point point)
        {
            return DistanceToSegment(point, startPoint, endPoint) <= HitWidth + PenWidth / 2;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            return SegmentIntersects(rectangle, startPoint, endPoint);
        }

        public override void Move(int deltaX, int deltaY)
        {
            startPoint.Offset(deltaX, deltaY);
            endPoint.Offset(deltaX, deltaY);
        }
    }
}
