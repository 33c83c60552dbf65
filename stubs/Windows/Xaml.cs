// Stand-in for the Windows Runtime: Windows.UI.Xaml, the element tree. No drawing and no layout:
// sizes are what the code sets, and the window's root content has the window's size.
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
    public enum Visibility
    {
        Visible = 0,
        Collapsed = 1,
    }

    public enum HorizontalAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Stretch = 3,
    }

    public enum VerticalAlignment
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
        Stretch = 3,
    }

    public enum FocusState
    {
        Unfocused = 0,
        Pointer = 1,
        Keyboard = 2,
        Programmatic = 3,
    }

    public enum TextWrapping
    {
        NoWrap = 1,
        Wrap = 2,
    }

    public enum TextTrimming
    {
        CharacterEllipsis = 1,
    }

    public enum TextAlignment
    {
        Center = 0,
    }

    public enum TextLineBounds
    {
    }

    public enum FlowDirection
    {
        RightToLeft = 1,
    }

    public enum GridUnitType
    {
        Auto = 0,
        Pixel = 1,
        Star = 2,
    }

    public struct Thickness
    {
        public Thickness(double uniformLength)
            : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    public struct GridLength
    {
        public GridLength(double pixels)
            : this(pixels, GridUnitType.Pixel)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            this.Value = value;
            this.GridUnitType = type;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }

        public static GridLength Auto
        {
            get { return new GridLength(1, GridUnitType.Auto); }
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);

    public delegate void SuspendingEventHandler(object sender, Windows.ApplicationModel.SuspendingEventArgs e);

    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);

    public delegate void VisualStateChangedEventHandler(object sender, VisualStateChangedEventArgs e);

    public sealed class ApplicationInitializationCallbackParams
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public sealed class SizeChangedEventArgs : RoutedEventArgs
    {
        internal SizeChangedEventArgs(Size previousSize, Size newSize)
        {
            this.PreviousSize = previousSize;
            this.NewSize = newSize;
        }

        public Size NewSize { get; }

        public Size PreviousSize { get; }
    }

    public sealed class DataContextChangedEventArgs
    {
        internal DataContextChangedEventArgs(object newValue)
        {
            this.NewValue = newValue;
        }

        public object NewValue { get; }
    }

    /// <summary>
    /// Base of everything in the tree: the dispatcher, attached values (Grid.Row, ...), and the
    /// bindings set on it.
    /// </summary>
    public class DependencyObject
    {
        private readonly CoreDispatcher dispatcher = Window.Current == null ? null : Window.Current.Dispatcher;
        private Dictionary<string, object> attachedValues;
        private List<BindingExpression> bindings;

        /// <summary>
        /// The dispatcher of the UI thread this object was made on.
        /// </summary>
        public CoreDispatcher Dispatcher
        {
            get { return this.dispatcher ?? Window.Current.Dispatcher; }
        }

        /// <summary>
        /// The object this one inherits its DataContext from and bubbles to: the parent element,
        /// or for a flyout the element it belongs to.
        /// </summary>
        internal DependencyObject InheritanceParent { get; set; }

        internal object GetAttached(string name)
        {
            object value = null;
            if (this.attachedValues != null)
            {
                this.attachedValues.TryGetValue(name, out value);
            }

            return value;
        }

        internal void SetAttached(string name, object value)
        {
            if (this.attachedValues == null)
            {
                this.attachedValues = new Dictionary<string, object>();
            }

            this.attachedValues[name] = value;
        }

        internal void AddBinding(BindingExpression expression)
        {
            if (this.bindings == null)
            {
                this.bindings = new List<BindingExpression>();
            }

            this.bindings.RemoveAll(b => b.TargetProperty == expression.TargetProperty);
            this.bindings.Add(expression);
            expression.Refresh();
        }

        internal void RefreshBindings()
        {
            if (this.bindings != null)
            {
                foreach (BindingExpression binding in this.bindings.ToArray())
                {
                    binding.Refresh();
                }
            }
        }

        /// <summary>
        /// Tells the two-way bindings on this object that one of its properties changed.
        /// </summary>
        internal void OnTargetPropertyChanged(string propertyName)
        {
            if (this.bindings != null)
            {
                foreach (BindingExpression binding in this.bindings.ToArray())
                {
                    if (binding.TargetProperty.Name == propertyName)
                    {
                        binding.UpdateSource();
                    }
                }
            }
        }

        internal virtual object InheritedDataContext
        {
            get
            {
                return this.InheritanceParent == null ? null : this.InheritanceParent.InheritedDataContext;
            }
        }

        internal virtual IEnumerable<DependencyObject> InheritanceChildren
        {
            get { return Array.Empty<DependencyObject>(); }
        }

        /// <summary>
        /// Walks this object and the ones that inherit from it after their DataContext may have
        /// changed: bindings are refreshed and DataContextChanged raised where it did change.
        /// </summary>
        internal virtual void PropagateDataContext()
        {
            this.RefreshBindings();
            foreach (DependencyObject child in this.InheritanceChildren)
            {
                child.PropagateDataContext();
            }
        }
    }

    public class UIElement : DependencyObject
    {
        private Visibility visibility;
        private bool isHitTestVisible = true;
        private bool pointerCaptured;

        public event TappedEventHandler Tapped;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event PointerEventHandler PointerPressed;

        public event PointerEventHandler PointerReleased;

        public event PointerEventHandler PointerEntered;

        public event PointerEventHandler PointerExited;

        public event PointerEventHandler PointerCaptureLost;

        public event RoutedEventHandler GotFocus;

        public event RoutedEventHandler LostFocus;

        public Visibility Visibility
        {
            get
            {
                return this.visibility;
            }

            set
            {
                this.visibility = value;
                this.OnTargetPropertyChanged("Visibility");
            }
        }

        public bool IsHitTestVisible
        {
            get { return this.isHitTestVisible; }
            set { this.isHitTestVisible = value; }
        }

        public double Opacity { get; set; } = 1.0;

        internal bool IsLoaded { get; private set; }

        /// <summary>
        /// True for the window's content: it has the window's size and is the root of the live tree.
        /// </summary>
        internal bool IsWindowRoot { get; set; }

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return Array.Empty<UIElement>(); }
        }

        internal override IEnumerable<DependencyObject> InheritanceChildren
        {
            get { return this.VisualChildren; }
        }

        /// <summary>
        /// In the tree shown in the window (or in an open flyout of it).
        /// </summary>
        internal bool IsLive
        {
            get
            {
                DependencyObject node = this;
                while (node != null)
                {
                    UIElement element = node as UIElement;
                    if (element != null && element.IsWindowRoot)
                    {
                        return Window.Current != null && Window.Current.Content == element;
                    }

                    FlyoutBase flyout = node as FlyoutBase;
                    if (flyout != null && !flyout.IsOpen)
                    {
                        return false;
                    }

                    node = node.InheritanceParent;
                }

                return false;
            }
        }

        /// <summary>
        /// Ignores which pointer is passed and always reports success; the Windows Runtime can
        /// refuse capture and return false.
        /// </summary>
        public bool CapturePointer(Pointer value)
        {
            this.pointerCaptured = true;
            return true;
        }

        public void ReleasePointerCaptures()
        {
            if (this.pointerCaptured)
            {
                this.pointerCaptured = false;
                PointerEventHandler handler = this.PointerCaptureLost;
                if (handler != null)
                {
                    // The PointerCaptureLost event here always carries a new mouse pointer,
                    // whatever pointer was captured; the Windows Runtime passes the pointer that
                    // lost capture.
                    handler(this, new PointerRoutedEventArgs(new Pointer(Windows.Devices.Input.PointerDeviceType.Mouse)));
                }
            }
        }

        /// <summary>
        /// Does nothing, because no layout runs in this stub; the Windows Runtime measures the
        /// element and its subtree here.
        /// </summary>
        public void Measure(Size availableSize)
        {
        }

        /// <summary>
        /// Does nothing as well, so nothing is positioned; the Windows Runtime arranges the element
        /// and its subtree in the given rectangle.
        /// </summary>
        public void Arrange(Rect finalRect)
        {
        }

        /// <summary>
        /// Sets the element this one hangs under; the subtree loads or unloads when that moves it in
        /// or out of the live tree.
        /// </summary>
        internal void SetParent(DependencyObject parent)
        {
            this.InheritanceParent = parent;
            this.PropagateDataContext();
            if (this.IsLive)
            {
                UIElement.ScheduleLoad(this);
            }
            else if (this.IsLoaded)
            {
                UIElement.ScheduleUnload(this);
            }
        }

        internal static void ScheduleLoad(UIElement element)
        {
            element.Dispatcher.Post(() =>
            {
                if (element.IsLive)
                {
                    element.raiseLoadedTree();
                }
            });
        }

        internal static void ScheduleUnload(UIElement element)
        {
            element.Dispatcher.Post(() =>
            {
                if (!element.IsLive)
                {
                    element.raiseUnloadedTree();
                }
            });
        }

        internal virtual void OnLoading()
        {
        }

        internal virtual void RaiseLoaded()
        {
        }

        internal virtual void RaiseUnloaded()
        {
        }

        /// <summary>
        /// Raises a routed event here and then on each parent until one handles it.
        /// </summary>
        internal static void RaiseRouted(UIElement source, Func<UIElement, bool> raiseOne)
        {
            DependencyObject node = source;
            while (node != null && !(node is FlyoutBase))
            {
                UIElement element = node as UIElement;
                if (element != null && raiseOne(element))
                {
                    return;
                }

                node = node.InheritanceParent;
            }
        }

        internal bool RaiseTapped(TappedRoutedEventArgs e)
        {
            this.Tapped?.Invoke(this, e);
            return e.Handled;
        }

        internal bool RaiseKeyDown(KeyRoutedEventArgs e)
        {
            this.KeyDown?.Invoke(this, e);
            return e.Handled;
        }

        internal bool RaiseKeyUp(KeyRoutedEventArgs e)
        {
            this.KeyUp?.Invoke(this, e);
            return e.Handled;
        }

        internal bool RaisePointer(string name, PointerRoutedEventArgs e)
        {
            PointerEventHandler handler = name == "PointerPressed" ? this.PointerPressed
                : name == "PointerReleased" ? this.PointerReleased
                : name == "PointerEntered" ? this.PointerEntered
                : this.PointerExited;
            handler?.Invoke(this, e);
            return e.Handled;
        }

        internal bool RaiseGotFocus(RoutedEventArgs e)
        {
            this.GotFocus?.Invoke(this, e);
            return false;
        }

        internal bool RaiseLostFocus(RoutedEventArgs e)
        {
            this.LostFocus?.Invoke(this, e);
            return false;
        }

        private void raiseLoadedTree()
        {
            if (!this.IsLoaded)
            {
                this.IsLoaded = true;
                this.OnLoading();
                this.RaiseLoaded();
            }

            foreach (UIElement child in new List<UIElement>(this.VisualChildren))
            {
                child.raiseLoadedTree();
            }
        }

        private void raiseUnloadedTree()
        {
            if (this.IsLoaded)
            {
                this.IsLoaded = false;
                this.RaiseUnloaded();
            }

            foreach (UIElement child in new List<UIElement>(this.VisualChildren))
            {
                child.raiseUnloadedTree();
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        private object localDataContext;
        private bool hasLocalDataContext;
        private object lastDataContext;
        private double width = double.NaN;
        private double height = double.NaN;

        public event RoutedEventHandler Loaded;

        public event RoutedEventHandler Unloaded;

        public event SizeChangedEventHandler SizeChanged;

        public event TypedEventHandler<FrameworkElement, DataContextChangedEventArgs> DataContextChanged;

        public string Name { get; set; }

        public object Tag { get; set; }

        public Style Style { get; set; }

        public string Language { get; set; }

        public FlowDirection FlowDirection { get; set; }

        public Thickness Margin { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;

        public double MinWidth { get; set; }

        public double MaxWidth { get; set; } = double.PositiveInfinity;

        public double MinHeight { get; set; }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public object DataContext
        {
            get
            {
                if (this.hasLocalDataContext)
                {
                    return this.localDataContext;
                }

                return this.InheritanceParent == null ? null : this.InheritanceParent.InheritedDataContext;
            }

            set
            {
                this.localDataContext = value;
                this.hasLocalDataContext = true;
                this.PropagateDataContext();
            }
        }

        public double Width
        {
            get { return this.width; }
            set { this.changeSize(() => this.width = value); }
        }

        public double Height
        {
            get { return this.height; }
            set { this.changeSize(() => this.height = value); }
        }

        /// <summary>
        /// Without layout, this gives Width when it is set, otherwise the window's width for the
        /// window root and the chain of ContentControl or UserControl content below it, otherwise
        /// 0; in the Windows Runtime it is the width found by layout. Example: an element with no
        /// Width inside a Grid reports 0 here.
        /// </summary>
        public double ActualWidth
        {
            get
            {
                if (!double.IsNaN(this.width))
                {
                    return this.width;
                }

                return this.isRootChain() ? Window.Current.Bounds.Width : 0;
            }
        }

        /// <summary>
        /// Follows the same rule as ActualWidth, using Height and the window's height.
        /// </summary>
        public double ActualHeight
        {
            get
            {
                if (!double.IsNaN(this.height))
                {
                    return this.height;
                }

                return this.isRootChain() ? Window.Current.Bounds.Height : 0;
            }
        }

        internal override object InheritedDataContext
        {
            get { return this.DataContext; }
        }

        /// <summary>
        /// Finds a named object in this element's XAML name scope.
        /// </summary>
        public object FindName(string name)
        {
            DependencyObject node = this;
            while (node != null)
            {
                FrameworkElement element = node as FrameworkElement;
                if (element != null && element.NameScope != null)
                {
                    object found;
                    if (element.NameScope.TryGetValue(name, out found))
                    {
                        return found;
                    }

                    return null;
                }

                node = node.InheritanceParent;
            }

            return null;
        }

        /// <summary>
        /// The names of the XAML this element was loaded from, when it is a component or template root.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        /// <summary>
        /// The visual state groups declared in this component's XAML.
        /// </summary>
        internal List<VisualStateGroup> StateGroups { get; } = new List<VisualStateGroup>();

        internal override void PropagateDataContext()
        {
            object current = this.DataContext;
            bool changed = !object.ReferenceEquals(current, this.lastDataContext);
            this.lastDataContext = current;
            this.RefreshBindings();
            if (changed)
            {
                this.DataContextChanged?.Invoke(this, new DataContextChangedEventArgs(current));
            }

            foreach (DependencyObject child in this.InheritanceChildren)
            {
                child.PropagateDataContext();
            }

            foreach (FlyoutBase flyout in this.OwnedFlyouts)
            {
                flyout.PropagateDataContext();
            }
        }

        internal List<FlyoutBase> OwnedFlyouts { get; } = new List<FlyoutBase>();

        internal override void RaiseLoaded()
        {
            this.RefreshBindings();
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }

        internal override void RaiseUnloaded()
        {
            this.Unloaded?.Invoke(this, new RoutedEventArgs());
        }

        private bool isRootChain()
        {
            if (this.IsWindowRoot)
            {
                return true;
            }

            ContentControl contentParent = this.InheritanceParent as ContentControl;
            if (contentParent != null && contentParent.Content == this)
            {
                return contentParent.isRootChain();
            }

            UserControl userParent = this.InheritanceParent as UserControl;
            return userParent != null && userParent.Content == this && userParent.isRootChain();
        }

        private void changeSize(Action change)
        {
            Size previous = new Size(this.ActualWidth, this.ActualHeight);
            change();
            Size next = new Size(this.ActualWidth, this.ActualHeight);
            // Only the Width and Height setters on a loaded element raise SizeChanged here, and
            // only when ActualWidth or ActualHeight moves; in the Windows Runtime, layout raises
            // it whenever the rendered size changes, including the first layout and window
            // resizes.
            if (this.IsLoaded && (previous.Width != next.Width || previous.Height != next.Height))
            {
                // Like a layout pass, SizeChanged comes after the code that changed the size.
                this.Dispatcher.Post(() => this.SizeChanged?.Invoke(this, new SizeChangedEventArgs(previous, next)));
            }
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    [ContentProperty(Name = "Setters")]
    public sealed class Style
    {
        public Type TargetType { get; set; }

        public List<Setter> Setters { get; } = new List<Setter>();
    }

    public sealed class Setter
    {
        public string Property { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A piece of XAML kept to be built on demand (data, control and items panel templates).
    /// </summary>
    public class FrameworkTemplate : DependencyObject
    {
        internal Markup.XamlTemplateContent Content { get; set; }
    }

    public sealed class DataTemplate : FrameworkTemplate
    {
        public DependencyObject LoadContent()
        {
            return this.Content == null ? null : this.Content.Build();
        }
    }

    [ContentProperty(Name = "Storyboard")]
    public sealed class VisualState : DependencyObject
    {
        public string Name { get; set; }

        public Media.Animation.Storyboard Storyboard { get; set; }
    }

    public sealed class VisualStateChangedEventArgs : RoutedEventArgs
    {
        public VisualState OldState { get; internal set; }

        public VisualState NewState { get; internal set; }
    }

    [ContentProperty(Name = "States")]
    public sealed class VisualStateGroup : DependencyObject
    {
        public event VisualStateChangedEventHandler CurrentStateChanged;

        public IList<VisualState> States { get; } = new List<VisualState>();

        public VisualState CurrentState { get; private set; }

        internal void GoTo(VisualState state, Control control)
        {
            VisualStateChangedEventArgs args = new VisualStateChangedEventArgs { OldState = this.CurrentState, NewState = state };
            if (this.CurrentState != null && this.CurrentState.Storyboard != null)
            {
                this.CurrentState.Storyboard.Restore();
            }

            if (state.Storyboard != null)
            {
                state.Storyboard.Apply(control);
            }

            this.CurrentState = state;
            this.CurrentStateChanged?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Moves a control between the states of its XAML's VisualStateGroups; a state's storyboard sets
    /// its end values at once, and leaving the state restores them.
    /// </summary>
    public class VisualStateManager : DependencyObject
    {
        /// <summary>
        /// Ignores useTransitions and searches only the groups in control.StateGroups, returning
        /// true whenever a state of that name is found, even if the control is already in it.
        /// </summary>
        public static bool GoToState(Control control, string stateName, bool useTransitions)
        {
            foreach (VisualStateGroup group in control.StateGroups)
            {
                foreach (VisualState state in group.States)
                {
                    if (state.Name == stateName)
                    {
                        if (group.CurrentState != state)
                        {
                            group.GoTo(state, control);
                        }

                        return true;
                    }
                }
            }

            return false;
        }
    }
}
