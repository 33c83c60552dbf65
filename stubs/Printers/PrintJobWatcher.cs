// Stand-in for the print spooler's job notification (a printer change notification for the jobs
// of one queue): reads that queue's jobs from the printers file at a short interval and tells
// its listeners when they change, whoever changed the file.

using System;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Printers
{
    /// <summary>
    /// Tells when the jobs of one queue in the printers file change: a job added or removed, or
    /// its ID, name, pages or status changed. Raises <see cref="JobsChanged"/> on a pool thread.
    /// </summary>
    public sealed class PrintJobWatcher : IDisposable
    {
        /// <summary>
        /// How often the file is read.
        /// </summary>
        private static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// The timer of the reads; disposing it ends the watch.
        /// </summary>
        private readonly PeriodicTimer timer = new PeriodicTimer(Interval);

        /// <summary>
        /// The name of the queue watched.
        /// </summary>
        private readonly string queueName;

        /// <summary>
        /// The queue's jobs as last read, as JSON; null if the file could not be read.
        /// </summary>
        private string jobs;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJobWatcher"/> class and starts the watch.
        /// </summary>
        public PrintJobWatcher(string queueName)
        {
            this.queueName = queueName;
            this.jobs = this.ReadJobs();
            _ = this.Watch();
        }

        /// <summary>
        /// Occurs when the queue's jobs have changed.
        /// </summary>
        public event EventHandler JobsChanged;

        /// <summary>
        /// Stops the watch; a read already under way may still raise the event once.
        /// </summary>
        public void Dispose()
        {
            this.timer.Dispose();
        }

        /// <summary>
        /// Reads the queue's jobs as JSON ("null" if there is no such printer); null if the file
        /// could not be read, e.g. while it is being written.
        /// </summary>
        private string ReadJobs()
        {
            try
            {
                InstalledPrinter printer = PrinterStore.FindByQueueName(this.queueName);
                return JsonSerializer.Serialize(printer == null ? null : printer.Jobs);
            }
            catch (Exception exception) when (exception is IOException || exception is JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the jobs on each tick until disposed, and raises the event when they differ from
        /// the last read.
        /// </summary>
        private async Task Watch()
        {
            while (await this.timer.WaitForNextTickAsync())
            {
                string jobs = this.ReadJobs();
                if (jobs != null && jobs != this.jobs)
                {
                    this.jobs = jobs;
                    this.JobsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
