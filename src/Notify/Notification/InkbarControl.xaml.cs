using System;
using Windows.System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    public sealed partial class InkbarControl : UserControl
    {
        // Event to allow outside world to tell when we are clicked on (same as the button onclick event)
        // We need to do it this way as the control is a usercontrol not a button, hence we need to manufacture our own event
        private event EventHandler clicked;
        /// <summary>
        /// Raised on a tap or on Enter/Space key-up, with this control as sender and
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler Clickked
        {
            add { clicked += value; }
            remove { clicked -= value; }
        }

        private bool showFlyout; // true if we have to show the flyout
        private bool showFlyoutButton; // true if we have to show the flyout with button
        private string manualPageUrl = "";
        private EventHandler<ManualButtonEventArgs> butnClk;
        public event EventHandler<ManualButtonEventArgs> ManualButtonClick
        {
            add
            {
                butnClk += value;
            }
            remove
            {
                butnClk -= value;
            }
        }

        public InkbarControl()
        {
            this.InitializeComponent();
            // The button caption comes from the app's string resources at construction, so it is
            // set before any flyout can be shown.
            inkErrorManualButton.Content = App.Resources.GetString("IDS_COM_WEBMANUAL");
        }

        private void InkBarRootGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            FlyoutBase.ShowAttachedFlyout(sender as FrameworkElement);
        }

        /// <summary>
        /// Public so it can be attached as the grid's KeyUp handler. Only Enter and Space open the
        /// flyout.
        /// </summary>
        public void InkBarRootGrid_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Space)
            {
                FlyoutBase.ShowAttachedFlyout(InkBarRootGrid);
            }
        }


        /// <summary>
        /// Setting true hooks the grid's tap and Enter/Space key-up to open the flyout. Setting
        /// false does not remove those hooks.
        /// </summary>
        public bool ShowFlyout
        {
            get
            {
                return showFlyout;
            }
            set
            {
                showFlyout = value;
                if (showFlyout == true)
                {
                    this.InkBarRootGrid.Tapped += InkBarRootGrid_Tapped;
                    this.InkBarRootGrid.KeyUp += InkBarRootGrid_KeyUp;
                }
            }
        }

        /// <summary>
        /// Setting true wires the manual button's Click. Setting false leaves any earlier wiring in
        /// place.
        /// </summary>
        public bool ShowFlyoutButton
        {
            get
            {
                return showFlyoutButton;
            }
            set
            {
                showFlyoutButton = value;
                if (showFlyoutButton == true)
                {
                    this.inkErrorManualButton.Click += inkErrorManualButton_Click;
                }
            }
        }

        public string ManualPageUrl
        {
            get { return manualPageUrl; }
            set { manualPageUrl = value; }
        }

        /// <summary>
        /// Passes the URL current at click time, not the one present when the button was wired.
        /// </summary>
        private void inkErrorManualButton_Click(object sender, RoutedEventArgs e)
        {
            butnClk(sender, new ManualButtonEventArgs(manualPageUrl));
        }

        /// <summary>
        /// Pointer focus picks a state with no animation, so only keyboard focus draws the dotted
        /// outline.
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

        /// <summary>
        /// Enter and Space raise Clickked the same way a tap does, giving keyboard users the same
        /// entry point.
        /// </summary>
        private void root_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Space || e.Key == VirtualKey.Enter)
            {
                EventHandler handler = clicked;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }

        }

    }
}
