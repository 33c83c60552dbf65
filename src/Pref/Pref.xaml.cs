/*
 * Builds a printer preferences page at run time from the parameter list that a PrintHelperClass
 * reads from the printer extension context, and keeps that page in step with the driver. After
 * navigation delivers the context, the page creates the helper and subscribes to the helper's
 * commit-completion event and to the print task's save request. On load, each shown parameter
 * whose control type is one of four known strings becomes a combo, radio, spin or toggle control
 * inside a per-group panel, paired with a hidden message control stored in its Tag. A user change
 * writes the value into the parameter information. When that feature lists conflictable features,
 * the page records them, shows the progress ring and commits. When the commit completes, those
 * features are rebuilt (with a conflict message where their selection moved), the remaining
 * features only refresh their interface, and the ring is hidden.
 */
using Selnevel.IJ.IJPU.CommonControl;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using Windows.ApplicationModel;
using Windows.Devices.Printers.Extensions;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリファレンス画面クラス
    /// </summary>
    public sealed partial class Pref : Page
    {
        /// <summary>
        /// ナビゲータから受け取ったプリファレンス情報
        /// </summary>
        private PrefParameters parameter;

        /// <summary>
        /// プリンタとのやり取りを行うHelperクラス
        /// </summary>
        private PrintHelperClass helper;

        /// <summary>
        /// プリンタのパラメータコントローラを表示するグループパネルの管理ディレクトリ
        /// </summary>
        private Dictionary<string, StackPanel> groupDictionary;

        /// <summary>
        /// プリンタのパラメータコントローラを管理するディレクトリ
        /// </summary>
        private Dictionary<string, Control> parameterControlDictionary;

        /// <summary>
        /// プリンタ拡張コンテキスト
        /// </summary>
        private object printerExtensionContext;

        /// <summary>
        /// プログレスリングのヘルパー
        /// </summary>
        private ProgressRingHelper progressRingHelper;

        /// <summary>
        /// 同時に更新すべきプリファレンスのノード名
        /// </summary>
        string[] conflictableFeatures = new string[0];

        /// <summary>
        /// 進捗リングの表示待機時間
        /// </summary>
        int progressShowingIntervalTime = 1000;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Pref()
        {
            // プリンタのパラメータコントローラを表示するグループパネルの管理ディレクトリ
            this.groupDictionary = new Dictionary<string, StackPanel>();

            // プリンタのパラメータコントローラを管理するディレクトリ
            this.parameterControlDictionary = new Dictionary<string, Control>();

            // 全体画面に遷移後に『App.Navigator.Navigated』イベントが発生するので購読する
            App.Navigator.Navigated += this.Navigator_Navigated;

            // イニシャライザを実行する
            this.InitializeComponent();

            // 表示テキストを設定する
            this.initializeText();

            // プログレスリングのヘルパーを作成
            this.progressRingHelper = new ProgressRingHelper(
                this.progressRing,
                this.rootGrid,
                this.progressShowingIntervalTime);
        }

        /// <summary>
        /// 表示テキストを設定する
        /// </summary>
        private void initializeText()
        {
            // バージョンボタンのテキストを設定する
            string versionButtonString = App.Resources.GetString("IDS_EXP_VER");

            this.versionButton.Text = versionButtonString;

            // コピーライトのテキストを設定する
            string copyrightString = App.Resources.GetString("IDS_COM_COPYRIGHT");

            this.copyrightTextBlock.Text = copyrightString;

            // AppManifestからバージョンを取得する
            PackageVersion version = Package.Current.Id.Version;

            string versionMessage = string.Format(
                    App.Resources.GetString("IDS_COM_VERSION"),
                version.Major + "." + version.Minor + "." + version.Build);

            this.versionTextBlock.Text = versionMessage;
        }

        /// <summary>
        /// ナビゲーション完了時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void Navigator_Navigated(object sender, NavigationEventArgs e)
        {
            // 別ページで起こったイベントを受けてしまわないように、登録解除
            App.Navigator.Navigated -= this.Navigator_Navigated;

            // ナビゲータから受け取った引数を解析
            PrefParameters parameterNavigated = e.Parameter as PrefParameters;

            // Any other navigation parameter, or null, leaves parameter, printerExtensionContext
            // and helper unassigned, and no event from the helper or the print task is subscribed.
            if (parameterNavigated != null)
            {
                // プリファレンス情報の保持
                this.parameter = parameterNavigated;

                // The context is kept in a field because it is needed twice: here to construct the
                // helper, and later in configuration_SaveRequested as the argument to
                // args.Request.Save.
                this.printerExtensionContext = parameterNavigated.TaskConfiguration.Configuration.PrinterExtensionContext;

                // A failure anywhere in this block is only logged. If the helper constructor
                // throws, helper stays null; if a later step throws, the helper exists but some
                // subscriptions are missing.
                try
                {
                    // Helperクラスのインスタンスを作成
                    this.helper = new PrintHelperClass(this.printerExtensionContext);

                    // プリンタからイベントを受け取る
                    this.helper.CompletedCommit += this.helper_CompletedCommit;

                    PrintTaskConfiguration configuration = this.parameter.TaskConfiguration.Configuration;

                    // This subscription is the only path in this page to args.Request.Save, so
                    // settings chosen on the page are stored only through
                    // configuration_SaveRequested.
                    configuration.SaveRequested += this.configuration_SaveRequested;

                }
                catch (Exception exception)
                {
                    Log.Logger.TheLogger.WriteLog("Pref.Navigator_Navigated() Error " + exception);
                }
            }
        }

        /// <summary>
        /// ドキュメント部数の入力チェック
        /// </summary>
        private void validateDocumentCopies()
        {
            // 一部のメンバーのみチェック
            IPrintingParameterInformation[] infos = this.helper.GetPrintingParameterInformations(new string[] { "JobCopiesAllDocuments" });

            // The helper is asked for just the JobCopiesAllDocuments feature, and the check goes
            // on only when exactly one entry comes back; with none, the save continues untouched.
            if (infos.Length == 1)
            {
                // コントローラ取得
                Control control;

                // The control exists only if updateView created it, which requires the feature to
                // have been shown with control type "spinbox" when the page was built or updated.
                if (this.parameterControlDictionary.TryGetValue("JobCopiesAllDocuments", out control))
                {
                    TextWithSpinControl spin = control as TextWithSpinControl;
                    // Only a spin control whose text is currently flagged as an error is reset; a
                    // valid entry is saved as it stands, without an extra commit.
                    if (spin != null && spin.IsTextError)
                    {
                        // イベント処理用のWaitHandle
                        using (ManualResetEvent ev = new ManualResetEvent(false))
                        {
                            // HelperクラスからのCommit応答受信時にWaitHandleを開放する
                            EventHandler<object> completed = (commitSender, commitArgs) =>
                            {
                                // This handler runs on whatever thread raises CompletedCommit, and
                                // its only job is to release the WaitOne below.
                                ev.Set();
                            };
                            // This handler is added alongside helper_CompletedCommit, so the same
                            // commit also triggers the page's normal post-commit refresh and ring
                            // hiding on the UI thread.
                            this.helper.CompletedCommit += completed;

                            TextWithSpinControlData data = spin.Data;

                            // Without data the value is not reset and no commit is made, so
                            // WaitOne is never reached and the handler is removed straight away.
                            if (data != null)
                            {
                                // 連絡しなおしのためConstraintを一旦クリア
                                data.Information.SetValue("1");

                                // 設定内容をプリンタドライバに反映し、完了まで待機
                                this.helper.Commit();
                                // Blocks the save thread until the handler above signals, so Save
                                // in configuration_SaveRequested runs only after the commit of the
                                // value 1 has completed.
                                ev.WaitOne();
                            }

                            // 破棄した WaitHandle を後の Commit で使わないよう購読を解除する
                            this.helper.CompletedCommit -= completed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 印刷設定の保存要求時の処理（バックグラウンドスレッドで呼ばれる）
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="args">イベントオブジェクト</param>
        private void configuration_SaveRequested(PrintTaskConfiguration sender, PrintTaskConfigurationSaveRequestedEventArgs args)
        {
            // The copies check must finish before Save, so that an invalid copy count is replaced
            // by 1 and committed to the driver before the settings are stored.
            Log.Logger.TheLogger.WriteLog("Pref.configuration_SaveRequested()");

            // ドキュメント部数の入力チェック（不正な入力はリセットしてCommitの完了まで待機する）
            this.validateDocumentCopies();

            // 設定内容をプリンタドライバに保存する
            args.Request.Save(this.printerExtensionContext);
        }

        /// <summary>
        /// 全体画面ロード時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // プリンタのパラメータコントローラを表示
            IPrintingParameterInformation[] parameter = this.helper.GetPrintingParameterInformations();

            // プリンタのパラメータコントローラの表示を更新
            this.updateView(parameter);
        }

        /// <summary>
        /// プリンタからのパラメータをログに出力する
        /// </summary>
        /// <param name="info">プリンタから受け取ったプリファレンス情報</param>
        private void logParam(IPrintingParameterInformation info)
        {
            // Builds a comma-terminated list: the features A and B give "A,B,", and an empty array
            // leaves the text empty.
            string conflictNameStr = string.Empty;
            foreach (string name in info.ConflictableFeatures)
            {
                conflictNameStr = conflictNameStr + name + ",";
            }

            string selected = string.Empty;

            // The selected value text is chosen as follows. A null value prints "null", and a
            // spinbox value prints through ToString. Any other control type is cast to
            // FeatureOptionInformation and prints its DisplayName.
            if (info.GetValue() == null)
            {
                selected = "null";
            }
            else if (string.Compare(info.ControlTypeString, "spinbox") == 0)
            {
                selected = info.GetValue().ToString();
            }
            else
            {
                selected = ((FeatureOptionInformation)info.GetValue()).DisplayName;
            }

            Log.Logger.TheLogger.WriteLog(
                "Name: {0} | DisplayName: {1} | GroupName: {2} | Selected: {3} | ControlType: {4} | ConflictableFeatures: {5}",
                info.Name,
                info.DisplayName,
                info.GroupName,
                selected,
                info.ControlTypeString,
                conflictNameStr);

            // Each option is logged with a zero-based index, so a feature with three options
            // prints Option0, Option1 and Option2.
            int optionIndex = 0;
            foreach (FeatureOptionInformation feature in info.GetFeatureOptions())
            {
                Log.Logger.TheLogger.WriteLog(
                    "  [Option{0}] Name: {1} | DisplayName: {2} | Constrained: {3} | ImageFileName: {4}",
                    optionIndex,
                    feature.Name,
                    feature.DisplayName,
                    feature.Constrained,
                    feature.ImageFileName);

                optionIndex++;
            }
        }

        /// <summary>
        /// プリンタのパラメータコントローラの表示を更新する
        /// </summary>
        /// <param name="parameters">プリンタから受け取ったパラメータ情報</param>
        private void updateView(IPrintingParameterInformation[] parameters)
        {
            // This method serves both the first build from Page_Loaded and the full updates of
            // conflictable features after a commit. Parameters whose ShouldShowControl is false
            // are skipped, so no control is created or changed for them.
            foreach (IPrintingParameterInformation parameter in parameters)
            {
                if (parameter.ShouldShowControl == true)
                {
                    // グループパネル取得、無い場合は新規生成
                    StackPanel groupPanel;
                    // Groups are created lazily in the order first seen, and createGroup appends
                    // each new group to mainPanel, so the group order on screen follows the order
                    // of the parameter array.
                    if (this.groupDictionary.TryGetValue(parameter.GroupName, out groupPanel) == false)
                    {
                        groupPanel = this.createGroup(parameter.GroupName);
                    }

                    Control control;
                    // The first time a feature name is seen, a new control is built for it. A name
                    // already in the dictionary is rebound to the fresh parameter instead, and
                    // that is the only path that shows a conflict message.
                    if (this.parameterControlDictionary.TryGetValue(parameter.Name, out control) == false)
                    {
                        // ControlTypeString is matched ordinally against four exact strings. Any
                        // other value leaves control null, so nothing is added or recorded, and a
                        // newly created group may then hold only its header.
                        if (string.CompareOrdinal(parameter.ControlTypeString, "select") == 0)
                        {
                            ComboControl combo = new ComboControl();
                            combo.SelectedItemChanged += this.comboControl_SelectedItemChanged;
                            ComboControlData data = new ComboControlData(parameter);
                            combo.SetDataContext(data);
                            control = combo;
                        }
                        else if (string.CompareOrdinal(parameter.ControlTypeString, "radio") == 0)
                        {
                            RadioControl radio = new RadioControl();
                            radio.SelectedItemChanged += this.radioControl_SelectedItemChanged;
                            RadioControlData data = new RadioControlData(parameter);
                            radio.SetDataContext(data);
                            control = radio;
                        }
                        else if (string.CompareOrdinal(parameter.ControlTypeString, "spinbox") == 0)
                        {
                            TextWithSpinControl spin = new TextWithSpinControl();
                            spin.CurrentValueChanged += this.spinControl_CurrentValueChanged;
                            spin.InputErrorFound += this.spinControl_InputErrorFound;
                            TextWithSpinControlData data = new TextWithSpinControlData(parameter);
                            spin.SetDataContext(data);
                            control = spin;
                        }
                        else if (string.CompareOrdinal(parameter.ControlTypeString, "toggleswitch") == 0)
                        {
                            ToggleSwitchControl toggle = new ToggleSwitchControl();
                            toggle.ValueChanged += this.toggleSwitchControl_ValueChanged;
                            ToggleSwitchControlData data = new ToggleSwitchControlData(parameter);
                            toggle.SetDataContext(data);
                            control = toggle;
                        }

                        // コントローラが正しく生成できていたら、メッセージコントローラとともに画面に追加する
                        if (control != null)
                        {
                            // The message control is added to the group before its owner, so it
                            // sits directly above the control. It stays collapsed until a range
                            // error or a conflict is shown.
                            MessageControl msg = new MessageControl();
                            msg.HorizontalAlignment = HorizontalAlignment.Stretch;
                            msg.Visibility = Visibility.Collapsed;

                            groupPanel.Children.Add(msg);

                            // メッセージ表示用にコントローラにTagでメッセージコントローラを設定する
                            control.Tag = msg;

                            control.Margin = new Thickness(0, 0, 0, 30);

                            // コントローラを管理ディレクトリに追加
                            this.parameterControlDictionary.Add(parameter.Name, control);

                            // 生成したコントロールを、むグループに追加
                            groupPanel.Children.Add(control);
                        }
                    }
                    else
                    {       // コントロールが取得できた場合
                        string oldParamName = string.Empty;
                        // updateParameterControl rebinds the existing control to the new parameter
                        // and reports whether the selection differs from the one shown before;
                        // only then is the previous value named in a conflict message.
                        if (this.updateParameterControl(parameter, control, out oldParamName))
                        {
                            this.showConflictMessage(oldParamName, control);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 競合メッセージ表示
        /// </summary>
        /// <param name="oldParamName">変更前項目名</param>
        /// <param name="control">コントロール</param>
        private void showConflictMessage(string oldParamName, Control control)
        {
            // メッセージ文言を取得
            string message = App.Resources.GetString("IDS_PRF_MSG_CONFLICT");

            // メッセージ文言の%1に変更前項目名を挿入
            message = message.Replace("%1", oldParamName);

            // I/Fにエラー表示
            MessageControl msgCtrl = control.Tag as MessageControl;

            // Without a MessageControl in the Tag, nothing is displayed and the conflict goes
            // unreported on screen.
            if (msgCtrl == null)
            {
                return;
            }

            // The message text becomes the message control's DataContext, and making the control
            // visible reveals it above its owner. clearAllErrorMessage collapses it again on the
            // next value change or input error.
            msgCtrl.DataContext = message;

            msgCtrl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// スピンコントロール入力エラー時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void spinControl_InputErrorFound(object sender, EventArgs e)
        {
            // エラーメッセージの消去
            this.clearAllErrorMessage();

            // イベント起動元情報取得
            TextWithSpinControl spin = sender as TextWithSpinControl;

            // Messages on other controls are cleared before this range error is shown, so at most
            // this one error is visible after the call.
            if (spin == null)
            {
                return;
            }

            TextWithSpinControlData data = spin.DataContext as TextWithSpinControlData;

            if (data != null)
            {
                // メッセージ文言に任意の数値を挿入
                string message = App.Resources.GetString("IDS_PRF_MSG_RANGEOVER");
                // For example, a range of 1 to 999 replaces %1 with "1" and %2 with "999" in the
                // IDS_PRF_MSG_RANGEOVER text.
                message = message.Replace("%1", data.MinValue.ToString());
                message = message.Replace("%2", data.MaxValue.ToString());

                // I/Fにエラー表示
                MessageControl msgCtrl = spin.Tag as MessageControl;

                if (msgCtrl == null)
                {
                    return;
                }

                msgCtrl.DataContext = message;
                msgCtrl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// プリファレンスのグループを生成する
        /// </summary>
        /// <param name="groupName">グループ名</param>
        /// <returns>生成したグループ</returns>
        private StackPanel createGroup(string groupName)
        {
            // グループパネル生成
            StackPanel groupPanel = new StackPanel();
            // The panel is registered first, so later parameters of the same group reuse it. This
            // method is called only after TryGetValue failed, so Add never meets a duplicate key
            // here.
            this.groupDictionary.Add(groupName, groupPanel);

            // メインパネルに追加
            this.mainPanel.Children.Add(groupPanel);

            // グループ名生成
            GroupHeaderControl group = new GroupHeaderControl();
            // The group name from the printer is used as a resource key to look up the header
            // text.
            group.DataContext = App.Resources.GetString(groupName);

            //グループヘッダのとき
            group.Margin = new Thickness(0, 0, 0, 30);

            // グループに追加
            groupPanel.Children.Add(group);

            // The caller then adds message and parameter controls beneath the header, in the order
            // the parameters arrive.
            return groupPanel;
        }

        /// <summary>
        /// トグルスイッチコントロール値更新時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void toggleSwitchControl_ValueChanged(object sender, FeatureOptionInformation e)
        {
            // イベント起動元情報取得
            Control control = sender as Control;

            // Like the other three value handlers, this one recovers the feature information from
            // the sender's DataContext, logs the change and forwards it to onValueChanged. A
            // sender or data of another type is ignored.
            if (control == null)
            {
                Log.Logger.TheLogger.WriteLog("Pref.toggle_ValueChanged() control==null");
                return;
            }

            ToggleSwitchControlData data = control.DataContext as ToggleSwitchControlData;

            if (data != null)
            {
                Log.Logger.TheLogger.WriteLog(
                    "Pref.toggle_ValueChanged() feature={0} value={1}",
                    data.Information.Name,
                    e.DisplayName);

                // The selected option object itself is passed on as the new value of the feature.
                this.onValueChanged(data.Information, e);
            }
        }

        /// <summary>
        /// スピンコントロール値更新時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">コントロール値</param>
        private void spinControl_CurrentValueChanged(object sender, int e)
        {
            // イベント起動元情報取得
            TextWithSpinControl control = sender as TextWithSpinControl;

            if (control == null)
            {
                Log.Logger.TheLogger.WriteLog("Pref.spin_ValueChanged() control==null");
                return;
            }

            TextWithSpinControlData data = control.DataContext as TextWithSpinControlData;

            if (data != null)
            {
                Log.Logger.TheLogger.WriteLog(
                    "Pref.spin_ValueChanged() feature={0} value={1}",
                    data.Information.Name,
                    e);

                // The spin value is passed as decimal text, so 3 becomes "3".
                this.onValueChanged(data.Information, e.ToString());
            }
        }

        /// <summary>
        /// ラジオボタンコントロール値更新時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">コントロール値</param>
        private void radioControl_SelectedItemChanged(object sender, FeatureOptionInformation e)
        {
            // イベント起動元情報取得
            Control control = sender as Control;

            if (control == null)
            {
                Log.Logger.TheLogger.WriteLog("Pref.radio_ValueChanged() control==null");
                return;
            }

            RadioControlData data = control.DataContext as RadioControlData;

            if (data != null)
            {
                Log.Logger.TheLogger.WriteLog(
                    "Pref.radio_ValueChanged() feature={0} value={1}",
                    data.Information.Name,
                    e.DisplayName);

                // As with the toggle, the chosen FeatureOptionInformation itself becomes the new
                // value.
                this.onValueChanged(data.Information, e);
            }
        }

        /// <summary>
        /// コンボボックスコントロール値更新時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">コントロール値</param>
        private void comboControl_SelectedItemChanged(object sender, object e)
        {
            // イベント起動元情報取得
            Control control = sender as Control;

            if (control == null)
            {
                Log.Logger.TheLogger.WriteLog("Pref.combo_ValueChanged() control==null");
                return;
            }

            ComboControlData data = control.DataContext as ComboControlData;

            if (data != null)
            {
                // The combo value may be null. It is cast only for the log text, and it is passed
                // unchanged, null included, to onValueChanged.
                string dispName = e == null ? "null" : ((FeatureOptionInformation)e).DisplayName;
                Log.Logger.TheLogger.WriteLog(
                    "Pref.combo_ValueChanged() feature={0} value={1}",
                    data.Information.Name,
                    dispName);

                this.onValueChanged(data.Information, e);
            }
        }

        /// <summary>
        /// 表示中のエラーメッセージを全て消去する
        /// </summary>
        private void clearAllErrorMessage()
        {
            // Collapses the message of each registered control, which hides both range errors and
            // conflict messages.
            foreach (Control control in this.parameterControlDictionary.Values)
            {
                MessageControl msgCtrl = control.Tag as MessageControl;

                if (msgCtrl != null && msgCtrl.Visibility == Visibility.Visible)
                {
                    msgCtrl.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 設定値変更イベント
        /// </summary>
        /// <param name="info">プリファレンス情報</param>
        /// <param name="value">設定値</param>
        private void onValueChanged(IPrintingParameterInformation info, object value)
        {
            // エラーメッセージの消去
            this.clearAllErrorMessage();

            // 値を設定
            if (info.SetValue(value) == false)
            {
                // A rejected value stops here, after messages were already cleared: no
                // conflictable names are recorded and no commit is made.
                return;
            }

            // Only features that declare conflictable features commit at once. A change to any
            // other feature only updates its information object here, and no Commit is sent from
            // this method.
            if (info.ConflictableFeatures.Length != 0)
            {
                // The list is stored for helper_CompletedCommit, which uses it to choose the
                // features to rebuild and then resets it to empty. A second change before
                // completion replaces the list.
                this.conflictableFeatures = info.ConflictableFeatures;

                // プログレスを表示
                this.progressRingHelper.ShowProgressRing();

                // プリンタに変更通知
                if (this.helper.Commit() == false)
                {
                    Log.Logger.TheLogger.WriteLog("[ERROR] OnValueChanged() ---- Commit Failed.");
                }
            }
        }

        /// <summary>
        /// プリンタからのイベント受信処理
        /// </summary>
        /// <param name="sender">イベント送出先</param>
        /// <param name="e">イベントオブジェクト</param>
        private async void helper_CompletedCommit(object sender, object e)
        {
            // This handler is raised for each completed commit, including the one from
            // validateDocumentCopies, and it may arrive off the UI thread, so all view work goes
            // through the Dispatcher.
            Log.Logger.TheLogger.WriteLog("Pref.helper_CompletedCommit()");

            // 制約の変更があるフィーチャー名を取得
            string[] fullUpdateTargetFeatureNames;
            // The recorded names are copied to a local variable and the field is reset before
            // dispatching, so each list is used by one completion only. A null field is treated as
            // no names.
            if (this.conflictableFeatures == null)
            {
                fullUpdateTargetFeatureNames = new string[0];
            }
            else
            {
                fullUpdateTargetFeatureNames = this.conflictableFeatures;
            }

            // 同時更新フィーチャーネームの初期化
            this.conflictableFeatures = new string[0];

            try
            {
                // 非表示項目の更新は画面表示更新不使用なので、現状を引き継ぎ項目の表示/非表示等を実行する
                ManualResetEvent ev = new ManualResetEvent(false);
                // The split works like this. If the helper reports features A, B and C and the
                // recorded names are [B], then B is rebuilt through updateView while A and C only
                // get an interface refresh.
                IAsyncAction action = this.Dispatcher.RunAsync(
                    CoreDispatcherPriority.Normal,
                    delegate
                    {
                        try
                        {
                            // 更新対象外のフィーチャー名を抽出
                            List<string> fullFeatureNames = new List<string>(this.helper.GetFeaturesName());
                            foreach (string name in fullUpdateTargetFeatureNames)
                            {
                                // Remove drops the first matching name and ignores names that are
                                // not in the list.
                                fullFeatureNames.Remove(name);
                            }

                            this.updateFeatures(fullUpdateTargetFeatureNames, fullFeatureNames.ToArray());
                        }
                        catch (Exception exception)
                        {
                            Log.Logger.TheLogger.WriteLog("[ERROR] updateFeatures \r\n" + exception);
                        }
                        finally
                        {
                            // The event is set in finally, so the WaitOne below returns even when
                            // updateFeatures throws.
                            ev.Set();
                        }
                    });

                // スレッドが終了するのを待つ
                await action;
                AwaitHelper.WaitChangingStatus(action);
                action.Close();
                // The wait on ev after awaiting the action ensures the method continues only once
                // the delegate's finally block has run.
                ev.WaitOne();
                ev.Dispose();
                ev = null;

                // プログレスリングを非表示にする
                IAsyncAction hideAction = this.Dispatcher.RunAsync(
                    CoreDispatcherPriority.Normal,
                    new DispatchedHandler(this.HideProgressRing));
                // The ring is hidden on the UI thread after the update, also when updateFeatures
                // failed, because that exception was caught inside the delegate.
                await hideAction;
                AwaitHelper.WaitChangingStatus(hideAction);
                hideAction.Close();
            }
            catch (Exception exception)
            {
                // Errors from dispatching or awaiting are logged here. Because the method is async
                // void, nothing is rethrown to the helper that raised the event.
                Log.Logger.TheLogger.WriteLog("[ERROR] " + exception);
            }
        }

        /// <summary>
        /// 更新が必要なコントロールを取得し、parameterControlDictionaryを再設定する
        /// </summary>
        /// <param name="fullUpdateFeatureNames">全体更新フィーチャー名群</param>
        /// <param name="updateFeatureNames">部分更新フィーチャー名群</param>
        private void updateFeatures(string[] fullUpdateFeatureNames, string[] updateFeatureNames)
        {
            // プリンタからパラメータ情報を取得
            IPrintingParameterInformation[] fullUpdateParameters = this.helper.GetPrintingParameterInformations(fullUpdateFeatureNames);

            // Both parameter lists are fetched from the helper before anything on screen changes.
            // The interface refresh runs before the full update, which may add controls or show
            // conflict messages.
            IPrintingParameterInformation[] updateParameters = this.helper.GetPrintingParameterInformations(updateFeatureNames);

            // 既存のコントーラーのインターフェイスを更新する 
            this.updateInterfaces(updateParameters);

            // パラメータ情報を使って、プリファレンス画面を更新する
            this.updateView(fullUpdateParameters);
        }

        /// <summary>
        /// コントロールのインターフェイスを更新
        /// </summary>
        /// <param name="parameters">コントロール情報群</param>
        private void updateInterfaces(IPrintingParameterInformation[] parameters)
        {
            // Only controls that already exist in a known group are touched. Unknown groups or
            // names are skipped rather than created, and no conflict message is shown from here.
            foreach (IPrintingParameterInformation parameter in parameters)
            {
                if (parameter.ShouldShowControl == true)
                {
                    // グループパネル取得、無い場合は対象外
                    StackPanel groupPanel;
                    if (this.groupDictionary.TryGetValue(parameter.GroupName, out groupPanel) == false)
                    {
                        continue;
                    }

                    Control control;
                    if (this.parameterControlDictionary.TryGetValue(parameter.Name, out control) == false)
                    {
                        continue;
                    }

                    // Controls that do not implement IPreferenceControl are left as they are.
                    IPreferenceControl preferenceControl = control as IPreferenceControl;
                    if (preferenceControl != null)
                    {
                        preferenceControl.UpdateInterface(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// プリファレンスコントロールの設定値の更新を確認する
        /// </summary>
        /// <param name="parameter">プリファレンス情報</param>
        /// <param name="control">プリファレンスコントロール</param>
        /// <param name="oldParamName">変更前の項目名</param>
        /// <returns>結果</returns>
        private bool updateParameterControl(IPrintingParameterInformation parameter, Control control, out string oldParamName)
        {
            // The result starts as changed with an empty old name. A branch sets it to false only
            // when both old and new values are known and compare equal, so when either side is
            // unavailable it stays true and the message names no previous value.
            oldParamName = string.Empty;
            bool isChanged = true;

            if (control is ComboControl)
            {
                ComboControl combo = control as ComboControl;
                ComboControlData data = combo.DataContext as ComboControlData;
                FeatureOptionInformation selected = parameter.GetValue() as FeatureOptionInformation;

                if (data != null)
                {
                    FeatureOptionInformation selectedInOld = combo.SelectedItem as FeatureOptionInformation;
                    Log.Logger.TheLogger.WriteLog(
                        "Pref.updateParameterControl() Combo: newSelected={0} oldSelected={1}",
                        selected?.Name,
                        selectedInOld?.Name);

                    // A result of 0 from FeatureOptionInformation.Compare counts as unchanged.
                    // Otherwise the display name of the option shown before the update becomes the
                    // old name used in the conflict message.
                    if (FeatureOptionInformation.Compare(parameter, selected, selectedInOld) == 0)
                    {
                        isChanged = false;
                    }
                    else
                    {
                        // 変更前の項目名を取得
                        oldParamName = selectedInOld.DisplayName;
                        isChanged = true;
                    }
                }

                // The combo gets new data built from the current parameter whether or not the
                // selection changed, so its bound data always comes from the fresh parameter.
                ComboControlData newData = new ComboControlData(parameter);
                combo.SetDataContext(newData);
            }
            else if (control is RadioControl)
            {
                RadioControl radio = control as RadioControl;
                RadioControlData data = radio.DataContext as RadioControlData;

                if (data != null)
                {
                    FeatureOptionInformation selected = parameter.GetValue() as FeatureOptionInformation;
                    // The previous value is read from the control's current selection, before the
                    // data is updated below.
                    FeatureOptionInformation selectedInOld = radio.SelectedItem;

                    Log.Logger.TheLogger.WriteLog(
                        "Pref.updateParameterControl() radio: newSelected={0} oldSelected={1}",
                        selected?.Name,
                        selectedInOld?.Name);

                    if (FeatureOptionInformation.Compare(parameter, selected, selectedInOld) == 0)
                    {
                        isChanged = false;
                    }
                    else
                    {
                        // 変更前の項目名を取得
                        oldParamName = selectedInOld.DisplayName;
                        isChanged = true;
                    }
                }

                // Unlike the other branches, the radio control keeps its data object and updates
                // it in place instead of receiving a new one.
                data.UpdateData(parameter);
            }
            else if (control is TextWithSpinControl)
            {
                TextWithSpinControl spin = control as TextWithSpinControl;
                TextWithSpinControlData data = spin.DataContext as TextWithSpinControlData;

                if (data != null)
                {
                    string selected = parameter.GetValue() as string;
                    string selectedInOld = spin.CurrentValue;

                    Log.Logger.TheLogger.WriteLog(
                        "Pref.updateParameterControl() spin: newSelected={0} oldSelected={1}",
                        selected,
                        selectedInOld);

                    if (selected != null && selectedInOld != null)
                    {
                        // Spin values are compared as strings with an ordinal comparison, so "10"
                        // and "010" count as different, and the shown text itself becomes the old
                        // name.
                        if (string.CompareOrdinal(selected, selectedInOld) == 0)
                        {
                            isChanged = false;
                        }
                        else
                        {
                            // 変更前の項目名を取得
                            oldParamName = selectedInOld;
                            isChanged = true;
                        }
                    }
                }

                // The spin control is rebound to new data even when the value is unchanged, so its
                // range and value come from the fresh parameter.
                TextWithSpinControlData newData = new TextWithSpinControlData(parameter);
                spin.SetDataContext(newData);
            }
            else if (control is ToggleSwitchControl)
            {
                ToggleSwitchControl toggle = control as ToggleSwitchControl;
                ToggleSwitchControlData data = toggle.DataContext as ToggleSwitchControlData;

                if (data != null)
                {
                    FeatureOptionInformation selected = parameter.GetValue() as FeatureOptionInformation;
                    // The toggle's previous option is taken from SelectedOption before the control
                    // is rebound below.
                    FeatureOptionInformation selectedInOld = toggle.SelectedOption;

                    Log.Logger.TheLogger.WriteLog(
                        "Pref.updateParameterControl() radio: newSelected={0} oldSelected={1}",
                        selected?.Name,
                        selectedInOld?.Name);

                    if (FeatureOptionInformation.Compare(parameter, selected, selectedInOld) == 0)
                    {
                        isChanged = false;
                    }
                    else
                    {
                        // 変更前の項目名を取得
                        oldParamName = selectedInOld.DisplayName;
                        isChanged = true;
                    }
                }

                ToggleSwitchControlData newData = new ToggleSwitchControlData(parameter);
                toggle.SetDataContext(newData);
            }

            // A return value of true tells updateView to show the conflict message, naming
            // oldParamName as the value that was replaced.
            return isChanged;
        }

        /// <summary>
        /// プログレスリングを非表示にする
        /// </summary>
        private void HideProgressRing()
        {
            // This method is invoked through the Dispatcher from helper_CompletedCommit, so the
            // ring is always changed on the UI thread.
            this.progressRingHelper.HideProgressRing();
        }

        /// <summary>
        /// バージョンボタン押下時のフライアウトイベント
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void VersionButton_Tapped(object sender, EventArgs e)
        {
            this.versionFlyout.ShowAt(this.versionButton);
        }
    }
}
