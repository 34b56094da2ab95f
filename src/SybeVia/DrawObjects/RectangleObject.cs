/*
 * Implements a resizable, movable rectangle shape whose bounds live in one Rectangle field that
 * every geometry method reads and writes. Draw fills and outlines the shape and labels it with its
 * measured width, height and area. It uses the auto or manual measurement routine chosen by
 * CommonClass.IsManualMeasure and stores the area text in Label. Eight resize handles are numbered
 * clockwise from the top-left: GetHandle places them, GetHandleCursor picks their cursors, HitTest
 * finds the one under the mouse, and MoveHandleTo drags the matching edges. A drag can leave a
 * negative width or height, which Normalize folds back into a positive rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia.DrawObjects
{
    [Serializable]
    internal class RectangleObject : DrawObject
    {

        /// <summary>
        /// The shape's bounds in canvas coordinates; width and height may be negative until
        /// Normalize runs.
        /// </summary>
        private Rectangle rectangle;
        private Font drawFont;
        private SolidBrush drawBrush;

        /// <summary>
        /// Label anchors: 1 for the width near the top-left, 2 for the height near the
        /// bottom-right, and 3 for the area at the centre.
        /// </summary>
        Point pointString_1;
        Point pointString_2;
        Point pointString_3;

        /// <summary>
        /// Corners used for measuring: 4 is the top-left, 5 the top-right and 6 the bottom-left, so
        /// 4 to 5 gives the width and 4 to 6 the height.
        /// </summary>
        Point pointString_4;
        Point pointString_5;
        Point pointString_6;

        public RectangleObject() : this(0, 0, 1, 1)
        {
        }

        public RectangleObject(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
            pointString_1 = new Point(); pointString_2 = new Point(); pointString_3 = new Point();
            pointString_4 = new Point(); pointString_5 = new Point(); pointString_6 = new Point();

            Initialize();

        }

        /// <summary>
        /// Copies the bounds struct directly, then hands the copy to FillDrawObjectFields.
        /// </summary>
        public override DrawObject Clone()
        {
            RectangleObject drawObject = new RectangleObject();
            drawObject.rectangle = this.rectangle;
            this.FillDrawObjectFields(drawObject);
            return drawObject;
        }

        public override void Draw(Graphics g)
        {
            drawFont = new Font(Font, FontSize);
            drawBrush = new SolidBrush(TextColor);

            string s = "";

            
            // The width label sits 10 pixels in from the top-left corner.
            pointString_1.X = rectangle.X + 10;
            pointString_1.Y = rectangle.Y + 10;

            pointString_4.X = rectangle.X;
            pointString_4.Y = rectangle.Y;
            pointString_5.X = rectangle.X + rectangle.Width;
            pointString_5.Y = rectangle.Y;
            pointString_6.X = rectangle.X;
            pointString_6.Y = rectangle.Y + rectangle.Height;

            if (pointString_4.X <= pointString_5.X)
            {
                pointString_2.X = Math.Abs(pointString_4.X + rectangle.Width - 20 * 4 - 5);
                pointString_2.Y = Math.Abs(rectangle.Y + rectangle.Height - 20 * 2);
                pointString_3.X = Math.Abs(pointString_4.X + rectangle.Width - rectangle.Width / 2);
                pointString_3.Y = Math.Abs(rectangle.Y + rectangle.Height - rectangle.Height / 2);
            }
            else
            {
                pointString_2.X = Math.Abs(pointString_5.X + rectangle.Width - 20 * 4 - 5);
                pointString_2.Y = Math.Abs(rectangle.Y + rectangle.Height - 20 * 2);
                pointString_3.X = Math.Abs(pointString_5.X + rectangle.Width - rectangle.Width / 2);
                pointString_3.Y = Math.Abs(rectangle.Y + rectangle.Height - rectangle.Height / 2);
            }

            // Places the height label 85 pixels left of the bottom-right corner and 50 or 40
            // pixels above it, and the area label at the centre. For bounds (100, 100, 300, 200)
            // the first branch is taken, giving pointString_2 at (315, 250) and pointString_3 at
            // (250, 200).
            if (pointString_4.Y <= pointString_6.X)
            {
                pointString_2.X = Math.Abs(rectangle.X + rectangle.Width - 20 * 4 - 5);
                pointString_2.Y = Math.Abs(pointString_4.Y + rectangle.Height - 20 * 2 - 10);
                pointString_3.X = Math.Abs(rectangle.X + rectangle.Width - rectangle.Width / 2);
                pointString_3.Y = Math.Abs(pointString_4.Y + rectangle.Height - rectangle.Height / 2);
            }
            else
            {
                pointString_2.X = Math.Abs(rectangle.X + rectangle.Width - 20 * 4 - 5);
                pointString_2.Y = Math.Abs(pointString_5.Y + rectangle.Height - 20 * 2);
                pointString_3.X = Math.Abs(rectangle.X + rectangle.Width - rectangle.Width / 2);
                pointString_3.Y = Math.Abs(pointString_5.Y + rectangle.Height - rectangle.Height / 2);
            }
            
            // The fill goes first, so the outline and labels stay on top of it.
            using (SolidBrush solidBrush = new SolidBrush(BackColor))
            {
                g.FillRectangle(solidBrush, GetNormalizedRectangle(Rectangle));
            }
            using (Pen pen = new Pen(Color, PenWidth))
            {
                // Auto measurement uses fAutoMeasurement, manual fManualMeasurement. With a last
                // argument of 0 the result is shown as text; with 1 it is parsed as a number.
                if (CommonClass.IsManualMeasure == false)
                {
                    // Width a and height b come from the numeric form of the measurement, and
                    // their product is the area. Areas under 1,000,000 stay in µm, those up to
                    // under 10,000,000 are divided by 1,000,000 for mm, and larger ones by
                    // 100,000,000 for cm. For a = 1500 and b = 2000 the area 3,000,000 becomes
                    // "3.00 mm".
                    if (Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 1) != "N/A")
                    {
                        double a = Convert.ToDouble(Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 1));
                        double b = Convert.ToDouble(Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_6.X, pointString_6.Y, 1));

                        s = Math.Abs(a * b).ToString();
                        if ((Convert.ToDouble(s) / 1000000) < 1)
                        {
                            s = string.Format("{0:F2} µm", Convert.ToDouble(s));
                        }
                        else
                        {
                            if (Convert.ToDouble(s) / 1000000 >= 1 && Convert.ToDouble(s) / 1000000 < 10)
                                s = string.Format("{0:F2} mm", Convert.ToDouble(s) / 1000000);
                            else
                                s = string.Format("{0:F2} cm", Convert.ToDouble(s) / 100000000);
                        }
                    }
                    else
                        s = "N/A";

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawRectangle(pen, GetNormalizedRectangle(Rectangle));

                    // All three labels are drawn only when the text form of the width is
                    // non-empty, with "W", "H" and "²" appended.
                    if (Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 0).ToString() != "")
                    {       
                        g.DrawString(Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 0) + "W", drawFont, drawBrush, pointString_1);
                        g.DrawString(Measurement.fAutoMeasurement(pointString_4.X, pointString_4.Y, pointString_6.X, pointString_6.Y, 0) + "H", drawFont, drawBrush, pointString_2);
                        g.DrawString(s + "²", drawFont, drawBrush, pointString_3);
                    }
                }
                else
                {
                    // In this branch the "N/A" check reads the text form (last argument 0), while
                    // the multiplied values use the numeric form.
                    if (Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 0) != "N/A")
                    {
                        double a = Convert.ToDouble(Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 1));
                        double b = Convert.ToDouble(Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_6.X, pointString_6.Y, 1));

                        s = Math.Abs(a * b).ToString();
                        if ((Convert.ToDouble(s) / 1000000) < 1)
                        {
                            s = string.Format("{0:F2} µm", Convert.ToDouble(s));
                        }
                        else
                        {
                            if (Convert.ToDouble(s) / 1000000 >= 1 && Convert.ToDouble(s) / 1000000 < 10)
                                s = string.Format("{0:F2} mm", Convert.ToDouble(s) / 1000000);
                            else
                                s = string.Format("{0:F2} cm", Convert.ToDouble(s) / 100000000);
                        }
                    }
                    else
                        s = "N/A";

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawRectangle(pen, GetNormalizedRectangle(Rectangle));

                    if (Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 0).ToString() != "")
                    {
                        g.DrawString(Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_5.X, pointString_5.Y, 0) + "W", drawFont, drawBrush, pointString_1);
                        g.DrawString(Measurement.fManualMeasurement(pointString_4.X, pointString_4.Y, pointString_6.X, pointString_6.Y, 0) + "H", drawFont, drawBrush, pointString_2);
                        g.DrawString(s + "²", drawFont, drawBrush, pointString_3);
                    }
                }
                // Label receives the area text in both modes, including "N/A²" when no measurement
                // is available.
                Label = s + "²";
            }
            drawFont.Dispose();
            drawBrush.Dispose();
        }

        /// <summary>
        /// Writes the bounds without normalizing, so a negative width or height passes through.
        /// </summary>
        protected void SetRectangle(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }

        /// <summary>
        /// Handles run clockwise from 1 at the top-left: 2 top-centre, 3 top-right, 4 right-middle,
        /// 5 bottom-right, 6 bottom-centre, 7 bottom-left, 8 left-middle. Any other number falls
        /// back to the top-left corner. Centres use integer division, so a width of 5 at X 10 puts
        /// the middle handles at X 12.
        /// </summary>
        public override Point GetHandle(int handleNumber)
        {
            int x, y;
            int xCenter = rectangle.X + rectangle.Width / 2;
            int yCenter = rectangle.Y + rectangle.Height / 2;
            x = rectangle.X;
            y = rectangle.Y;

            switch (handleNumber)
            {
                case 1:
                    x = rectangle.X;
                    y = rectangle.Y;
                    break;
                case 2:
                    x = xCenter;
                    y = rectangle.Y;
                    break;
                case 3:
                    x = rectangle.Right;
                    y = rectangle.Y;
                    break;
                case 4:
                    x = rectangle.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = rectangle.Right;
                    y = rectangle.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = rectangle.Bottom;
                    break;
                case 7:
                    x = rectangle.X;
                    y = rectangle.Bottom;
                    break;
                case 8:
                    x = rectangle.X;
                    y = yCenter;
                    break;
            }
            return new Point(x, y);
        }

        /// <summary>
        /// Returns the handle number when the shape is selected and a handle's rectangle holds the
        /// point. Handles are checked from 1 to 8, so the first match wins. Otherwise it returns 0
        /// inside the body and -1 outside.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }

            if (PointInObject(point))
                return 0;

            return -1;
        }

        protected override bool PointInObject(Point point)
        {
            // Rectangle.Contains excludes the right and bottom edges and is false for negative
            // sizes, so hit testing relies on the bounds having been normalized.
            return rectangle.Contains(point);
        }

        /// <summary>
        /// Corners get diagonal resize cursors and edge midpoints vertical or horizontal ones; any
        /// other number, including 0 for the body, gets the default cursor.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeNWSE;
                case 2:
                    return Cursors.SizeNS;
                case 3:
                    return Cursors.SizeNESW;
                case 4:
                    return Cursors.SizeWE;
                case 5:
                    return Cursors.SizeNWSE;
                case 6:
                    return Cursors.SizeNS;
                case 7:
                    return Cursors.SizeNESW;
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// Moves only the edges that belong to the handle, keeps the opposite edges fixed, and
        /// rebuilds the bounds from the four edges. Dragging handle 4 to X 50 when the left edge is
        /// at 100 gives a width of -50; Normalize later turns that into X 50 with width 50. An
        /// unknown handle number leaves the bounds unchanged.
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            int left = Rectangle.Left;
            int top = Rectangle.Top;
            int right = Rectangle.Right;
            int bottom = Rectangle.Bottom;

            switch (handleNumber)
            {
                case 1:
                    left = point.X;
                    top = point.Y;
                    break;
                case 2:
                    top = point.Y;
                    break;
                case 3:
                    right = point.X;
                    top = point.Y;
                    break;
                case 4:
                    right = point.X;
                    break;
                case 5:
                    right = point.X;
                    bottom = point.Y;
                    break;
                case 6:
                    bottom = point.Y;
                    break;
                case 7:
                    left = point.X;
                    bottom = point.Y;
                    break;
                case 8:
                    left = point.X;
                    break;
            }
            SetRectangle(left, top, right - left, bottom - top);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            return Rectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Clamps to a 1280 by 720 area. While the shape lies inside on an axis, the delta is
        /// added, so one move can still carry it past the edge. On the next call it is snapped back
        /// to the edge instead of moving. With X 1250 and width 100, X becomes 1180 and deltaX is
        /// ignored for that call.
        /// </summary>
        public override void Move(int deltaX, int deltaY)
        {
            if (rectangle.X < 0 == false && !(rectangle.X + rectangle.Width > 1280))
            {
                rectangle.X += deltaX;
            }
            else
            {
                if (rectangle.X < 0)
                    rectangle.X = 0;

                if (rectangle.X + rectangle.Width > 1280)
                    rectangle.X = 1280 - rectangle.Width;
            }
            if (rectangle.Y < 0 == false && !(rectangle.Y + rectangle.Height > 720))
            {
                rectangle.Y += deltaY;
            }
            else
            {
                if (rectangle.Y < 0)
                    rectangle.Y = 0;

                if (rectangle.Y + rectangle.Height > 720)
                    rectangle.Y = 720 - rectangle.Height;
            }
        }

        public override void Normalize()
        {
            rectangle = GetNormalizedRectangle(rectangle);
        }

        /// <summary>
        /// Swaps coordinates so the result always has non-negative width and height. For (10, 10)
        /// and (4, 2) it returns X 4, Y 2, width 6, height 8.
        /// </summary>
        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            if (x2 < x1)
            {
                int tmp = x2;
                x2 = x1;
                x1 = tmp;
            }
            if (y2 < y1)
            {
                int tmp = y2;
                y2 = y1;
                y1 = tmp;
            }

            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            // Takes the far corner as X + Width, Y + Height, so a rectangle with negative size
            // becomes the same area with positive size.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }

        public override int HandleCount
        {
            get { return 8; }
        }

        /// <summary>
        /// Protected, so derived shapes such as the ellipse share these bounds and all the handle
        /// and hit-test logic.
        /// </summary>
        protected Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }
    }
}
