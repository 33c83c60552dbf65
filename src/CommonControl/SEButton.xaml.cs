namespace Selnevel.IJ.IJPU.CommonControl {
    
    
    /// <summary>
    /// SEButton
    /// </summary>
    internal sealed partial class SEButton : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector {
        
        /// <summary>
        /// Windows Runtime style event storage. Each table is created on the first add, remove or
        /// raise, so these fields stay null until then.
        /// </summary>
        private global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler> clickedTokenTable;
        private global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler> optionClickedTokenTable;
        private pushedState pushedStatus;
        private seButtonOrientationState buttonOrientation;
        private controlState innerControlState;
        
        /// <summary>
        /// Raised on a pointer release over the button, on release of Space or Enter, and from
        /// openButton_Click.
        /// </summary>
        public event global::System.EventHandler Clicked
        {
            add
            {
                global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref clickedTokenTable).AddEventHandler(value);
            }
            remove
            {
                global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref clickedTokenTable).RemoveEventHandler(value);
            }
        }
        
        /// <summary>
        /// Raised only from optionButton_Click.
        /// </summary>
        public event global::System.EventHandler OptionClicked
        {
            add
            {
                global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref optionClickedTokenTable).AddEventHandler(value);
            }
            remove
            {
                global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref optionClickedTokenTable).RemoveEventHandler(value);
            }
        }
        
        private pushedState pushedStatusInternal 
        {
            get
            {
                return this.pushedStatus;
            }
            set
            {
                if( value != this.pushedStatus)
                {
                    this.pushedStatus = value;
                    // The visual state is looked up by the enum member's name, so the XAML states
                    // must stay named Normal and Pushed.
                    global::Windows.UI.Xaml.VisualStateManager.GoToState(this, this.pushedStatus.ToString(), false);
                }
            }
        }
        
        public global::Windows.UI.Xaml.Controls.Orientation ButtonOrientation 
        {
            get
            {
                if(this.buttonOrientation == seButtonOrientationState.Horizontal)
                {
                    return global::Windows.UI.Xaml.Controls.Orientation.Horizontal;
                }
                // Unknown, the initial value, also reads as Vertical.
                return global::Windows.UI.Xaml.Controls.Orientation.Vertical;
            }
            private set
            {
                var state = value == global::Windows.UI.Xaml.Controls.Orientation.Horizontal ? seButtonOrientationState.Horizontal : seButtonOrientationState.Vertical;
                if( state != this.buttonOrientation)
                {
                    this.buttonOrientation = state;
                    // The setter compares against the stored state rather than the getter. So the
                    // first layout still enters a visual state even when it is Vertical.
                    global::Windows.UI.Xaml.VisualStateManager.GoToState(this, this.buttonOrientation.ToString(), false);
                }
            }
        }
        
        private controlState innerState 
        {
            get
            {
                return this.innerControlState;
            }
            set
            {
                if( this.innerControlState != value)
                {
                    this.innerControlState = value;
                    this.updatePushedState(innerControlState);
                }
            }
        }
        
        private string titleText = string.Empty;
        
        private string buttonName = string.Empty;
        
        public string ButtonName
        {
            get
            {
                return this.buttonName;
            }
            set
            {
                this.buttonName = value;
            }
        }
        
        public string TitleText
        {
            get
            {
                return this.titleText;
            }
            set
            {
                this.titleText = value;
                // Unlike ButtonName, this value is shown, and setting it needs InitializeComponent
                // to have run first.
                this.buttonNameTextBlock.Text = this.titleText;
            }
        }
        
        public double TextLeftMargin
        {
            get
            {
                return this.buttonNameTextBlock.Margin.Left;
            }
            set
            {
                var margin = new global::Windows.UI.Xaml.Thickness(value, this.buttonNameTextBlock.Margin.Top, this.buttonNameTextBlock.Margin.Right, this.buttonNameTextBlock.Margin.Bottom);
                this.buttonNameTextBlock.Margin = margin;
            }
        }

        private SEButtonFlyoutMode flyoutMode 
        {
            get
            {
                // Read from DataContext on every use. Without an ISEButtonUIInformation the mode
                // is None, and no flyout is ever shown.
                var info = this.DataContext as ISEButtonUIInformation;
                var ret = SEButtonFlyoutMode.None;
                if(info != null)
                {
                    ret = info.FlyoutMode;
                }
                return ret;
            }
        }
        
        public SEButton()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which assigns openButton and flyoutButton1.
            this.initializeText();
        }
        
        private enum seButtonOrientationState
        {
            Unknown,
            Vertical,
            Horizontal,
        }
        
        private void initializeText()
        {
            var openText = App.Resources.GetString("IDS_EXP_OPEN");
            this.openButton.Content = openText;
            this.flyoutButton1.Content = openText;
        }
        
        private enum pushedState
        {
            Normal,
            Pushed,
        }
        
        private void updatePushedState(controlState state)
        {
            switch(state)
            {
            // While the pointer is captured but outside, the button looks released. Re-entering
            // restores the pushed look.
            case controlState.Normal:
            case controlState.CapturedExited:
            case controlState.CapturedExitedTouch:
                this.pushedStatusInternal = pushedState.Normal;
                break;
            case controlState.PushedByTouch:
            case controlState.PushedByMouseOrPen:
            case controlState.KeyDown:
                this.pushedStatusInternal = pushedState.Pushed;
                break;
            default:
                this.pushedStatusInternal = pushedState.Normal;
                break;
            }
        }
        
        private void userControl_PointerPressed(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            this.pointerPressed(e);
        }
        
        private void userControl_PointerReleased(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            this.pointerReleased(e);
        }
        
        private void nameGrid_PointerPressed(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The full name is offered only when the text is actually cut off. Marking the press
            // handled keeps handlers further along the route from seeing it.
            if(this.flyoutMode == SEButtonFlyoutMode.FunctionNameTooLong
                && this.isTextTrimmed(this.buttonNameTextBlock))
            {
                this.openFlyout.ShowAt(this.flyoutTargetGrid);
                e.Handled = true;
            }
        }
        
        private void userControl_PointerExited(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            this.pointerExited(e);
        }
        
        private enum controlState
        {
            Normal,
            PushedByTouch,
            PushedByMouseOrPen,
            CapturedExited,
            CapturedExitedTouch,
            KeyDown,
        }
        
        private void userControl_PointerEntered(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            this.pointerEntered(e);
        }
        
        private void userControl_KeyUp(object sender, global::Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            this.keyUp(e);
        }
        
        private void userControl_KeyDown(object sender, global::Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            this.keyDown(e);
        }
        
        private void userControl_PointerCaptureLost(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            this.pointerCaptureLost(e);
        }
        
        private void userControl_LostFocus(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.lostFocus();
        }
        
        private void userControl_GotFocus(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.gotFocus();
        }
        
        private void pointerPressed(global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // In this mode a press only opens the flyout and never starts a click; clicks come
            // from the flyout's buttons.
            if(this.flyoutMode == SEButtonFlyoutMode.AlwaysWithDescriptionAndTwoButtons)
            {
                this.descriptionWithTwoButtonsFlyout.ShowAt(this.flyoutTargetGrid);
                e.Handled = true;
            }
            else
            {
                this.Focus(global::Windows.UI.Xaml.FocusState.Pointer);
                // A new press is ignored while a key press or another pointer press is in
                // progress.
                if(this.innerState == controlState.Normal)
                {
                    // Capturing keeps exit, enter and release events arriving here even if the
                    // pointer moves off the button.
                    this.CapturePointer(e.Pointer);
                    // The pointer kind is kept so that leaving and re-entering return to the same
                    // pushed state.
                    if (e.Pointer.PointerDeviceType == global::Windows.Devices.Input.PointerDeviceType.Touch)
                    {
                      this.innerState = controlState.PushedByTouch;
                    }
                    else
                    {
                      this.innerState = controlState.PushedByMouseOrPen;
                    }
                }
            }
        }
        
        private void pointerReleased(global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // Clicks only when released over the button; releasing after moving off just cancels.
            if(this.innerState == controlState.PushedByMouseOrPen || this.innerState == controlState.PushedByTouch)
            {
                // State goes back to Normal before the handler runs, so the handler sees a
                // released button.
                this.ReleasePointerCaptures();
                this.innerState = controlState.Normal;
                this.fireClicked();
            }
            else if(this.innerState == controlState.CapturedExited || this.innerState == controlState.CapturedExitedTouch)
            {
                this.ReleasePointerCaptures();
                this.innerState = controlState.Normal;
            }
        }
        
        private void pointerExited(global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            if(this.innerState == controlState.PushedByMouseOrPen)
            {
                this.innerState = controlState.CapturedExited;
            }
            else if(this.innerState == controlState.PushedByTouch)
            {
                this.innerState = controlState.CapturedExitedTouch;
            }
        }
        
        private void pointerEntered(global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            if(this.innerState == controlState.CapturedExited)
            {
                this.innerState = controlState.PushedByMouseOrPen;
            }
            else if(this.innerState == controlState.CapturedExitedTouch)
            {
                this.innerState = controlState.PushedByTouch;
            }
        }
        
        private void pointerCaptureLost(global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // A keyboard press survives losing pointer capture; every other state is cancelled.
            if(this.innerState != controlState.KeyDown)
            {
                this.innerState = controlState.Normal;
            }
        }
        
        private void keyUp(global::Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if(this.innerState == controlState.KeyDown)
            {
                // Releasing any other key leaves the button pushed until Space or Enter is
                // released or focus is lost.
                if(e.Key == global::Windows.System.VirtualKey.Space || e.Key == global::Windows.System.VirtualKey.Enter)
                {
                    this.fireClicked();
                    this.innerState = controlState.Normal;
                    this.pushedStatusInternal = pushedState.Normal;
                }
            }
        }
        
        private void keyDown(global::Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if(this.innerState == controlState.Normal)
            {
                if(e.Key == global::Windows.System.VirtualKey.Space || e.Key == global::Windows.System.VirtualKey.Enter)
                {
                    // Opening a flyout returns before entering KeyDown, so the matching key up
                    // does not click.
                    if(this.flyoutMode == SEButtonFlyoutMode.AlwaysWithDescriptionAndTwoButtons)
                    {
                        this.descriptionWithTwoButtonsFlyout.ShowAt(this.flyoutTargetGrid);
                        e.Handled = true;
                        return;
                    }
                    else if(this.flyoutMode == SEButtonFlyoutMode.FunctionNameTooLong && this.isTextTrimmed(this.buttonNameTextBlock))
                    {
                        this.openFlyout.ShowAt(this.buttonNameTextBlock);
                        return;
                    }
                    this.innerState = controlState.KeyDown;
                    this.pushedStatusInternal = pushedState.Pushed;
                }
            }
        }
        
        private void gotFocus()
        {
            if(this.FocusState == global::Windows.UI.Xaml.FocusState.Pointer)
            {
                global::Windows.UI.Xaml.VisualStateManager.GoToState(this, "PointerFocused", false);
            }
            else if(this.FocusState == global::Windows.UI.Xaml.FocusState.Keyboard)
            {
                global::Windows.UI.Xaml.VisualStateManager.GoToState(this, "Focused", false);
            }
        }
        
        private void lostFocus()
        {
            global::Windows.UI.Xaml.VisualStateManager.GoToState(this, "Unfocused", false);
            // Losing focus cancels any press in progress, so no later release or key up can click.
            this.innerState = controlState.Normal;
            this.ReleasePointerCaptures();
        }
        
        private void fireClicked()
        {
            var handler = global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref clickedTokenTable).InvocationList;
            // InvocationList is null when no handler is attached.
            if(handler != null)
            {
                handler(this, global::System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Lays the same text out with wrapping in a box the size of nameGrid and compares heights.
        /// If the wrapped text needs 60 and the shown block is 40, the shown text is cut and this
        /// returns true.
        /// </summary>
        private bool isTextTrimmed(global::Windows.UI.Xaml.Controls.TextBlock textBlock)
        {
            // create realistic-sized parent container
            var parent = new global::Windows.UI.Xaml.Controls.Grid
            {
              Width = this.nameGrid.ActualWidth,
              Height = this.nameGrid.ActualHeight,
                Margin = this.nameGrid.Margin,
            };
            
            var measureText = new global::Windows.UI.Xaml.Controls.TextBlock
            {
                TextWrapping = global::Windows.UI.Xaml.TextWrapping.Wrap,
                
                // copy font values
                FontFamily = textBlock.FontFamily,
                FontSize = textBlock.FontSize,
                FontStyle = textBlock.FontStyle,
                FontWeight = textBlock.FontWeight,
                Text = textBlock.Text,
                Margin = textBlock.Margin,
                TextAlignment = textBlock.TextAlignment,
                TextLineBounds = textBlock.TextLineBounds,
            };
            
            parent.Children.Add(measureText);
            
            // The grid is never added to the tree, so layout is run by hand to give measureText an
            // ActualHeight.
            parent.Measure(new global::Windows.Foundation.Size(parent.Width, parent.Height));
            parent.Arrange(new global::Windows.Foundation.Rect(0, 0, parent.Width, parent.Height));
            
            var wrappedHeight = measureText.ActualHeight;
            var shownHeight = textBlock.ActualHeight;
            var ret = false;
            
            if( shownHeight < wrappedHeight)
            {
                ret = true;
            }
            return ret;
        }
        
        private void userControl_Loaded(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Before the first layout both sizes are 0. Skipping avoids zero-sized rows and
            // columns, and SizeChanged applies the real size later.
            if(this.ActualHeight == 0 && this.ActualWidth == 0)
            {
                return;
            }
            this.updateButtonStatus(new global::Windows.Foundation.Size(this.ActualWidth, this.ActualHeight));
        }
        
        private void userControl_SizeChanged(object sender, global::Windows.UI.Xaml.SizeChangedEventArgs e)
        {
            this.updateButtonStatus(e.NewSize);
        }
        
        private void updateButtonStatus(global::Windows.Foundation.Size newSize)
        {
            // Wider than tall puts the icon in a square column as wide as the height, with the
            // name beside it. For example, 300 by 100 gives a 100 column and leaves 200 for the
            // name. Square or taller puts a square row on top with the name below.
            if(newSize.Width > newSize.Height)
            {
                this.rowDefinition0.Height = new global::Windows.UI.Xaml.GridLength(1, global::Windows.UI.Xaml.GridUnitType.Star);
                this.rowDefinition1.Height = new global::Windows.UI.Xaml.GridLength(0);
                this.columnDefinition0.Width = new global::Windows.UI.Xaml.GridLength(newSize.Height);
                this.columnDefinition1.Width = new global::Windows.UI.Xaml.GridLength(1, global::Windows.UI.Xaml.GridUnitType.Star);
                if(this.buttonOrientation != seButtonOrientationState.Horizontal)
                {
                    this.ButtonOrientation = global::Windows.UI.Xaml.Controls.Orientation.Horizontal;
                }
            }
            else
            {
                this.columnDefinition0.Width = new global::Windows.UI.Xaml.GridLength(1, global::Windows.UI.Xaml.GridUnitType.Star);
                this.columnDefinition1.Width = new global::Windows.UI.Xaml.GridLength(0);
                this.rowDefinition0.Height = new global::Windows.UI.Xaml.GridLength(newSize.Width);
                this.rowDefinition1.Height = new global::Windows.UI.Xaml.GridLength(1, global::Windows.UI.Xaml.GridUnitType.Star);
                if(this.buttonOrientation != seButtonOrientationState.Vertical)
                {
                    this.ButtonOrientation = global::Windows.UI.Xaml.Controls.Orientation.Vertical;
                }
            }
        }
        
        private void openButton_Click(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Raises the same Clicked as a direct press.
            this.fireClicked();
        }

        private void optionButton_Click(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            var handler = global::System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<global::System.EventHandler>.GetOrCreateEventRegistrationTokenTable(ref optionClickedTokenTable).InvocationList;
            if(handler != null)
            {
                handler(this, global::System.EventArgs.Empty);
            }
        }

        private void descriptionWithTwoButtonsFlyout_Opened(object sender, object e)
        {
            // Flyout width: the base is 300 when horizontal, or the button width plus 40 when
            // vertical, capped at 400, and 0 while Unknown. The two buttons plus 30 of spacing win
            // if wider. For example, a 200-wide vertical button gives base 240; buttons of 90 and
            // 100 total 220, so the width is 240.
            var maxWidth = 400.0;
            var width = 0.0;
            var buttonWidthBase = 0.0;
            if(buttonOrientation == seButtonOrientationState.Horizontal)
            {
                buttonWidthBase = 300;
            }
            else if(buttonOrientation == seButtonOrientationState.Vertical)
            {
                buttonWidthBase = this.mainGrid.ActualWidth + 40;
            }
            if(buttonWidthBase > maxWidth)
            {
                buttonWidthBase = maxWidth;
            }

            var buttonWidthAll = this.flyoutButton1.ActualWidth + this.flyoutButton2.ActualWidth + 30;
            if(buttonWidthAll < buttonWidthBase)
            {
                width = buttonWidthBase;
            }
            else if(buttonWidthAll > maxWidth)
            {
                // When the buttons together exceed 400, they are stacked vertically at width 400,
                // and a button that alone reaches 400 is clamped to it. None of this is undone on
                // later openings.
                width = maxWidth;
                if(this.flyoutButton1.ActualWidth >= maxWidth)
                {
                    this.flyoutButton1.Width = maxWidth;
                    this.flyoutButton1.MaxWidth = maxWidth;
                }
                if(this.flyoutButton2.ActualWidth >= maxWidth)
                {
                    this.flyoutButton2.Width = maxWidth;
                    this.flyoutButton2.MaxWidth = maxWidth;
                }
                this.flyoutButton1.Margin = new global::Windows.UI.Xaml.Thickness(0);
                this.flyout2ButtonsStackPanel.Orientation = global::Windows.UI.Xaml.Controls.Orientation.Vertical;
            }
            else
            {
                width = buttonWidthAll;
            }
            this.flyout2MainGrid.MinWidth = width;
            this.flyout2MainGrid.Width = width;
        }
    }
}
