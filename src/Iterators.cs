using System.Diagnostics;
using System.Threading;

internal static partial class Iterators
{
    internal sealed partial class ThreadBoundEnumerator : p<int>, IFactory, d<int>, IWorker, IHandle
    {
        private int state;
        private int current;
        private int threadId;
        private int position;
        public int Seed;

        [DebuggerHidden]
        public ThreadBoundEnumerator(int state)
        {
            this.state = state;
            // Records the constructing thread's id beside the starting state.
            threadId = Thread.CurrentThread.ManagedThreadId;
        }
    }
}
