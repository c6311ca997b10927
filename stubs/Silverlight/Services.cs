// Stand-in for the rest of Silverlight's runtime that the project names: the host page's script
// (System.Windows.Browser), key events (System.Windows.Input) and RIA
// Services' WebContextBase; plus a host hook to walk the element tree.
using System;
using System.Collections.Generic;
using System.Windows;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }

    public class HtmlWindow
    {
        internal HtmlWindow()
        {
        }

        /// <summary>
        /// Writes the script to the plug-in's output in place of running it in the host page.
        /// </summary>
        public object Eval(string code)
        {
            Console.WriteLine("Page script: " + code);
            return null;
        }
    }
}

namespace System.Windows.Input
{
    public class KeyEventArgs : RoutedEventArgs
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        /// <summary>
        /// Host hook: the elements directly below an element, for the plug-in stand-in and tests.
        /// </summary>
        public static IEnumerable<UIElement> GetChildren(UIElement element)
        {
            return element.LogicalChildren;
        }
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    /// <summary>
    /// The application's context: Current once the plug-in has started it as a lifetime object.
    /// </summary>
    public class WebContextBase : IApplicationService
    {
        public static WebContextBase Current { get; private set; }

        public void StartService(ApplicationServiceContext context)
        {
            Current = this;
        }
    }
}

namespace System.Windows.Ink
{
    // Only here because the project's files import the namespace.
    internal class NamespacePlaceholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    // Only here because the project's files import the namespace.
    internal class NamespacePlaceholder
    {
    }
}
