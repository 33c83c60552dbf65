// Stand-in for the Windows Runtime: {Binding} (Path, ElementName, Mode, INotifyPropertyChanged).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Windows.UI.Xaml.Data
{
    public enum BindingMode
    {
        OneWay = 1,
        OneTime = 2,
        TwoWay = 3,
    }

    public sealed class PropertyPath : DependencyObject
    {
        public PropertyPath(string path)
        {
            this.Path = path ?? string.Empty;
        }

        public string Path { get; }
    }

    public class BindingBase : DependencyObject
    {
    }

    public class Binding : BindingBase
    {
        public PropertyPath Path { get; set; } = new PropertyPath(string.Empty);

        public BindingMode Mode { get; set; } = BindingMode.OneWay;

        public string ElementName { get; set; }

        public object Source { get; set; }
    }

    /// <summary>
    /// One binding set on one property: it follows its source (the DataContext, a named element or
    /// an explicit source), listens to INotifyPropertyChanged along the path, and writes back in
    /// TwoWay mode.
    /// </summary>
    internal sealed class BindingExpression
    {
        private readonly DependencyObject target;
        private readonly Binding binding;
        private readonly Dictionary<string, object> nameScope;
        private readonly List<INotifyPropertyChanged> listened = new List<INotifyPropertyChanged>();
        private object source;
        private bool updating;

        internal BindingExpression(DependencyObject target, PropertyInfo targetProperty, Binding binding, Dictionary<string, object> nameScope)
        {
            this.target = target;
            this.TargetProperty = targetProperty;
            this.binding = binding;
            this.nameScope = nameScope;
        }

        internal PropertyInfo TargetProperty { get; }

        private string[] steps
        {
            get
            {
                string path = this.binding.Path == null ? string.Empty : this.binding.Path.Path;
                // The path is split only on dots, and each part is looked up as a plain property.
                // The platform's binding paths also accept indexers such as Items[0] and attached
                // properties in parentheses, which are not understood here.
                return path.Length == 0 ? new string[0] : path.Split('.');
            }
        }

        /// <summary>
        /// Finds the source again and pushes its current value into the target.
        /// </summary>
        internal void Refresh()
        {
            this.source = this.findSource();
            this.listen();

            if (this.source == null)
            {
                return;
            }

            object value = this.source;
            foreach (string step in this.steps)
            {
                if (value == null)
                {
                    break;
                }

                PropertyInfo property = Markup.XamlLoader.FindProperty(value.GetType(), step);
                value = property == null ? null : property.GetValue(value);
            }

            this.setTarget(value);
        }

        /// <summary>
        /// Writes the target's value back to the source (TwoWay bindings only).
        /// </summary>
        internal void UpdateSource()
        {
            if (this.updating || this.binding.Mode != BindingMode.TwoWay || this.source == null || this.steps.Length == 0)
            {
                return;
            }

            object owner = this.source;
            string[] path = this.steps;
            for (int i = 0; i < path.Length - 1 && owner != null; i++)
            {
                PropertyInfo step = Markup.XamlLoader.FindProperty(owner.GetType(), path[i]);
                owner = step == null ? null : step.GetValue(owner);
            }

            PropertyInfo property = owner == null ? null : Markup.XamlLoader.FindProperty(owner.GetType(), path[path.Length - 1]);
            if (property == null || !property.CanWrite)
            {
                return;
            }

            object value = this.TargetProperty.GetValue(this.target);
            this.updating = true;
            try
            {
                property.SetValue(owner, Markup.XamlValues.ConvertValue(value, property.PropertyType));
            }
            finally
            {
                this.updating = false;
            }
        }

        private object findSource()
        {
            if (this.binding.Source != null)
            {
                return this.binding.Source;
            }

            if (!string.IsNullOrEmpty(this.binding.ElementName))
            {
                object element = null;
                if (this.nameScope != null)
                {
                    this.nameScope.TryGetValue(this.binding.ElementName, out element);
                }

                return element;
            }

            FrameworkElement targetElement = this.target as FrameworkElement;
            return targetElement == null ? null : targetElement.DataContext;
        }

        private void listen()
        {
            foreach (INotifyPropertyChanged old in this.listened)
            {
                old.PropertyChanged -= this.source_PropertyChanged;
            }

            this.listened.Clear();
            object value = this.source;
            foreach (string step in this.steps)
            {
                INotifyPropertyChanged notifying = value as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged += this.source_PropertyChanged;
                    this.listened.Add(notifying);
                }

                PropertyInfo property = value == null ? null : Markup.XamlLoader.FindProperty(value.GetType(), step);
                value = property == null ? null : property.GetValue(value);
            }
        }

        private void source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.binding.Mode == BindingMode.OneTime)
            {
                return;
            }

            if (string.IsNullOrEmpty(e.PropertyName) || Array.IndexOf(this.steps, e.PropertyName) >= 0)
            {
                this.Refresh();
            }
        }

        private void setTarget(object value)
        {
            Type type = this.TargetProperty.PropertyType;
            object converted = Markup.XamlValues.ConvertValue(value, type);
            if (converted == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return;
            }

            this.updating = true;
            try
            {
                this.TargetProperty.SetValue(this.target, converted);
            }
            finally
            {
                this.updating = false;
            }
        }
    }
}
