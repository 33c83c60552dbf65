/*
 * Drives page navigation for the main frame and for a separate print-settings frame.
 * NavigateInLaunching creates the main frame once, puts it in the window and picks the first page.
 * With launch arguments and a stored printer name it opens the printer status page; otherwise it
 * runs the start experience while the frame is still empty. The start experience chooses between
 * the entrance menu and printer selection, based on the installed printers and the stored
 * selection. The per-page Navigate methods all use the main frame, and each frame's Navigated
 * event is re-raised through this class's Navigated event.
 */
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Globalization;

using Selnevel.IJ.IJPU;
using Selnevel.IJ.IJPU.Log;
using Selnevel.IJ.IJPU.ApplicationPortal;

using Selnevel.IJ.IJPU.StartExperience;
using Selnevel.IJ.IJPU.Notify.Notification;
using Selnevel.IJ.IJPU.Pref;
using Selnevel.IJ.IJPU.InkHelp;
using Windows.ApplicationModel.Activation;
using System.Collections.Generic;

using System;
using System.Threading.Tasks;

using Windows.Foundation;

using System.Runtime.CompilerServices;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// Frameページの遷移を行うクラスです。
    /// </summary>
    sealed class IJPUNavigator
    {
        /// <summary>
        /// 画面遷移に使うFrameです。
        /// </summary>

        Frame frame;

        /// <summary>
        /// 印刷設定用のFrameです。
        /// </summary>
        Frame prefFrame = null;

        /// <summary>
        /// 各ページの遷移を終えたときに起こるイベントです。
        /// </summary>
        public event EventHandler<NavigationEventArgs> Navigated;

        /// <summary>
        /// IJPUNavigatorクラスのインスタンスを初期化します。
        /// </summary>
        public IJPUNavigator()
        {
            // nothing to do.
        }

        /// <summary>
        /// アプリケーション起動時の遷移を行います。
        /// </summary>
        /// <param name="e">アプリケーション起動時のイベント</param>
        public async Task NavigateInLaunching(LaunchActivatedEventArgs e)
        {
            // The returned key is passed back with the finishing log entry so the logger can stop
            // and output this method's stopwatch.
            int logstopWatchKey = Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NaviageInLaunching() Started");

            // The frame is built only on the first launch; a later launch reuses it, so its
            // current page stays as it is.
            if (this.frame == null)
            {
                this.frame = new Frame();
                // A cache size of zero means the frame keeps no pages cached between navigations.
                this.frame.CacheSize = 0;
                // Every frame navigation is forwarded through navigated, so subscribers to
                // Navigated see pages from this frame.
                frame.Navigated += navigated;

                // アプリケーションの現在の言語設定を反映するためにここで設定。
                // （システム言語がIJPUの対応言語外の場合、resources属性で指定しているja-JPのリソースを読み込むため）。
                this.frame.Language = ApplicationLanguages.Languages[0];

                // this.frame is assigned only here, so the other page methods depend on this
                // launch path having run first.
                Windows.UI.Xaml.Window.Current.Content = this.frame;
            }

            // Any non-empty argument string selects this branch, so the start experience is
            // skipped even when no printer name is stored.
            if (!string.IsNullOrEmpty(e.Arguments))
            {
                // 第一引数にプリンター名が入っている場合は、プリンターステータス画面へと遷移
                ApplicationDataContainer container = ApplicationData.Current.LocalSettings;
                // Both values are read with as string, so a missing key or a value of another type
                // gives null rather than an exception.
                string printerName = container.Values["PrinterName"] as string;

                string eventData = container.Values["EventData"] as string;

                // When no printer name is stored, nothing is navigated and the frame keeps
                // whatever content it had.
                if (printerName != null)
                {
                    string modelName = string.Empty;

                    // プリンターを探し終えたらモデル名を取得
                    IJPrinterFactory ijPrinterFactory = new IJPrinterFactory();
                    // The stored name is looked up as a printer icon name.
                    IAsyncOperation<IIJPrinter> findPrinterOp = ijPrinterFactory.FindPrinterFromIconName(printerName);
                    // A stored name whose printer is no longer installed finds none: the model name
                    // stays empty.
                    IIJPrinter ijPrinter = await findPrinterOp;
                    AwaitHelper.WaitChangingStatus(findPrinterOp);
                    findPrinterOp.Close();

                    // A found printer supplies its model name; otherwise the page gets an empty
                    // string.
                    modelName = ijPrinter == null ? string.Empty : ijPrinter.ModelName;

                    // プリンターステータス画面へと遷移
                    NavigateToPrinterStatus(printerName, true, modelName);
                }
            }
            else if (this.frame.Content == null)
            {
                // スタートエクスペリエンスへ
                await NavigateToStartExperience();
            }

            // Activation happens on every path, including the one that navigated nowhere.
            Windows.UI.Xaml.Window.Current.Activate();

            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NaviageInLaunching() Finished", logstopWatchKey, LogStopwatchFlag.STOP | LogStopwatchFlag.OUTPUT);
        }

        /// <summary>
        /// Re-raises the frame's event with the navigator as sender; the null check lets navigation
        /// proceed with no subscribers.
        /// </summary>
        private void navigated(object sender, NavigationEventArgs e)
        {
            if (null != Navigated)
            {
                Navigated(this, e);
            }
        }

        /// <summary>
        /// App passes its activation arguments through an as cast, so any activation other than
        /// print task settings arrives here as null.
        /// </summary>
        public void NavigateInActivated(Windows.ApplicationModel.Activation.PrintTaskSettingsActivatedEventArgs args)
        {
            if (args == null)
            {
                // Returning here leaves the window content and activation untouched.
                return;
            }

            // 印刷時のオプションを選択するページに遷移する
            var rootFrame = new Windows.UI.Xaml.Controls.Frame();
            // A new frame is made on every call and replaces the previous settings frame; the main
            // frame stays referenced but is no longer shown.
            this.prefFrame = rootFrame;

            rootFrame.CacheSize = 0;
            rootFrame.Navigated += navigated;

            // IJPU属性に言語を設定する
            rootFrame.Language = Windows.Globalization.ApplicationLanguages.Languages[0];

            // Replacing the window content shows this settings frame instead of the main frame.
            Windows.UI.Xaml.Window.Current.Content = rootFrame;

            // The Pref page is opened only for the print task settings kind; for any other kind
            // the new frame stays empty.
            if (args.Kind == Windows.ApplicationModel.Activation.ActivationKind.PrintTaskSettings)
            {
                rootFrame.Navigate(typeof(Pref.Pref), new PrefParameters(args));
            }

            Windows.UI.Xaml.Window.Current.Activate();
        }

        /// <summary>
        /// スタートエクスペリエンスの画面へ遷移します。
        /// </summary>
        public async Task NavigateToStartExperience()
        {
            // Key for the stopwatch stopped by the finishing log entry.
            int instance = Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToStartExperience() Started");

            // 前回選択したプリンタ情報を取得
            ApplicationDataConfiguration configuration = new ApplicationDataConfiguration();
            // Stays empty if reading the stored selection throws, which then behaves like having
            // no stored printer.
            string selectedPrinter = string.Empty;
            try
            {
                selectedPrinter = configuration.SelectedPrinter;
            }
            catch (Exception)
            { }

            // 今接続されているプリンタを探す
            IJPrinterFactory ijPrinterFactory = new IJPrinterFactory();
            // Lists the installed printers so they can be checked against the stored selection.
            IAsyncOperation<IList<IJPrinterProxy>> findPrintersOp = ijPrinterFactory.FindInstalledPrinterProxies();
            IList<IJPrinterProxy> printers = await findPrintersOp;
            AwaitHelper.WaitChangingStatus(findPrintersOp);
            findPrintersOp.Close();

            IJPrinterProxy selectedPrinterProxy = null;

            // プリンタが1つもない場合は、プリンタなしでメニュー画面へ
            if (printers.Count == 0)
            {
                // With no printers the menu opens with empty parameters, and the stored selection
                // is left unchanged.
                NavigateToEntranceMenuPageReload(null, false);
                return;
            }

            // 前回プリンタ情報が取得できていた場合
            if (!string.IsNullOrEmpty(selectedPrinter))
            {
                // プリンタ一覧から、前回プリンタ情報の名称が一致するものを探す
                foreach (var printer in printers)
                {
                    // The stored value is compared to each printer's DeviceID exactly and
                    // case-sensitively; the first match wins. Example: stored "B" with printers A
                    // and B selects B.
                    if (string.CompareOrdinal(selectedPrinter, printer.DeviceID) == 0)
                    {
                        selectedPrinterProxy = printer;
                        break;
                    }
                }

                // 前回選択したプリンターが見つかった場合
                if (selectedPrinterProxy != null)
                {
                    // A matched printer is rewritten to the stored selection inside
                    // NavigateToEntranceMenuPageReload.
                    NavigateToEntranceMenuPageReload(selectedPrinterProxy, false);
                    return;
                }
            }

            // プリンタが1つの場合はそのプリンタで
            if (printers.Count == 1)
            {
                // 前回選別プリンタ情報を更新
                configuration.SelectedPrinter = printers[0].DeviceID;

                // Example: stored "C" with only printer A installed gives no match, so A is stored
                // and opened.
                NavigateToEntranceMenuPageReload(printers[0], false);
                return;
            }

            // 前回選択したプリンタが見つからない場合は、選択画面へ
            NavigateToPrinterSelection(null);

            // Reached only on the printer-selection path; every earlier return skips this
            // finishing entry.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToStartExperience() Finished", instance, LogStopwatchFlag.STOP | LogStopwatchFlag.OUTPUT);
        }

        /// <summary>
        /// メニュー画面へ遷移します。
        /// このメソッドは、選択済みプリンタと変更対象プリンタが同じでない可能性がある場合に使用します。
        /// </summary>
        /// <param name="proxy">プリンタProxyクラスのインスタンス</param>
        public void NavigateToEntranceMenuPageReload(IJPrinterProxy proxy, bool changingConfirmationEnabled)
        {
            // The printer is logged by icon name, or as the text "null" when there is none.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToEntranceMenuPageReload() proxy={0}",
               null == proxy ? "null" : proxy.PrinterIconName);

            // Only a real printer updates the stored selection; a null proxy keeps the previous
            // one.
            if (null != proxy)
            {
                // 前回選別プリンタ情報を更新
                ApplicationDataConfiguration configuration = new ApplicationDataConfiguration();
                configuration.SelectedPrinter = proxy.DeviceID;
            }

            // A null proxy sends EntranceMenuParameters.Empty, and the confirmation flag is then
            // not passed on.
            EntranceMenuParameters pageParameters = (null == proxy) ? EntranceMenuParameters.Empty : new EntranceMenuParameters(proxy, changingConfirmationEnabled);
            this.frame.Navigate(typeof(EntranceMenuPage), pageParameters);
        }

        /// <summary>
        /// メニュー画面へ遷移します。
        /// </summary>
        /// <param name="ijPrinter">プリンタ情報</param>
        /// <param name="changingConfirmationEnabled">変更確認を行うかどうか</param>
        public void NavigateToEntranceMenuPage(IIJPrinter ijPrinter, bool changingConfirmationEnabled)
        {
            // Unlike NavigateToEntranceMenuPageReload, this overload never writes the stored
            // selection.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToEntranceMenuPage() ijPrinter={0}",
               null == ijPrinter ? "null" : ijPrinter.PrinterIconName);

            // A null printer opens the menu with empty parameters and drops the confirmation flag.
            EntranceMenuParameters pageParameters = (null == ijPrinter) ? EntranceMenuParameters.Empty : new EntranceMenuParameters(ijPrinter, changingConfirmationEnabled);
            this.frame.Navigate(typeof(EntranceMenuPage), pageParameters);
        }

        /// <summary>
        /// プリンタ選択画面へ遷移します。
        /// </summary>
        /// <param name="selectedPrinter">選択済みプリンタ</param>
        public void NavigateToPrinterSelection(IIJPrinter selectedPrinter)
        {
            // A null selectedPrinter is logged as "null" and is still passed to the page
            // parameters.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToPrinterSelection() selectedPrinter={0}",
                selectedPrinter != null ? selectedPrinter.PrinterIconName : "null");

            // The start experience passes null here when it cannot choose a printer on its own.
            PrinterSelectionParameters pageParameters = new PrinterSelectionParameters(selectedPrinter);
            this.frame.Navigate(typeof(PrinterSelectionPage), pageParameters);
        }

        /// <summary>
        /// アプリケーションポータル画面へ遷移します。
        /// </summary>
        /// <param name="informations">アプリケーション起動時に必要な情報</param>
        /// <param name="selectedPrinter">選択中のプリンタ情報</param>
        public void NavigateToApplicationPortalPage(ApplicationLaunchInformation[] informations, IIJPrinter selectedPrinter)
        {
            // Only the call is logged; the launch information and printer are not.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToApplicationPortalPage()");

            ApplicationPortalParameters parameters = new ApplicationPortalParameters(informations, selectedPrinter);
            this.frame.Navigate(typeof(ApplicationPortalPage), parameters);
        }

        /// <summary>
        /// プリンタステータス画面へ遷移します。
        /// </summary>
        /// <param name="printerIconName">プリンターアイコン名</param>
        /// <param name="fromToast">起動元がトースト通知であるかどうか</param>
        public void NavigateToPrinterStatus(string printerIconName, bool fromToast, string modelName)
        {
            // The icon name is logged before it is normalized.
            Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToPrinterStatus() printerIconName={0}", null == printerIconName ? "null" : printerIconName);

            // A null icon name becomes an empty string so the page parameters never hold null;
            // modelName is passed through unchanged.
            if (printerIconName == null)
            {
                printerIconName = string.Empty;
            }

            PrinterStatusParameters parameters = new PrinterStatusParameters(printerIconName, fromToast, modelName);
            // The status parameters are shown on NotificationPage.
            this.frame.Navigate(typeof(NotificationPage), parameters);
        }
        
        /// <summary>
        /// インク交換のヘルプ画面へ遷移します。
        /// </summary>
        /// <param name="modelName">モデル名</param>
        /// <param name="printerIconName">プリンタアイコン名</param>
        /// <param name="headRegion">ヘッド種別</param>
        /// <param name="previousPage">遷移元ページ</param>
        /// <param name="previousPageOption">遷移元ページオプション</param>
        public void NavigateToInkHelpPage(string modelName, string printerIconName, InkHeadRegion headRegion, PreviousPage previousPage, object previousPageOption)
        {
            // Each argument that could be null is logged as the text "null"; for the head region
            // its Value is logged.
            Logger.TheLogger.WriteLog("IJPUNavigator.NavigateToInkHelpPage() ModelName={0} printerIconName={1} headRegion={2}",
                modelName == null ? "null" : modelName,
                printerIconName == null ? "null" : printerIconName,
                headRegion == null ? "null" : headRegion.Value);

            // The previous page and its option go to the help page with the other parameters.
            InkHelpParameters parameters = new InkHelpParameters(modelName, printerIconName, headRegion, previousPage, previousPageOption);
            this.frame.Navigate(typeof(InkHelp.InkHelp), parameters);
        }
    }
}
