/*
 * A page that lets the user pick one of the installed printers from a combo box and then opens
 * that printer's menu page. The constructor subscribes once to the shared navigator's Navigated
 * event to capture the PrinterSelectionParameters, and the Loaded handler relies on them already
 * being set. Loaded fills the list asynchronously and preselects the earlier printer by icon name,
 * or else the first entry. It then sets the back-button and orientation visual states. A window
 * SizeChanged handler is added in Loaded and removed in Unloaded to keep the orientation state
 * current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using System.Collections;

using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;


namespace Selnevel.IJ.IJPU.StartExperience
{
    internal sealed partial class PrinterSelectionPage : Page
    {
        /// <summary>
        /// Member names must match the state names in the orientationStates group, because current
        /// names are parsed with Enum.TryParse and new states are entered through ToString.
        /// </summary>
        private enum printerSelectionViewState
        {
            Portrait,
            Landscape
        }

        /// <summary>
        /// Member names must match the state names in the backModeStates group; BackEnabled is
        /// chosen only when the parameters carry an already selected printer.
        /// </summary>
        private enum backModeState
        {
            BackEnabled,
            BackDisabled
        }

        /// <summary>
        /// Wraps a proxy so the combo box displays its PrinterIconName through ToString.
        /// </summary>
        class comboItem
        {
            IJPrinterProxy proxy;
            public comboItem(IJPrinterProxy proxy)
            {
                this.proxy = proxy;
            }

            public IJPrinterProxy PrinterProxy
            {
                get { return this.proxy; }
            }

            public override string ToString()
            {
                return this.proxy.PrinterIconName;
            }
        }



        /// <summary>
        /// Set by Navigator_Navigated and dereferenced in Loaded and the back button handler.
        /// </summary>
        private PrinterSelectionParameters parameters;
        /// <summary>
        /// Bound as the combo box ItemsSource, so adding or clearing items updates the list shown.
        /// </summary>
        private ObservableCollection<comboItem> itemList;

        public PrinterSelectionPage()
        {
            // The handler removes itself, so only the first navigation after construction sets the
            // parameters.
            App.Navigator.Navigated += Navigator_Navigated;

            itemList = new ObservableCollection<comboItem>();

            this.InitializeComponent();
            // Assigned after InitializeComponent, which creates the combo box field.
            this.printerSelectionCombobox.ItemsSource = this.itemList;

            this.initializeStrings();

            this.okButton.Click += okButton_Click;
        }

        private void Navigator_Navigated(object sender, NavigationEventArgs e)
        {
            // Unsubscribing first keeps later navigations of the shared navigator from overwriting
            // this page's parameters.
            App.Navigator.Navigated -= this.Navigator_Navigated;
            this.parameters = e.Parameter as PrinterSelectionParameters;
            if (this.parameters == null)
            {
                // A missing or wrongly typed parameter fails here instead of as a null dereference
                // in Loaded.
                throw new InvalidOperationException();
            }
        }

        private void initializeStrings()
        {
            this.appTitle.Text = App.Resources.GetString("IDS_EXP_APPNAME");
            this.pageTitle.Text = App.Resources.GetString("IDS_EXP_MODEL");
            this.printerSelectionText.Text = App.Resources.GetString("IDS_EXP_MODEL_SELECT");
            this.okButton.Content = App.Resources.GetString("IDS_EXP_OK");
        }



        private void updateOkButtonStatus()
        {
        }


        private async void pageRoot_Loaded(Object sender, RoutedEventArgs e)
        {
            var window = Windows.UI.Xaml.Window.Current;
            window.SizeChanged += this.window_SizeChanged;
            // Selection below needs the filled list, so it waits for loading to finish.
            await this.initializeItemList();

            if (this.parameters.SelectedPrinter != null)
            {
                foreach (var item in this.itemList)
                {
                    // Compared ordinally by icon name and the loop stops at the first match, so of
                    // two proxies sharing a name the earlier one is selected.
                    if (String.CompareOrdinal(item.PrinterProxy.PrinterIconName, this.parameters.SelectedPrinter.PrinterIconName) == 0)
                    {
                        this.printerSelectionCombobox.SelectedItem = item;
                        break;
                    }
                }
            }

            // Still -1 when there was no earlier printer or no name matched; with an empty list
            // nothing gets selected and OK does nothing.
            if (this.printerSelectionCombobox.SelectedIndex == -1)
            {
                if (this.printerSelectionCombobox.Items.Count > 0)
                {
                    this.printerSelectionCombobox.SelectedIndex = 0;
                }
            }

            // The first layout uses the page's own size; later changes come from the window size
            // event.
            this.updatePageLayout(this.ActualWidth, this.ActualHeight, this.parameters.SelectedPrinter);
        }

        private void window_SizeChanged(Object sender, WindowSizeChangedEventArgs e)
        {
            this.updateOrientationViewState(e.Size.Width, e.Size.Height);
        }

        private async Task initializeItemList()
        {
            // Clearing first keeps a repeated load from duplicating entries.
            this.itemList.Clear();

            var factory = new IJPrinterFactory();
            var task = factory.FindInstalledPrinterProxies();
            IList<IJPrinterProxy> list = await task;
            // The finished operation is handed to AwaitHelper and closed before its results are
            // used.
            AwaitHelper.WaitChangingStatus(task);
            task.Close();


            foreach (var item in list)
            {
                this.itemList.Add(new comboItem(item));
            }
        }

        private void updatePageLayout(double width, double height, IIJPrinter selectedPrinter)
        {
            this.updateBackButtonViewState(selectedPrinter);
            this.updateOrientationViewState(width, height);
        }

        private void updateBackButtonViewState(IIJPrinter selectedPrinter)
        {
            var stateNameString = (this.backModeStates.CurrentState == null) ? String.Empty : this.backModeStates.CurrentState.Name;
            var isVSMUpdateNecessary = false;
            // A null selected printer yields BackDisabled.
            var newState = (selectedPrinter != null) ? backModeState.BackEnabled : backModeState.BackDisabled;

            backModeState currentState;
            // With no current state the name is empty, TryParse fails, and a transition is forced
            // so the group always gets an initial state.
            if (Enum.TryParse(stateNameString, out currentState))
            {
                if (currentState != newState)
                {
                    isVSMUpdateNecessary = true;
                }
            }
            else
            {
                isVSMUpdateNecessary = true;
            }

            if (isVSMUpdateNecessary == true)
            {
                VisualStateManager.GoToState(this, newState.ToString(), true);
            }
        }

        private void updateOrientationViewState(double width, double height)
        {
            var stateNameString = (this.orientationStates.CurrentState == null) ? String.Empty : this.orientationStates.CurrentState.Name;
            // For example 500x800 gives Portrait, while 800x800 and 1024x768 give Landscape, since
            // only a strictly smaller width counts as Portrait.
            var isVSMUpdateNecessary = false;

            // プリンタ選択ページが使用できる論理解像度の最小値は 800x400 である。
            // (see https://msdn.microsoft.com/ja-jp/jj676709.aspx)
            // アプリケーションの様相を変えるかどうかの判定に、
            // 以下の条件式を使用する。
            // 縦長(縦100%, 横50%)ならPortrait、
            // 横長(縦75%, 横100%)か正方形(縦100%, 横100%)ならLandscape

            printerSelectionViewState newState = (width < height) ?
                printerSelectionViewState.Portrait : printerSelectionViewState.Landscape;

            printerSelectionViewState currentState;
            // GoToState runs only on an actual change, so repeated resize events within one
            // orientation do not restart transitions.
            if (Enum.TryParse(stateNameString, out currentState))
            {
                if (currentState != newState)
                {
                    isVSMUpdateNecessary = true;
                }
            }
            else
            {
                isVSMUpdateNecessary = true;
            }

            // 状態の変更が伴うならば、実際に VSM を利用して view state の
            // 変更を行う。
            if (isVSMUpdateNecessary == true)
            {
                VisualStateManager.GoToState(this, newState.ToString(), true);
            }
        }

        private void okButton_Click(Object sender, RoutedEventArgs e)
        {
            this.updateOkButtonStatus();
            // SelectedItem is null when nothing is selected, and then no navigation happens.
            var selectedItem = this.printerSelectionCombobox.SelectedItem as comboItem;
            if(selectedItem != null)
            {
                // 選択したプリンターを記憶して、そのプリンターのメニュー画面へ遷移する
                App.Navigator.NavigateToEntranceMenuPageReload(selectedItem.PrinterProxy, false);
            }
        }

        /// <summary>
        /// Passes the printer that was selected before this page opened, unchanged.
        /// </summary>
        private void backButton_Click(Object sender, RoutedEventArgs e)
        {
            // 選択済みプリンターのメニュー画面へ戻る
            App.Navigator.NavigateToEntranceMenuPage(this.parameters.SelectedPrinter, false);
        }

        private void pageRoot_Unloaded(Object sender, RoutedEventArgs e)
        {
            // Loaded で登録したイベントを解除する
            Windows.UI.Xaml.Window.Current.SizeChanged -= this.window_SizeChanged;
        }

        /// <summary>
        /// Reloads the installed printers and reports whether any has the target's DeviceID by
        /// ordinal comparison; an empty list gives false.
        /// </summary>
        private async Task<Boolean> isPrinterAvailable(IJPrinterProxy targetProxy)
        {
            var factory = new IJPrinterFactory();
            var task = factory.FindInstalledPrinterProxies();
            var list = await task;
            AwaitHelper.WaitChangingStatus(task);
            task.Close();

            foreach (var item in list)
            {
                if (String.CompareOrdinal(item.DeviceID, targetProxy.DeviceID) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
