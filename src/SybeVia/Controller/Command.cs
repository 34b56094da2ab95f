using System.Collections.Generic;
using SybeVia.DrawObjects;

namespace SybeVia.Controller
{
    /// <summary>
    /// Undo and redo of the drawings. Before each change the DrawBox saves a copy (clones) of the
    /// drawing list; Undo puts the last saved copy back and keeps the current one for Redo.
    /// </summary>
    public class Command
    {
        private Stack<List<DrawObject>> undoList = new Stack<List<DrawObject>>();
        private Stack<List<DrawObject>> redoList = new Stack<List<DrawObject>>();

        public bool CanUndo
        {
            get { return undoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoList.Count > 0; }
        }

        public void Clear()
        {
            undoList.Clear();
            redoList.Clear();
        }

        /// <summary>
        /// Called before the list changes. A new change drops what could be redone.
        /// </summary>
        public void Save(List<DrawObject> list)
        {
            undoList.Push(Copy(list));
            redoList.Clear();
        }

        public void Undo(List<DrawObject> list)
        {
            if (!CanUndo) return;
            redoList.Push(Copy(list));
            Restore(list, undoList.Pop());
        }

        public void Redo(List<DrawObject> list)
        {
            if (!CanRedo) return;
            undoList.Push(Copy(list));
            Restore(list, redoList.Pop());
        }

        private static List<DrawObject> Copy(List<DrawObject> list)
        {
            List<DrawObject> copy = new List<DrawObject>();
            foreach (DrawObject obj in list)
            {
                copy.Add(obj.Clone());
            }
            return copy;
        }

        private static void Restore(List<DrawObject> list, List<DrawObject> saved)
        {
            list.Clear();
            list.AddRange(saved);
        }
    }
}
