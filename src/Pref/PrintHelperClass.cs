/*
 * Wraps a printer driver session taken from the print task settings. It builds feature information
 * objects from the session's features, lists their names in driver order and starts an
 * asynchronous commit. Commit reports completion through the CompletedCommit event on a thread
 * pool thread. The event passes the names of features the driver changed, or null on failure, so
 * callers can re-read those features and merge them into the information they already hold.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Printers;
using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリンタドライバのセッション（プリンタ拡張コンテキスト）とのやり取りを行うHelperクラス
    /// </summary>
    internal sealed class PrintHelperClass
    {
        /// <summary>
        /// プリンタドライバのセッション
        /// </summary>
        private PrintDriverContext context;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerExtensionContext">印刷タスク設定から受け取ったプリンタ拡張コンテキスト</param>
        public PrintHelperClass(object printerExtensionContext)
        {
            // The as cast yields null both for a null argument and for an object of another type.
            // Both cases end in the ArgumentException below, so no instance ever holds a null
            // context.
            this.context = printerExtensionContext as PrintDriverContext;
            if (this.context == null)
            {
                throw new ArgumentException("The printer extension context is not a printer driver session.", "printerExtensionContext");
            }
        }

        /// <summary>
        /// Commit 完了イベント（ドライバの検証が終わったスレッドプールのスレッドで発生する）
        /// </summary>
        /// <remarks>
        /// イベントオブジェクトはドライバが値を変更したフィーチャー名群（string[]）。Commit が失敗した場合は null。
        /// </remarks>
        public event EventHandler<object> CompletedCommit;

        /// <summary>
        /// 全てのフィーチャーの情報をドライバの順で取得する
        /// </summary>
        /// <returns>フィーチャーの情報群</returns>
        public IPrintingParameterInformation[] GetPrintingParameterInformations()
        {
            List<IPrintingParameterInformation> informations = new List<IPrintingParameterInformation>();
            // Each call creates new information objects, reading values and constraint flags from
            // the session at that moment.
            foreach (PrintFeature feature in this.context.Features)
            {
                informations.Add(new PrintingParameterInformation(this.context, feature));
            }

            return informations.ToArray();
        }

        /// <summary>
        /// 指定したフィーチャーの情報をドライバの順で取得する
        /// </summary>
        /// <param name="names">フィーチャー名群（ドライバに無い名前は無視する）</param>
        /// <returns>フィーチャーの情報群</returns>
        public IPrintingParameterInformation[] GetPrintingParameterInformations(string[] names)
        {
            List<IPrintingParameterInformation> informations = new List<IPrintingParameterInformation>();
            foreach (PrintFeature feature in this.context.Features)
            {
                // Output follows driver order, not the order of names, and a name listed twice
                // still yields one entry.
                if (Array.IndexOf(names, feature.Name) >= 0)
                {
                    informations.Add(new PrintingParameterInformation(this.context, feature));
                }
            }

            return informations.ToArray();
        }

        /// <summary>
        /// 全てのフィーチャー名をドライバの順で取得する
        /// </summary>
        /// <returns>フィーチャー名群</returns>
        public string[] GetFeaturesName()
        {
            List<string> names = new List<string>();
            foreach (PrintFeature feature in this.context.Features)
            {
                names.Add(feature.Name);
            }

            return names.ToArray();
        }

        /// <summary>
        /// 設定内容をドライバに検証させる。完了時に CompletedCommit が発生する
        /// </summary>
        /// <returns>開始できた場合 true</returns>
        public bool Commit()
        {
            Task<string[]> commitTask;
            try
            {
                // Only exceptions thrown while starting the commit are caught here; failures of
                // the task itself reach commitTask_Completed.
                commitTask = this.context.CommitAsync();
            }
            catch (Exception exception)
            {
                Logger.TheLogger.WriteLog("[ERROR] PrintHelperClass.Commit() " + exception);
                return false;
            }

            // 完了は常にスレッドプールのスレッドで通知する
            commitTask.ContinueWith(this.commitTask_Completed, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            // The continuation uses TaskContinuationOptions.None, so it runs whether the task
            // succeeds, faults or is canceled. The event is therefore raised once per started
            // commit.
            return true;
        }

        /// <summary>
        /// ドライバの検証完了時の処理
        /// </summary>
        /// <param name="commitTask">完了した検証</param>
        private void commitTask_Completed(Task<string[]> commitTask)
        {
            string[] changedFeatures = null;
            // Faulted and canceled tasks both leave changedFeatures null, which is how subscribers
            // tell a failed commit from a successful one.
            if (commitTask.Status == TaskStatus.RanToCompletion)
            {
                changedFeatures = commitTask.Result;
                Logger.TheLogger.WriteLog("PrintHelperClass.Commit() completed. changed={0}", string.Join(",", changedFeatures));
            }
            else
            {
                Logger.TheLogger.WriteLog("[ERROR] PrintHelperClass.Commit() failed. " + commitTask.Exception);
            }

            // 失敗した場合も通知する（待機中の処理を解放するため）
            EventHandler<object> handler = this.CompletedCommit;
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            if (handler != null)
            {
                handler(this, changedFeatures);
            }
        }
    }
}
