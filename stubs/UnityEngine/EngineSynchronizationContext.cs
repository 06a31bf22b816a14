// Part of the Unity engine stand-in: like Unity's own SynchronizationContext, it runs async
// continuations on the main thread inside the frame (after Update), so `async void Update` and
// awaited frames keep frame order.
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class EngineSynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override SynchronizationContext CreateCopy() => this;

        internal void Run()
        {
            int count = _queue.Count;
            for (int i = 0; i < count && _queue.TryDequeue(out var work); i++)
            {
                work.Item1(work.Item2);
            }
        }

        internal void Clear() => _queue.Clear();
    }
}
