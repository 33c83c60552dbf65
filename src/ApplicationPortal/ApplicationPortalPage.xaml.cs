using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.Foundation;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.ApplicationModel;
using Selnevel.IJ.IJPU.CommonControl;
using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.ApplicationPortal
{
    /// <summary>
    /// UI for Application Portal feature. Launches a list of applications on a device.
    /// </summary>
    sealed partial class ApplicationPortalPage : Page
    {
        private ApplicationPortalParameters parameters;
        
        /// <summary>
        /// Represents view state of application.
        /// </summary>
        private enum applicationPortalViewState
        {
            Initializing = 0,
            Portrait,
            Landscape,
            Snap
        }

        private readonly double buttonHeightRatio = 0.275;

        private readonly double buttonPortraitMaxWidth = 600;

        private List<LaunchAppUIInformation> uiInfoList = new List<LaunchAppUIInformation>();

        private List<SEButton> btnList = new List<SEButton>();

        /// <summary>
        /// Initializes a new instance of the ApplicationPortalPage class.
        /// </summary>
        public ApplicationPortalPage()
        {
            // Subscribed before InitializeComponent so the navigation that creates this page
            // delivers its parameter; the handler unsubscribes itself after the first event.
            App.Navigator.Navigated += this.Navigator_Navigated;
            this.InitializeComponent();
            this.initializeText();
        }

        private void Navigator_Navigated(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // Unregister myself from Navigated event to prevent multiple registration.
            App.Navigator.Navigated -= this.Navigator_Navigated;
            
            // Retrieve parameter before navigation.
            this.parameters = e.Parameter as ApplicationPortalParameters;

            // The page cannot build its tiles without parameters, so a missing or wrongly typed
            // navigation parameter fails here instead of later in Page_Loaded.
            if (this.parameters == null)
            {
                throw new InvalidOperationException();
            }
        }
        
        /// <summary>
        /// Initialize texts shown on UI.
        /// </summary>
        private void initializeText()
        {
            // PageTitle
            string title = App.Resources.GetString("IDS_EXP_APPLINK");
            this.pageTitle.Text = title;
            
            // AppTitle
            string appTitle = App.Resources.GetString("IDS_EXP_APPNAME");
            this.appTitle.Text = appTitle;
            
            // Version
            string verString = App.Resources.GetString("IDS_EXP_VER");
            this.versionButton.Text = verString;

            // Copyright
            string copyright = App.Resources.GetString("IDS_COM_COPYRIGHT");
            this.copyrightTextBlock.Text = copyright;

            // VersionDetail
            var version = Package.Current.Id.Version;
            string verDetail = string.Format(App.Resources.GetString("IDS_COM_VERSION"), version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString());           
            this.versionTextBlock.Text = verDetail;
        }

        /// <summary>
        /// Initialize buttons that start applications.
        /// </summary>
        private void initializeAppButtons()
        {
            // Targets returns a fresh copy on each access, so this loop copies the whole list
            // twice per iteration.
            for (int i = 0; i < this.parameters.Targets.Length; ++i)
            {
                var info = LaunchAppUIInformation.FromApplicationLaunchInformation(this.parameters.Targets[i]);
                // An application with no tile information gets no tile.
                if (info == null)
                {
                    continue;
                }

                // The same info object is adjusted after being added; titles follow the page's
                // FlowDirection, Arabic wording for right-to-left.
                this.uiInfoList.Add(info);

                if (this.FlowDirection == Windows.UI.Xaml.FlowDirection.RightToLeft)
                {
                    info.ChangeTitleToArabic();
                }
                else
                {
                    info.ChangeTitleToNotArabic();
                }
            }

            // Bound once per load; since Page_Loaded runs this again, uiInfoList keeps growing
            // with duplicate entries if the page loads more than once.
            this.appStackPanel.ItemsSource = this.uiInfoList;
        }

        private async void portalAppButton_Clicked(object sender, EventArgs args)
        {
            var senderAsSEButton = sender as SEButton;
            if (senderAsSEButton == null)
            {
                Logger.TheLogger.WriteLog("ApplicationPortalPage.portalAppButton_Clicked() sender is not SEButton.");
                return;
            }

            var clickedButtonDataContextAsUIInfo = senderAsSEButton.DataContext as LaunchAppUIInformation;
            if (clickedButtonDataContextAsUIInfo == null)
            {
                Logger.TheLogger.WriteLog("ApplicationPortalPage.portalAppButton_Clicked() sender.DataContext is not LaunchAppUIInformation.");
                return;
            }

            // The empty string is passed as the second launch argument.
            var op = ApplicationLauncher.LaunchApplicationAsync(clickedButtonDataContextAsUIInfo.LaunchInformation, string.Empty);

            await op;
            AwaitHelper.WaitChangingStatus(op);
            op.Close();
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the menu with the same printer.
            App.Navigator.NavigateToEntranceMenuPage(this.parameters.SelectedIJPrinter, false);
        }

        private void versionButton_Tapped(object sender, EventArgs e)
        {
            this.versionFlyout.ShowAt(this.versionButton);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {         
            // Register events
            Windows.UI.Xaml.Window.Current.SizeChanged += this.window_SizeChanged;

            // Text is set again on load, repeating the constructor call.
            this.initializeText();

            this.initializeAppButtons();

            // Initialize layout for this time because Size Changed event may not be called
            // when the app resumed.
            this.updatePageLayout(Windows.UI.Xaml.Window.Current.Bounds.Width, Windows.UI.Xaml.Window.Current.Bounds.Height);
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the window event registered on load.
            Windows.UI.Xaml.Window.Current.SizeChanged -= this.window_SizeChanged;
        }

        private void window_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            this.updatePageLayout(e.Size.Width, e.Size.Height);
            this.updateButtonSizeAll();
        }

        private void updatePageLayout(double width, double height)
        {
            string stateName = string.Empty;
            string currentStateName = this.applicationPortalViewStates.CurrentState == null ? string.Empty : this.applicationPortalViewStates.CurrentState.Name;

            // A square window counts as landscape; portrait narrower than 768 becomes Snap.
            if (width >= height)
            {
                // Landscape
                stateName = applicationPortalViewState.Landscape.ToString();

                // If width is greater than 1024, this page should fit width size.
                if (width < 1024)
                {
                    // Below 1024 wide the grid still gets a 1024 limit, so it never shrinks its
                    // cap below that; at 1024 or more it matches the window width.
                    this.landscapeGrid.MaxWidth = 1024;
                }
                else
                {
                    this.landscapeGrid.MaxWidth = width;
                }
            }
            else
            {
                // Portrait
                if (width < 768)
                {
                    stateName = applicationPortalViewState.Snap.ToString();
                }
                else
                {
                    stateName = applicationPortalViewState.Portrait.ToString();
                }

                // Portrait and Snap lift the width cap entirely.
                this.landscapeGrid.MaxWidth = Double.PositiveInfinity;
            }

            // If current state equals the updating state, this function doesn't call GoToState.
            // Because, this function is called very times (some of them current state is already Landscape or Portrait) due to handling SizeChanged event.
            if (string.CompareOrdinal(stateName, currentStateName) != 0)
            {
                // GoToState is skipped when the state is unchanged, because SizeChanged fires
                // often with the same state.
                VisualStateManager.GoToState(this, stateName, true);
            }
        }

        /// <summary>
        /// When this grid size is changed, update button heights and widths.
        /// </summary>
        private void appListGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.updateButtonSizeAll();
        }
        
        private void updateButtonSizeAll()
        {
            foreach (var btn in this.btnList)
            {
                this.updateButtonSize(btn);
            }
            
            // Update margin widths.
            this.leftMarginGrid.Width = this.appListColumn0.ActualWidth;
            // Both margins use the left star column's width so the tiles stay centred inside the
            // full-width scroll viewer.
            this.rightMarginGrid.Width = this.appListColumn0.ActualWidth;
        }

        /// <summary>
        /// Update button height and width.
        /// </summary>
        /// <param name="btn">Button which should be update width and height.</param>
        private void updateButtonSize(SEButton btn)
        {
            if (this.appStackPanel.ItemsPanelRoot == null)
            {
                // If this page is not loaded yet, we do nothing.
                return;
            }

            // Casting assumes the ItemsPanel in the XAML stays a WrapGrid; another panel type
            // would throw here.
            var itemsPanel = (WrapGrid)this.appStackPanel.ItemsPanelRoot;
            
            // CurrentState is null until the first GoToState; this method relies on
            // updatePageLayout having run first.
            if (string.Compare(this.applicationPortalViewStates.CurrentState.Name, applicationPortalViewState.Landscape.ToString()) == 0)
            {
                // Landscape height is 27.5% of the row, e.g. a 400 row gives 110 high and 440 wide
                // tiles.
                double height = this.appListRow.ActualHeight * this.buttonHeightRatio;

                // Set width to standard size(4:1).
                double width = height * 4;

                // If width is smaller than SEButton.MinWidth, use SEButton.MinWidth instead so that we can avoid size-overflow.
                if (width < btn.MinWidth)
                {
                    // Raising the width to MinWidth does not raise the height, so the 4:1 ratio is
                    // not kept in that case.
                    width = btn.MinWidth;
                }

                btn.Height = height;

                // WrapGrid item sizes include the button margins, so each cell holds the button
                // plus its margin.
                itemsPanel.ItemHeight = height + btn.Margin.Top + btn.Margin.Bottom;

                btn.Width = width;
                itemsPanel.ItemWidth = width + btn.Margin.Left + btn.Margin.Right;
            }
            else if (string.Compare(this.applicationPortalViewStates.CurrentState.Name, applicationPortalViewState.Portrait.ToString()) == 0
                || string.Compare(this.applicationPortalViewStates.CurrentState.Name, applicationPortalViewState.Snap.ToString()) == 0)
            {
                // Set width to max available size.
                double width = this.appListColumn1.ActualWidth;

                // If width is greater than the portrait maximum, use the maximum; if it is smaller than SEButton.MinWidth,
                // use SEButton.MinWidth instead so that we can avoid size-overflow.
                if (width > this.buttonPortraitMaxWidth)
                {
                    // Portrait width is capped at 600, giving at most 150 high tiles; e.g. a 400
                    // column gives 400 by 100.
                    width = this.buttonPortraitMaxWidth;
                }
                else if (width < btn.MinWidth)
                {
                    width = btn.MinWidth;
                }

                // Set height to standard size(4:1).
                double height = width / 4;

                btn.Width = width;
                itemsPanel.ItemWidth = width + btn.Margin.Left + btn.Margin.Right;

                btn.Height = height;

                // Margin seem to be NOT included in ItemHeight and ItemWidth, so we add margin to each values.
                itemsPanel.ItemHeight = height + btn.Margin.Top + btn.Margin.Bottom;
            }

            // Update text left margin.
            // This value is not depended on page width X height size.
            btn.TextLeftMargin = 20;
        }

        private void SEButton_Loaded(object sender, RoutedEventArgs e)
        {
            var senderAsButton = sender as SEButton;

            if (senderAsButton != null)
            {
                // Each tile is sized when it loads, since tiles created after the last size change
                // would otherwise keep default sizes; it is then kept for later resizes.
                this.updateButtonSize(senderAsButton);
                this.btnList.Add(senderAsButton);
            }
        }
    }
}
