// Stand-in for the Windows Runtime: Windows.UI.Xaml.Controls and Primitives, the controls the
// program's pages and XAML use. Nothing is drawn; the controls keep their values and raise their
// events when the host's input or the program changes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public enum Orientation
    {
        Vertical = 0,
        Horizontal = 1,
    }

    public enum ScrollMode
    {
        Disabled = 0,
        Enabled = 1,
        Auto = 2,
    }

    public enum ScrollBarVisibility
    {
        Disabled = 0,
        Auto = 1,
        Visible = 3,
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public sealed class TextChangedEventArgs : RoutedEventArgs
    {
    }

    /// <summary>
    /// Unlike the platform's SelectionChangedEventArgs, which lists the added and removed items,
    /// this one carries nothing, so handlers must read the selection from the selector itself.
    /// </summary>
    public sealed class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    /// <summary>
    /// A child list that hangs each element under its owner.
    /// </summary>
    public sealed class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            item.SetParent(this.owner);
        }

        protected override void RemoveItem(int index)
        {
            UIElement item = this[index];
            base.RemoveItem(index);
            item.SetParent(null);
        }

        protected override void SetItem(int index, UIElement item)
        {
            this[index].SetParent(null);
            base.SetItem(index, item);
            item.SetParent(this.owner);
        }

        protected override void ClearItems()
        {
            List<UIElement> removed = new List<UIElement>(this);
            base.ClearItems();
            foreach (UIElement item in removed)
            {
                item.SetParent(null);
            }
        }
    }

    public class Control : FrameworkElement
    {
        private bool isEnabled = true;

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
                this.OnTargetPropertyChanged("IsEnabled");
            }
        }

        public bool IsTabStop { get; set; } = true;

        public FocusState FocusState { get; internal set; }

        public Brush Foreground { get; set; }

        /// <summary>
        /// Moves the keyboard focus here: the element that had it gets LostFocus, this one GotFocus.
        /// </summary>
        public bool Focus(FocusState value)
        {
            // Only IsEnabled and Visibility are checked here. On the platform, a control whose
            // IsTabStop is false cannot take focus, and passing FocusState.Unfocused throws.
            if (!this.IsEnabled || this.Visibility != Visibility.Visible)
            {
                return false;
            }

            Control previous = Control.Focused;
            if (previous == this)
            {
                this.FocusState = value;
                return true;
            }

            Control.Focused = this;
            if (previous != null)
            {
                previous.FocusState = FocusState.Unfocused;
                UIElement.RaiseRouted(previous, e => e.RaiseLostFocus(new RoutedEventArgs()));
            }

            this.FocusState = value;
            UIElement.RaiseRouted(this, e => e.RaiseGotFocus(new RoutedEventArgs()));
            return true;
        }

        internal static Control Focused { get; set; }
    }

    [ContentProperty(Name = "Content")]
    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get
            {
                return this.content;
            }

            set
            {
                UIElement old = this.content as UIElement;
                this.content = value;
                if (old != null && old != value)
                {
                    old.SetParent(null);
                }

                UIElement element = value as UIElement;
                if (element != null)
                {
                    element.SetParent(this);
                }

                this.OnTargetPropertyChanged("Content");
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                UIElement element = this.content as UIElement;
                return element == null ? Array.Empty<UIElement>() : new[] { element };
            }
        }
    }

    [ContentProperty(Name = "Content")]
    public class UserControl : Control
    {
        private UIElement content;

        /// <summary>
        /// As on the platform, a user control (and a page) is no tab stop unless its XAML makes it one.
        /// </summary>
        public UserControl()
        {
            this.IsTabStop = false;
        }

        public UIElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                if (this.content != null)
                {
                    this.content.SetParent(null);
                }

                this.content = value;
                if (value != null)
                {
                    value.SetParent(this);
                }
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return this.content == null ? Array.Empty<UIElement>() : new[] { this.content }; }
        }
    }

    public class Page : UserControl
    {
    }

    /// <summary>
    /// Shows one page at a time: each Navigate builds a new page, raises Navigated with the
    /// parameter, and the page loads after that.
    /// </summary>
    public class Frame : ContentControl
    {
        public event NavigatedEventHandler Navigated;

        public int CacheSize { get; set; }

        public bool Navigate(Type sourcePageType, object parameter)
        {
            // Nothing can cancel a navigation here, so Navigate always returns true. Unlike the
            // platform's Frame, the new page gets no OnNavigatedTo call, so the parameter reaches
            // code only through Navigated.
            this.Content = Activator.CreateInstance(sourcePageType, true);
            StandIn.Host.Print("page shown: " + sourcePageType.Name);
            this.Navigated?.Invoke(this, new NavigationEventArgs(parameter));
            return true;
        }
    }

    [ContentProperty(Name = "Children")]
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return this.Children; }
        }
    }

    public class Grid : Panel
    {
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public sealed class WrapGrid : Panel
    {
        public double ItemWidth { get; set; } = double.NaN;

        public double ItemHeight { get; set; } = double.NaN;
    }

    public sealed class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);

        public double ActualHeight
        {
            // With no layout pass, a Pixel row reports its pixel height and any other row reports
            // 0, where the platform gives the measured height.
            get { return this.Height.GridUnitType == GridUnitType.Pixel ? this.Height.Value : 0; }
        }
    }

    public sealed class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);

        public double ActualWidth
        {
            // A Pixel column reports its pixel width and any other column reports 0, where the
            // platform gives the measured width.
            get { return this.Width.GridUnitType == GridUnitType.Pixel ? this.Width.Value : 0; }
        }
    }

    [ContentProperty(Name = "Child")]
    public sealed class Border : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get
            {
                return this.child;
            }

            set
            {
                if (this.child != null)
                {
                    this.child.SetParent(null);
                }

                this.child = value;
                if (value != null)
                {
                    value.SetParent(this);
                }
            }
        }

        public Brush Background { get; set; }

        public Brush BorderBrush { get; set; }

        public Thickness BorderThickness { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return this.child == null ? Array.Empty<UIElement>() : new[] { this.child }; }
        }
    }

    public sealed class ScrollViewer : ContentControl
    {
        public ScrollMode HorizontalScrollMode { get; set; }

        public ScrollMode VerticalScrollMode { get; set; } = ScrollMode.Enabled;

        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; } = ScrollBarVisibility.Visible;
    }

    [ContentProperty(Name = "Text")]
    public sealed class TextBlock : FrameworkElement
    {
        private string text = string.Empty;

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value ?? string.Empty;
                this.OnTargetPropertyChanged("Text");
            }
        }

        public TextWrapping TextWrapping { get; set; } = TextWrapping.NoWrap;

        public TextTrimming TextTrimming { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public TextLineBounds TextLineBounds { get; set; }

        public FontFamily FontFamily { get; set; }

        public double FontSize { get; set; } = 15;

        public Windows.UI.Text.FontWeight FontWeight { get; set; }

        public Windows.UI.Text.FontStyle FontStyle { get; set; }

        public Brush Foreground { get; set; }
    }

    public sealed class TextBox : Control
    {
        private string text = string.Empty;

        public event TextChangedEventHandler TextChanged;

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                string next = value ?? string.Empty;
                if (next == this.text)
                {
                    return;
                }

                this.text = next;
                if (this.SelectionStart > next.Length)
                {
                    this.SelectionStart = next.Length;
                }

                this.OnTargetPropertyChanged("Text");
                this.TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        public int SelectionStart { get; set; }

        public InputScope InputScope { get; set; }
    }

    public sealed class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }

    public class Button : ButtonBase
    {
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>
        /// Checking a radio button unchecks the others of its group in the same XAML root.
        /// </summary>
        internal override void OnChecked()
        {
            // On the platform, radio buttons without a GroupName form a group only with those in
            // the same parent. Here every button under the page, or under the topmost root, with
            // an equal GroupName is one group, and null counts as a name.
            DependencyObject root = this;
            while (root.InheritanceParent != null && !(root is Page))
            {
                root = root.InheritanceParent;
            }

            foreach (RadioButton other in RadioButton.descendants(root))
            {
                if (other != this && other.GroupName == this.GroupName && other.IsChecked == true)
                {
                    other.IsChecked = false;
                }
            }
        }

        private static IEnumerable<RadioButton> descendants(DependencyObject node)
        {
            foreach (DependencyObject child in node.InheritanceChildren)
            {
                RadioButton radio = child as RadioButton;
                if (radio != null)
                {
                    yield return radio;
                }

                foreach (RadioButton inner in RadioButton.descendants(child))
                {
                    yield return inner;
                }
            }
        }
    }

    public sealed class ToggleSwitch : Control
    {
        private bool isOn;

        public event RoutedEventHandler Toggled;

        public object Header { get; set; }

        public object OnContent { get; set; }

        public object OffContent { get; set; }

        public bool IsOn
        {
            get
            {
                return this.isOn;
            }

            set
            {
                if (this.isOn == value)
                {
                    return;
                }

                this.isOn = value;
                this.OnTargetPropertyChanged("IsOn");
                this.Toggled?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    public sealed class ProgressRing : Control
    {
    }

    public sealed class WebView : FrameworkElement
    {
        /// <summary>
        /// Setting Source loads and shows nothing here, where the platform's WebView navigates to
        /// it.
        /// </summary>
        public Uri Source { get; set; }
    }

    public sealed class ItemsPanelTemplate : FrameworkTemplate
    {
    }

    public sealed class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }

    /// <summary>
    /// The items of an ItemsControl: its ItemsSource when one is set, else its own list.
    /// </summary>
    public sealed class ItemCollection : IEnumerable<object>
    {
        private readonly ItemsControl owner;
        private readonly List<object> own = new List<object>();

        internal ItemCollection(ItemsControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.list().Count; }
        }

        public object this[int index]
        {
            get { return this.list()[index]; }
        }

        public void Add(object item)
        {
            this.own.Add(item);
            this.owner.OnItemsChanged();
        }

        public int IndexOf(object item)
        {
            return this.list().IndexOf(item);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return this.list().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private List<object> list()
        {
            if (this.owner.ItemsSource == null)
            {
                return this.own;
            }

            List<object> items = new List<object>();
            foreach (object item in (IEnumerable)this.owner.ItemsSource)
            {
                items.Add(item);
            }

            return items;
        }
    }

    /// <summary>
    /// Shows its items through ItemTemplate in the panel of ItemsPanel; the items are built when it
    /// loads and again whenever the items change.
    /// </summary>
    [ContentProperty(Name = "Items")]
    public class ItemsControl : Control
    {
        private object itemsSource;
        private Panel itemsPanelRoot;

        public ItemsControl()
        {
            this.Items = new ItemCollection(this);
        }

        public ItemCollection Items { get; }

        public DataTemplate ItemTemplate { get; set; }

        public ItemsPanelTemplate ItemsPanel { get; set; }

        public Panel ItemsPanelRoot
        {
            get { return this.itemsPanelRoot; }
        }

        public object ItemsSource
        {
            get
            {
                return this.itemsSource;
            }

            set
            {
                INotifyCollectionChanged old = this.itemsSource as INotifyCollectionChanged;
                if (old != null)
                {
                    old.CollectionChanged -= this.itemsSource_CollectionChanged;
                }

                this.itemsSource = value;
                INotifyCollectionChanged observable = value as INotifyCollectionChanged;
                if (observable != null)
                {
                    observable.CollectionChanged += this.itemsSource_CollectionChanged;
                }

                this.OnItemsChanged();
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return this.itemsPanelRoot == null ? Array.Empty<UIElement>() : new UIElement[] { this.itemsPanelRoot }; }
        }

        internal virtual void OnItemsChanged()
        {
            if (this.IsLoaded)
            {
                this.generateItems();
            }
        }

        internal override void OnLoading()
        {
            this.generateItems();
        }

        private void itemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnItemsChanged();
        }

        private void generateItems()
        {
            // Without an ItemTemplate no items are built here, where the platform still shows each
            // item as its ToString text.
            if (this.ItemTemplate == null)
            {
                return;
            }

            if (this.itemsPanelRoot == null)
            {
                this.itemsPanelRoot = (this.ItemsPanel == null ? null : this.ItemsPanel.Content.Build() as Panel) ?? new StackPanel();
                this.itemsPanelRoot.SetParent(this);
            }

            this.itemsPanelRoot.Children.Clear();
            foreach (object item in this.Items)
            {
                FrameworkElement container = this.ItemTemplate.LoadContent() as FrameworkElement;
                if (container != null)
                {
                    container.DataContext = item;
                    this.itemsPanelRoot.Children.Add(container);
                }
            }
        }
    }

    public sealed class ComboBox : Selector
    {
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public enum FlyoutPlacementMode
    {
        Top = 0,
        Bottom = 1,
    }

    public enum ComponentResourceLocation
    {
        Application = 0,
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                if (this.isChecked == value)
                {
                    return;
                }

                this.isChecked = value;
                this.OnTargetPropertyChanged("IsChecked");
                // Only Checked is raised. The platform also raises Unchecked for false and
                // Indeterminate for null, and nothing here matches those.
                if (value == true)
                {
                    this.OnChecked();
                    this.Checked?.Invoke(this, new RoutedEventArgs());
                }
            }
        }

        internal virtual void OnChecked()
        {
        }
    }

    /// <summary>
    /// An items control with one selected item.
    /// </summary>
    public class Selector : ItemsControl
    {
        private object selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                if (object.Equals(this.selectedItem, value))
                {
                    return;
                }

                this.selectedItem = this.Items.IndexOf(value) < 0 ? null : value;
                this.OnTargetPropertyChanged("SelectedItem");
                this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public int SelectedIndex
        {
            get { return this.selectedItem == null ? -1 : this.Items.IndexOf(this.selectedItem); }
            set { this.SelectedItem = value < 0 || value >= this.Items.Count ? null : this.Items[value]; }
        }

        internal override void OnItemsChanged()
        {
            base.OnItemsChanged();
            if (this.selectedItem != null && this.Items.IndexOf(this.selectedItem) < 0)
            {
                this.SelectedItem = null;
            }
        }
    }

    /// <summary>
    /// A flyout: its content joins the tree (and loads) while it is open. Its content inherits the
    /// DataContext of the element it belongs to.
    /// </summary>
    public class FlyoutBase : DependencyObject
    {
        public event EventHandler<object> Opened;

        public FlyoutPlacementMode Placement { get; set; } = FlyoutPlacementMode.Top;

        internal bool IsOpen { get; private set; }

        internal string Name { get; set; }

        internal virtual UIElement ContentElement
        {
            get { return null; }
        }

        internal override IEnumerable<DependencyObject> InheritanceChildren
        {
            get
            {
                UIElement content = this.ContentElement;
                return content == null ? Array.Empty<DependencyObject>() : new DependencyObject[] { content };
            }
        }

        public static FlyoutBase GetAttachedFlyout(FrameworkElement element)
        {
            return element.GetAttached("FlyoutBase.AttachedFlyout") as FlyoutBase;
        }

        public static void SetAttachedFlyout(FrameworkElement element, FlyoutBase value)
        {
            element.SetAttached("FlyoutBase.AttachedFlyout", value);
            value.InheritanceParent = element;
            element.OwnedFlyouts.Add(value);
        }

        public static void ShowAttachedFlyout(FrameworkElement flyoutOwner)
        {
            FlyoutBase flyout = FlyoutBase.GetAttachedFlyout(flyoutOwner);
            if (flyout == null)
            {
                throw new ArgumentException("The element has no attached flyout.");
            }

            flyout.ShowAt(flyoutOwner);
        }

        public void ShowAt(FrameworkElement placementTarget)
        {
            // Nothing here closes a flyout: IsOpen never goes back to false, so every ShowAt after
            // the first does nothing. On the platform a flyout closes on light dismiss or Hide and
            // can open again.
            if (this.IsOpen)
            {
                return;
            }

            this.IsOpen = true;
            this.PropagateDataContext();
            StandIn.Host.Print("flyout opened: " + (this.Name ?? this.GetType().Name) + StandIn.Host.DescribeText(this.ContentElement));
            UIElement content = this.ContentElement;
            if (content != null)
            {
                UIElement.ScheduleLoad(content);
            }

            this.Dispatcher.Post(() => this.Opened?.Invoke(this, null));
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    [ContentProperty(Name = "Content")]
    public sealed class Flyout : FlyoutBase
    {
        private UIElement content;

        public UIElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                this.content = value;
                if (value != null)
                {
                    value.InheritanceParent = this;
                }
            }
        }

        internal override UIElement ContentElement
        {
            get { return this.content; }
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public sealed class NavigationEventArgs
    {
        internal NavigationEventArgs(object parameter)
        {
            this.Parameter = parameter;
        }

        public object Parameter { get; }
    }
}
