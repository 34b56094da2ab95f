/*
 * Holds a free-hand stroke as a list of points: the constructor sets the first one and AddPoint
 * appends the rest as the stroke is drawn. Draw adds up the segment lengths and passes MeasureText
 * a horizontal line of that many pixels, so the label gives the length along the stroke. Hit tests
 * and rectangle selection check each segment in turn, and Move shifts every point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia.DrawObjects
{
    /// <summary>
    /// Free-hand stroke, labelled with the length along it. It has no handles; it is only moved.
    /// </summary>
    [Serializable]
    internal class PencilObject : DrawObject
    {
        /// <summary>
        /// Never empty, because the constructor adds the first point; Draw and GetHandle rely on
        /// that when they read the last and first entries.
        /// </summary>
        private List<Point> points = new List<Point>();

        private const int HitWidth = 5;

        public PencilObject() : this(0, 0)
        {
        }

        public PencilObject(int x, int y)
        {
            points.Add(new Point(x, y));
            Initialize();
        }

        public override DrawObject Clone()
        {
            PencilObject drawObject = new PencilObject();
            // A copy of the list, so points added to or moved in the clone leave this stroke
            // unchanged.
            drawObject.points = new List<Point>(points);
            this.FillDrawObjectFields(drawObject);
            return drawObject;
        }

        public void AddPoint(Point point)
        {
            points.Add(point);
        }

        public override void Draw(Graphics g)
        {
            // Lengths scale with pixels, so the stroke measures as a straight line of the same
            // pixel length.
            double pixels = 0;
            for (int i = 1; i < points.Count; i++)
            {
                pixels += CommonClass.GetDistance(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
            }
            // With only the first point the loop adds nothing, so the label is for a length of
            // zero.
            Label = MeasureText(0, 0, (float)pixels, 0);

            using (Pen pen = new Pen(Color, PenWidth))
            using (Font drawFont = new Font(Font, FontSize))
            using (SolidBrush drawBrush = new SolidBrush(TextColor))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                pen.LineJoin = LineJoin.Round;
                // DrawLines needs at least two points, so a stroke of a single point draws only
                // its label.
                if (points.Count > 1) g.DrawLines(pen, points.ToArray());
                Point last = points[points.Count - 1];
                g.DrawString(Label, drawFont, drawBrush, last.X + 5, last.Y + 5);
            }
        }

        public override int HandleCount
        {
            get { return 0; }
        }

        public override Point GetHandle(int handleNumber)
        {
            return points[0];
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
        }

        protected override bool PointInObject(Point point)
        {
            // With a single point there is no segment, so that stroke is never hit by a click.
            for (int i = 1; i < points.Count; i++)
            {
                if (DistanceToSegment(point, points[i - 1], points[i]) <= HitWidth + PenWidth / 2) return true;
            }
            return false;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            for (int i = 1; i < points.Count; i++)
            {
                if (SegmentIntersects(rectangle, points[i - 1], points[i])) return true;
            }
            return false;
        }

        public override void Move(int deltaX, int deltaY)
        {
            for (int i = 0; i < points.Count; i++)
            {
                // Point is a struct, so each list entry is replaced rather than offset in place.
                points[i] = new Point(points[i].X + deltaX, points[i].Y + deltaY);
            }
        }
    }
}
