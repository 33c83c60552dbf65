// Stand-in for the .NET Framework's Windows Runtime interop: tasks seen as IAsyncAction/IAsyncOperation,
// awaiting them, and EventRegistrationTokenTable<T>.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static IAsyncAction AsAsyncAction(this Task source)
        {
            return new TaskAsyncAction(source);
        }

        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source)
        {
            return new TaskAsyncOperation<TResult>(source);
        }

        public static Task AsTask(this IAsyncAction source)
        {
            TaskAsyncInfo info = source as TaskAsyncInfo;
            if (info != null)
            {
                return info.Task;
            }

            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();
            source.Completed = (a, s) => WindowsRuntimeSystemExtensions.complete(completion, s, a.ErrorCode, () => { a.GetResults(); return true; });
            return completion.Task;
        }

        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            TaskAsyncInfo info = source as TaskAsyncInfo;
            if (info != null)
            {
                return (Task<TResult>)info.Task;
            }

            TaskCompletionSource<TResult> completion = new TaskCompletionSource<TResult>();
            source.Completed = (a, s) => WindowsRuntimeSystemExtensions.complete(completion, s, a.ErrorCode, a.GetResults);
            return completion.Task;
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction source)
        {
            return source.AsTask().GetAwaiter();
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            return source.AsTask().GetAwaiter();
        }

        private static void complete<TResult>(TaskCompletionSource<TResult> completion, AsyncStatus status, Exception error, Func<TResult> results)
        {
            if (status == AsyncStatus.Completed)
            {
                completion.SetResult(results());
            }
            else if (status == AsyncStatus.Canceled)
            {
                completion.SetCanceled();
            }
            else
            {
                completion.SetException(error);
            }
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public struct EventRegistrationToken
    {
    }

    /// <summary>
    /// Holds the handlers of an event.
    /// </summary>
    public sealed class EventRegistrationTokenTable<T>
        where T : class
    {
        private readonly List<T> handlers = new List<T>();

        /// <summary>
        /// Get only in this stub, whereas the framework's table also has a setter that replaces all
        /// registered handlers with the given delegate.
        /// </summary>
        public T InvocationList
        {
            get
            {
                lock (this.handlers)
                {
                    Delegate combined = null;
                    foreach (T handler in this.handlers)
                    {
                        combined = Delegate.Combine(combined, handler as Delegate);
                    }

                    return combined as T;
                }
            }
        }

        public static EventRegistrationTokenTable<T> GetOrCreateEventRegistrationTokenTable(ref EventRegistrationTokenTable<T> refEventTable)
        {
            if (refEventTable == null)
            {
                Threading.Interlocked.CompareExchange(ref refEventTable, new EventRegistrationTokenTable<T>(), null);
            }

            return refEventTable;
        }

        public EventRegistrationToken AddEventHandler(T handler)
        {
            lock (this.handlers)
            {
                if (handler != null)
                {
                    this.handlers.Add(handler);
                }

                // Every registration gets the same default token here, whereas the framework's
                // table hands out a distinct token for each handler, which its
                // RemoveEventHandler(EventRegistrationToken) overload can later remove; in this
                // stub a handler can be removed only by passing the handler itself.
                return new EventRegistrationToken();
            }
        }

        public void RemoveEventHandler(T handler)
        {
            lock (this.handlers)
            {
                // The last registration of an equal delegate goes, as with a .NET event.
                for (int i = this.handlers.Count - 1; i >= 0; i--)
                {
                    if (object.Equals(this.handlers[i], handler))
                    {
                        this.handlers.RemoveAt(i);
                        return;
                    }
                }
            }
        }
    }
}
