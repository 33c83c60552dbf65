using System;
using System.Collections.Generic;
using Selnevel.IJ.IJPU.V2;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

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
        public event EventHandler Clicked
        {
            add { clicked += value; }
            remove { clicked -= value; }
        }

        private bool showFlyout; // true if we have to show the flyout
        private bool showFlyoutButton; // true if we have to show the flyout with button
        private string manualPageUrl = "";
        private EventHandler<ManualButtonEventArgs> manualButtonClick;
        public event EventHandler<ManualButtonEventArgs> ManualButtonClick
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

        /// <summary>
        /// Ink colours the bar can show, by the ink's short name; other inks (such as a colour
        /// cartridge holding several inks) have no single colour.
        /// </summary>
        private static readonly Dictionary<string, Color> reproducibleColors = new Dictionary<string, Color>
        {
            { "BK", Colors.Black },
            { "PGBK", Colors.Black },
            { "C", Color.FromArgb(0xFF, 0x00, 0xA0, 0xE9) },
            { "M", Color.FromArgb(0xFF, 0xE4, 0x00, 0x7F) },
            { "Y", Color.FromArgb(0xFF, 0xFF, 0xF1, 0x00) },
            { "GY", Color.FromArgb(0xFF, 0x80, 0x80, 0x80) },
        };

        private int barRate;
        private bool isManualNeeded;
        private InkColor inkColor;
        private IIJPrinter ijPrinter;
        private string messageId = "";
        private InkStatus inkStatus;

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
        /// Setting true hooks the grid's tap and Enter/Space key-up to open the flyout, once however
        /// often it is set. Setting false does not remove those hooks.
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
                    this.InkBarRootGrid.Tapped -= InkBarRootGrid_Tapped;
                    this.InkBarRootGrid.KeyUp -= InkBarRootGrid_KeyUp;
                    this.InkBarRootGrid.Tapped += InkBarRootGrid_Tapped;
                    this.InkBarRootGrid.KeyUp += InkBarRootGrid_KeyUp;
                }
            }
        }

        /// <summary>
        /// Setting true wires the manual button's Click once, however often it is set. Setting false
        /// leaves any earlier wiring in place.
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
                    this.inkErrorManualButton.Click -= inkErrorManualButton_Click;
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
        /// Remaining ink in percent; the bar is filled to that height.
        /// </summary>
        public int BarRate
        {
            get { return this.barRate; }
            set
            {
                this.barRate = value;
                this.inkLevelRectangle.Height = value;
            }
        }

        /// <summary>
        /// Whether the flyout offers the manual page.
        /// </summary>
        public bool IsManualNeeded
        {
            get { return this.isManualNeeded; }
            set
            {
                this.isManualNeeded = value;
                this.updateFlyout();
            }
        }

        /// <summary>
        /// The ink shown: its short name, and the bar's colour when the ink has one.
        /// </summary>
        public InkColor InkColor
        {
            get { return this.inkColor; }
            set
            {
                this.inkColor = value;
                string name = value == null ? string.Empty : value.ViewShortName;
                Color color;
                this.inkNameTextBlock.Text = name;
                this.inkLevelRectangle.Fill = InkbarControl.reproducibleColors.TryGetValue(name, out color) ? new SolidColorBrush(color) : null;
            }
        }

        /// <summary>
        /// The printer of the ink; its web manual is the manual page the flyout opens.
        /// </summary>
        internal IIJPrinter IJPrinter
        {
            get { return this.ijPrinter; }
            set
            {
                this.ijPrinter = value;
                this.ManualPageUrl = value == null ? "" : RedirectHelperV2.GetSmartPCPortalPageUrl(PlatformInformationWrapper.GetOSVersion(), value.ModelName);
                this.updateFlyout();
            }
        }

        /// <summary>
        /// The ink's message text, shown in the flyout.
        /// </summary>
        public string MessageId
        {
            get { return this.messageId; }
            set
            {
                this.messageId = value ?? "";
                this.inkErrorFlyoutText.Text = this.messageId;
                this.updateFlyout();
            }
        }

        /// <summary>
        /// The ink's status: low, out and unknown show their error icon.
        /// </summary>
        public InkStatus InkStatus
        {
            get { return this.inkStatus; }
            set
            {
                this.inkStatus = value;
                string icon = value == InkStatus.Out ? "error_red.png"
                    : value == InkStatus.Low ? "error_yellow.png"
                    : value == InkStatus.Unknown ? "error_white.png" : null;
                this.errIcon.Source = icon == null ? null : new BitmapImage(new Uri("ms-appx:///Notify/Images/" + icon));
                this.errIcon.Visibility = icon == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Whether the bar can show the ink of that short name in its colour.
        /// </summary>
        internal static bool CanReproduceColor(string viewShortName)
        {
            return viewShortName != null && InkbarControl.reproducibleColors.ContainsKey(viewShortName);
        }

        /// <summary>
        /// The flyout opens once there is a message or a manual page to offer; the manual button is
        /// offered only when the manual is needed and its page is known.
        /// </summary>
        private void updateFlyout()
        {
            bool manual = this.isManualNeeded && !string.IsNullOrEmpty(this.ManualPageUrl);
            this.inkErrorManualButton.Visibility = manual ? Visibility.Visible : Visibility.Collapsed;
            if (manual && !this.ShowFlyoutButton)
            {
                this.ShowFlyoutButton = true;
            }

            if ((manual || this.messageId.Length > 0) && !this.ShowFlyout)
            {
                this.ShowFlyout = true;
            }
        }

        /// <summary>
        /// Passes the URL current at click time, not the one present when the button was wired.
        /// </summary>
        private void inkErrorManualButton_Click(object sender, RoutedEventArgs e)
        {
            manualButtonClick?.Invoke(sender, new ManualButtonEventArgs(manualPageUrl));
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
        /// Enter and Space raise Clicked the same way a tap does, giving keyboard users the same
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
