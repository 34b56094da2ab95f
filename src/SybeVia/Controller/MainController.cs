/*
 * Keeps the drawing state that the whole program shares in one static instance; the private
 * constructor stops any other from being made. DrawBox and the drawing objects read GraphicModel,
 * Command, DrawObjectType and the LastUsed values directly. Code that changes them then calls
 * Notify, so every subscribed observer can repaint or update. The MessageCallback fields let the
 * measuring window hear about DrawBox mouse actions.
 */
using System.Collections.Generic;
using System.Drawing;
using SybeVia.DrawObjects;
using SybeVia.Model;
using SybeVia.Observer;

namespace SybeVia.Controller
{
    /// <summary>
    /// The drawing controller, one for the program: the drawing list, its undo history, the tool
    /// in use, the properties new drawings take, and the callbacks the measuring window
    /// registers. Observers hear every action.
    /// </summary>
    public class MainController
    {
        /// <summary>
        /// Created when the type is first used, so every caller shares this object and its drawing
        /// list.
        /// </summary>
        public static MainController Instance = new MainController();

        /// <summary>
        /// These stay null until a window assigns them; DrawBox checks each one for null before
        /// calling it.
        /// </summary>
        public MessageCallback OnSetPreviewMode;
        public MessageCallback OnSetEffect;
        public MessageCallback OnSetRangeOut;
        public MessageCallback OnDrawBoxMouseDown;
        public MessageCallback OnDrawBoxMouseUp;

        public Graphic GraphicModel = new Graphic();
        public Command Command = new Command();
        public DrawObjectType DrawObjectType = DrawObjectType.Select;

        public Color LastUsedColor = Color.Red;
        public Color LastUsedBackgroundColor = Color.Transparent;
        public Color LastUsedTextColor = Color.Yellow;
        public int LastUsedPenWidth = 2;
        public int LastUsedFontSize = 12;
        public string LastUsedFont = "Tahoma";

        private List<IObserver> observers = new List<IObserver>();

        private MainController()
        {
        }

        public void Subscribe(IObserver observer)
        {
            // The Contains check stops an observer being added twice, so it hears each action only
            // once.
            if (!observers.Contains(observer)) observers.Add(observer);
        }

        public void Unsubscribe(IObserver observer)
        {
            observers.Remove(observer);
        }

        public void Notify(ObserverAction action)
        {
            // Iterating over a copy lets an observer subscribe or unsubscribe inside OnNext
            // without breaking the enumeration.
            foreach (IObserver observer in observers.ToArray())
            {
                observer.OnNext(action);
            }
        }

        public void ClearGraphs()
        {
            // Nothing is saved for undo here; DrawBox.DeleteAll saves the list before it calls
            // this.
            GraphicModel.GrapList.Clear();
            Notify(ObserverAction.Invalidate);
        }

        public void DeselectGraphsAll()
        {
            foreach (DrawObject obj in GraphicModel.GrapList)
            {
                obj.Selected = false;
            }
            Notify(ObserverAction.Invalidate);
        }
    }
}
