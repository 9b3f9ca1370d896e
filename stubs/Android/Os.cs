// Stand-in for Android.OS: the main thread (one looper that runs posted work in order, with a
// synchronization context so awaits come back to it) and the empty saved-state bundle.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public class Bundle
    {
    }

    public sealed class Looper
    {
        static readonly Lazy<Looper> _main = new Lazy<Looper>(() => new Looper());
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;

        public static Looper MainLooper => _main.Value;

        /// <summary>Runs on the main thread after each message, as a frame would.</summary>
        internal event Action MessageHandled;

        internal bool IsCurrentThread => Thread.CurrentThread == _thread;

        Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            foreach (var message in _queue.GetConsumingEnumerable())
            {
                try
                {
                    message();
                    MessageHandled?.Invoke();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                }
            }
        }

        internal void Post(Action message) => _queue.Add(message);

        class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper _looper;
            public LooperSynchronizationContext(Looper looper) => _looper = looper;
            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler
    {
        readonly Looper _looper;

        public Handler(Looper looper) => _looper = looper;

        public bool Post(Action action)
        {
            _looper.Post(action);
            return true;
        }
    }
}
