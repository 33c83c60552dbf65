/*
 * Polls one printer queue on a background timer and raises NotificationTimeElapsed with a
 * StatusInformation and a printer wrapper after each read. The timer is one-shot: Startup
 * schedules an immediate first run, and timerElapsed schedules the next run only after poll
 * returns, so reads never overlap. The sync lock guards timer, stopped and polling. Shutdown sets
 * stopped, disposes the timer, then waits on the monitor until a running poll clears polling and
 * pulses. Exceptions from poll are logged rather than rethrown, so one failed read does not end
 * the polling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Printers;
using Windows.Foundation;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 一定間隔でプリンターのステータスを読み、NotificationTimeElapsed で知らせるクラス。
    /// ポーリングはバックグラウンドのタイマーで行い、重なることはない。
    /// </summary>
    public sealed class PrinterStatusNotifier
    {
        /// <summary>
        /// タイマーと実行状態を保護するロック
        /// </summary>
        private readonly object sync = new object();

        /// <summary>
        /// ポーリングのタイマー (1 回ごとに再設定する)
        /// </summary>
        private Timer timer;

        /// <summary>
        /// ポーリングの間隔 (ミリ秒)
        /// </summary>
        private int interval;

        /// <summary>
        /// 監視するプリンターのアイコン名 (キュー名)
        /// </summary>
        private string printerIconName;

        /// <summary>
        /// Shutdown が呼ばれたかどうか
        /// </summary>
        private bool stopped;

        /// <summary>
        /// ポーリング中かどうか
        /// </summary>
        private bool polling;

        /// <summary>
        /// ポーリングのたびに発生します。引数は NotificationTimeElapsedEventArgs です。
        /// </summary>
        public event EventHandler<object> NotificationTimeElapsed;

        /// <summary>
        /// ポーリングを開始します。すぐに 1 回読み、その後は間隔ごとに読みます。
        /// </summary>
        /// <param name="intervalMilliseconds">間隔 (ミリ秒)</param>
        /// <param name="printerIconName">プリンターアイコン名 (キュー名)</param>
        public void Startup(int intervalMilliseconds, string printerIconName)
        {
            lock (this.sync)
            {
                this.interval = intervalMilliseconds;
                this.printerIconName = printerIconName;
                // The period is Infinite on both calls, so each Change fires once. A callback due
                // at 0 runs on a pool thread and blocks on sync until Startup leaves the lock, so
                // it sees interval and printerIconName already set.
                this.timer = new Timer(this.timerElapsed, null, Timeout.Infinite, Timeout.Infinite);
                this.timer.Change(0, Timeout.Infinite);
            }
        }

        /// <summary>
        /// NotificationTimeElapsed のハンドラーをすべて外します。
        /// </summary>
        public void RemoveEventHandler()
        {
            // Setting the field to null inside the class drops every subscriber. A poll that has
            // already copied the delegate into its local may still call the old handlers.
            this.NotificationTimeElapsed = null;
        }

        /// <summary>
        /// ポーリングを止めます。実行中のポーリングが終わると完了します。
        /// </summary>
        /// <returns>非同期操作</returns>
        public IAsyncAction Shutdown()
        {
            // The wait runs on a pool task so the caller is not blocked. Monitor.Wait releases
            // sync while waiting, which lets timerElapsed's finally take the lock, clear polling
            // and pulse.
            return Task.Run(() =>
            {
                lock (this.sync)
                {
                    this.stopped = true;
                    if (this.timer != null)
                    {
                        // Timer.Dispose does not wait for a callback that is already running, so
                        // the loop below covers that case.
                        this.timer.Dispose();
                        this.timer = null;
                    }

                    // The condition is checked again after each wake, because PulseAll can arrive
                    // while polling is still true.
                    while (this.polling)
                    {
                        Monitor.Wait(this.sync);
                    }
                }
            }).AsAsyncAction();
        }

        /// <summary>
        /// プリンターのステータスからステータス情報を作ります。
        /// </summary>
        /// <param name="status">プリンターが報告したステータス</param>
        /// <returns>ステータス情報</returns>
        private static StatusInformation toStatusInformation(PrinterStatus status)
        {
            return new StatusInformation(status.MessageId, status.ShowErrorCode, status.ErrorCode, status.ManualNeeded);
        }

        /// <summary>
        /// タイマーのコールバック。1 回読み、終わったら次の回を設定する。
        /// </summary>
        /// <param name="state">未使用</param>
        private void timerElapsed(object state)
        {
            lock (this.sync)
            {
                // The callback returns here without setting polling or rescheduling. This covers a
                // callback that fired just before Dispose. Nothing here clears stopped.
                if (this.stopped)
                {
                    return;
                }

                this.polling = true;
            }

            try
            {
                // The read runs outside the lock, so Shutdown can take sync and set stopped while
                // it is in progress.
                this.poll();
            }
            catch (Exception ex)
            {
                Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("PrinterStatusNotifier.timerElapsed() " + ex.ToString());
            }
            finally
            {
                lock (this.sync)
                {
                    this.polling = false;
                    if (!this.stopped)
                    {
                        // Here timer is not null, because Shutdown sets stopped before nulling
                        // timer under the same lock. The interval counts from the end of a read:
                        // with 3000 ms and a 1000 ms read, reads start 4000 ms apart.
                        this.timer.Change(this.interval, Timeout.Infinite);
                    }

                    // This wakes a Shutdown that is waiting for polling to become false.
                    Monitor.PulseAll(this.sync);
                }
            }
        }

        /// <summary>
        /// プリンターを読み直し、NotificationTimeElapsed を発生させます。
        /// </summary>
        private void poll()
        {
            InstalledPrinter installed = PrinterStore.FindByQueueName(this.printerIconName);

            StatusInformation status;
            IIJPrinter printer;
            if (installed == null)
            {
                // プリンターから応答がない (見つからない) 場合は MessageID を空にする
                status = new StatusInformation(string.Empty, false, string.Empty, false);
                printer = null;
            }
            else
            {
                status = PrinterStatusNotifier.toStatusInformation(installed.Status);
                printer = new IJPrinter(installed);
            }

            // The local copy keeps a concurrent RemoveEventHandler from nulling the field between
            // the check and the call.
            EventHandler<object> handler = this.NotificationTimeElapsed;
            if (handler != null)
            {
                handler(this, new NotificationTimeElapsedEventArgs(status, printer));
            }
        }
    }
}
