// Stand-in for Silverlight's data binding (System.Windows.Data): {Binding} with a dotted Path,
// ElementName, Mode=TwoWay and StringFormat, kept current through DataContext changes and
// INotifyPropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace System.Windows.Data
{
    public enum BindingMode
    {
        /// <summary>
        /// Silverlight's BindingMode also has OneTime, which this stub lacks.
        /// </summary>
        OneWay,
        TwoWay
    }

    public class Binding
    {
        /// <summary>
        /// Path is a plain dotted string here that can only name properties. Silverlight's
        /// Binding.Path is a PropertyPath, which can also use indexers and attached properties.
        /// </summary>
        public string Path { get; set; }
        public string ElementName { get; set; }
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }
}

namespace System.Windows
{
    /// <summary>
    /// One binding of one target property: it follows every object on its path and sets the target
    /// again when one of them changes; TwoWay also writes the target's own changes back.
    /// </summary>
    internal class BindingExpression
    {
        private readonly FrameworkElement target;
        private readonly Binding binding;
        private readonly Type targetType;
        private readonly Action<object> setTarget;
        private readonly Func<object> getTarget;
        private readonly List<Action> unwatch = new List<Action>();
        private bool updatingTarget;

        internal BindingExpression(FrameworkElement target, Binding binding, Type targetType, Action<object> setTarget, Func<object> getTarget, string targetProperty)
        {
            this.target = target;
            this.binding = binding;
            this.targetType = targetType;
            this.setTarget = setTarget;
            this.getTarget = getTarget;
            if (binding.Mode == BindingMode.TwoWay)
            {
                // Write-back here waits for the target to raise Changed, which only stub
                // properties that call Notify do. Silverlight writes a TwoWay target's own changes
                // back without that.
                target.Changed += name =>
                {
                    if (name == targetProperty && !updatingTarget)
                    {
                        UpdateSource();
                    }
                };
            }
            target.Bindings.Add(this);
            Refresh();
        }

        private string[] Steps
        {
            get { return string.IsNullOrEmpty(binding.Path) ? new string[0] : binding.Path.Split('.'); }
        }

        private object Source
        {
            get { return binding.ElementName == null ? target.DataContext : target.FindName(binding.ElementName); }
        }

        /// <summary>
        /// A path that cannot be followed gives the target property's default value.
        /// </summary>
        internal void Refresh()
        {
            foreach (Action action in unwatch)
            {
                action();
            }
            unwatch.Clear();

            object value = Source;
            foreach (string step in Steps)
            {
                PropertyInfo property = value == null ? null : value.GetType().GetProperty(step);
                if (property == null)
                {
                    value = null;
                    break;
                }
                Watch(value, step);
                value = property.GetValue(value);
            }
            if (value != null && binding.StringFormat != null)
            {
                value = string.Format(binding.StringFormat, value);
            }

            updatingTarget = true;
            setTarget(XamlLoader.Convert(value, targetType));
            updatingTarget = false;
        }

        private void Watch(object source, string propertyName)
        {
            var notifying = source as INotifyPropertyChanged;
            if (notifying != null)
            {
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (e.PropertyName == propertyName)
                    {
                        Refresh();
                    }
                };
                notifying.PropertyChanged += handler;
                unwatch.Add(() => notifying.PropertyChanged -= handler);
            }

            var element = source as DependencyObject;
            if (element != null)
            {
                Action<string> handler = name =>
                {
                    if (name == propertyName)
                    {
                        Refresh();
                    }
                };
                element.Changed += handler;
                unwatch.Add(() => element.Changed -= handler);
            }
        }

        private void UpdateSource()
        {
            string[] steps = Steps;
            object source = Source;
            for (int i = 0; i < steps.Length - 1 && source != null; i++)
            {
                PropertyInfo step = source.GetType().GetProperty(steps[i]);
                source = step == null ? null : step.GetValue(source);
            }
            PropertyInfo property = source == null ? null : source.GetType().GetProperty(steps[steps.Length - 1]);
            if (property != null)
            {
                property.SetValue(source, XamlLoader.Convert(getTarget(), property.PropertyType));
            }
        }
    }
}
