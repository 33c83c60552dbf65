// Stand-in for the Windows Runtime: Windows.UI.Core, the UI thread and its dispatcher.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority
    {
        Normal = 0,
    }

    public delegate void DispatchedHandler();

    public sealed class WindowSizeChangedEventArgs
    {
        internal WindowSizeChangedEventArgs(Size size)
        {
            this.Size = size;
        }

        public Size Size { get; }
    }

    /// <summary>
    /// The queue of the one UI thread: work posted to it runs there in order, and await
    /// continuations started on that thread come back to it.
    /// </summary>
    public sealed class CoreDispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private Thread thread;
        private int running;

        internal CoreDispatcher()
        {
            this.Context = new DispatcherSynchronizationContext(this);
        }

        public bool HasThreadAccess
        {
            get { return Thread.CurrentThread == this.thread; }
        }

        internal DispatcherSynchronizationContext Context { get; }

        internal bool IsBusy
        {
            get { return this.queue.Count > 0 || Volatile.Read(ref this.running) > 0; }
        }

        /// <summary>
        /// Exceptions that escaped the UI thread's work items; the host reports them.
        /// </summary>
        internal event Action<Exception> UnhandledException;

        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
        {
            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The priority argument is ignored, and every callback joins the one first-in,
            // first-out queue.
            this.Post(() =>
            {
                try
                {
                    agileCallback();
                    completion.SetResult(true);
                }
                catch (Exception exception)
                {
                    completion.SetException(exception);
                }
            });
            return completion.Task.AsAsyncAction();
        }

        internal void Post(Action action)
        {
            try
            {
                this.queue.Add(action);
            }
            catch (InvalidOperationException)
            {
                // The UI thread has stopped: work for it is dropped.
            }
        }

        /// <summary>
        /// Runs the function on the UI thread and returns its result to the calling thread.
        /// </summary>
        internal T Invoke<T>(Func<T> function)
        {
            if (this.HasThreadAccess)
            {
                return function();
            }

            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim(false))
            {
                this.Post(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromSeconds(30)))
                {
                    throw new TimeoutException("The UI thread did not answer within 30 seconds.");
                }
            }

            if (error != null)
            {
                throw new InvalidOperationException("A call on the UI thread failed: " + error.Message, error);
            }

            return result;
        }

        /// <summary>
        /// Runs the queue on the calling thread until the dispatcher is stopped.
        /// </summary>
        internal void Run()
        {
            this.thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(this.Context);
            foreach (Action action in this.queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref this.running);
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    Action<Exception> handler = this.UnhandledException;
                    if (handler != null)
                    {
                        handler(exception);
                    }
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(this.Context);
                    Interlocked.Decrement(ref this.running);
                }
            }
        }

        internal void Stop()
        {
            this.queue.CompleteAdding();
        }
    }

    /// <summary>
    /// The UI thread's synchronization context: await continuations started there come back to it.
    /// </summary>
    internal class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly CoreDispatcher dispatcher;

        internal DispatcherSynchronizationContext(CoreDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            this.dispatcher.Post(() => this.runHere(d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (this.dispatcher.HasThreadAccess)
            {
                this.runHere(d, state);
            }
            else
            {
                this.dispatcher.Invoke(() =>
                {
                    this.runHere(d, state);
                    return true;
                });
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        private void runHere(SendOrPostCallback d, object state)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(this);
            try
            {
                d(state);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
