using System;
using Windows.System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Automation;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    public sealed partial class BatteryLevelControl : UserControl
    {

        // Event to allow outside world to tell when we are clicked on (same as the button onclick event)
        // We need to do it this way as the control is a usercontrol not a button, hence we need to manufacture our own event
        private event EventHandler clicked;
        /// <summary>
        /// Raised when the control is tapped. Subscribers get this control as sender and
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler Clicked
        {
            add { clicked += value; }
            remove { clicked -= value; }
        }

        private bool showFlyout; // true if we have to show the flyout
        private bool showFlyoutButton; // true if we have to show the flyout with button
        private string manualPageUrl = "";
        private BatteryInformation batteryInfo;
        private EventHandler<BatteryManualButtonEventArgs> manualButtonClick;
        /// <summary>
        /// Raised when the flyout's manual button is clicked, and carries the current
        /// ManualPageUrl.
        /// </summary>
        public event EventHandler<BatteryManualButtonEventArgs> ManualButtonClick
        {
            add
            {
                manualButtonClick += value;
            }
            remove
            {
                manualButtonClick -= value;
            }
        }
        public BatteryLevelControl()
        {
            this.InitializeComponent();
        }




        /// <summary>
        /// Shows the flyout attached to the tapped element. That is the root grid, which owns
        /// FlyoutBase.AttachedFlyout.
        /// </summary>
        private void BatteryLevelRootGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            FlyoutBase.ShowAttachedFlyout(sender as FrameworkElement);
        }

        /// <summary>
        /// Enter or Space opens the same attached flyout as a tap, so keyboard users can reach the
        /// error text.
        /// </summary>
        public void BatteryLevelRootGrid_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Space)
            {
                FlyoutBase.ShowAttachedFlyout(this.BatteryLevelRootGrid);
            }
        }

       public bool ShowFlyout
        {
            get {return showFlyout;}
        }

        /// <summary>
        /// Setting true wires the manual button's Click once, however often it is set. Setting false
        /// leaves any earlier wiring in place.
        /// </summary>
        public bool ShowFlyoutButton
        {
            get { return showFlyoutButton; }
            set
            {
                showFlyoutButton = value;
                if (showFlyoutButton == true)
                {
                    this.batteryManualButton.Click -= new RoutedEventHandler(manualButton_Click);
                    this.batteryManualButton.Click += new RoutedEventHandler(manualButton_Click);
                }
            }
        }

        public string ManualPageUrl
        {
            get { return manualPageUrl; }
            set {manualPageUrl = value; }
        }

        /// <summary>
        /// The battery shown: its state and level. A printer without a battery shows nothing.
        /// </summary>
        public BatteryInformation BatteryInfo
        {
            get { return this.batteryInfo; }
            set
            {
                this.batteryInfo = value;
                bool onboard = value != null && value.BatteryState != BatteryState.NotUse;
                this.BatteryLevelRootGrid.Visibility = onboard ? Visibility.Visible : Visibility.Collapsed;
                if (!onboard)
                {
                    return;
                }

                string state = App.Resources.GetString("IDS_NTF_BATTERY_" + value.BatteryState.ToString().ToUpperInvariant());
                this.batteryLevelTextBlock.Text = value.BatteryLevel + "%";
                this.batteryStateTextBlock.Text = state;
                this.batteryFlyoutText.Text = state;
                this.batteryManualButton.Visibility = this.showFlyoutButton ? Visibility.Visible : Visibility.Collapsed;

                // A low or empty battery shows its error icon.
                string icon = value.BatteryState == BatteryState.Empty ? "error_red.png"
                    : value.BatteryState == BatteryState.Low ? "error_yellow.png" : null;
                this.errIcon.Source = icon == null ? null : new BitmapImage(new Uri("ms-appx:///Notify/Images/" + icon));
                this.errIcon.Visibility = icon == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Reads manualPageUrl at click time, so a URL set after the button was wired is the one
        /// passed on.
        /// </summary>
        private void manualButton_Click(object sender, RoutedEventArgs e)
        {
            manualButtonClick?.Invoke(sender, new BatteryManualButtonEventArgs(manualPageUrl));
        }


/// <summary>
/// Only keyboard focus shows the dotted focus rectangles. Pointer focus picks a state with no
/// animation, so a tap leaves no outline.
/// </summary>
private void root_GotFocus(object sender, RoutedEventArgs e)
        {
            if (FocusState == FocusState.Pointer)
            {
                VisualStateManager.GoToState(this, "PointerFocused", false);
            }
            else if (FocusState == FocusState.Keyboard)
            {
                VisualStateManager.GoToState(this, "Focused", false);
            }
        }

        private void root_LostFocus(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "Unfocused", false);
        }

        private void mainGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot leave it null.
            EventHandler handler = clicked;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void root_KeyUp(object sender, KeyRoutedEventArgs e)
        {
        }

    }
}
