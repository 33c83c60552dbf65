/*
 * Runs the start menu page for a printer. It refreshes the printer cache, decides which printer
 * the page shows (asking the user when the stored selection and the incoming printer differ), then
 * builds one button per supported function and sizes them for the current visual state.
 * Navigator_Navigated captures the navigation parameter into initializeParameter. pageRoot_Loaded
 * then does the checks, either rendering the page or leaving for another page. Button lists are
 * built on pool threads, and the XAML elements are created through the Dispatcher on the UI
 * thread. Each button click goes through executeMainFunction or executeOptionFunction to an
 * execute method, and most of those run checkMainFunctionExecutionStatus before acting on
 * selectedPrinter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Selnevel.IJ.IJPU;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Selnevel.IJ.IJPU.CommonControl;
using Windows.System;
using Selnevel.IJ.IJPU.Log;
using Selnevel.IJ.IJPU.V2;
using Windows.Storage;

namespace Selnevel.IJ.IJPU.StartExperience {
    sealed partial class EntranceMenuPage : Page {
        /// <summary>
        /// The handler is attached before InitializeComponent. It detaches itself on its first
        /// call, so only the first Navigated event after construction is read as this page's
        /// parameter.
        /// </summary>
        public EntranceMenuPage() {
            App.Navigator.Navigated += Navigator_Navigated;
            this.InitializeComponent();

            // スタートエクスペリエンスの文言初期化
            initializeText();
        }

        private void initializeText() {
            // アプリ名
            string appName = App.Resources.GetString("IDS_EXP_APPNAME");
            appTitle.Text = appName;

            // プリンタ選択ボタン
            string printerButton = App.Resources.GetString("IDS_EXP_MODEL");
            printerSelectionButton.Text = printerButton;

            // バージョン情報ボタン
            string versionButton = App.Resources.GetString("IDS_EXP_VER");
            this.versionButton.Text = versionButton;

            // Copyright
            string copyright = App.Resources.GetString("IDS_COM_COPYRIGHT");
            copyrightTextBlock.Text = copyright;

            // バージョン情報
            PackageVersion packageVersion = Package.Current.Id.Version;
            // Revision is left out on purpose by joining only three parts with dots; each part is
            // converted with ToString, so no padding is added.
            string version = string.Format(
                App.Resources.GetString("IDS_COM_VERSION"),
                packageVersion.Major.ToString() + "." + packageVersion.Minor.ToString() + "." + packageVersion.Build.ToString());
            this.versionTextBlock.Text = version;
        }

        /// <summary>
        /// Navigator.Navigated イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Navigator_Navigated(object sender, NavigationEventArgs e) {
            // ページ遷移パラメータ（EntranceMenuParameters）取得
            App.Navigator.Navigated -= Navigator_Navigated;
            // The 'as' cast gives null both for a missing parameter and for a parameter of any
            // other type; both cases fall back to EntranceMenuParameters.Empty so later code can
            // read its members without a null check.
            this.initializeParameter = e.Parameter as EntranceMenuParameters;
            if (this.initializeParameter == null) {
                this.initializeParameter = EntranceMenuParameters.Empty;
            }
        }

        /// <summary>
        /// Loaded イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void pageRoot_Loaded(object sender, RoutedEventArgs e) {
            // 開始ログ
            int startTime = Logger.TheLogger.WriteLog("EntranceMenuPage.pageRoot_Loaded() Started.");

            // SizeChange の登録
            Window.Current.SizeChanged += this.window_SizeChanged;

            // Stays false on every branch that navigates away (single cached printer, changed
            // printer, missing printer), so the content below is only built when the page is meant
            // to stay on screen.
            bool canNavigate = false;

            // プリンタ情報取得用Factoryの初期化
            IJPrinterFactory factory = new IJPrinterFactory();

            // The cache is refreshed first so that IsNoPrinter, GetCache and FindTargetProxy below
            // all work on current data. The await, WaitChangingStatus, Close sequence used here is
            // repeated after every WinRT async call in this file; Close releases the async object
            // once its result has been read.
            IAsyncAction updateCacheTask = factory.UpdateProxyCache();
            await updateCacheTask;
            AwaitHelper.WaitChangingStatus(updateCacheTask);
            updateCacheTask.Close();

            // updatePageLayout returns false when the computed state equals the current one; in
            // that case no state change happens, so the buttons are resized directly under the
            // existing state.
            if (!this.updatePageLayout(this.ActualWidth, this.ActualHeight)) {
                this.updateLayoutNoStateChange();
            }

            IAsyncOperation<bool> isNoPrinterTask = factory.IsNoPrinter();
            bool noPrinter = await isNoPrinterTask;
            AwaitHelper.WaitChangingStatus(isNoPrinterTask);
            isNoPrinterTask.Close();

            // With no printers known, a message is shown and the page still renders, with an empty
            // parameter. Since selectedPrinter is then unset, getMainFunctionButtons offers only
            // the Support button.
            if (noPrinter) {
                IAsyncOperation<IUICommand> showMessageTask = this.showMessage("IDS_EXP_MSG_NO_PRINTER", "IDS_EXP_OK");
                await showMessageTask;
                AwaitHelper.WaitChangingStatus(showMessageTask);
                showMessageTask.Close();

                this.initializeParameter = EntranceMenuParameters.Empty;
                canNavigate = true;
            } else {
                // カレント印刷対象プリンタチェック
                string deviceID = this.initializeParameter == null ? string.Empty
                    : (this.initializeParameter.IJPrinter != null ? this.initializeParameter.IJPrinter.DeviceID
                        : (this.initializeParameter.Proxy != null ? this.initializeParameter.Proxy.DeviceID : string.Empty));
                // Both deviceID and this icon name prefer the full IJPrinter, then the Proxy, else
                // empty. For example, a parameter carrying only a Proxy yields that proxy's
                // DeviceID and PrinterIconName.
                string prevPrinterIconName = this.initializeParameter == null ? string.Empty
                    : (this.initializeParameter.IJPrinter != null ? this.initializeParameter.IJPrinter.PrinterIconName
                        : (this.initializeParameter.Proxy != null ? this.initializeParameter.Proxy.PrinterIconName : string.Empty));

                // Reconciling with the cache and the stored selection happens only when the
                // parameter asks for it; otherwise control goes straight to the lookup of deviceID
                // further down.
                if (this.initializeParameter != null && this.initializeParameter.ChangingConfirmationEnabled) {
                    IAsyncOperation<IList<IJPrinterProxy>> getCacheTask = factory.GetCache();
                    IList<IJPrinterProxy> cache = await getCacheTask;
                    AwaitHelper.WaitChangingStatus(getCacheTask);
                    getCacheTask.Close();

                    // With exactly one cached printer no question is needed: the page reloads
                    // itself for that printer and this handler ends without rendering anything.
                    if (cache.Count == 1) {
                        canNavigate = false;
                        App.Navigator.NavigateToEntranceMenuPageReload(cache[0], false);

                        return;
                    } else if (2 <= cache.Count) {
                        // With two or more printers, the printer stored in application data
                        // decides whether the user must confirm a change.
                        ApplicationDataConfiguration configuration = new ApplicationDataConfiguration();
                        string lastIjSelectedPrinter;
                        // Any exception while reading the stored selection is treated the same as
                        // having no stored selection.
                        try {
                            lastIjSelectedPrinter = configuration.SelectedPrinter;
                        }
                        catch {
                            lastIjSelectedPrinter = string.Empty;
                        }

                        // With no stored selection, the page reloads for the printer matching the
                        // incoming deviceID without asking.
                        if (string.IsNullOrEmpty(lastIjSelectedPrinter)) {
                            canNavigate = false;
                            IAsyncOperation<IJPrinterProxy> findProxyTask = factory.FindTargetProxy(deviceID);
                            IJPrinterProxy foundProxy = await findProxyTask;
                            AwaitHelper.WaitChangingStatus(findProxyTask);
                            findProxyTask.Close();
                            App.Navigator.NavigateToEntranceMenuPageReload(foundProxy, false);

                            return;
                        }

                        bool currentPrinterChanged = false;
                        // Ordinal comparison is case-sensitive, so IDs differing only in letter
                        // case, such as "ab1" and "AB1", count as a change and trigger the dialog.
                        if (string.CompareOrdinal(lastIjSelectedPrinter, deviceID) != 0) {
                            currentPrinterChanged = true;
                        }

                        if (currentPrinterChanged) {
                            string changingPrinterMessage = App.Resources.GetString("IDS_EXP_PRINTER_CHANGE");
                            string commandLabelOk = App.Resources.GetString("IDS_EXP_CHANGE");
                            string commandLabelNg = App.Resources.GetString("IDS_EXP_NOCHANGE");
                            // Each "*" in the localized message is replaced by the icon name of
                            // the incoming printer.
                            string messageReplaced = changingPrinterMessage.Replace("*", prevPrinterIconName);
                            // nextProxy is set only inside the command handlers. The "change"
                            // command keeps the passed-in printer and the "no change" command goes
                            // back to the stored one. The dialog completes when a handler returns at
                            // its first await, so the page waits for the handler to have set
                            // nextProxy, then reloads with whichever was chosen.
                            IJPrinterProxy nextProxy = null;
                            // Whichever command handler runs sets this result after its lookup
                            // finishes; it is the only way the page learns that nextProxy has been
                            // assigned.
                            TaskCompletionSource<bool> nextProxyFound = new TaskCompletionSource<bool>();
                            MessageDialog messageDialog = new MessageDialog(messageReplaced);

                            messageDialog.Commands.Add(new UICommand(commandLabelOk, new UICommandInvokedHandler(
                                async delegate (IUICommand command) {
                                    IAsyncOperation<IJPrinterProxy> findTask = factory.FindTargetProxy(deviceID);
                                    nextProxy = await findTask;
                                    AwaitHelper.WaitChangingStatus(findTask);
                                    findTask.Close();
                                    nextProxyFound.SetResult(true);
                                }
                            )));
                            messageDialog.Commands.Add(new UICommand(commandLabelNg, new UICommandInvokedHandler(
                                async delegate (IUICommand command) {
                                    IAsyncOperation<IJPrinterProxy> findTask = factory.FindTargetProxy(lastIjSelectedPrinter);
                                    nextProxy = await findTask;
                                    AwaitHelper.WaitChangingStatus(findTask);
                                    findTask.Close();
                                    nextProxyFound.SetResult(true);
                                }
                            )));
                            IAsyncOperation<IUICommand> showDialogTask = messageDialog.ShowAsync();
                            IUICommand chosenCommand = await showDialogTask;
                            AwaitHelper.WaitChangingStatus(showDialogTask);
                            showDialogTask.Close();
                            // A null command is treated as no handler having run, so there is
                            // nothing to wait for and the reload receives nextProxy as null.
                            if (chosenCommand != null) {
                                await nextProxyFound.Task;
                            }

                            App.Navigator.NavigateToEntranceMenuPageReload(nextProxy, false);

                            return;
                        }
                    }

                    // Reached when the cache is empty or when the stored selection equals the
                    // incoming deviceID; both continue to the ordinary lookup below.
                    cache = null;
                }

                // deviceID may be empty when the parameter carried no printer; the result of
                // FindTargetProxy decides whether the page can render.
                IAsyncOperation<IJPrinterProxy> findTargetTask = factory.FindTargetProxy(deviceID);
                IJPrinterProxy proxy = await findTargetTask;
                AwaitHelper.WaitChangingStatus(findTargetTask);
                findTargetTask.Close();

                // The requested printer is gone: after the message, the cache is refreshed again.
                // If no printers remain, the app goes back to the start experience; otherwise it
                // opens printer selection with no preselected printer. canNavigate stays false
                // either way.
                if (proxy == null) {
                    IAsyncOperation<IUICommand> showMessageTask = this.showMessage("IDS_EXP_MSG_NOT_FOUND_PRINTER", "IDS_EXP_OK");
                    await showMessageTask;
                    AwaitHelper.WaitChangingStatus(showMessageTask);
                    showMessageTask.Close();

                    IAsyncAction reupdateCacheTask = factory.UpdateProxyCache();
                    await reupdateCacheTask;
                    AwaitHelper.WaitChangingStatus(reupdateCacheTask);
                    reupdateCacheTask.Close();

                    IAsyncOperation<bool> reisNoPrinterTask = factory.IsNoPrinter();
                    bool noPrinterAfterUpdate = await reisNoPrinterTask;
                    AwaitHelper.WaitChangingStatus(reisNoPrinterTask);
                    reisNoPrinterTask.Close();

                    if (noPrinterAfterUpdate) {
                        await App.Navigator.NavigateToStartExperience();
                    } else {
                        App.Navigator.NavigateToPrinterSelection(null);
                    }
                } else {
                    canNavigate = true;
                }
            }

            // Order matters: the title comes from the parameter before any printer is created, the
            // progress ring covers printer creation and button building, and layout runs last so
            // it sizes buttons that already exist.
            if (canNavigate) {
                this.showBasicContents(this.initializeParameter);
                // progressRingShowingIntervalTime (1000 ms) is passed along with the ring and the
                // grid it covers.
                ProgressRingHelper ringHelper = new ProgressRingHelper(progressRing, mainGrid, this.progressRingShowingIntervalTime);

                try {
                    ringHelper.ShowProgressRing();

                    // プリンタ選択
                    IAsyncOperation<bool> initializeSelectedPrinter = this.initializeSelectedPrinter(this.initializeParameter);
                    await initializeSelectedPrinter;
                    AwaitHelper.WaitChangingStatus(initializeSelectedPrinter);
                    initializeSelectedPrinter.Close();

                    // メインボタン表示切り替え
                    IAsyncAction initializeMainFunctionButtons = this.initializeMainFunctionButtons();
                    await initializeMainFunctionButtons;
                    AwaitHelper.WaitChangingStatus(initializeMainFunctionButtons);
                    initializeMainFunctionButtons.Close();

                    // Takes the same lock as startExperienceViewStates_CurrentStateChanged and
                    // mainPanel_SizeChanged, so the three paths that resize buttons do not
                    // interleave.
                    lock (this.updateLock) {
                        if (!updatePageLayout(ActualWidth, ActualHeight)) {
                            updateLayoutNoStateChange();
                        }
                    }
                } catch (Exception ex) {
                    // A failure in printer selection or button building is only logged; finally
                    // still hides the ring, and the page keeps whatever was built before the
                    // failure.
                    Logger.TheLogger.WriteLog(ex.ToString());
                } finally {
                    ringHelper.HideProgressRing();
                }
            }

            // 終了ログ
            Logger.TheLogger.WriteLog(
                "EntranceMenuPage.pageRoot_Loaded() Finished.", startTime, LogStopwatchFlag.EndAppending);
        }

        /// <summary>
        /// Unloaded イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageRoot_Unloaded(object sender, RoutedEventArgs e) {
            // Loaded で登録した SizeChanged を解除する
            Window.Current.SizeChanged -= this.window_SizeChanged;
        }

        /// <summary>
        /// Window.SizeChanged イベント hander
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_SizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e) {
            // The return value is ignored: here only a change of visual state is applied, and an
            // unchanged state leaves button sizes alone.
            this.updatePageLayout(e.Size.Width, e.Size.Height);
        }

        /// <summary>
        /// 表示状態の更新
        /// </summary>
        /// <param name="width">ページの幅</param>
        /// <param name="height">ページの高さ</param>
        /// <returns>更新された？</returns>
        private bool updatePageLayout(double width, double height) {
            // width >= height gives Landscape. Otherwise width below 768 gives Snap, and anything
            // else gives Portrait. For example, 1366x768 is Landscape with MaxWidth 1366, 800x800
            // is Landscape with MaxWidth 1024, 800x1280 is Portrait, and 500x900 is Snap. Returns
            // true only when the state name changed.
            bool ret = false;

            String newState = string.Empty;
            // Before the first GoToState the group has no current state; an empty name makes any
            // computed state count as a change.
            String currentState = this.startExperienceViewStates.CurrentState == null ? string.Empty : this.startExperienceViewStates.CurrentState.Name;
            ScrollMode vertical = default(ScrollMode);
            ScrollMode horizontal = default(ScrollMode);

            if (width >= height) {
                newState = startExperienceViewState.Landscape.ToString();

                // MaxWidthをPageの横幅に設定
                if (width > 1024d) {
                    // Wider than 1024 uses the full width; otherwise 1024 acts as a floor, so a
                    // 900-wide landscape window still gets MaxWidth 1024.
                    this.mainGrid.MaxWidth = width;
                } else {
                    this.mainGrid.MaxWidth = 1024d;
                }

                vertical = ScrollMode.Disabled;
                horizontal = ScrollMode.Auto;
            } else {
                if (width < 768d) {
                    newState = startExperienceViewState.Snap.ToString();
                } else {
                    newState = startExperienceViewState.Portrait.ToString();
                }

                vertical = ScrollMode.Auto;
                horizontal = ScrollMode.Disabled;

                // MaxWidthが設定される前/されていても正しく表示できなかったため、無限大を設定
                this.mainGrid.MaxWidth = double.PositiveInfinity;
            }

            // Scroll modes are only written together with a state change; GoToState makes the
            // visual state group raise CurrentStateChanged.
            if (string.CompareOrdinal(newState, currentState) != 0) {
                VisualStateManager.GoToState(this, newState, true);
                this.mainScrollViewer.VerticalScrollMode = vertical;
                this.mainScrollViewer.HorizontalScrollMode = horizontal;

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// プリンタ選択
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private IAsyncOperation<bool> initializeSelectedPrinter(EntranceMenuParameters param) {
            // Runs on a pool thread. An IJPrinter in the parameter is used as it is; otherwise one
            // is created from the Proxy. selectedPrinter is only overwritten when a printer
            // results, and the return value says whether that happened.
            return Task.Run<bool>(async () => {
                bool ret = false;

                // ログの開始
                int startTime = Logger.TheLogger.WriteLog("EntranceMenuPage.initializeSelectedPrinter() Started.");

                // A null parameter is read as Empty, which carries neither a printer nor a proxy,
                // so the method then returns false.
                EntranceMenuParameters parameter = param == null ? EntranceMenuParameters.Empty : param;

                // ページ遷移パラメータにプリンタがあるとき
                IIJPrinter printer = parameter.IJPrinter;

                // ページ遷移パラメータにプリンタがない場合
                if (parameter.IJPrinter == null && parameter.Proxy != null) {
                    IAsyncOperation<IIJPrinter> initializePrinterTask = this.initializePrinter(parameter.Proxy);
                    printer = await initializePrinterTask;
                    AwaitHelper.WaitChangingStatus(initializePrinterTask);
                    initializePrinterTask.Close();
                    initializePrinterTask = null;
                }

                if (printer != null) {
                    this.selectedPrinter = printer;
                    ret = true;
                }

                // Set even when no printer was found. From then on, updateViewState and
                // mainPanel_SizeChanged start resizing buttons.
                this.initialized = true;

                // ログの終了
                Logger.TheLogger.WriteLog(
                    "EntranceMenuPage.initializeSelectedPrinter() Finished.", startTime, LogStopwatchFlag.NoOption);

                return ret;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// 基本情報領域初期化
        /// </summary>
        /// <param name="parameter"></param>
        private void showBasicContents(EntranceMenuParameters parameter) {
            // The page title shows the printer's icon name, taken from IJPrinter first, then
            // Proxy; with neither, the title is empty.
            EntranceMenuParameters param = parameter == null ? EntranceMenuParameters.Empty : parameter;

            // ページタイトル設定
            string printerName = (param.IJPrinter != null ? param.IJPrinter.PrinterIconName
                : (param.Proxy != null ? param.Proxy.PrinterIconName : string.Empty));
            this.pageTitle.Text = printerName;
        }

        /// <summary>
        /// プリンター取得
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns></returns>
        private IAsyncOperation<IIJPrinter> initializePrinter(IJPrinterProxy proxy) {
            // Creates the full printer object for a proxy on a pool thread; a null proxy gives a
            // null printer without any lookup.
            return Task.Run<IIJPrinter>(async () => {
                // ログの開始
                int startTime = Logger.TheLogger.WriteLog("EntranceMenuPage.initializePrinter() Started.");

                if (proxy == null) {
                    return null;
                }

                // 選択したプロキシのプリンタを取得する
                IJPrinterFactory factory = new IJPrinterFactory();
                // A fresh factory is used here rather than the one from pageRoot_Loaded; the
                // creation result is returned unchecked and may be null.
                IAsyncOperation<IIJPrinter> createPrinterTask = factory.CreateIJPrinterFromProxy(proxy);
                IIJPrinter printer = await createPrinterTask;
                AwaitHelper.WaitChangingStatus(createPrinterTask);
                createPrinterTask.Close();

                // ログの終了
                Logger.TheLogger.WriteLog(
                    "EntranceMenuPage.initializePrinter() Finished.", startTime, LogStopwatchFlag.EndAppending);

                return printer;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// メイン機能ボタンのリストを作成する。
        /// </summary>
        /// <returns>メイン機能ボタンのリスト</returns>
        private IAsyncOperation<SEButton[]> getMainFunctionButtons() {
            // Builds the button list in two phases. The function list is fetched on a pool thread,
            // then the SEButton controls are created on the UI thread through the Dispatcher,
            // because XAML elements belong to the UI thread. Functions with no
            // FunctionUIInformation get no button.
            return Task.Run<SEButton[]>(async () => {
                // ログの開始
                int startTime = Logger.TheLogger.WriteLog("EntranceMenuPage.showAllContents() Started.");

                List<SEButton> buttonList = new List<SEButton>();

                IList<IJPUMainFunction> functions = null;
                if (this.selectedPrinter != null) {
                    IAsyncOperation<IList<IJPUMainFunction>> getFunctionListTask = this.selectedPrinter.GetFunctionList();
                    functions = await getFunctionListTask;
                    AwaitHelper.WaitChangingStatus(getFunctionListTask);
                    getFunctionListTask.Close();
                    getFunctionListTask = null;
                } else {
                    // Without a selected printer, Support is the only function offered, because
                    // executeSupport needs no printer.
                    functions = new[] { IJPUMainFunction.Support };
                }

                // The dispatched lambda fills buttonList. Awaiting the action before ToArray
                // guarantees the list is complete, since the lambda runs synchronously on the UI
                // thread.
                IAsyncAction createButtonsAction = Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                    // FunctionUIInformationリストを作成する。
                     List<FunctionUIInformation> functionUIInformation = new List<FunctionUIInformation>();
                     foreach (IJPUMainFunction function in functions) {
                         // FunctionUIInformationを取得する。
                         FunctionUIInformation tmp = FunctionUIInformation.FromIJPUMainFunction(function);
                         // Functions that FromIJPUMainFunction cannot map return null and are
                         // dropped, so the button count can be lower than the function count.
                         if (tmp == null) {
                             continue;
                         }

                         functionUIInformation.Add(tmp);
                     }

                     foreach (FunctionUIInformation tmp in functionUIInformation) {
                         SEButton menuButton = new SEButton();

                         // Every button shares the two page handlers; the FunctionUIInformation in
                         // DataContext is what those handlers read back to learn which function
                         // was pressed.
                         menuButton.Clicked += this.menuButton_Clicked;
                         menuButton.OptionClicked += this.menuButton_OptionClicked;
                         menuButton.DataContext = tmp;

                         buttonList.Add(menuButton);
                     }
                 });
                await createButtonsAction;
                AwaitHelper.WaitChangingStatus(createButtonsAction);
                createButtonsAction.Close();

                // ログの終了
                Logger.TheLogger.WriteLog(
                    "EntranceMenuPage.showAllContents() Finished.", startTime, LogStopwatchFlag.EndAppending);

                return buttonList.ToArray();
            }).AsAsyncOperation();
        }

        /// <summary>
        /// メイン機能ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void menuButton_Clicked(object sender, EventArgs args) {
            // Clicks are ignored unless the sender is an SEButton whose DataContext is a
            // FunctionUIInformation.
            SEButton menu = sender as SEButton;
            if (menu == null) return;

            if (menu is SEButton) {
                FunctionUIInformation uiInfo = menu.DataContext as FunctionUIInformation;
                if (uiInfo == null) return;

                await this.executeMainFunction(uiInfo.Function);
            }
        }

        /// <summary>
        /// メイン機能実行
        /// </summary>
        /// <param name="function">メイン機能</param>
        /// <returns></returns>
        private async Task<bool> executeMainFunction(IJPUMainFunction function) {
            // Maps each function to its execute method. A function not listed here leaves the
            // result false and does nothing.
            bool ret = false;
            switch (function) {
                case IJPUMainFunction.Support:
                    ret = await this.executeSupport();

                    break;

                case IJPUMainFunction.PrinterStatus:
                    ret = await this.executePrinterStatus();

                    break;

                case IJPUMainFunction.ApplicationPortal:
                    ret = await this.executeApplicationPortal();

                    break;

                case IJPUMainFunction.EasyInkDelivery:
                    ret = await this.executeEasyInkDelivery();

                    break;

                case IJPUMainFunction.InkModelNumber:
                    ret = await this.executeInkModelNumber();

                    break;

                case IJPUMainFunction.WebManual:
                    ret = await this.executeWebManual();

                    break;

                case IJPUMainFunction.RemoteUI:
                    ret = await this.executeRemoteUI();

                    break;
            }

            return ret;
        }

        /// <summary>
        /// メイン機能オプション機能クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void menuButton_OptionClicked(object sender, EventArgs e) {
            // Uses the same sender and DataContext rules as menuButton_Clicked, but routes to the
            // option action of the function.
            SEButton optionButton = sender as SEButton;
            if (optionButton == null) return;

            if (optionButton is SEButton) {
                FunctionUIInformation uiInfo = optionButton.DataContext as FunctionUIInformation;
                if (uiInfo == null) return;

                await this.executeOptionFunction(uiInfo.Function);
            }
        }

        /// <summary>
        /// オプション機能実行
        /// </summary>
        /// <param name="function">メイン機能</param>
        /// <returns></returns>
        private async Task<bool> executeOptionFunction(IJPUMainFunction function) {
            // Starts as true because only RemoteUI has an option action; for every other function,
            // pressing the option reports success without doing anything.
            bool ret = true;

            switch (function) {
                case IJPUMainFunction.RemoteUI:
                    ret = await this.executeRemoteUIOption();
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// メッセージダイアログの表示
        /// </summary>
        /// <param name="messageID"></param>
        /// <param name="buttonCaptionID"></param>
        /// <returns></returns>
        private IAsyncOperation<IUICommand> showMessage(string messageID, string buttonCaptionID) {
            // A MessageDialog must be shown from the UI thread. The work is queued on a pool
            // thread and the dialog is then dispatched back to the UI thread. The dispatched call
            // completes at its first await, so the result waits for the dialog to close: the
            // command the user chose.
            return Task.Run<IUICommand>(async () => {
                IUICommand command = null;
                TaskCompletionSource<bool> dialogClosed = new TaskCompletionSource<bool>();
                string message = App.Resources.GetString(messageID);
                string buttonText = App.Resources.GetString(buttonCaptionID);
                MessageDialog noPrinterErrDialog = new MessageDialog(message);
                // Only one command is added, so the returned command is that one whenever the user
                // closed the dialog with the button.
                noPrinterErrDialog.Commands.Add(new UICommand(buttonText));

                IAsyncAction task = null;
                task = Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    async delegate () {
                        IAsyncOperation<IUICommand> showTask = noPrinterErrDialog.ShowAsync();
                        command = await showTask;
                        AwaitHelper.WaitChangingStatus(showTask);
                        showTask.Close();
                        dialogClosed.SetResult(true);
                    }
                );
                await task;
                AwaitHelper.WaitChangingStatus(task);
                task.Close();
                task = null;
                await dialogClosed.Task;

                return command;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// メイン機能が起動できるかチェックする。
        /// </summary>
        /// <param name="noPrinterCheckFlag">掲載プリンタ有り無し判定フラグ(true:判定する／false:判定しない)</param>
        /// <param name="containsPrinterCheck">選択プリンタの有り無し判定フラグ(true:判定する／false:判定しない)</param>
        /// <param name="headRegionCheck">選択プリンタのヘッド識別地域の判定フラグ(true:判定する／false:判定しない)</param>
        /// <returns>起動判定結果(true:起動可能／false:起動不可能)</returns>
        private async Task<bool> checkMainFunctionExecutionStatus(bool noPrinterCheckFlag, bool containsPrinterCheck, bool headRegionCheck) {
            // Refreshes the cache, then runs the enabled checks in order: printers exist, the
            // selected printer is still present, its head region is known. Each failing check
            // shows its own message and returns false; only when every enabled check passes is
            // true returned. For example, executeWebManual passes (true, true, false) and skips
            // the region check.
            bool ret = false;
            IJPrinterFactory factory = new IJPrinterFactory();

            IAsyncAction updateCacheTask = factory.UpdateProxyCache();
            await updateCacheTask;
            AwaitHelper.WaitChangingStatus(updateCacheTask);
            updateCacheTask.Close();

            // プリンタ有り無し判定
            if (noPrinterCheckFlag) {
                IAsyncOperation<bool> isNoPrinterTask = factory.IsNoPrinter();
                bool noPrinter = await isNoPrinterTask;
                AwaitHelper.WaitChangingStatus(isNoPrinterTask);
                isNoPrinterTask.Close();

                if (noPrinter) {
                    IAsyncOperation<IUICommand> showMessageTask = this.showMessage("IDS_EXP_MSG_NO_PRINTER", "IDS_EXP_OK");
                    await showMessageTask;
                    AwaitHelper.WaitChangingStatus(showMessageTask);
                    showMessageTask.Close();

                    // 選択プリンタ初期化
                    this.initializeParameter = EntranceMenuParameters.Empty;
                    this.selectedPrinter = null;

                    // 基本情報初期化
                    this.showBasicContents(this.initializeParameter);

                    // 表示状態切り替え
                    startExperienceViewState currentState;
                    // The current state is parsed before the panel is cleared; a name that is not
                    // an enum member throws InvalidOperationException and leaves the old buttons
                    // in place.
                    if (!Enum.TryParse<startExperienceViewState>(this.startExperienceViewStates.CurrentState.Name, out currentState)) {
                        Logger.TheLogger.WriteLog("EntranceMenuPage checkMainFunctionExcutionStatus() [IsNoPrinter() == true] and [currentState == Unknown status]");
                        throw new InvalidOperationException("");
                    }
                    // Cleared first because initializeMainFunctionButtons only appends; without
                    // this the old lines and buttons would stay ahead of the new ones.
                    mainPanel.Children.Clear();

                    // メイン機能ボタン表示切り替え
                    IAsyncAction asyncAction = this.initializeMainFunctionButtons();
                    await asyncAction;
                    AwaitHelper.WaitChangingStatus(asyncAction);
                    asyncAction.Close();
                    // Rebuilding buttons does not change the visual state, so no state change will
                    // size them; they are sized here for the parsed current state.
                    this.updateMainFunctionButtons(currentState);

                    return ret;
                }
            }

            // 対象プリンターの存在の有無を確認する。
            if (containsPrinterCheck) {
                // Looks up selectedPrinter.DeviceID in the freshly refreshed cache; a null result
                // means the printer is no longer known and the user is sent to printer selection.
                IAsyncOperation<IJPrinterProxy> findProxyTask = factory.FindTargetProxy(this.selectedPrinter.DeviceID);
                IJPrinterProxy proxy = await findProxyTask;
                AwaitHelper.WaitChangingStatus(findProxyTask);
                findProxyTask.Close();

                if (proxy == null) {
                    IAsyncOperation<IUICommand> showMessageTask = this.showMessage("IDS_EXP_MSG_NOT_FOUND_PRINTER", "IDS_EXP_OK");
                    await showMessageTask;
                    AwaitHelper.WaitChangingStatus(showMessageTask);
                    showMessageTask.Close();

                    // プリンター選択へ遷移する
                    App.Navigator.NavigateToPrinterSelection(null);

                    return ret;
                }
            }

            // プリンタ情報取得
            if (headRegionCheck) {
                // Detail information may be fetched here, and failing it blocks the function with
                // an "update failed" message.
                bool result = this.checkInkHeadRegionEnabled(selectedPrinter);
                if (!result) {
                    IAsyncOperation<IUICommand> showMessageTask = this.showMessage("IDS_EXP_MSG_FAILED_TO_UPDATE_INFORMATIONS", "IDS_EXP_OK");
                    await showMessageTask;
                    AwaitHelper.WaitChangingStatus(showMessageTask);
                    showMessageTask.Close();
                    return ret;
                }
            }

            ret = true;

            return ret;
        }

        /// <summary>
        /// ヘッド識別地域をチェックする。
        /// プリンタ情報取得に失敗した場合はTrueを含むすべてのチェックをパスするため、SEとCEの実行は正常にできるが、地域識別ページの表示などでエラーが発生してしまうため、確認のチェックを行う。
        /// </summary>
        /// <param name="target">対象プリンター情報</param>
        /// <returns>中止：false/継続：true</returns>
        private bool checkInkHeadRegionEnabled(IIJPrinter target) {
            // Returns true only if the printer ends up with a PrintHeadRegion. A missing region
            // triggers one UpdateDetailInformations call, and the region is read again only if
            // that call returns true.
            InkHeadRegion printHeadRegion = target?.PrintHeadRegion;
            // Short-circuit order matters: detail information is only refreshed when the region is
            // missing, so a printer that already has a region costs no update.
            if (printHeadRegion == null && target.UpdateDetailInformations()) {
                printHeadRegion = target.PrintHeadRegion;
            }
            if (printHeadRegion == null) {
                return false;
            } else {
                return true;
            }
        }

        //プリンター状態
        private async Task<bool> executePrinterStatus() {
                // Runs all three checks, then opens the printer status page with the selected
                // printer's icon name, the flag false, and its model name.
                bool ret = false;

                bool agreed = await this.checkMainFunctionExecutionStatus(true, true, true);
                if (!agreed) {
                    return ret;
                }

                // プリンター状態へ遷移する
                App.Navigator.NavigateToPrinterStatus(this.selectedPrinter.PrinterIconName, false, this.selectedPrinter.ModelName);
                ret = true;

                return ret;
        }

        /// <summary>
        /// 簡単インク交換のEIDページを起動する
        /// </summary>
        /// <returns>実行の成否</returns>
        private async Task<bool> executeEasyInkDelivery() {
            // All three checks must pass because the EID URL uses the printer region, model name
            // and head region. UriKind.Absolute makes a relative or malformed URL throw
            // UriFormatException here, since this method catches nothing.
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, true);
            if (!agreed) {
                return ret;
            }

            IIJPrinter printer = this.selectedPrinter;

            string url = RedirectHelperV2.GetEIDPageUrlSimple(
                printer.PrinterRegion,
                printer.ModelName,
                printer.PrintHeadRegion);

            IAsyncOperation<bool> task = ApplicationLauncher.LaunchWebBrowser(new Uri(url, UriKind.Absolute));
            await task;
            AwaitHelper.WaitChangingStatus(task);
            task.Close();

            ret = true;

            return ret;
        }

        /// <summary>
        /// インクの型番を見るページを起動する
        /// </summary>
        /// <returns>実行の成否</returns>
        private async Task<bool> executeInkModelNumber() {
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, true);
            if (!agreed) {
                return ret;
            }

            // V2 printers get an external web page built from model and head region; V1 printers
            // get the in-app ink help page with StartExperience as its back target; any other
            // version is logged and throws.
            if (this.selectedPrinter.IJPUVersion == IJPUVersion.V2) {
                string url = RedirectHelperV2.GetInkHelpPageUrl(
                    modelName: this.selectedPrinter.ModelName,
                    printHeadRegion: this.selectedPrinter.PrintHeadRegion);

                IAsyncOperation<bool> task = ApplicationLauncher.LaunchWebBrowser(new Uri(url));
                await task;
                AwaitHelper.WaitChangingStatus(task);
                task.Close();
                task = null;
            }
            else if (this.selectedPrinter.IJPUVersion == IJPUVersion.V1) {
                App.Navigator.NavigateToInkHelpPage(
                    this.selectedPrinter.ModelName,
                    this.selectedPrinter.PrinterIconName,
                    this.selectedPrinter.PrintHeadRegion,
                    InkHelp.PreviousPage.StartExperience,
                    null);
            } else {
                Logger.TheLogger.WriteLog($"EntranceMenuPage.executeInkModelNumber() IJPUVersion is unknown.");
                throw new InvalidOperationException();
            }

            ret = true;

            return ret;
        }

        /// <summary>
        /// Webマニュアルのページを起動する。
        /// </summary>
        /// <returns>実行の成否</returns>
        private async Task<bool> executeWebManual() {
            // The do/while(false) runs once and lets break skip the launch. An empty URL is logged
            // and still falls through to ret = true, while a failing Uri construction or launch is
            // logged and returns false.
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, false);
            if (!agreed) {
                return ret;
            }

            Uri uri = null;
            OSVersion? osVersion = null;
            do {
                osVersion = PlatformInformationWrapper.GetOSVersion();
                String uriString = RedirectHelperV2.GetSmartPCPortalPageUrl(osVersion.Value, this.selectedPrinter.ModelName);
                if (string.IsNullOrEmpty(uriString)) {
                    Logger.TheLogger.WriteLog(
                        "EntranceMenuPage.executeWebManual() Uri is null or empty. osVersion={0}, modelName={1}",
                        osVersion,
                        this.selectedPrinter == null ? "null" : this.selectedPrinter.ModelName);
                    break;
                }

                try {
                    uri = new Uri(uriString);
                    IAsyncOperation<bool> launchClientTask = ApplicationLauncher.LaunchWebBrowser(uri);
                    await launchClientTask;
                    AwaitHelper.WaitChangingStatus(launchClientTask);
                    launchClientTask.Close();
                    launchClientTask = null;
                } catch (Exception ex) {
                    Logger.TheLogger.WriteLog("EntranceMenuPage.executeWebManual() \r\n" + ex.ToString());

                    return ret;
                }
            }
            while (false);
            ret = true;

            return ret;
        }

        /// <summary>
        /// リモートUIのリモートUI画面表示
        /// </summary>
        /// <returns></returns>
        private async Task<bool> executeRemoteUI() {
            // Needs printers present and the selected printer reachable, but not its head region.
            // An empty RemoteUIPath returns false with a log entry, and a malformed path is caught
            // by the try block and also returns false.
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, false);
            if (!agreed) {
                return ret;
            }

            if (string.IsNullOrEmpty(this.selectedPrinter.RemoteUIPath)) {
                Logger.TheLogger.WriteLog("EntranceMenuPage.executeRemoteUI() RemoteUIPath is null or empty.");

                return ret;
            }

            try {
                // RemoteUI画面へ遷移する
                Uri uri = new Uri(this.selectedPrinter.RemoteUIPath);
                IAsyncOperation<bool> launchClientTask = ApplicationLauncher.LaunchWebBrowser(uri);
                await launchClientTask;
                AwaitHelper.WaitChangingStatus(launchClientTask);
                launchClientTask.Close();
                launchClientTask = null;
            } catch (Exception ex) {
                Logger.TheLogger.WriteLog("EntranceMenuPage.executeRemoteUI() \r\n" + ex.ToString());

                return ret;
            }

            ret = true;

            return ret;
        }

        /// <summary>
        /// サポートページのページ起動
        /// </summary>
        /// <returns></returns>
        private async Task<bool> executeSupport() {
            // Runs without checkMainFunctionExecutionStatus, so Support works even with no printer
            // selected; this is why it is the fallback button in getMainFunctionButtons.
            bool ret = false;

            // URLの取得
            String urlstr = RedirectHelperV2.GetSupportPageURL();

            // URL起動処理
            try{
                Uri uri = new Uri(urlstr);
                IAsyncOperation<bool> launchClientTask = ApplicationLauncher.LaunchWebBrowser(uri);
                await launchClientTask;
                AwaitHelper.WaitChangingStatus(launchClientTask);
                launchClientTask.Close();
                launchClientTask = null;
            }
            catch (Exception ex) {
                Logger.TheLogger.WriteLog("EntranceMenuPage.executeSupport() \r\n" + ex.ToString());
                return ret;
            }

            ret = true;

            return ret;
        }

        /// <summary>
        /// アプリケーションポータルページへ遷移する
        /// </summary>
        /// <returns></returns>
        private async Task<bool> executeApplicationPortal() {
            // After the checks, opens the portal with the list the printer reports from
            // GetLaunchTargetApplications, together with the printer itself.
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, false);
            if (!agreed) {
                return ret;
            }

            // アプリケーションポータルへ遷移する
            App.Navigator.NavigateToApplicationPortalPage(this.selectedPrinter.GetLaunchTargetApplications(), this.selectedPrinter);
            ret = true;

            return ret;
        }

        /// <summary>
        /// リモートUIログインヘルプページへ遷移する
        /// </summary>
        /// <returns></returns>
        private async Task<bool> executeRemoteUIOption() {
            // Unlike executeRemoteUI, an empty help URL counts as success here: it is logged and
            // the method returns true without launching anything.
            bool ret = false;

            bool agreed = await this.checkMainFunctionExecutionStatus(true, true, false);
            if (!agreed) {
                return ret;
            }

            String uriString = RedirectHelperV2.GetRemoteUILoginHelpUrl(this.selectedPrinter.ModelName);
            if (string.IsNullOrEmpty(uriString)) {
                Logger.TheLogger.WriteLog(
                    "EntranceMenuPage.executeRemoteUIOption() Uri is null or empty. modelName={0}",
                    this.selectedPrinter == null ? "null" : this.selectedPrinter.ModelName);

                ret = true;
                return ret;
            }
            try {
                // リモートUIログインヘルプ画面へ遷移する
                Uri uri = new Uri(uriString);
                IAsyncOperation<bool> launchClientTask = ApplicationLauncher.LaunchWebBrowser(uri);
                await launchClientTask;
                AwaitHelper.WaitChangingStatus(launchClientTask);
                launchClientTask.Close();
                launchClientTask = null;
            } catch (Exception ex) {
                Logger.TheLogger.WriteLog("EntranceMenuPage.executeRemoteUIOption() \r\n" + ex.ToString());

                return ret;
            }
            ret = true;

            return ret;
        }

        /// <summary>
        /// Opens the version flyout anchored to the version button.
        /// </summary>
        private void VersionButton_Tapped(object sender, EventArgs e) {
            this.versionFlyout.ShowAt(this.versionButton);
        }

        /// <summary>
        /// Only the no-printer check runs; if no printers are left, that check resets the page in
        /// place and no navigation happens. Otherwise the current selection, possibly null, is
        /// handed to printer selection.
        /// </summary>
        private async void PrinterSelectionButton_Tapped(object sender, EventArgs e) {
            // 対象プリンターの存在の有無を確認する。
            bool noRegistErrDlg = await this.checkMainFunctionExecutionStatus(true, false, false);

            if (!noRegistErrDlg) {
                return;
            }

            App.Navigator.NavigateToPrinterSelection(this.selectedPrinter);
        }

        //状態チェンジを入れるとき
        private void startExperienceViewStates_CurrentStateChanged(object sender, VisualStateChangedEventArgs e) {
            // Ignores state names that are not enum members. A null old state, which happens on
            // the first transition, counts as Initializing, but an old state name that does not
            // parse aborts the update.
            lock (this.updateLock) {
                startExperienceViewState nextState;
                if (!Enum.TryParse<startExperienceViewState>(e.NewState.Name, out nextState)) return;

                startExperienceViewState prevViewState = EntranceMenuPage.startExperienceViewState.Initializing;
                if (e.OldState != null && !Enum.TryParse<startExperienceViewState>(e.OldState.Name, out prevViewState))
                    return;

                this.updateViewState(nextState);
            }
        }

        /// <summary>
        /// ステートに対応する表示に切り替える。
        /// </summary>
        /// <param name="nextState">ステート</param>
        private void updateViewState(EntranceMenuPage.startExperienceViewState nextState) {
            // Before initializeSelectedPrinter has finished there are no buttons to size, so state
            // changes are skipped; pageRoot_Loaded sizes them itself afterwards.
            if (!this.initialized) return;

            //メイン機能ボタン更新
            this.updateMainFunctionButtons(nextState);
        }

        /// <summary>
        /// メニューボタンを初期化する。
        /// </summary>
        private IAsyncAction initializeMainFunctionButtons() {
            // Appends a fixed pattern to mainPanel on the UI thread: a top line, then the buttons
            // with a separator Grid between each neighbouring pair, then a bottom line. With three
            // buttons the panel gets Grid, B, Grid, B, Grid, B, Grid, which is seven children. The
            // panel is never cleared here.
            return Task.Run(async () => {
                List<SEButton> mainFunctionButtons = new List<SEButton>();
                IAsyncOperation<SEButton[]> buttonsCreateTask = this.getMainFunctionButtons();
                SEButton[] buttons = await buttonsCreateTask;
                AwaitHelper.WaitChangingStatus(buttonsCreateTask);
                buttonsCreateTask.Close();
                mainFunctionButtons.AddRange(buttons);

                IAsyncAction action = null;
                action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate () {
                    Grid topLine = new Grid();
                    topLine.VerticalAlignment = VerticalAlignment.Stretch;
                    topLine.HorizontalAlignment = HorizontalAlignment.Stretch;

                    this.mainPanel.Children.Add(topLine);  //上線

                    for (int i = 0; i < mainFunctionButtons.Count; i++) {
                        SEButton btn = mainFunctionButtons[i];
                        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                        btn.VerticalAlignment = VerticalAlignment.Stretch;
                        this.mainPanel.Children.Add(btn);   //ボタン
                        // A separator is only added between two buttons; with zero buttons the
                        // panel gets just the top and bottom lines, and with one button there is
                        // no separator.
                        if (i < (mainFunctionButtons.Count - 1)) {
                            Grid horizontalLine = new Grid();
                            horizontalLine.VerticalAlignment = VerticalAlignment.Stretch;
                            horizontalLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                            this.mainPanel.Children.Add(horizontalLine); //ボタン間線
                        }
                    }

                    Grid bottomLine = new Grid();
                    bottomLine.VerticalAlignment = VerticalAlignment.Stretch;
                    bottomLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                    this.mainPanel.Children.Add(bottomLine);  //下線
                });
                await action;
                AwaitHelper.WaitChangingStatus(action);
                action.Close();
            }).AsAsyncAction();
        }

        //ビュー状態に対応するメイン機能ボタンを更新する。
        private void updateMainFunctionButtons(EntranceMenuPage.startExperienceViewState nextState) {
            // Landscape sets each button's width to two thirds of buttonRow1's height and lets its
            // height follow the layout; for example, a 300-high row gives 200-wide buttons. The
            // edge lines are 100 wide and the separators 20. Portrait and Snap stretch the width
            // and set the height from contentGrid; for example, an 800-high grid gives 112 (14%)
            // in Portrait or 100 (12.5%) in Snap. The edge lines are 30 high and the separators
            // 20. Initializing changes nothing.
            if (nextState == EntranceMenuPage.startExperienceViewState.Landscape) {
                for (int i = 0; i < this.mainPanel.Children.Count; i++) {
                    UIElement child = this.mainPanel.Children[i];
                    SEButton button = child as SEButton;
                    if (button != null) {
                        button.Width = this.buttonRow1.ActualHeight * (2.0 / 3.0);
                        button.Height = double.NaN;
                    } else {
                        Grid line = child as Grid;
                        if (line != null) {
                            // Index 0 and the last index are the top and bottom lines added by
                            // initializeMainFunctionButtons; every other Grid is a separator.
                            if (i == 0) {
                                line.Width = 100d;
                                line.Height = double.NaN;
                            } else if (i == this.mainPanel.Children.Count - 1) {
                                line.Width = 100d;
                                line.Height = double.NaN;
                            } else {
                                line.Width = 20d;
                                line.Height = double.NaN;
                            }
                        }
                    }                        
                }
            } else if (nextState == EntranceMenuPage.startExperienceViewState.Portrait || nextState == EntranceMenuPage.startExperienceViewState.Snap) {
                for (int i = 0; i < this.mainPanel.Children.Count; i++) {
                    UIElement child = this.mainPanel.Children[i];
                    SEButton button = child as SEButton;
                    if (button != null) {
                        button.Width = double.NaN; //Grid.RowDefine（横）に合わせてStretchする
                        if (nextState == EntranceMenuPage.startExperienceViewState.Portrait) {
                            button.Height = this.contentGrid.ActualHeight * 0.14;
                        }
                        else if (nextState == EntranceMenuPage.startExperienceViewState.Snap) {
                            button.Height = this.contentGrid.ActualHeight * 0.125;
                        }
                    } else {
                        Grid line = child as Grid;
                        if (line != null) {
                            if (i == 0) {
                                line.Height = 30d;
                                line.Width = double.NaN;
                            } else if (i == this.mainPanel.Children.Count - 1) {
                                line.Height = 30d;
                                line.Width = double.NaN;
                            } else {
                                line.Height = 20d;
                                line.Width = double.NaN;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// mainPanelLのSizeChanged
        /// Landscape指定したMaxWidthによってボタンは消えることがあったためmainPanel一律指定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainPanelL_SizeChanged(object sender, SizeChangedEventArgs e) {
            // Both the landscape and the portrait panel forward to the same handler, so resizing
            // always acts on mainPanel whichever panel fired.
            this.mainPanel_SizeChanged(sender, e);
        }

        /// <summary>
        /// mainPanelPのSizeChanged
        /// Landscape指定したMaxWidthによってボタンは消えることがあったためmainPanel一律指定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainPanelP_SizeChanged(object sender, SizeChangedEventArgs e) {
            mainPanel_SizeChanged(sender, e);
        }

        /// <summary>
        /// mainPanelのSizeChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainPanel_SizeChanged(object sender, SizeChangedEventArgs e) {
            // Size changes during loading are ignored until a printer has been selected and a
            // visual state exists, so updateLayoutNoStateChange never sees a missing current state
            // from here.
            if (!this.initialized) return;
            if (this.startExperienceViewStates.CurrentState == null) return;

            lock (this.updateLock) {
                this.updateLayoutNoStateChange();
            }
        }
        /// <summary>
        /// ビューステートを変更しない場合の表示を更新する。
        /// </summary>
        private bool updateLayoutNoStateChange() {
            // Reapplies button sizes for the current state. It returns false, without touching
            // anything, when the state name is not an enum member or is Initializing, and true
            // after resizing.
            EntranceMenuPage.startExperienceViewState nextState;
            if (!Enum.TryParse<EntranceMenuPage.startExperienceViewState>(this.startExperienceViewStates.CurrentState.Name, out nextState)) return false;

            if (nextState == EntranceMenuPage.startExperienceViewState.Initializing)
                return false;

            this.updateMainFunctionButtons(nextState);

            return true;
        }

        /// <summary>
        /// The member names are used as visual state names both ways: updatePageLayout passes
        /// ToString to GoToState, and the handlers parse state names back with Enum.TryParse.
        /// updatePageLayout never produces Initializing.
        /// </summary>
        private enum startExperienceViewState {
            Initializing,
            Portrait,
            Landscape,
            Snap
        }

        /// <summary>
        /// Set from navigation and reset to Empty in both no-printer paths; it decides the title
        /// and which printer initializeSelectedPrinter creates.
        /// </summary>
        private EntranceMenuParameters initializeParameter;

        /// <summary>
        /// Written on a pool thread by initializeSelectedPrinter and cleared when no printers
        /// remain; every execute method except executeSupport reads it after the checks.
        /// </summary>
        private IIJPrinter selectedPrinter;

        /// <summary>
        /// Becomes true once initializeSelectedPrinter has run; it gates the resize paths that
        /// depend on the buttons existing.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Serializes button resizing between loading, visual state changes and panel size changes.
        /// </summary>
        private object updateLock = new object();

        private int progressRingShowingIntervalTime = 1000;   //ProgressRing表示遅延時間(ms)
    }
}
