// Stand-in for Silverlight's XAML parser, behind Application.LoadComponent and
// DataTemplate.LoadContent: builds object elements, attribute values, x:Name, event handlers of the
// code-behind, attached properties, property elements, content and {Binding}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string ClrNamespace = "clr-namespace:";
        private readonly object component;
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();

        internal XamlLoader(object component)
        {
            this.component = component;
        }

        /// <summary>
        /// Builds the XAML embedded as "/Assembly;component/path" onto the component itself.
        /// </summary>
        internal static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/") + ";component/".Length);
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                var loader = new XamlLoader(component);
                loader.Build(XElement.Load(stream), component);
                if (component is FrameworkElement)
                {
                    ((FrameworkElement)component).NameScope = loader.names;
                }
            }
        }

        internal object Build(XElement element, object instance)
        {
            instance = instance ?? Activator.CreateInstance(ResolveType(element.Name));
            Type type = instance.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != XName.Get("Class", XamlNamespace)))
            {
                string name = attribute.Name.LocalName;
                EventInfo eventInfo = type.GetEvent(name);
                if (name == "Name")
                {
                    names[attribute.Value] = instance;
                    ((FrameworkElement)instance).Name = attribute.Value;
                }
                else if (name.Contains('.'))
                {
                    SetAttached(instance, attribute);
                }
                else if (eventInfo != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    eventInfo.AddEventHandler(instance, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, handler));
                }
                else if (IsBinding(attribute.Value) && type.GetProperty(name).PropertyType != typeof(Binding))
                {
                    ((FrameworkElement)instance).SetBinding(name, ParseBinding(attribute.Value));
                }
                else
                {
                    PropertyInfo property = type.GetProperty(name);
                    property.SetValue(instance, IsBinding(attribute.Value) ? ParseBinding(attribute.Value) : Convert(attribute.Value, property.PropertyType));
                }
            }

            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (instance is DataTemplate)
                {
                    ((DataTemplate)instance).Xaml = child;
                    ((DataTemplate)instance).Component = component;
                }
                else if (name.Contains('.'))
                {
                    PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                    foreach (XElement value in child.Elements())
                    {
                        AddOrSet(instance, property, Build(value, null));
                    }
                }
                else
                {
                    AddOrSet(instance, type.GetProperty(type.GetCustomAttribute<ContentPropertyAttribute>().Name), Build(child, null));
                }
            }
            return instance;
        }

        /// <summary>
        /// Converts a XAML string or a bound value to the type of the property it is set on.
        /// </summary>
        internal static object Convert(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            string text = value.ToString();
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(Thickness))
            {
                // Only one or four comma-separated values are read here. A two-value Thickness
                // such as "5,10" fails with an index error, while Silverlight reads it as left and
                // right 5, top and bottom 10.
                double[] sides = text.Split(',').Select(double.Parse).ToArray();
                return sides.Length == 1 ? new Thickness(sides[0], sides[0], sides[0], sides[0]) : new Thickness(sides[0], sides[1], sides[2], sides[3]);
            }
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        private static void AddOrSet(object instance, PropertyInfo property, object value)
        {
            if (typeof(IList).IsAssignableFrom(property.PropertyType))
            {
                ((IList)property.GetValue(instance)).Add(value);
            }
            else
            {
                property.SetValue(instance, value);
            }
        }

        /// <summary>
        /// Owner.Property="value" calls the owner's static SetProperty(element, value).
        /// </summary>
        private void SetAttached(object instance, XAttribute attribute)
        {
            string[] parts = attribute.Name.LocalName.Split('.');
            MethodInfo setter = ResolveType(XName.Get(parts[0], attribute.Name.NamespaceName)).GetMethod("Set" + parts[1]);
            Type valueType = setter.GetParameters()[1].ParameterType;
            if (IsBinding(attribute.Value))
            {
                var element = (FrameworkElement)instance;
                new BindingExpression(element, ParseBinding(attribute.Value), valueType, v => setter.Invoke(null, new[] { element, v }), null, null);
            }
            else
            {
                setter.Invoke(null, new[] { instance, Convert(attribute.Value, valueType) });
            }
        }

        /// <summary>
        /// The presentation and sdk namespaces name the stand-in's types; clr-namespace names a
        /// namespace of the given assembly, or of the component's own.
        /// </summary>
        private Type ResolveType(XName name)
        {
            string ns = name.NamespaceName;
            if (!ns.StartsWith(ClrNamespace))
            {
                // Any namespace other than clr-namespace is searched by type name alone in the
                // stub's own assembly, and the first exported match wins. Silverlight instead maps
                // the presentation namespaces to fixed CLR namespaces and rejects unknown ones.
                return typeof(XamlLoader).Assembly.GetExportedTypes().First(t => t.Name == name.LocalName);
            }
            string[] parts = ns.Substring(ClrNamespace.Length).Split(';');
            Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : component.GetType().Assembly;
            return assembly.GetType(parts[0] + "." + name.LocalName, true);
        }

        private static bool IsBinding(string value)
        {
            // Only {Binding is handled as a markup extension. Other values in braces, such as
            // {StaticResource ...}, go to the type converter as plain text, whereas Silverlight
            // resolves them.
            return value.StartsWith("{Binding");
        }

        /// <summary>
        /// {Binding Path, Key=Value, Key='quoted, value'}: the first part without a key is the Path.
        /// </summary>
        private static Binding ParseBinding(string text)
        {
            var binding = new Binding();
            string body = text.Substring("{Binding".Length, text.Length - "{Binding".Length - 1);
            foreach (Match part in Regex.Matches(body, @"\s*(?:(\w+)\s*=\s*)?('[^']*'|[^,]+)"))
            {
                string key = part.Groups[1].Success ? part.Groups[1].Value : "Path";
                PropertyInfo property = typeof(Binding).GetProperty(key);
                property.SetValue(binding, Convert(part.Groups[2].Value.Trim().Trim('\''), property.PropertyType));
            }
            return binding;
        }
    }
}
