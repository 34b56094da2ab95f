/*
 * Turns mouse, keyboard and menu input into changes to MainController's shared drawing list, and
 * paints that list. A mouse-down either starts a new object through AddNewObject, whose later
 * moves drag one of its handles, or starts a resize, a move or a rubber-band selection through
 * StartSelect. Mouse-up finishes whichever is active and resets its flags. Each change first
 * pushes a copy of the list to Command for undo, and each action is sent through Notify; this box
 * subscribes itself, so Notify also repaints it. Labels are typed into a temporary TextBox laid
 * over the canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonUtilsLib;
using SybeVia.Controller;
using SybeVia.DrawObjects;
using SybeVia.Observer;

namespace SybeVia.DrawBox
{
    /// <summary>
    /// The measuring canvas over the preview image. With a drawing tool picked, a mouse drag draws
    /// that object (an angle takes a drag for its first arm and a click for the second; a text
    /// takes a click and then typing). With no tool, a click selects, a drag moves the selection
    /// or a handle, and a drag on empty space selects what it crosses. The right-click menu holds
    /// the MeasureLang.MToolLabel commands. Every change can be undone.
    /// </summary>
    public class DrawBox : Panel, IObserver
    {
        /// <summary>
        /// The object being drawn, set by AddNewObject and cleared in OnMouseUp. While it is set,
        /// mouse moves shape it instead of selecting.
        /// </summary>
        private DrawObject newObject;
        private DrawItem newItem;
        /// <summary>
        /// The handle that mouse drags move on the new object; 0 for the pencil and text tools.
        /// </summary>
        private int newHandle;
        /// <summary>
        /// angleSecondArm turns on at the mouse-up after the first arm, and angleDone at the click
        /// that follows, so the next mouse-up finishes the angle.
        /// </summary>
        private bool angleSecondArm;
        private bool angleDone;

        /// <summary>
        /// StartSelect sets at most one of resizeObject, moving and netSelecting, and OnMouseUp
        /// clears all three.
        /// </summary>
        private DrawObject resizeObject;
        private int resizeHandle;
        private bool moving;
        /// <summary>
        /// Set when a resize or move starts; SaveUndo clears it after the first save of that drag.
        /// </summary>
        private bool undoPending;
        private bool netSelecting;
        private Point netStart;
        private Rectangle netRect;
        /// <summary>
        /// The previous mouse position; moves shift selected objects by the difference from it.
        /// </summary>
        private Point lastPoint;

        /// <summary>
        /// Not null only while a label is being typed; EndTextEdit uses it to tell whether an edit
        /// is open.
        /// </summary>
        private TextBox textEditor;
        private TextObject editedText;

        private ContextMenuStrip menu;

        public DrawBox()
        {
            // Double buffering stops flicker from the repaint on each drag event; ResizeRedraw
            // repaints the whole control when it is resized.
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Item texts come from MeasureLang when the menu opens: the language is set after
            // this control is built.
            menu = new ContextMenuStrip();
            // The order of these items matters: Menu_Opening relabels them by position and enables
            // items 2 to 5 by index.
            menu.Items.Add("All Select", null, (s, e) => SelectAll(true));
            menu.Items.Add("All UnSelect", null, (s, e) => SelectAll(false));
            menu.Items.Add("Delete", null, (s, e) => DeleteSelected());
            menu.Items.Add("All Delete", null, (s, e) => DeleteAll());
            menu.Items.Add("Undo", null, (s, e) => Undo());
            menu.Items.Add("Redo", null, (s, e) => Redo());
            menu.Items.Add("Set Properties", null, (s, e) => SetProperties());
            menu.Opening += Menu_Opening;
            ContextMenuStrip = menu;

            // Because this box subscribes, every Notify repaints it; Dispose unsubscribes.
            MainController.Instance.Subscribe(this);
        }

        /// <summary>
        /// Every edit here works on the controller's list itself, and Command.Undo and Redo refill
        /// that same list in place.
        /// </summary>
        private List<DrawObject> GrapList
        {
            get { return MainController.Instance.GraphicModel.GrapList; }
        }

        #region Menu
        private void Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any open text edit is ended first, before the menu takes over.
            EndTextEdit();
            if (MeasureLang.MToolLabel != null)
            {
                // Only as many items are relabelled as both lists hold; if there are fewer labels,
                // the remaining items keep their English text.
                for (int i = 0; i < menu.Items.Count && i < MeasureLang.MToolLabel.Length; i++)
                {
                    menu.Items[i].Text = MeasureLang.MToolLabel[i];
                }
            }
            // Delete needs a selection, All Delete needs a drawing, and Undo and Redo need a saved
            // state.
            bool anySelected = GrapList.Exists(o => o.Selected);
            menu.Items[2].Enabled = anySelected;
            menu.Items[3].Enabled = GrapList.Count > 0;
            menu.Items[4].Enabled = MainController.Instance.Command.CanUndo;
            menu.Items[5].Enabled = MainController.Instance.Command.CanRedo;
        }

        private void SelectAll(bool selected)
        {
            foreach (DrawObject obj in GrapList)
            {
                obj.Selected = selected;
            }
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        private void DeleteSelected()
        {
            if (!GrapList.Exists(o => o.Selected)) return;
            // The list is saved before removal, so Undo brings the deleted objects back.
            MainController.Instance.Command.Save(GrapList);
            GrapList.RemoveAll(o => o.Selected);
            MainController.Instance.Notify(ObserverAction.Command);
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        private void DeleteAll()
        {
            if (GrapList.Count == 0) return;
            MainController.Instance.Command.Save(GrapList);
            // ClearGraphs already sends Invalidate, so only Command is sent after it.
            MainController.Instance.ClearGraphs();
            MainController.Instance.Notify(ObserverAction.Command);
        }

        private void Undo()
        {
            // Command.Undo does nothing when nothing is saved, but both notices are still sent.
            MainController.Instance.Command.Undo(GrapList);
            MainController.Instance.Notify(ObserverAction.Command);
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        private void Redo()
        {
            MainController.Instance.Command.Redo(GrapList);
            MainController.Instance.Notify(ObserverAction.Command);
            MainController.Instance.Notify(ObserverAction.Invalidate);
        }

        private void SetProperties()
        {
            MeasurePropertyView measurePropertyView = new MeasurePropertyView(
                MainController.Instance.LastUsedColor,
                MainController.Instance.LastUsedBackgroundColor,
                MainController.Instance.LastUsedTextColor,
                MainController.Instance.LastUsedPenWidth,
                MainController.Instance.LastUsedFontSize,
                MainController.Instance.LastUsedFont);
            measurePropertyView.ShowDialog();
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // bNewMouse is cleared while the manual calibration waits for its line tool.
            if (e.Button != MouseButtons.Left || !CommonClass.bNewMouse) return;
            EndTextEdit();

            Point point = e.Location;
            MainController controller = MainController.Instance;
            // Stays true for the whole press; OnMouseUp clears it.
            CommonClass.bMouseDown = true;
            lastPoint = point;

            // The second click of an angle fixes its second arm.
            if (newObject != null && angleSecondArm)
            {
                // Handle 3 is the end of the second arm, which until now followed the mouse.
                newObject.MoveHandleTo(point, 3);
                angleDone = true;
                Invalidate();
                return;
            }

            // newItem is kept for OnMouseUp, which passes it to OnDrawBoxMouseUp and uses it to
            // decide whether the tool goes back to select.
            newItem = ToDrawItem(controller.DrawObjectType);
            // The window hears the tool number before anything is drawn.
            if (controller.OnDrawBoxMouseDown != null) controller.OnDrawBoxMouseDown((int)newItem, 0);

            switch (controller.DrawObjectType)
            {
                case DrawObjectType.Select:
                    StartSelect(point);
                    break;
                case DrawObjectType.Line:
                    // The second argument is the handle the drag will move, in each class's own
                    // numbering. For the angle it is 1, so the first arm stretches out from the
                    // vertex. The pencil and text pass 0: the pencil adds points instead, and a
                    // label does not stretch.
                    AddNewObject(new LineObject(point.X, point.Y, point.X, point.Y), 2);
                    break;
                case DrawObjectType.Rectangle:
                    AddNewObject(new RectangleObject(point.X, point.Y, 0, 0), 5);
                    break;
                case DrawObjectType.Ellipse:
                    AddNewObject(new EllipseObject(point.X, point.Y, 0, 0), 5);
                    break;
                case DrawObjectType.Angle:
                    AddNewObject(new AngleObject(point.X, point.Y), 1);
                    break;
                case DrawObjectType.Pencil:
                    AddNewObject(new PencilObject(point.X, point.Y), 0);
                    break;
                default:
                    // Text_1 to Text_10 follow each other in DrawObjectType.
                    int slot = controller.DrawObjectType - DrawObjectType.Text_1 + 1;
                    // Example: Text_3 gives slot 3 - 1 + 1... that is, Text_3 minus Text_1 is 2,
                    // plus 1 makes slot 3.
                    TextObject textObject = new TextObject(slot, point.X, point.Y);
                    AddNewObject(textObject, 0);
                    BeginTextEdit(textObject);
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point point = e.Location;

            if (newObject != null)
            {
                // Between the first arm's release and the next click, the second arm follows the
                // mouse with no button held.
                if (angleSecondArm && !angleDone)
                    newObject.MoveHandleTo(point, 3);
                else if (e.Button != MouseButtons.Left)
                    return;
                else if (newObject is PencilObject)
                    ((PencilObject)newObject).AddPoint(point);
                else
                    newObject.MoveHandleTo(point, newHandle);
                Invalidate();
                return;
            }

            // While hovering, the cursor shows the handle's own cursor when over a handle.
            if (e.Button != MouseButtons.Left)
            {
                Cursor = HandleCursor(point);
                return;
            }

            if (resizeObject != null)
            {
                // SaveUndo pushes one copy per drag, just before the first change.
                SaveUndo();
                resizeObject.MoveHandleTo(point, resizeHandle);
            }
            else if (moving)
            {
                SaveUndo();
                foreach (DrawObject obj in GrapList)
                {
                    // The shift is measured from the last event. Example: going from (100,100) to
                    // (104,98) moves each selected object by (4,-2).
                    if (obj.Selected) obj.Move(point.X - lastPoint.X, point.Y - lastPoint.Y);
                }
            }
            else if (netSelecting)
            {
                netRect = RectangleObject.GetNormalizedRectangle(netStart, point);
            }
            lastPoint = point;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left) return;
            CommonClass.bMouseDown = false;
            MainController controller = MainController.Instance;

            if (newObject != null)
            {
                // The first arm of an angle is done; the second follows the mouse until a click.
                if (newObject is AngleObject && !angleDone)
                {
                    angleSecondArm = true;
                    return;
                }
                // Lets the object tidy its coordinates; the base version does nothing.
                newObject.Normalize();
                newObject = null;
                angleSecondArm = false;
                angleDone = false;

                // A finished shape puts the tool back to select; the text tool stays for the
                // next label.
                if (newItem != DrawItem.TEXT) controller.Notify(ObserverAction.Select);
                if (controller.OnDrawBoxMouseUp != null) controller.OnDrawBoxMouseUp((int)newItem, 0);
            }
            else
            {
                // If Ctrl was held, StartSelect left the old selection, so crossed objects are
                // added to it; otherwise they replace it.
                if (resizeObject != null) resizeObject.Normalize();
                if (netSelecting)
                {
                    foreach (DrawObject obj in GrapList)
                    {
                        if (obj.IntersectsWith(netRect)) obj.Selected = true;
                    }
                }
                resizeObject = null;
                moving = false;
                netSelecting = false;
                // Clearing the flag means a click with no move leaves no undo step, and the next
                // drag starts fresh.
                undoPending = false;
            }
            Invalidate();
        }

        private void AddNewObject(DrawObject obj, int handle)
        {
            // The list is saved before the add, so Undo removes the new object; saving also drops
            // what could be redone.
            MainController.Instance.Command.Save(GrapList);
            foreach (DrawObject o in GrapList)
            {
                o.Selected = false;
            }
            GrapList.Add(obj);
            newObject = obj;
            newHandle = handle;
            // Both angle flags start cleared for every new object, whatever its type.
            angleSecondArm = false;
            angleDone = false;
        }

        /// <summary>
        /// A handle of a selected object starts a resize, an object starts a move (Ctrl adds it
        /// to the selection), empty space starts a selection rectangle. The topmost object wins.
        /// </summary>
        private void StartSelect(Point point)
        {
            bool addToSelection = (ModifierKeys & Keys.Control) != 0;
            // The list is scanned from its end, which is the last object painted, so the topmost
            // object wins. HitTest gives a handle number only for selected objects.
            for (int i = GrapList.Count - 1; i >= 0; i--)
            {
                int handle = GrapList[i].HitTest(point);
                if (handle > 0)
                {
                    resizeObject = GrapList[i];
                    resizeHandle = handle;
                    undoPending = true;
                    return;
                }
            }
            for (int i = GrapList.Count - 1; i >= 0; i--)
            {
                if (GrapList[i].HitTest(point) == 0)
                {
                    // Clicking an object that is already selected keeps the whole selection, so a
                    // group moves together.
                    if (!GrapList[i].Selected)
                    {
                        if (!addToSelection) SelectAll(false);
                        GrapList[i].Selected = true;
                    }
                    moving = true;
                    undoPending = true;
                    return;
                }
            }
            if (!addToSelection) SelectAll(false);
            netSelecting = true;
            netStart = point;
            // A zero-size rectangle, so a paint before the first move draws no stale net.
            netRect = new Rectangle(point, Size.Empty);
        }

        /// <summary>
        /// A move or resize is saved for undo once, when the mouse first moves, so a plain click
        /// leaves no undo step.
        /// </summary>
        private void SaveUndo()
        {
            if (!undoPending) return;
            MainController.Instance.Command.Save(GrapList);
            undoPending = false;
        }

        private Cursor HandleCursor(Point point)
        {
            for (int i = GrapList.Count - 1; i >= 0; i--)
            {
                int handle = GrapList[i].HitTest(point);
                if (handle > 0) return GrapList[i].GetHandleCursor(handle);
            }
            return Cursors.Default;
        }

        private static DrawItem ToDrawItem(DrawObjectType type)
        {
            switch (type)
            {
                case DrawObjectType.Select:
                    return DrawItem.NONE;
                case DrawObjectType.Line:
                    return DrawItem.LINE;
                case DrawObjectType.Ellipse:
                    return DrawItem.ELLIPSE;
                case DrawObjectType.Rectangle:
                    return DrawItem.RECTANGLE;
                case DrawObjectType.Angle:
                    return DrawItem.ANGLE;
                case DrawObjectType.Pencil:
                    return DrawItem.PEN;
                default:
                    // Every text tool, Text_1 to Text_10, maps to TEXT.
                    return DrawItem.TEXT;
            }
        }
        #endregion

        #region Text
        /// <summary>
        /// A text box over the new label; what is typed shows at once. Enter or leaving the box
        /// ends the typing.
        /// </summary>
        private void BeginTextEdit(TextObject textObject)
        {
            editedText = textObject;
            textEditor = new TextBox();
            textEditor.Location = textObject.Location;
            textEditor.Width = 200;
            textEditor.Text = textObject.Text;
            // Each keystroke copies the text into the label and repaints. The null check covers
            // events that arrive after the edit has ended.
            textEditor.TextChanged += (s, e) =>
            {
                if (editedText == null) return;
                editedText.Text = ((TextBox)s).Text;
                Invalidate();
            };
            textEditor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) EndTextEdit();
            };
            // Leave ends the edit when focus moves away, for example to the menu.
            textEditor.Leave += (s, e) => EndTextEdit();
            Controls.Add(textEditor);
            textEditor.Focus();
        }

        private void EndTextEdit()
        {
            if (textEditor == null) return;
            TextBox editor = textEditor;
            // The field is cleared before Remove and Dispose, because removing a focused box can
            // raise Leave and call EndTextEdit again. On that second call the null check returns
            // at once.
            textEditor = null;
            editedText = null;
            Controls.Remove(editor);
            editor.Dispose();
            Invalidate();
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Paint order is list order, so later objects are drawn on top, matching the hit tests
            // that scan from the end.
            foreach (DrawObject obj in GrapList)
            {
                obj.Draw(e.Graphics);
                obj.DrawTracker(e.Graphics);
            }
            if (netSelecting)
            {
                using (Pen pen = new Pen(Color.White, 1))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, netRect);
                }
            }
        }

        public void OnNext(ObserverAction action)
        {
            // Every action only repaints, since the drawing state is read from the controller in
            // OnPaint.
            Invalidate();
        }

        public void OnNext(ObserverClass observer)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The controller lives as long as the program, so without this it would keep
                // calling OnNext on a disposed box.
                MainController.Instance.Unsubscribe(this);
                menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
