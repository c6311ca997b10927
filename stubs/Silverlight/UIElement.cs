// Stand-in for Silverlight's runtime (System.Windows): the element tree, inherited DataContext,
// names, Loaded and routed event arguments. No layout and no drawing: nothing is rendered here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom) : this()
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Right { get; private set; }
        public double Bottom { get; private set; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        internal RoutedPropertyChangedEventArgs(T newValue)
        {
            NewValue = newValue;
        }

        public T NewValue { get; private set; }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Host hook: a key press that the plug-in delivers to this element.
        /// </summary>
        public void RaiseKeyDown(KeyEventArgs e)
        {
            e.OriginalSource = this;
            Application.Guard(() =>
            {
                if (KeyDown != null)
                {
                    KeyDown(this, e);
                }
            });
        }

        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { return Enumerable.Empty<UIElement>(); }
        }
    }

    public class FrameworkElement : UIElement
    {
        private object dataContext;
        private bool isLoaded;
        internal Dictionary<string, object> NameScope;
        internal readonly List<BindingExpression> Bindings = new List<BindingExpression>();

        public string Name { get; set; }
        public object Tag { get; set; }
        public DependencyObject Parent { get; private set; }
        public double Width { get; set; }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Inherited from the parent unless set on this element.
        /// </summary>
        public object DataContext
        {
            get { return dataContext ?? (Parent is FrameworkElement ? ((FrameworkElement)Parent).DataContext : null); }
            set
            {
                dataContext = value;
                Update();
            }
        }

        /// <summary>
        /// Looks the name up in this element's XAML and then in the XAML of each element above it.
        /// </summary>
        public object FindName(string name)
        {
            for (FrameworkElement element = this; element != null; element = element.Parent as FrameworkElement)
            {
                object found;
                if (element.NameScope != null && element.NameScope.TryGetValue(name, out found))
                {
                    return found;
                }
            }
            return null;
        }

        internal void SetBinding(string propertyName, Binding binding)
        {
            var property = GetType().GetProperty(propertyName);
            new BindingExpression(this, binding, property.PropertyType, v => property.SetValue(this, v), () => property.GetValue(this), propertyName);
        }

        internal void SetChild(ref object field, object value)
        {
            object old = field;
            field = value;
            Replace(old, value);
        }

        /// <summary>
        /// Detaches the old child and attaches the new one, which is loaded at once when this element
        /// already is.
        /// </summary>
        internal void Replace(object oldChild, object newChild)
        {
            var oldElement = oldChild as FrameworkElement;
            if (oldElement != null && oldElement.Parent == this)
            {
                oldElement.Parent = null;
            }

            var newElement = newChild as FrameworkElement;
            if (newElement != null)
            {
                newElement.Parent = this;
                newElement.Update();
                if (isLoaded)
                {
                    newElement.RaiseLoaded();
                }
            }
        }

        /// <summary>
        /// Brings the bindings of this element and of everything below it up to date after its
        /// DataContext or its place in the tree changed.
        /// </summary>
        internal void Update()
        {
            Notify("DataContext");
            foreach (BindingExpression binding in Bindings.ToList())
            {
                binding.Refresh();
            }
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>().ToList())
            {
                child.Update();
            }
        }

        internal void RaiseLoaded()
        {
            if (isLoaded)
            {
                return;
            }
            isLoaded = true;
            Application.Guard(() =>
            {
                if (Loaded != null)
                {
                    Loaded(this, new RoutedEventArgs { OriginalSource = this });
                }
            });
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>().ToList())
            {
                child.RaiseLoaded();
            }
        }
    }
}
