/*
 * Tracks the print queue of one printer by its queue name. The constructor starts a
 * PrintJobWatcher and relays its JobsChanged notifications as JobEventOccurred. GetPrintJobs
 * rebuilds the job list from PrinterStore on each call, CancelJob asks the store to cancel a job
 * by its ID, and Close disposes the watcher.
 */
using System;
using Printers;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンター 1 台の印刷キューのジョブを取得・キャンセルするクラス
    /// </summary>
    internal sealed class PrintJobController
    {
        /// <summary>
        /// 対象のプリンター
        /// </summary>
        private readonly IIJPrinter printer;

        /// <summary>
        /// 印刷キューのジョブの変化を知らせるスプーラーの通知
        /// </summary>
        private readonly PrintJobWatcher watcher;

        /// <summary>
        /// PrintJobController クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="printer">対象のプリンター</param>
        public PrintJobController(IIJPrinter printer)
        {
            this.printer = printer;
            this.watcher = new PrintJobWatcher(printer.PrinterIconName);
            this.watcher.JobsChanged += this.watcher_JobsChanged;
        }

        /// <summary>
        /// ジョブの一覧が変わったときに発生します。
        /// </summary>
        public event EventHandler<object> JobEventOccurred;

        /// <summary>
        /// 印刷キューのジョブを読み直して取得します。
        /// </summary>
        /// <returns>ジョブ (キューの順)。プリンターがなくなっていた場合は空の配列。</returns>
        public PrintJobInfo[] GetPrintJobs()
        {
            // Jobs are looked up by queue name, the same key the watcher uses, rather than by
            // device ID.
            InstalledPrinter installed = PrinterStore.FindByQueueName(this.printer.PrinterIconName);
            if (installed == null)
            {
                // A vanished printer gives an empty array rather than null.
                return new PrintJobInfo[0];
            }

            PrintJobInfo[] jobs = new PrintJobInfo[installed.Jobs.Length];
            for (int i = 0; i < jobs.Length; i++)
            {
                PrintJob job = installed.Jobs[i];
                // Flags start at zero and each known status name ORs in its bit. A job reporting
                // two known names and one unknown name gets the two bits combined, and a job with
                // no known names stays 0.
                PrintJobStatus2 status = 0;
                foreach (string name in job.Status)
                {
                    // 状態名ごとのビットを OR する。知らない名前は無視する。
                    if (Enum.IsDefined(typeof(PrintJobStatus2), name))
                    {
                        status |= Enum.Parse<PrintJobStatus2>(name);
                    }
                }

                jobs[i] = new PrintJobInfo(job.Id, job.Name, job.TotalPages, status);
            }

            return jobs;
        }

        /// <summary>
        /// ジョブをキャンセルします。一覧の変化はスプーラーの通知から JobEventOccurred で知らせます。
        /// </summary>
        /// <param name="job">キャンセルするジョブ</param>
        public void CancelJob(PrintJobInfo job)
        {
            // A false result is only logged; no exception reaches the caller, and any resulting
            // change to the list arrives through the watcher.
            if (!PrinterStore.CancelJob(this.printer.PrinterIconName, job.ID))
            {
                Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("PrintJobController.CancelJob() job not found. printerIconName={0} jobID={1}", this.printer.PrinterIconName, job.ID.ToString());
            }
        }

        /// <summary>
        /// スプーラーの通知を止めます。
        /// </summary>
        public void Close()
        {
            this.watcher.Dispose();
        }

        /// <summary>
        /// スプーラーがジョブの変化を知らせたときに JobEventOccurred を発生させます。
        /// </summary>
        /// <param name="sender">スプーラーの通知</param>
        /// <param name="e">未使用</param>
        private void watcher_JobsChanged(object sender, EventArgs e)
        {
            EventHandler<object> handler = this.JobEventOccurred;
            if (handler != null)
            {
                // The watcher's event args are forwarded unchanged as the payload.
                handler(this, e);
            }
        }
    }
}
