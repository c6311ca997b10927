// Stand-in for Silverlight's runtime (System.Windows): dependency objects and attached properties,
// with just the members that the project's code calls. Silverlight itself runs nowhere here.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
    }

    public class PropertyMetadata
    {
        internal readonly PropertyChangedCallback Callback;

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            Callback = propertyChangedCallback;
        }
    }

    public class DependencyProperty
    {
        internal readonly PropertyMetadata Metadata;

        private DependencyProperty(PropertyMetadata metadata)
        {
            Metadata = metadata;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return new DependencyProperty(defaultMetadata);
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// Raised with a property's name when the stand-in changes one of its own properties, so
        /// that bindings can follow it.
        /// </summary>
        internal event Action<string> Changed;

        public Dispatcher Dispatcher
        {
            get { return Dispatcher.Instance; }
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            values.TryGetValue(dp, out value);
            return value;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            values[dp] = value;
            if (!Equals(old, value) && dp.Metadata.Callback != null)
            {
                dp.Metadata.Callback(this, new DependencyPropertyChangedEventArgs());
            }
        }

        internal void Notify(string propertyName)
        {
            if (Changed != null)
            {
                Changed(propertyName);
            }
        }
    }
}
