/*
 * Lets synchronous code wait on an async operation by starting it on the default thread-pool
 * scheduler and blocking until it completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AxInterface.Utilities
{
    /// <summary>
    /// Since we are using async client here, we need to wait for
    /// the Task to finish before we send back a resulting HttpResult.
    /// Therefore we can simply have a syncrhonous version with a call to 
    /// .Wait() for the task to complete.
    /// It is wrapped inside this TaskFactory utility.
    /// </summary>
    static class AsyncHelper
    {
        /// <summary>
        /// The default scheduler keeps the work off the caller's synchronization context.
        /// </summary>
        private static readonly TaskFactory _taskFactory = new
            TaskFactory(CancellationToken.None,
                        TaskCreationOptions.None,
                        TaskContinuationOptions.None,
                        TaskScheduler.Default);

        public static void Run(Func<Task> func)
        {
            _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        public static TResult Run<TResult>(Func<Task<TResult>> func)
        {
            // Unwrap yields the inner task, and GetAwaiter().GetResult() rethrows its original
            // exception rather than an AggregateException.
            return _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }
    }
}
