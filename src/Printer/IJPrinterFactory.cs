/*
 * Builds printer objects from PrinterStore in two forms: lightweight IJPrinterProxy entries that
 * hold only the device ID and queue name, and full IJPrinter instances. The proxies live in a
 * static list shared by every factory instance. UpdateProxyCache replaces that list, and
 * IsNoPrinter, GetCache and FindTargetProxy read it under cacheLock, so they see an empty list
 * until the first update finishes. FindInstalledPrinterProxies and FindPrinterFromIconName read
 * PrinterStore directly and leave the cache alone. Every public method runs its work on a
 * thread-pool task wrapped for WinRT.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Printers;
using Windows.Foundation;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インストールされているプリンターを探し、プリンターのインスタンスを作るクラス。
    /// プロキシのキャッシュはすべてのインスタンスで共有する。
    /// </summary>
    internal sealed class IJPrinterFactory
    {
        /// <summary>
        /// キャッシュを保護するロック
        /// </summary>
        private static readonly object cacheLock = new object();

        /// <summary>
        /// UpdateProxyCache で最後に取得したプロキシ
        /// </summary>
        private static List<IJPrinterProxy> proxyCache = new List<IJPrinterProxy>();

        /// <summary>
        /// FindPrinterFromIconName でプリンターを探し終えたときに発生します。
        /// 引数は見つかったプリンターの IIJPrinter[] (見つからなければ空の配列) です。
        /// </summary>
        public event EventHandler<object> IJPrinterFindingCompleted;

        /// <summary>
        /// インストールされているプリンターのプロキシを、キャッシュを使わずに取得します。
        /// </summary>
        /// <returns>プロキシのリスト</returns>
        public IAsyncOperation<IList<IJPrinterProxy>> FindInstalledPrinterProxies()
        {
            return Task.Run<IList<IJPrinterProxy>>(() =>
            {
                return IJPrinterFactory.findProxies();
            }).AsAsyncOperation();
        }

        /// <summary>
        /// インストールされているプリンターを読み直し、プロキシのキャッシュを更新します。
        /// </summary>
        /// <returns>非同期操作</returns>
        public IAsyncAction UpdateProxyCache()
        {
            return Task.Run(() =>
            {
                // The store is enumerated outside the lock so a slow read does not block readers;
                // only the reference swap is locked, so readers see either the whole old list or
                // the whole new one.
                List<IJPrinterProxy> proxies = IJPrinterFactory.findProxies();
                lock (IJPrinterFactory.cacheLock)
                {
                    IJPrinterFactory.proxyCache = proxies;
                }
            }).AsAsyncAction();
        }

        /// <summary>
        /// キャッシュにプリンターが 1 台もないかどうかを取得します。
        /// </summary>
        /// <returns>1 台もなければ true</returns>
        public IAsyncOperation<bool> IsNoPrinter()
        {
            return Task.Run<bool>(() =>
            {
                lock (IJPrinterFactory.cacheLock)
                {
                    // Before any UpdateProxyCache completes, the list is the empty initial one, so
                    // this returns true.
                    return IJPrinterFactory.proxyCache.Count == 0;
                }
            }).AsAsyncOperation();
        }

        /// <summary>
        /// キャッシュにあるプロキシを取得します。
        /// </summary>
        /// <returns>プロキシのリスト (キャッシュの複製)</returns>
        public IAsyncOperation<IList<IJPrinterProxy>> GetCache()
        {
            return Task.Run<IList<IJPrinterProxy>>(() =>
            {
                lock (IJPrinterFactory.cacheLock)
                {
                    // A new list is returned so callers cannot add to or remove from the cache;
                    // the proxy objects themselves are shared.
                    return new List<IJPrinterProxy>(IJPrinterFactory.proxyCache);
                }
            }).AsAsyncOperation();
        }

        /// <summary>
        /// キャッシュからデバイス ID が一致するプロキシを探します。
        /// </summary>
        /// <param name="deviceId">デバイス ID</param>
        /// <returns>見つかったプロキシ。なければ null。</returns>
        public IAsyncOperation<IJPrinterProxy> FindTargetProxy(string deviceId)
        {
            return Task.Run<IJPrinterProxy>(() =>
            {
                lock (IJPrinterFactory.cacheLock)
                {
                    foreach (IJPrinterProxy proxy in IJPrinterFactory.proxyCache)
                    {
                        // Ordinal comparison makes the match exact and case-sensitive. The first
                        // matching proxy in cache order wins, and returning inside the lock
                        // releases it.
                        if (string.CompareOrdinal(proxy.DeviceID, deviceId) == 0)
                        {
                            return proxy;
                        }
                    }
                }

                return null;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// プロキシのプリンターを読み、プリンターのインスタンスを作ります。
        /// </summary>
        /// <param name="proxy">プロキシ</param>
        /// <returns>プリンター。なくなっていた場合は null。</returns>
        public IAsyncOperation<IIJPrinter> CreateIJPrinterFromProxy(IJPrinterProxy proxy)
        {
            return Task.Run<IIJPrinter>(() =>
            {
                // A cached proxy can outlive its printer, so the store is queried again by device
                // ID before the full object is built.
                InstalledPrinter printer = PrinterStore.FindByDeviceId(proxy.DeviceID);
                if (printer == null)
                {
                    Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPrinterFactory.CreateIJPrinterFromProxy() printer not found. printerIconName={0}", proxy.PrinterIconName);
                    return null;
                }

                return new IJPrinter(printer);
            }).AsAsyncOperation();
        }

        /// <summary>
        /// アイコン名 (キュー名) でプリンターを探します。
        /// 探したアイコン名を IJPrinterFinder に記録し、IJPrinterFindingCompleted を発生させます。
        /// </summary>
        /// <param name="iconName">プリンターアイコン名</param>
        /// <returns>最初に見つかったプリンター。なければ null。</returns>
        public IAsyncOperation<IIJPrinter> FindPrinterFromIconName(string iconName)
        {
            return Task.Run<IIJPrinter>(() =>
            {
                List<IIJPrinter> found = new List<IIJPrinter>();
                // Every installed printer whose queue name matches exactly is collected, not just
                // the first, because the event reports all of them.
                foreach (InstalledPrinter printer in PrinterStore.GetInstalledPrinters())
                {
                    if (string.CompareOrdinal(printer.QueueName, iconName) == 0)
                    {
                        found.Add(new IJPrinter(printer));
                    }
                }

                Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPrinterFactory.FindPrinterFromIconName() iconName={0} found={1}", iconName, found.Count.ToString());

                // The searched name is recorded even when nothing matched, and before the event is
                // raised, so handlers already see it.
                IJPrinterFinder.Instance.PrinterIconName = iconName;

                // The delegate is copied to a local so that an unsubscribe on another thread
                // between the check and the call cannot leave it null. Handlers run on the
                // thread-pool thread, not on the caller's thread.
                EventHandler<object> handler = this.IJPrinterFindingCompleted;
                if (handler != null)
                {
                    handler(this, found.ToArray());
                }

                // Only the first match in store order is returned; any other matches reach callers
                // only through the event.
                return found.Count > 0 ? found[0] : null;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// インストールされているプリンターを読み、プロキシを作ります。
        /// </summary>
        /// <returns>プロキシのリスト (ファイルの順)</returns>
        private static List<IJPrinterProxy> findProxies()
        {
            List<IJPrinterProxy> proxies = new List<IJPrinterProxy>();
            foreach (InstalledPrinter printer in PrinterStore.GetInstalledPrinters())
            {
                proxies.Add(new IJPrinterProxy(printer));
            }

            return proxies;
        }
    }
}
