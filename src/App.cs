using Selnevel.IJ.IJPU.IJPU_XamlTypeInfo;

using System.CodeDom.Compiler;
using System.Diagnostics;
using System;
using System.Runtime.InteropServices.WindowsRuntime;

using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using System.Runtime.CompilerServices;

using Selnevel.IJ.IJPU;
using Selnevel.IJ.IJPU.Log;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.ApplicationSettings;
using Windows.UI.Popups;


namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 既定の Application クラスに対する、アプリケーション ロジックを補完します。
    /// </summary>
    public sealed class App : Application, IComponentConnector, IXamlMetadataProvider
    {
        /// <summary>
        /// Resourcesデータ
        /// </summary>
        internal static ResourceLoader Resources
        {
            get { return App.resources; }
        }
        private static ResourceLoader resources;


        /// <summary>
        /// 画面遷移を行うナビゲーター
        /// </summary>
        internal static IJPUNavigator Navigator
        {
            get { return App.navigator; }
        }
        private static IJPUNavigator navigator;

        private static string policyKey = "PrivacyPolicy";
        private static string policyPageUri = "http://support.example/rd2.cgi?FNC=IJPU_PP_LAT&OSV=W&CTV=1.0";
        private bool eventRegistered = false;

        [GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private bool _contentLoaded;

        private IJPU_XamlTypeInfo.XamlTypeInfoProvider _provider;

        /// <summary>
        /// 単一アプリケーション オブジェクトを初期化します。これは、実行される作成したコードの
        /// 最初の行であるため、main() または WinMain() と論理的に等価です。
        /// </summary>
        public App()
        {
            Logger.TheLogger.InitializeLogger("IJPULog.txt", (1024 * 1024 * 4), 1);
            Logger.TheLogger.WriteLog(string.Format("Application started. [ Version={0}.{1}.{2}.{3}]", Windows.ApplicationModel.Package.Current.Id.Version.Major, Windows.ApplicationModel.Package.Current.Id.Version.Minor, Windows.ApplicationModel.Package.Current.Id.Version.Build, Windows.ApplicationModel.Package.Current.Id.Version.Revision));
            resources = ResourceLoader.GetForViewIndependentUse();
            navigator = new IJPUNavigator();
            this.InitializeComponent();
            this.Suspending += OnSuspending;
        }

        /// <summary>
        /// アプリケーションが通常の方法で起動されたときに呼び出されます。
        /// 他のエントリ ポイントは、アプリケーションが特定のファイルを開くために起動されるときに使用されます。
        /// </summary>
        /// <param name="e">起動要求とプロセスの詳細を表示します。</param>
        protected async override void OnLaunched(LaunchActivatedEventArgs e)
        {
            int logstopWatchKey = Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("App.OnLaunched started");
            initializePrivacyPolicySetting();
            await Navigator.NavigateInLaunching(e);
            Logger.TheLogger.WriteLog("App.OnLaunched finished", logstopWatchKey, LogStopwatchFlag.STOP | LogStopwatchFlag.OUTPUT);
        }

        private void initializePrivacyPolicySetting()
        {
            if (!eventRegistered)
            {
                SettingsPane settingsPane = SettingsPane.GetForCurrentView();
                settingsPane.CommandsRequested += App_CommandsRequested;
                eventRegistered = true;
            }
        }

        private void App_CommandsRequested(SettingsPane sender, SettingsPaneCommandsRequestedEventArgs args)
        {
            var applicationCommands = args.Request.ApplicationCommands;
            UICommandInvokedHandler handler = new UICommandInvokedHandler(App_OnSettingsCommand);
            var label = Resources.GetString("IDS_SET_PRIVACYPOLICY_TITLE"); // プライバシーポリシー
            var command = new SettingsCommand(policyKey, label, handler);

            applicationCommands.Add(command);
        }

        private void App_OnSettingsCommand(IUICommand command)
        {
            var key = command.Id as string;
            if (key == null)
            {
                return;
            }

            if (string.CompareOrdinal(policyKey, key) == 0)
            {
                // プライバシーポリシーを開く
                ApplicationLauncher.LaunchWebBrowser(new Uri(policyPageUri));
            }
        }

        /// <summary>
        /// Activatedイベント。
        /// </summary>
        /// <param name="args">起動された時に呼ばれた引数</param>
        protected override void OnActivated(Windows.ApplicationModel.Activation.IActivatedEventArgs args)
        {
            Navigator.NavigateInActivated(args as Windows.ApplicationModel.Activation.PrintTaskSettingsActivatedEventArgs);
        }

        /// <summary>
        /// アプリケーションの実行が中断される際に呼び出されます。
        /// アプリケーションがメモリの内容をそのままにして終了するか、
        /// メモリの内容を破棄するかを問わず、アプリケーションの状態が保存される
        /// 時点になります。
        /// </summary>
        /// <param name="sender">Suspend 要求がどこで発信されたのかの見極めは不要です。</param>
        /// <param name="e">Suspend 要求に関する詳細を表示します。</param>
        private void OnSuspending(object sender, Windows.ApplicationModel.SuspendingEventArgs e)
        {
            var deferral = e.SuspendingOperation.GetDeferral();

            Selnevel.IJ.IJPU.Log.Logger.TheLogger.FinalizeLogger();

            deferral.Complete();
        }



        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///App.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        [GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [DebuggerNonUserCode]
        public void Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
        /// <summary>
        /// GetXamlType(Type)
        /// </summary>
        public Windows.UI.Xaml.Markup.IXamlType GetXamlType(Type type)
        {
            if (_provider == null)
            {
                _provider = new IJPU_XamlTypeInfo.XamlTypeInfoProvider();
            }

            return _provider.GetXamlTypeByType(type);
        }

        /// <summary>
        /// GetXamlType(String)
        /// </summary>
        public Windows.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            if (_provider == null)
            {
                _provider = new IJPU_XamlTypeInfo.XamlTypeInfoProvider();
            }

            return _provider.GetXamlTypeByName(fullName);
        }

        /// <summary>
        /// GetXmlnsDefinitions()
        /// </summary>
        public Windows.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return new Windows.UI.Xaml.Markup.XmlnsDefinition[0];
        }

    }
}
