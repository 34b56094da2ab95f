/*
 * Draws an ellipse shape on top of the rectangle shape it inherits, reusing the inherited bounding
 * rectangle, handles and hit testing. Each Draw call fills and outlines the ellipse, draws a
 * radius line from the centre to the middle of the right edge, and labels it with the radius, area
 * and circumference. The radius comes from either the auto or the manual measurement routine,
 * chosen by CommonClass.IsManualMeasure. The two private helpers turn the numeric form of that
 * radius into area and circumference text, with a unit chosen by size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CommonUtilsLib;

namespace SybeVia.DrawObjects
{
    [Serializable]
    class EllipseObject : RectangleObject
    {
        /// <summary>
        /// Recreated and disposed within each Draw call, so they only hold a usable object while
        /// drawing.
        /// </summary>
        private Font drawFont;
        private SolidBrush drawBrush;

        /// <summary>
        /// Text anchors for the three labels, stacked 20, 40 and 60 pixels above the centre and 20
        /// pixels to its right; recomputed on every Draw.
        /// </summary>
        Point pointString_1;
        Point pointString_2;
        Point pointString_3;
        /// <summary>
        /// Ends of the radius line: the rectangle's centre and the midpoint of its right edge.
        /// </summary>
        Point pointStart;
        Point pointEnd;

        public EllipseObject()
            : this(0, 0, 1, 1)
        {
        }

        public EllipseObject(int x, int y, int width, int height)
        {
            // Stores the bounds through the inherited Rectangle property, which serves as the
            // ellipse's bounding box.
            Rectangle = new Rectangle(x, y, width, height);
            pointString_1 = new Point(); pointString_2 = new Point(); pointString_3 = new Point(); pointStart = new Point(); pointEnd = new Point();
            Initialize();
        }


        public override DrawObject Clone()
        {
            EllipseObject drawObject = new EllipseObject();
            drawObject.Rectangle = this.Rectangle;
            this.FillDrawObjectFields(drawObject);
            return drawObject;

        }


        public override void Draw(Graphics g)
        {
            drawFont = new Font(Font, FontSize);
            drawBrush = new SolidBrush(TextColor);            

            // For a rectangle at (100, 50) sized 200 by 80, pointStart is (200, 90) and pointEnd
            // is (300, 90), so the radius line spans half the width.
            pointStart.X = Math.Abs(Rectangle.X + Rectangle.Width / 2);
            pointStart.Y = Math.Abs(Rectangle.Y + Rectangle.Height / 2);
            pointEnd.X = Math.Abs(Rectangle.X + Rectangle.Width);
            pointEnd.Y = Math.Abs(Rectangle.Y + Rectangle.Height / 2);

            pointString_1.X = Math.Abs(pointStart.X + 20);
            pointString_1.Y = Math.Abs(pointStart.Y - 20);

            pointString_2.X = Math.Abs(pointStart.X + 20);
            pointString_2.Y = Math.Abs(pointStart.Y - 40);

            pointString_3.X = Math.Abs(pointStart.X + 20);
            pointString_3.Y = Math.Abs(pointStart.Y - 60);

            // The fill goes first, so the outline, radius and labels stay on top of it.
            using (SolidBrush solidBrush = new SolidBrush(BackColor))
            {
                g.FillEllipse(solidBrush, GetNormalizedRectangle(Rectangle));
            }
            using (Pen pen = new Pen(Color, PenWidth))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawEllipse(pen, GetNormalizedRectangle(Rectangle));
                g.DrawLine(pen, pointStart, pointEnd);

                // Auto measurement uses fAutoMeasurement, manual fManualMeasurement. With a last
                // argument of 0 the result is shown as text; with 1 it is parsed as a number
                // unless it is "N/A".
                if (CommonClass.IsManualMeasure == false)
                {
                    if (Measurement.fAutoMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0).ToString() != "")
                    {
                        Label = "r = " + Measurement.fAutoMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0);
                        g.DrawString("r = " + Measurement.fAutoMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0).ToString(), drawFont, drawBrush, pointString_1);
                        // Area and circumference take the numeric form (last argument 1), which
                        // may be "N/A"; both helpers return "N/A" unchanged in that case.
                        g.DrawString("πr² = " + fCircleArea(Measurement.fAutoMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 1)) + "²", drawFont, drawBrush, pointString_2);
                        g.DrawString("2πr = " + fCircumference(Measurement.fAutoMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 1)), drawFont, drawBrush, pointString_3);
                    }
                }
                else
                {
                    if (Measurement.fManualMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0).ToString() != "")
                    {
                        Label = "r = " + Measurement.fManualMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0);
                        g.DrawString("r = " + Measurement.fManualMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 0).ToString(), drawFont, drawBrush, pointString_1);
                        g.DrawString("πr² = " + fCircleArea(Measurement.fManualMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 1)) + "²", drawFont, drawBrush, pointString_2);
                        g.DrawString("2πr = " + fCircumference(Measurement.fManualMeasurement(pointStart.X, pointStart.Y, pointEnd.X, pointEnd.Y, 1)), drawFont, drawBrush, pointString_3);
                    }
                }
            }
            drawFont.Dispose();
            drawBrush.Dispose();
        }

        private string fCircleArea(string radius)
        {
            double area = 0;
            string result = "";
            if (radius == "N/A")
                result = radius;
            else
            {
                area = Convert.ToDouble(radius) * Convert.ToDouble(radius);
                result = (Math.Truncate(area * 100) / 100).ToString();
                if (Convert.ToDouble(result) / 1000000 < 1)
                {
                    result = string.Format("{0:F2} πµm", Convert.ToDouble(result));
                }
                else
                {
                    if (Convert.ToDouble(result) / 1000000 >= 1 && Convert.ToDouble(result) / 1000000 < 10)
                        result = string.Format("{0:F2} πmm", Convert.ToDouble(result) / 1000000);
                    else
                        result = string.Format("{0:F2} πcm", Convert.ToDouble(result) / 100000000);
                }
            }
            return result;
        }

        /// <summary>
        /// Doubles the radius and truncates it to two decimals, again leaving π symbolic. Results
        /// under 1,000 stay in µm, 1,000 to under 10,000 are divided by 1,000 for mm, and anything
        /// larger by 10,000 for cm. For "600" the result is 1200, shown as "1.20 πmm"; for "20000"
        /// it is 40000, shown as "4.00 πcm".
        /// </summary>
        private string fCircumference(string radius)
        {
            double circumference = 0;
            string result = "";
            if (radius == "N/A")
                result = radius;
            else
            {
                circumference = 2 * Convert.ToDouble(radius);
                result = (Math.Truncate(circumference * 100) / 100).ToString();
                if (Convert.ToDouble(result) / 1000 < 1)
                {
                    result = string.Format("{0:F2} πµm", Convert.ToDouble(result));
                }
                else
                {
                    if (Convert.ToDouble(result) / 1000 >= 1 && Convert.ToDouble(result) / 1000 < 10)
                        result = string.Format("{0:F2} πmm", Convert.ToDouble(result) / 1000);
                    else
                        result = string.Format("{0:F2} πcm", Convert.ToDouble(result) / 1000 / 10);
                }
            }
            return result;
        }
    }
}
