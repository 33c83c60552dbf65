// Stand-in for the Windows Runtime: Windows.UI.Xaml.Markup and the run-time XAML loader behind
// Application.LoadComponent. It builds the tree from the .xaml file beside the program, resolves
// using: types through the application's IXamlMetadataProvider, and attaches each XAML event to the
// component's method of that name, failing loudly when one is missing, as the XAML compiler would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Markup
{
    /// <summary>
    /// Empty in this stub, whereas the platform interface declares Connect(int connectionId, object
    /// target), which generated code uses to wire named elements and events.
    /// </summary>
    public interface IComponentConnector
    {
    }

    /// <summary>
    /// Only two members in this stub, whereas the platform interface also describes the type's
    /// name, base type, content property and members, and can create an instance from a string.
    /// </summary>
    public interface IXamlType
    {
        Type UnderlyingType { get; }

        object ActivateInstance();
    }

    /// <summary>
    /// This stub has only the lookup by full name, whereas the platform interface can also look a
    /// type up by Type and list its xmlns definitions.
    /// </summary>
    public interface IXamlMetadataProvider
    {
        IXamlType GetXamlType(string fullName);
    }

    /// <summary>
    /// Empty in this stub, whereas the platform struct carries the XML namespace and the code
    /// namespace it maps to.
    /// </summary>
    public struct XmlnsDefinition
    {
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; set; }
    }

    public sealed class XamlParseException : Exception
    {
        public XamlParseException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The XAML of a template, with what it needs to be built later: the component its events go
    /// to and the resources around where it was written.
    /// </summary>
    internal sealed class XamlTemplateContent
    {
        internal XElement Element { get; set; }

        internal object Component { get; set; }

        internal List<object> Ancestors { get; set; }

        internal DependencyObject Build()
        {
            XamlLoader loader = new XamlLoader(this.Component, new Dictionary<string, object>());
            loader.Ancestors.AddRange(this.Ancestors);
            object built = loader.Build(this.Element);
            FrameworkElement root = built as FrameworkElement;
            if (root != null && root.NameScope == null)
            {
                root.NameScope = loader.Names;
            }
            else if (root != null)
            {
                // A user control keeps the names of its own XAML; the template's join them.
                foreach (KeyValuePair<string, object> name in loader.Names)
                {
                    root.NameScope[name.Key] = name.Value;
                }
            }

            return built as DependencyObject;
        }
    }

    /// <summary>
    /// Reads one XAML file or template into objects.
    /// </summary>
    internal sealed class XamlLoader
    {
        private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] platformNamespaces =
        {
            "Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Media",
            "Windows.UI.Xaml.Media.Imaging", "Windows.UI.Xaml.Media.Animation", "Windows.UI.Xaml.Shapes",
        };

        private readonly object component;

        internal XamlLoader(object component, Dictionary<string, object> names)
        {
            this.component = component;
            this.Names = names;
        }

        internal Dictionary<string, object> Names { get; }

        /// <summary>
        /// The objects being built around the current one, outermost first: their resources are
        /// searched for {StaticResource}.
        /// </summary>
        internal List<object> Ancestors { get; } = new List<object>();

        internal static void LoadComponent(object component, Uri resourceLocator)
        {
            string relative = resourceLocator.AbsolutePath.TrimStart('/');
            string path = Path.Combine(AppContext.BaseDirectory, relative.Replace('/', Path.DirectorySeparatorChar));
            if (!File.Exists(path))
            {
                throw new XamlParseException("The XAML file " + resourceLocator + " is not beside the program (" + path + ").");
            }

            XElement root = XDocument.Load(path).Root;
            XamlLoader loader = new XamlLoader(component, new Dictionary<string, object>());
            FrameworkElement element = component as FrameworkElement;
            if (element != null)
            {
                element.NameScope = loader.Names;
            }

            loader.apply(component, root);
        }

        internal object Build(XElement element)
        {
            Type type = this.resolveType(element.Name);
            object built = this.create(type, element);
            if (built is FrameworkTemplate)
            {
                ((FrameworkTemplate)built).Content = new XamlTemplateContent
                {
                    Element = element.Elements().FirstOrDefault(),
                    Component = this.component,
                    Ancestors = new List<object>(this.Ancestors),
                };
                return built;
            }

            Media.Animation.Storyboard storyboard = built as Media.Animation.Storyboard;
            // A storyboard only records, for each animation, its target name, target property and
            // final value (the last key frame's Value, otherwise To), and its children get no
            // other settings; the platform's storyboard instead runs timed animations over their
            // durations.
            if (storyboard != null)
            {
                foreach (XElement animation in element.Elements())
                {
                    XElement keyFrame = animation.Elements().LastOrDefault();
                    string value = keyFrame == null ? (string)animation.Attribute("To") : (string)keyFrame.Attribute("Value");
                    storyboard.Animations.Add(Tuple.Create((string)animation.Attribute("Storyboard.TargetName"), (string)animation.Attribute("Storyboard.TargetProperty"), value));
                }

                return built;
            }

            this.apply(built, element);
            return built;
        }

        private object create(Type type, XElement element)
        {
            if (type.Namespace != null && type.Assembly != typeof(XamlLoader).Assembly)
            {
                IXamlType xamlType = ((IXamlMetadataProvider)Application.Current).GetXamlType(type.FullName);
                return xamlType.ActivateInstance();
            }

            return Activator.CreateInstance(type, true);
        }

        private Type resolveType(XName name)
        {
            string ns = name.NamespaceName;
            if (ns == XamlLoader.PresentationNamespace)
            {
                foreach (string platform in XamlLoader.platformNamespaces)
                {
                    Type type = typeof(XamlLoader).Assembly.GetType(platform + "." + name.LocalName);
                    if (type != null && type.IsPublic)
                    {
                        return type;
                    }
                }

                throw new XamlParseException("Unknown XAML element <" + name.LocalName + ">.");
            }

            if (ns.StartsWith("using:", StringComparison.Ordinal))
            {
                string fullName = ns.Substring("using:".Length) + "." + name.LocalName;
                IXamlMetadataProvider provider = Application.Current as IXamlMetadataProvider;
                IXamlType xamlType = provider == null ? null : provider.GetXamlType(fullName);
                if (xamlType == null)
                {
                    throw new XamlParseException("The type " + fullName + " is not known to the application's XAML type information.");
                }

                return xamlType.UnderlyingType;
            }

            throw new XamlParseException("Unknown XAML namespace " + ns + " for <" + name.LocalName + ">.");
        }

        private void apply(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                this.applyAttribute(target, attribute);
            }

            this.Ancestors.Add(target);
            try
            {
                foreach (XElement child in element.Elements())
                {
                    if (child.Name.LocalName.Contains('.'))
                    {
                        this.applyPropertyElement(target, child);
                    }
                    else
                    {
                        this.addContent(target, child);
                    }
                }
            }
            finally
            {
                this.Ancestors.RemoveAt(this.Ancestors.Count - 1);
            }

            if (!element.HasElements && !string.IsNullOrWhiteSpace(element.Value))
            {
                PropertyInfo content = XamlLoader.contentProperty(target.GetType());
                if (content != null)
                {
                    content.SetValue(target, XamlValues.ConvertString(element.Value.Trim(), content.PropertyType));
                }
            }
        }

        private void applyAttribute(object target, XAttribute attribute)
        {
            if (attribute.IsNamespaceDeclaration)
            {
                return;
            }

            string ns = attribute.Name.NamespaceName;
            string name = attribute.Name.LocalName;
            if (ns == XamlLoader.XamlNamespace)
            {
                // In the x: namespace only Name has any effect here: x:Uid, x:Key and the rest are
                // skipped, whereas the platform uses x:Uid to apply localized resource strings to
                // the element.
                if (name == "Name")
                {
                    this.setName(target, attribute.Value);
                }

                return;
            }

            if (ns.Length != 0)
            {
                // Designer and markup-compatibility attributes (d:, mc:) mean nothing at run time.
                return;
            }

            if (name.Contains('.'))
            {
                this.setAttached(target, name, attribute.Value);
                return;
            }

            if (name == "Name")
            {
                this.setName(target, attribute.Value);
                return;
            }

            EventInfo eventInfo = target.GetType().GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo != null)
            {
                this.attachEvent(target, eventInfo, attribute.Value);
                return;
            }

            PropertyInfo property = XamlLoader.FindProperty(target.GetType(), name);
            if (property == null)
            {
                throw new XamlParseException("<" + target.GetType().Name + "> has no property or event " + name + ".");
            }

            this.setProperty(target, property, attribute.Value);
        }

        private void setProperty(object target, PropertyInfo property, string text)
        {
            if (text.StartsWith("{", StringComparison.Ordinal) && !text.StartsWith("{}", StringComparison.Ordinal))
            {
                string inner = text.Substring(1, text.Length - 2).Trim();
                int space = inner.IndexOf(' ');
                string kind = space < 0 ? inner : inner.Substring(0, space);
                string arguments = space < 0 ? string.Empty : inner.Substring(space + 1);
                if (kind == "Binding")
                {
                    ((DependencyObject)target).AddBinding(new BindingExpression((DependencyObject)target, property, XamlLoader.parseBinding(arguments), this.Names));
                    return;
                }

                // Only Binding, StaticResource and ThemeResource are understood; other platform
                // extensions such as {TemplateBinding}, {x:Null} or {RelativeSource} throw here.
                if (kind == "StaticResource" || kind == "ThemeResource")
                {
                    object resource = this.findResource(arguments.Trim());
                    // A key found nowhere leaves the property unset, whereas the platform fails to
                    // load a StaticResource whose key it cannot find in any dictionary or theme
                    // resource.
                    if (resource != null)
                    {
                        property.SetValue(target, XamlValues.ConvertValue(resource, property.PropertyType));
                    }

                    return;
                }

                throw new XamlParseException("Unknown markup extension {" + kind + "}.");
            }

            if (!property.CanWrite)
            {
                throw new XamlParseException("The property " + property.Name + " of <" + target.GetType().Name + "> is read-only.");
            }

            property.SetValue(target, XamlValues.ConvertString(text, property.PropertyType));
        }

        private static Binding parseBinding(string arguments)
        {
            Binding binding = new Binding();
            foreach (string part in arguments.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int equals = part.IndexOf('=');
                if (equals < 0)
                {
                    binding.Path = new PropertyPath(part);
                    continue;
                }

                string key = part.Substring(0, equals).Trim();
                string value = part.Substring(equals + 1).Trim();
                if (key == "Path")
                {
                    binding.Path = new PropertyPath(value);
                }
                else if (key == "ElementName")
                {
                    binding.ElementName = value;
                }
                else if (key == "Mode")
                {
                    binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), value);
                }
                else
                {
                    // Only Path, ElementName and Mode are accepted, so settings the platform
                    // supports, such as Converter, ConverterParameter, FallbackValue or
                    // UpdateSourceTrigger, throw here.
                    throw new XamlParseException("Unknown Binding setting " + key + ".");
                }
            }

            return binding;
        }

        /// <summary>
        /// Searches the resources of the enclosing objects, innermost first, then the application's.
        /// A key found nowhere is one the platform's theme would supply: it resolves to nothing.
        /// </summary>
        private object findResource(string key)
        {
            for (int i = this.Ancestors.Count - 1; i >= 0; i--)
            {
                FrameworkElement element = this.Ancestors[i] as FrameworkElement;
                object value;
                if (element != null && element.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
            }

            object applicationValue;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out applicationValue))
            {
                return applicationValue;
            }

            return null;
        }

        private void attachEvent(object target, EventInfo eventInfo, string handlerName)
        {
            Type handlerType = eventInfo.EventHandlerType;
            MethodInfo invoke = handlerType.GetMethod("Invoke");
            Type[] parameters = invoke.GetParameters().Select(p => p.ParameterType).ToArray();
            Delegate handler = null;
            for (Type type = this.component.GetType(); type != null && handler == null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == handlerName)
                    {
                        handler = Delegate.CreateDelegate(handlerType, this.component, method, false);
                        if (handler != null)
                        {
                            break;
                        }
                    }
                }
            }

            if (handler == null)
            {
                throw new XamlParseException(
                    "The event " + eventInfo.Name + " of <" + target.GetType().Name + "> names the handler " + handlerName
                    + ", which " + this.component.GetType().FullName + " does not have with the parameters (" + string.Join(", ", parameters.Select(p => p.Name)) + ").");
            }

            eventInfo.AddEventHandler(target, handler);
        }

        private void setName(object target, string name)
        {
            this.Names[name] = target;
            FrameworkElement element = target as FrameworkElement;
            if (element != null)
            {
                element.Name = name;
            }

            VisualState state = target as VisualState;
            if (state != null)
            {
                state.Name = name;
            }

            FlyoutBase flyout = target as FlyoutBase;
            if (flyout != null)
            {
                flyout.Name = name;
            }
        }

        private void setAttached(object target, string name, string text)
        {
            DependencyObject element = target as DependencyObject;
            if (element == null)
            {
                return;
            }

            if (name == "Grid.Row" || name == "Grid.Column" || name == "Grid.RowSpan" || name == "Grid.ColumnSpan")
            {
                element.SetAttached(name, int.Parse(text, CultureInfo.InvariantCulture));
            }
            else
            {
                // Any attached property other than the four Grid ones keeps its raw text, whereas
                // the platform converts the value to the property's type, for example a double for
                // Canvas.Left.
                element.SetAttached(name, text);
            }
        }

        private void applyPropertyElement(object target, XElement propertyElement)
        {
            string[] parts = propertyElement.Name.LocalName.Split('.');
            string owner = parts[0];
            string name = parts[1];
            if (owner == "VisualStateManager" && name == "VisualStateGroups")
            {
                foreach (XElement child in propertyElement.Elements())
                {
                    // The groups go to the component, whichever element declares them, and are
                    // built but dropped when the component is not a FrameworkElement; the platform
                    // attaches them to the element that declares them.
                    VisualStateGroup group = (VisualStateGroup)this.Build(child);
                    FrameworkElement scopeRoot = this.component as FrameworkElement;
                    if (scopeRoot != null)
                    {
                        scopeRoot.StateGroups.Add(group);
                    }
                }

                return;
            }

            if (owner == "FlyoutBase" && name == "AttachedFlyout")
            {
                FlyoutBase.SetAttachedFlyout((FrameworkElement)target, (FlyoutBase)this.Build(propertyElement.Elements().Single()));
                return;
            }

            PropertyInfo property = XamlLoader.FindProperty(target.GetType(), name);
            if (property == null)
            {
                throw new XamlParseException("<" + target.GetType().Name + "> has no property " + name + ".");
            }

            if (name == "Resources")
            {
                this.addResources(target, (ResourceDictionary)property.GetValue(target), propertyElement);
                return;
            }

            object current = property.GetValue(target);
            if (current is IList && !(current is ResourceDictionary) && !property.CanWrite)
            {
                foreach (XElement child in propertyElement.Elements())
                {
                    ((IList)current).Add(this.Build(child));
                }

                return;
            }

            XElement single = propertyElement.Elements().FirstOrDefault();
            object value = single == null ? propertyElement.Value : this.Build(single);
            property.SetValue(target, value is string ? XamlValues.ConvertString((string)value, property.PropertyType) : value);
        }

        private void addResources(object owner, ResourceDictionary resources, XElement propertyElement)
        {
            foreach (XElement child in propertyElement.Elements())
            {
                if (child.Name.LocalName == "ResourceDictionary" && child.Name.NamespaceName == XamlLoader.PresentationNamespace)
                {
                    this.addResources(owner, resources, child);
                    continue;
                }

                object value = this.Build(child);
                string key = (string)child.Attribute(XName.Get("Key", XamlLoader.XamlNamespace)) ?? (string)child.Attribute(XName.Get("Name", XamlLoader.XamlNamespace));
                resources[key] = value;
                FlyoutBase flyout = value as FlyoutBase;
                FrameworkElement ownerElement = owner as FrameworkElement;
                if (flyout != null && ownerElement != null)
                {
                    flyout.InheritanceParent = ownerElement;
                    ownerElement.OwnedFlyouts.Add(flyout);
                }
            }
        }

        private void addContent(object target, XElement child)
        {
            PropertyInfo content = XamlLoader.contentProperty(target.GetType());
            if (content == null)
            {
                throw new XamlParseException("<" + target.GetType().Name + "> takes no content, but holds <" + child.Name.LocalName + ">.");
            }

            object value = this.Build(child);
            object current = content.GetValue(target);
            IList list = current as IList;
            if (list != null && !content.CanWrite)
            {
                list.Add(value);
            }
            else if (current is ItemCollection)
            {
                ((ItemCollection)current).Add(value);
            }
            else
            {
                content.SetValue(target, value);
            }
        }

        private static PropertyInfo contentProperty(Type type)
        {
            ContentPropertyAttribute attribute = type.GetCustomAttribute<ContentPropertyAttribute>(true);
            return attribute == null ? null : XamlLoader.FindProperty(type, attribute.Name);
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Turns XAML attribute text and bound values into the type of the property they go to.
    /// </summary>
    internal static class XamlValues
    {
        internal static object ConvertValue(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }

            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is string)
            {
                return XamlValues.ConvertString((string)value, type);
            }

            if (underlying == typeof(string))
            {
                return value.ToString();
            }

            if (typeof(ImageSource).IsAssignableFrom(underlying) && value is Uri)
            {
                return new Media.Imaging.BitmapImage((Uri)value);
            }

            if (underlying.IsPrimitive && value is IConvertible)
            {
                return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }

            return value;
        }

        internal static object ConvertString(string text, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying == typeof(string) || underlying == typeof(object))
            {
                return text;
            }

            if (underlying.IsEnum)
            {
                return Enum.Parse(underlying, text, true);
            }

            if (underlying == typeof(double))
            {
                if (text == "Auto")
                {
                    return double.NaN;
                }

                return text == "Infinity" ? double.PositiveInfinity : double.Parse(text, CultureInfo.InvariantCulture);
            }

            if (underlying == typeof(int))
            {
                return int.Parse(text, CultureInfo.InvariantCulture);
            }

            if (underlying == typeof(bool))
            {
                return bool.Parse(text);
            }

            if (underlying == typeof(Thickness))
            {
                double[] lengths = XamlValues.numbers(text);
                return lengths.Length == 1 ? new Thickness(lengths[0]) : lengths.Length == 2 ? new Thickness(lengths[0], lengths[1], lengths[0], lengths[1]) : new Thickness(lengths[0], lengths[1], lengths[2], lengths[3]);
            }

            if (underlying == typeof(GridLength))
            {
                if (text == "Auto")
                {
                    return GridLength.Auto;
                }

                if (text.EndsWith("*", StringComparison.Ordinal))
                {
                    string factor = text.TrimEnd('*');
                    return new GridLength(factor.Length == 0 ? 1 : double.Parse(factor, CultureInfo.InvariantCulture), GridUnitType.Star);
                }

                return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
            }

            if (underlying == typeof(Color))
            {
                return XamlValues.color(text);
            }

            if (typeof(Brush).IsAssignableFrom(underlying))
            {
                return new SolidColorBrush(XamlValues.color(text));
            }

            if (typeof(ImageSource).IsAssignableFrom(underlying))
            {
                return new Media.Imaging.BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
            }

            if (underlying == typeof(Uri))
            {
                return new Uri(text, UriKind.RelativeOrAbsolute);
            }

            if (underlying == typeof(DoubleCollection))
            {
                DoubleCollection collection = new DoubleCollection();
                collection.AddRange(XamlValues.numbers(text));
                return collection;
            }

            if (underlying == typeof(FontFamily))
            {
                // The attribute text is ignored and a default family is returned, whereas the
                // platform creates a FontFamily with the given family name.
                return new FontFamily();
            }

            if (underlying == typeof(Input.InputScope))
            {
                // The attribute text is ignored, whereas the platform builds an InputScope holding
                // the named input scope.
                return new Input.InputScope();
            }

            if (underlying == typeof(Type))
            {
                return typeof(XamlLoader).Assembly.GetTypes().First(t => t.IsPublic && t.Name == text && t.Namespace.StartsWith("Windows.UI.Xaml", StringComparison.Ordinal));
            }

            throw new XamlParseException("Cannot turn \"" + text + "\" into " + type.Name + ".");
        }

        private static double[] numbers(string text)
        {
            return text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }

        private static Color color(string text)
        {
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = text.Substring(1);
                if (hex.Length == 6)
                {
                    hex = "FF" + hex;
                }

                uint argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }

            PropertyInfo named = typeof(Colors).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named == null)
            {
                throw new XamlParseException("Unknown colour " + text + ".");
            }

            return (Color)named.GetValue(null);
        }
    }
}
