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

        int d<int>.Current
        {
            [DebuggerHidden]
            get { return current; }
        }

        /// <summary>
        /// The creating thread's first call hands out this object itself; any other call gets a
        /// fresh copy with the same seed.
        /// </summary>
        [DebuggerHidden]
        d<int> p<int>.GetEnumerator()
        {
            if (state == -2 && threadId == Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                return this;
            }

            return new ThreadBoundEnumerator(0) { Seed = Seed };
        }

        /// <summary>
        /// Moves to the next item. The items are part of the hidden strings' key, so none is made
        /// up here: the sequence is empty.
        /// </summary>
        bool IHandle.IsReady()
        {
            state = -1;
            return false;
        }

        [DebuggerHidden]
        void d<int>.Flush()
        {
            state = -1;
        }
    }
}

internal interface p<T>
{
    d<T> GetEnumerator();
}

internal interface d<T>
{
    T Current { get; }

    void Flush();
}

internal interface IFactory
{
}

internal interface IWorker
{
}

internal interface IHandle
{
    bool IsReady();
}
