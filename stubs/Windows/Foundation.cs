// Stand-in for the Windows Runtime: Windows.Foundation (asynchronous operations, geometry, property sets).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public enum AsyncStatus
    {
        Started = 0,
        Completed = 1,
        Canceled = 2,
        Error = 3,
    }

    public delegate void AsyncActionCompletedHandler(IAsyncAction asyncInfo, AsyncStatus asyncStatus);

    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncInfo
    {
        AsyncStatus Status { get; }
        Exception ErrorCode { get; }
        void Cancel();
        void Close();
    }

    public interface IAsyncAction : IAsyncInfo
    {
        AsyncActionCompletedHandler Completed { get; set; }
        void GetResults();
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
        TResult GetResults();
    }

    /// <summary>
    /// The one implementation behind every IAsyncAction and IAsyncOperation: a task seen through
    /// the Windows Runtime's async interface, as the .NET interop adapter does it.
    /// </summary>
    internal abstract class TaskAsyncInfo : IAsyncInfo
    {
        private readonly SynchronizationContext startingContext;
        private bool cancelRequested;
        private Delegate completed;
        private bool completedInvoked;

        protected TaskAsyncInfo(Task task)
        {
            this.Task = task;
            this.startingContext = SynchronizationContext.Current;
            task.ContinueWith(t => this.onTaskCompleted(), TaskScheduler.Default);
        }

        internal Task Task { get; }

        public AsyncStatus Status
        {
            get
            {
                if (!this.Task.IsCompleted)
                {
                    return AsyncStatus.Started;
                }

                if (this.Task.IsCanceled || (this.cancelRequested && !this.Task.IsCompletedSuccessfully))
                {
                    return AsyncStatus.Canceled;
                }

                return this.Task.IsFaulted ? AsyncStatus.Error : AsyncStatus.Completed;
            }
        }

        public Exception ErrorCode
        {
            get { return this.Task.IsFaulted ? this.Task.Exception.InnerException : null; }
        }

        public void Cancel()
        {
            this.cancelRequested = true;
        }

        public void Close()
        {
            // Closing an operation that is still running is an illegal state change in the
            // Windows Runtime.
            if (this.Status == AsyncStatus.Started)
            {
                throw new InvalidOperationException("A method was called at an unexpected time. (Close on a running operation)");
            }
        }

        protected Delegate CompletedDelegate
        {
            get
            {
                return this.completed;
            }

            set
            {
                bool runNow;
                lock (this)
                {
                    if (this.completed != null)
                    {
                        throw new InvalidOperationException("The Completed handler can be set only once.");
                    }

                    this.completed = value;
                    runNow = this.Task.IsCompleted && !this.completedInvoked;
                    if (runNow)
                    {
                        this.completedInvoked = true;
                    }
                }

                if (runNow)
                {
                    this.invokeCompleted(value);
                }
            }
        }

        protected abstract void InvokeHandler(Delegate handler, AsyncStatus status);

        private void onTaskCompleted()
        {
            Delegate handler;
            lock (this)
            {
                handler = this.completed;
                if (handler == null || this.completedInvoked)
                {
                    return;
                }

                this.completedInvoked = true;
            }

            this.invokeCompleted(handler);
        }

        private void invokeCompleted(Delegate handler)
        {
            // The handler runs on the context that started the operation, when it had one.
            if (this.startingContext != null)
            {
                this.startingContext.Post(s => this.InvokeHandler(handler, this.Status), null);
            }
            else
            {
                this.InvokeHandler(handler, this.Status);
            }
        }
    }

    internal sealed class TaskAsyncAction : TaskAsyncInfo, IAsyncAction
    {
        public TaskAsyncAction(Task task)
            : base(task)
        {
        }

        public AsyncActionCompletedHandler Completed
        {
            get { return (AsyncActionCompletedHandler)this.CompletedDelegate; }
            set { this.CompletedDelegate = value; }
        }

        public void GetResults()
        {
            this.Task.GetAwaiter().GetResult();
        }

        protected override void InvokeHandler(Delegate handler, AsyncStatus status)
        {
            ((AsyncActionCompletedHandler)handler)(this, status);
        }
    }

    internal sealed class TaskAsyncOperation<TResult> : TaskAsyncInfo, IAsyncOperation<TResult>
    {
        public TaskAsyncOperation(Task<TResult> task)
            : base(task)
        {
        }

        public AsyncOperationCompletedHandler<TResult> Completed
        {
            get { return (AsyncOperationCompletedHandler<TResult>)this.CompletedDelegate; }
            set { this.CompletedDelegate = value; }
        }

        public TResult GetResults()
        {
            return ((Task<TResult>)this.Task).GetAwaiter().GetResult();
        }

        protected override void InvokeHandler(Delegate handler, AsyncStatus status)
        {
            ((AsyncOperationCompletedHandler<TResult>)handler)(this, status);
        }
    }

    public struct Size
    {
        /// <summary>
        /// Any width or height is accepted here, negative ones too, unlike the Windows Runtime
        /// Size, which throws an ArgumentException for a negative width or height.
        /// </summary>
        public Size(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public struct Rect
    {
        /// <summary>
        /// This stub drops x and y and has no X or Y, unlike the Windows Runtime Rect, which keeps
        /// its position. It also takes a negative width or height without the throw that Rect does.
        /// </summary>
        public Rect(double x, double y, double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : IDictionary<string, object>
    {
    }

    /// <summary>
    /// This stub is a plain dictionary with no MapChanged event, unlike the Windows Runtime
    /// PropertySet, which is an observable map.
    /// </summary>
    public sealed class PropertySet : Dictionary<string, object>, IPropertySet
    {
    }
}
