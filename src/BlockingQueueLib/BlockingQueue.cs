/*
 * Wraps a ConcurrentQueue in a BlockingCollection, so items are taken first-in first-out with
 * blocking, optionally capped at maxSize items.
 */
using System.Collections.Concurrent;

namespace BlockingQueueLib
{
    public class BlockingQueue<T> : BlockingCollection<T>
    {
        public BlockingQueue() : base(new ConcurrentQueue<T>()) { }
        public BlockingQueue(int maxSize) : base(new ConcurrentQueue<T>(), maxSize) { }
    }
}
