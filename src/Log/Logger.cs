/*
 * Writes timestamped log lines to a file in the app's local folder through one shared instance,
 * and every public method serializes on a single lock. Each line goes through writeLine, which
 * opens the file on first use, rotates it to numbered older files when the next line would pass
 * the size limit, then writes and flushes. WriteLog with a format string also starts a timing
 * entry and returns its key. The other overload uses that key to append the elapsed milliseconds
 * and to end the timing. InitializeLogger and FinalizeLogger close the file, and the next write
 * reopens it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace Selnevel.IJ.IJPU.Log
{
    /// <summary>
    /// ストップウォッチ付きのログ出力で、経過時間をどう扱うかを指定するフラグ
    /// </summary>
    [Flags]
    internal enum LogStopwatchFlag
    {
        /// <summary>
        /// メッセージのみを出力する。ストップウォッチはそのまま残す。
        /// </summary>
        NoOption = 0,

        /// <summary>
        /// 出力後、ストップウォッチを破棄する。
        /// </summary>
        STOP = 1,

        /// <summary>
        /// ストップウォッチ開始からの経過時間を出力する。
        /// </summary>
        OUTPUT = 2,

        /// <summary>
        /// 経過時間を行末に付けて出力し、ストップウォッチを終了する。
        /// </summary>
        EndAppending = 4,
    }

    /// <summary>
    /// アプリケーションのログをローカルフォルダーのファイルへ書き出すロガー。
    /// ファイルが上限サイズを超える場合は世代を残してローテーションする。
    /// スレッドセーフ。
    /// </summary>
    internal sealed class Logger
    {
        /// <summary>
        /// This instance is created eagerly, and the private constructor keeps it the only one.
        /// </summary>
        private static readonly Logger theLogger = new Logger();

        /// <summary>
        /// The lock guards the file handles, the stopwatch table and the key counter. Private
        /// helpers assume the caller already holds it.
        /// </summary>
        private readonly object gate = new object();

        /// <summary>
        /// ストップウォッチのキーと、その開始時刻 (Stopwatch のタイムスタンプ)
        /// </summary>
        private readonly Dictionary<int, long> stopwatches = new Dictionary<int, long>();

        private string fileName = "IJPULog.txt";
        /// <summary>
        /// The default limit is 1024 * 1024 * 4 = 4,194,304 bytes until InitializeLogger replaces
        /// it.
        /// </summary>
        private long maxBytes = 1024 * 1024 * 4;
        private int generations = 1;
        /// <summary>
        /// The counter is incremented before use, so the first key issued is 1. It resets only in
        /// InitializeLogger.
        /// </summary>
        private int lastKey;
        private string filePath;
        /// <summary>
        /// The stream is kept so that its Length can drive the rotation check. The writer owns it
        /// and closes it.
        /// </summary>
        private FileStream stream;
        private StreamWriter writer;

        private Logger()
        {
        }

        /// <summary>
        /// アプリケーションで共有するロガー
        /// </summary>
        public static Logger TheLogger
        {
            get { return Logger.theLogger; }
        }

        /// <summary>
        /// ロガーを初期化する。開いているファイルは閉じ、新しい設定でやり直す。
        /// </summary>
        /// <param name="fileName">ログファイル名 (ローカルフォルダー内)</param>
        /// <param name="maxBytes">1 ファイルの上限サイズ (バイト)</param>
        /// <param name="generations">残す古い世代の数</param>
        public void InitializeLogger(string fileName, long maxBytes, int generations)
        {
            lock (this.gate)
            {
                this.close();
                this.fileName = fileName;
                this.maxBytes = maxBytes;
                this.generations = generations;
                this.stopwatches.Clear();
                this.lastKey = 0;
            }
        }

        /// <summary>
        /// 1 行のログを書き、その時点から計測するストップウォッチのキーを返す。
        /// 引数がない場合は書式文字列をそのまま書く。
        /// </summary>
        /// <param name="format">書式文字列 (引数がなければメッセージそのもの)</param>
        /// <param name="args">書式の引数</param>
        /// <returns>ストップウォッチのキー</returns>
        public int WriteLog(string format, params object[] args)
        {
            // Without args, the text is written as given, so braces in a plain message need no
            // escaping. With args, it is formatted in the invariant culture; for example, ("{0}
            // pages", 3) gives "3 pages".
            string message = (args == null || args.Length == 0) ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            lock (this.gate)
            {
                this.writeLine(message);
                this.lastKey++;
                // Every call records a start time, even if the caller ignores the key. The entry
                // stays until STOP or EndAppending removes it, or until InitializeLogger clears
                // the table.
                this.stopwatches[this.lastKey] = Stopwatch.GetTimestamp();
                return this.lastKey;
            }
        }

        /// <summary>
        /// ストップウォッチのキーを指定して 1 行のログを書く。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="stopwatchKey">WriteLog が返したキー</param>
        /// <param name="flag">経過時間の扱い</param>
        public void WriteLog(string message, int stopwatchKey, LogStopwatchFlag flag)
        {
            lock (this.gate)
            {
                long start;
                // An unknown or already ended key still logs the message, but without a time.
                if (!this.stopwatches.TryGetValue(stopwatchKey, out start))
                {
                    // 不明なキーはメッセージのみ
                    this.writeLine(message);
                    return;
                }

                string line = message;
                if ((flag & (LogStopwatchFlag.OUTPUT | LogStopwatchFlag.EndAppending)) != 0)
                {
                    // The cast truncates the time; for example, 1234.6 ms elapsed is written as
                    // "Done (1234 ms)".
                    long elapsed = (long)Stopwatch.GetElapsedTime(start).TotalMilliseconds;
                    line = message + " (" + elapsed.ToString(CultureInfo.InvariantCulture) + " ms)";
                }

                this.writeLine(line);

                // With this check, EndAppending alone behaves like OUTPUT | STOP. NoOption and
                // OUTPUT leave the timing running for later lines.
                if ((flag & (LogStopwatchFlag.STOP | LogStopwatchFlag.EndAppending)) != 0)
                {
                    this.stopwatches.Remove(stopwatchKey);
                }
            }
        }

        /// <summary>
        /// 書いた内容をファイルへ反映して閉じる。後の WriteLog でファイルを開き直す。
        /// </summary>
        public void FinalizeLogger()
        {
            lock (this.gate)
            {
                this.close();
            }
        }

        /// <summary>
        /// 時刻とスレッド ID を付けて 1 行書く。上限を超える場合は先にローテーションする。
        /// gate のロック内で呼ぶこと。
        /// </summary>
        /// <param name="message">メッセージ</param>
        private void writeLine(string message)
        {
            string line = string.Format(
                CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                DateTime.Now,
                Environment.CurrentManagedThreadId,
                message,
                Environment.NewLine);

            // Opening lazily here is what reopens the file after FinalizeLogger or
            // InitializeLogger.
            if (this.writer == null)
            {
                this.open();
            }

            long length = this.stream.Length;
            // Length includes the existing file contents, because the file is opened in Append
            // mode. The length > 0 guard means an empty file is never rotated, so a line longer
            // than maxBytes is still written. For example, with a limit of 4,194,304 and 4,194,250
            // bytes already in the file, an 80-byte line rotates first.
            if (length > 0 && length + Encoding.UTF8.GetByteCount(line) > this.maxBytes)
            {
                this.rotate();
            }

            this.writer.Write(line);
            // Flushing every line keeps stream.Length accurate for the next rotation check.
            this.writer.Flush();
        }

        /// <summary>
        /// ローカルフォルダーのログファイルを追記用に開く。
        /// </summary>
        private void open()
        {
            this.filePath = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.fileName);
            // Append mode creates a missing file and writes at its end. The sharing flags let
            // other handles read, write, rename or delete the file while it is open.
            this.stream = new FileStream(this.filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
            // No byte-order mark is written, so appending to an existing file never puts one in
            // the middle.
            this.writer = new StreamWriter(this.stream, new UTF8Encoding(false));
        }

        /// <summary>
        /// 開いているファイルを閉じる。
        /// </summary>
        private void close()
        {
            if (this.writer != null)
            {
                this.writer.Flush();
                // Disposing the writer also closes its stream. filePath is kept so rotate can
                // still use it after the close.
                this.writer.Dispose();
                this.writer = null;
                this.stream = null;
            }
        }

        /// <summary>
        /// 現在のファイルを古い世代 (name.1.ext, name.2.ext, ...) へ送り、新しいファイルを開く。
        /// 上限を超えた最古の世代は削除する。
        /// </summary>
        private void rotate()
        {
            this.close();

            // With zero or fewer generations, no history is kept and the current file is simply
            // deleted.
            if (this.generations <= 0)
            {
                File.Delete(this.filePath);
            }
            else
            {
                // The oldest slot is freed first. File.Delete does not throw when that file is
                // absent.
                File.Delete(this.generationPath(this.generations));
                // The loop runs from newest to oldest. With generations = 3, it moves .2 to .3 and
                // then .1 to .2, so each target has already been freed.
                for (int generation = this.generations - 1; generation >= 1; generation--)
                {
                    string source = this.generationPath(generation);
                    if (File.Exists(source))
                    {
                        File.Move(source, this.generationPath(generation + 1));
                    }
                }

                File.Move(this.filePath, this.generationPath(1));
            }

            this.open();
        }

        /// <summary>
        /// 古い世代のファイルのパス (例: IJPULog.1.txt)
        /// </summary>
        /// <param name="generation">世代 (1 が最も新しい)</param>
        /// <returns>ファイルのパス</returns>
        private string generationPath(int generation)
        {
            // The name is built from fileName in the log folder; for example, IJPULog.txt at
            // generation 2 becomes IJPULog.2.txt.
            return Path.Combine(
                Path.GetDirectoryName(this.filePath),
                Path.GetFileNameWithoutExtension(this.fileName) + "." + generation.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(this.fileName));
        }
    }
}
