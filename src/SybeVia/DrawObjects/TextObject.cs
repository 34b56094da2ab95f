/*
 * Shows a text label tied to one of ten shared text slots in CommonClass. The constructor loads
 * the slot's text into Label, and the Text setter writes Label and the slot together, so a new
 * object on the same slot starts with the last text typed. Draw measures the text each time and
 * stores its box in bounds, which hit testing, rectangle selection and Move use. Until the first
 * Draw that box is a 10 by 10 square at the location.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtilsLib;

namespace SybeVia.DrawObjects
{
    /// <summary>
    /// A text label in one of the ten text slots. It starts with the slot's text
    /// (CommonClass.strDrawText_1 to _10), and typing into it stores the text back in the slot.
    /// </summary>
    [Serializable]
    internal class TextObject : DrawObject
    {
        private Point location;
        /// <summary>
        /// Kept from the last Draw, so a click before the next redraw tests the previous size. It
        /// is at least 10 by 10 pixels, so even a very short label can still be hit.
        /// </summary>
        private Rectangle bounds;

        /// <summary>
        /// Slots 1 to 10 match the CommonClass fields. Any other number reads slot 10's text, and
        /// Text never writes it back.
        /// </summary>
        public int Slot { get; private set; }

        public TextObject() : this(1, 0, 0)
        {
        }

        public TextObject(int slot, int x, int y)
        {
            Slot = slot;
            location = new Point(x, y);
            bounds = new Rectangle(location, new Size(10, 10));
            Initialize();
            // Set after Initialize, so the object starts out showing the slot's text.
            Label = SlotText(slot);
        }

        /// <summary>
        /// The text shown; setting it also stores it in the object's slot.
        /// </summary>
        public string Text
        {
            get { return Label; }
            set
            {
                Label = value;
                switch (Slot)
                {
                    case 1: CommonClass.strDrawText_1 = value; break;
                    case 2: CommonClass.strDrawText_2 = value; break;
                    case 3: CommonClass.strDrawText_3 = value; break;
                    case 4: CommonClass.strDrawText_4 = value; break;
                    case 5: CommonClass.strDrawText_5 = value; break;
                    case 6: CommonClass.strDrawText_6 = value; break;
                    case 7: CommonClass.strDrawText_7 = value; break;
                    case 8: CommonClass.strDrawText_8 = value; break;
                    case 9: CommonClass.strDrawText_9 = value; break;
                    case 10: CommonClass.strDrawText_10 = value; break;
                }
            }
        }

        private static string SlotText(int slot)
        {
            switch (slot)
            {
                case 1: return CommonClass.strDrawText_1;
                case 2: return CommonClass.strDrawText_2;
                case 3: return CommonClass.strDrawText_3;
                case 4: return CommonClass.strDrawText_4;
                case 5: return CommonClass.strDrawText_5;
                case 6: return CommonClass.strDrawText_6;
                case 7: return CommonClass.strDrawText_7;
                case 8: return CommonClass.strDrawText_8;
                case 9: return CommonClass.strDrawText_9;
                default: return CommonClass.strDrawText_10;
            }
        }

        public Point Location
        {
            get { return location; }
        }

        public override DrawObject Clone()
        {
            TextObject drawObject = new TextObject(Slot, location.X, location.Y);
            // The constructor loaded the slot's current text; the clone takes this object's own
            // label instead.
            drawObject.Label = Label;
            this.FillDrawObjectFields(drawObject);
            return drawObject;
        }

        public override void Draw(Graphics g)
        {
            using (Font drawFont = new Font(Font, FontSize))
            using (SolidBrush drawBrush = new SolidBrush(TextColor))
            using (SolidBrush backBrush = new SolidBrush(BackColor))
            {
                SizeF size = g.MeasureString(Label, drawFont);
                // The measure is truncated and raised to at least 10 in each direction; for
                // example, 57.6 by 18.2 gives a 57 by 18 box.
                bounds = new Rectangle(location, new Size(Math.Max(10, (int)size.Width), Math.Max(10, (int)size.Height)));
                g.FillRectangle(backBrush, bounds);
                g.DrawString(Label, drawFont, drawBrush, location);
                // With no handles, the outline in the object's Color is what shows that it is
                // selected.
                if (Selected)
                {
                    using (Pen pen = new Pen(Color, 1))
                    {
                        g.DrawRectangle(pen, bounds);
                    }
                }
            }
        }

        public override int HandleCount
        {
            get { return 0; }
        }

        public override Point GetHandle(int handleNumber)
        {
            return location;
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
            return bounds.Contains(point);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            return bounds.IntersectsWith(rectangle);
        }

        public override void Move(int deltaX, int deltaY)
        {
            location.Offset(deltaX, deltaY);
            // bounds moves along with location, so hit tests stay correct before the next Draw
            // measures again.
            bounds.Offset(deltaX, deltaY);
        }
    }
}
