// Stand-in for the Windows Runtime: brushes, colours, images, fonts, shapes, input event data and
// the few markup types. Values are kept, nothing is drawn.
using System;
using System.Collections.Generic;
using Windows.Devices.Input;
using Windows.System;

namespace Windows.UI
{
    public struct Color
    {
        /// <summary>
        /// Ignores its four arguments and returns a Color with no channel values, so Colors.Black,
        /// White and Transparent and any other colour made here are all the same value; the Windows
        /// Runtime builds a colour with the given alpha, red, green and blue.
        /// </summary>
        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color();
        }
    }

    public static class Colors
    {
        public static Color Black
        {
            get { return Color.FromArgb(0xFF, 0, 0, 0); }
        }

        public static Color White
        {
            get { return Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF); }
        }

        public static Color Transparent
        {
            get { return Color.FromArgb(0, 0xFF, 0xFF, 0xFF); }
        }
    }
}

namespace Windows.UI.Text
{
    /// <summary>
    /// Has no Weight field, unlike the Windows Runtime's FontWeight, so every weight here is the
    /// same value.
    /// </summary>
    public struct FontWeight
    {
    }

    /// <summary>
    /// Has no members, whereas the Windows Runtime's FontStyle defines Normal, Oblique and Italic.
    /// </summary>
    public enum FontStyle
    {
    }
}

namespace Windows.UI.Xaml.Media
{
    public enum Stretch
    {
        None = 0,
        Fill = 1,
        Uniform = 2,
    }

    public enum PenLineCap
    {
        Square = 1,
    }

    public class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public sealed class FontFamily
    {
    }

    public sealed class DoubleCollection : List<double>
    {
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            this.UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace Windows.UI.Xaml.Media.Animation
{
    /// <summary>
    /// A visual state's storyboard, run as the values it ends at: each animation sets its target's
    /// property to its last key frame (or To) at once, and leaving the state restores what was there.
    /// </summary>
    public sealed class Storyboard : DependencyObject
    {
        private readonly List<Action> restore = new List<Action>();

        /// <summary>
        /// The animations: target name, target property and the value they end at.
        /// </summary>
        internal List<Tuple<string, string, string>> Animations { get; } = new List<Tuple<string, string, string>>();

        internal void Apply(FrameworkElement scope)
        {
            foreach (Tuple<string, string, string> animation in this.Animations)
            {
                DependencyObject target = scope.FindName(animation.Item1) as DependencyObject;
                if (target == null)
                {
                    continue;
                }

                string property = animation.Item2.Trim('(', ')');
                if (property.Contains('.'))
                {
                    object old = target.GetAttached(property);
                    target.SetAttached(property, int.Parse(animation.Item3, global::System.Globalization.CultureInfo.InvariantCulture));
                    this.restore.Add(() => target.SetAttached(property, old));
                    continue;
                }

                global::System.Reflection.PropertyInfo info = target.GetType().GetProperty(property);
                object previous = info.GetValue(target);
                info.SetValue(target, Markup.XamlValues.ConvertString(animation.Item3, info.PropertyType));
                this.restore.Add(() => info.SetValue(target, previous));
            }
        }

        internal void Restore()
        {
            for (int i = this.restore.Count - 1; i >= 0; i--)
            {
                this.restore[i]();
            }

            this.restore.Clear();
        }
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Shape : FrameworkElement
    {
        public Media.Brush Fill { get; set; }

        public Media.Brush Stroke { get; set; }

        public double StrokeThickness { get; set; } = 1;

        public Media.DoubleCollection StrokeDashArray { get; set; }

        public double StrokeDashOffset { get; set; }

        public Media.PenLineCap StrokeEndLineCap { get; set; }
    }

    public sealed class Rectangle : Shape
    {
    }
}

namespace Windows.UI.Xaml.Input
{
    public delegate void TappedEventHandler(object sender, TappedRoutedEventArgs e);

    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);

    public delegate void PointerEventHandler(object sender, PointerRoutedEventArgs e);

    public sealed class TappedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    public sealed class KeyRoutedEventArgs : RoutedEventArgs
    {
        internal KeyRoutedEventArgs(VirtualKey key)
        {
            this.Key = key;
        }

        public VirtualKey Key { get; }

        public bool Handled { get; set; }
    }

    public sealed class Pointer
    {
        internal Pointer(PointerDeviceType deviceType)
        {
            this.PointerDeviceType = deviceType;
        }

        public PointerDeviceType PointerDeviceType { get; }
    }

    public sealed class PointerRoutedEventArgs : RoutedEventArgs
    {
        internal PointerRoutedEventArgs(Pointer pointer)
        {
            this.Pointer = pointer;
        }

        public Pointer Pointer { get; }

        public bool Handled { get; set; }
    }

    public sealed class InputScope
    {
    }
}

namespace Windows.UI.Xaml.Automation
{
    public static class AutomationProperties
    {
    }
}

namespace Windows.Devices.Input
{
    public enum PointerDeviceType
    {
        Touch = 0,
        Mouse = 2,
    }
}

namespace Windows.System
{
    public enum VirtualKey
    {
        Enter = 13,
        Space = 32,
    }

    /// <summary>
    /// Opens nothing: records each address and prints it, so a run can be read.
    /// </summary>
    public static class Launcher
    {
        public static Windows.Foundation.IAsyncOperation<bool> LaunchUriAsync(Uri uri)
        {
            StandIn.Host.RecordLaunch(uri);
            return global::System.Threading.Tasks.Task.FromResult(true).AsAsyncOperation();
        }
    }
}
