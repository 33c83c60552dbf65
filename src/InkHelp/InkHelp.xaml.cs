/*
 * Displays an ink help HTML page chosen by printer model, ink head region and UI language, and
 * returns to the page it was opened from. InkHelpParameters is a read-only carrier for those
 * inputs. The page subscribes to App.Navigator.Navigated in its constructor, takes the parameter
 * from the first navigation and unsubscribes. Loaded then uses that parameter to set the title,
 * resolve the HTML file (falling back to English), load it into the web view and choose a visual
 * state. Navigated must deliver an InkHelpParameters before Loaded and the back button run,
 * because both dereference it.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Selnevel.IJ.IJPU.V1;

namespace Selnevel.IJ.IJPU.InkHelp
{
    /// <summary>
    /// 初期化パラメタークラスです
    /// </summary>
    sealed class InkHelpParameters
    {
        /// <summary>
        /// モデル名
        /// </summary>
        private string modelName = string.Empty;

        /// <summary>
        /// プリンターアイコン名
        /// </summary>
        private string printerIconName = string.Empty;

        /// <summary>
        /// ヘッド領域
        /// </summary>
        private InkHeadRegion headRegion;

        /// <summary>
        /// 遷移元
        /// </summary>
        private PreviousPage page = PreviousPage.Unknown;

        /// <summary>
        /// 遷移元に渡す引数
        /// </summary>
        private object previousPageOption;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="modelName">モデル名</param>
        /// <param name="printerIconName">プリンターアイコン名</param>
        /// <param name="headRegion">ヘッド領域</param>
        /// <param name="previousPage">遷移元</param>
        /// <param name="previousPageOption">遷移元に渡す引数</param>
        public InkHelpParameters(
            string modelName,
            string printerIconName,
            InkHeadRegion headRegion,
            PreviousPage previousPage,
            object previousPageOption)
        {
            // The values are stored as given, with no null checks. The field initializers above
            // are always overwritten here.
            this.modelName = modelName;
            this.printerIconName = printerIconName;
            this.headRegion = headRegion;
            this.page = previousPage;
            this.previousPageOption = previousPageOption;
        }

        /// <summary>
        /// モデル名を取得します
        /// </summary>
        public string ModelName
        {
            get
            {
                return this.modelName;
            }
        }

        /// <summary>
        /// プリンターアイコン名を取得します
        /// </summary>
        public string PrinterIconName
        {
            get
            {
                return this.printerIconName;
            }
        }

        /// <summary>
        /// ヘッド領域を取得します
        /// </summary>
        public InkHeadRegion InkHeadRegion
        {
            get
            {
                return this.headRegion;
            }
        }

        /// <summary>
        /// 遷移元を取得します
        /// </summary>
        public PreviousPage PreviousPage
        {
            get
            {
                return this.page;
            }
        }

        /// <summary>
        /// 遷移元に渡す引数を取得します
        /// </summary>
        public object PreviousPageOption
        {
            get
            {
                return this.previousPageOption;
            }
        }
    }

    /// <summary>
    /// A basic page that provides characteristics common to most applications.
    /// </summary>
    public sealed partial class InkHelp : Page
    {
        /// <summary>
        /// データモデル
        /// </summary>
        private Windows.Foundation.Collections.PropertySet defaultViewModel = new Windows.Foundation.Collections.PropertySet();

        /// <summary>
        /// 初期化パラメーターデータ
        /// </summary>
        private InkHelpParameters initializeParameter;

        /// <summary>
        /// Initializes a new instance of the <see cref="InkHelp"/> class.
        /// </summary>
        public InkHelp()
        {
            // The handler is attached before InitializeComponent, so the parameter from the
            // navigation that creates this page is caught.
            App.Navigator.Navigated += new EventHandler<NavigationEventArgs>(this.Navigator_Navigated);
            this.InitializeComponent();
        }

        /// <summary>
        /// Nameof the view model.
        /// </summary>
        public PropertySet DefaultViewModel
        {
            get { return this.defaultViewModel; }
        }

        /// <summary>
        /// ナビゲーター画面遷移
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ナビゲーションデータ</param>
        private void Navigator_Navigated(object sender, NavigationEventArgs e)
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. Unsubscribing here means only the first navigation's parameter is kept.
            App.Navigator.Navigated -= new EventHandler<NavigationEventArgs>(this.Navigator_Navigated);

            // If the parameter is not an InkHelpParameters, this becomes null, and Loaded and the
            // back button would then throw NullReferenceException.
            this.initializeParameter = e.Parameter as InkHelpParameters;
        }

        /// <summary>
        /// Handles the Loaded event of the pageRoot control.
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // These subscriptions are undone in pageRoot_Unloaded, so repeated loads do not stack
            // handlers.
            Windows.UI.Xaml.Window.Current.SizeChanged += this.Current_SizeChanged;
            this.backButton.Click += this.backButton_Click;

            pageTitle.Text = this.initializeParameter.PrinterIconName;

            // The culture string from resources serves both as the lookup key for InkHelpHelper
            // and as the folder name in the URL.
            string culture = App.Resources.GetString("IDS_COM_LANGUAGE");

            string urlFile = Selnevel.IJ.IJPU.V1.InkHelpHelper.GetInkHelpPageUrl(this.initializeParameter.ModelName, this.initializeParameter.InkHeadRegion, culture);

            // An empty result means there is no help file for this culture, so the lookup is
            // repeated with English.
            if (string.Compare(urlFile, String.Empty) == 0)
            {
                // カルチャ対応ファイルがなかった場合は英語を表示する
                culture = "English";
                urlFile = Selnevel.IJ.IJPU.V1.InkHelpHelper.GetInkHelpPageUrl(this.initializeParameter.ModelName, this.initializeParameter.InkHeadRegion, culture);
            }

            string url = "ms-appx-web:///InkHelp/html/" + culture + "/" + urlFile;
            this.htmlView.Source = new Uri(url);

            // The visual state is applied once on load; after that, Current_SizeChanged reapplies
            // it whenever the window resizes.
            this.layoutChange();
        }

        /// <summary>
        /// レイアウトの変更
        /// </summary>
        private void layoutChange()
        {
            // A square or wider window gets Landscape at any width, including below 1024; only a
            // taller-than-wide window gets Portrait. For example, 1366x768 is Landscape and
            // 768x1024 is Portrait.
            if (Windows.UI.Xaml.Window.Current.Bounds.Width >= Windows.UI.Xaml.Window.Current.Bounds.Height)
            {
                if (Windows.UI.Xaml.Window.Current.Bounds.Width < 1024)
                {
                    Windows.UI.Xaml.VisualStateManager.GoToState(this, "Landscape", true);
                }
                else
                {
                    Windows.UI.Xaml.VisualStateManager.GoToState(this, "Landscape", true);
                }
            }
            else
            {
                Windows.UI.Xaml.VisualStateManager.GoToState(this, "Portrait", true);
            }
        }

        /// <summary>
        /// サイズ変更
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void Current_SizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e)
        {
            this.layoutChange();
        }

        /// <summary>
        /// 戻るボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private async void backButton_Click(object sender, RoutedEventArgs e)
        {
            // 遷移元のページへ戻る
            if (this.initializeParameter.PreviousPage ==
                PreviousPage.StartExperience)
            {
                // Only StartExperience and Notification have a destination; for any other
                // PreviousPage, the button does nothing.
                await App.Navigator.NavigateToStartExperience();
            }
            else if (this.initializeParameter.PreviousPage ==
                PreviousPage.Notification)
            {
                // The printer icon name and model name from the initial parameters are passed back
                // to the status page.
                App.Navigator.NavigateToPrinterStatus(
                    this.initializeParameter.PrinterIconName,
                    false,
                    this.initializeParameter.ModelName);
            }
        }

        /// <summary>
        /// Handles the Unloaded event of the pageRoot control.
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            // Loaded で登録したイベントを解除する
            Windows.UI.Xaml.Window.Current.SizeChanged -= this.Current_SizeChanged;
            // Detaching here balances pageRoot_Loaded, so the page does not keep receiving window
            // size events after it leaves the visual tree.
            this.backButton.Click -= this.backButton_Click;
        }
    }
}
