using SybeVia.Controller;

namespace SybeVia.Observer
{
    /// <summary>
    /// A window or control that follows the controller: MeasureView (tool state) and the DrawBox
    /// (repaint).
    /// </summary>
    public interface IObserver
    {
        void OnNext(ObserverAction action);
        void OnNext(ObserverClass observer);
    }

    public class ObserverClass
    {
    }
}
