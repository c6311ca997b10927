using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HomeGrownMVVM;
using Xunit;

// The plug-in's state (the application, its dispatcher, the open windows) is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HomeGrownMVVM.Tests
{
    /// <summary>
    /// Starts the program as the plug-in does and uses its page as a user would.
    /// </summary>
    internal class PlugIn
    {
        internal readonly StringWriter Output = new StringWriter();
        internal readonly App App;

        internal PlugIn()
        {
            Console.SetOut(Output);
            App = (App)Application.Start(() => new App());
        }

        internal WelcomePage Page
        {
            get { return (WelcomePage)App.RootVisual; }
        }

        internal static IEnumerable<T> All<T>(UIElement root)
        {
            foreach (UIElement child in VisualTreeHelper.GetChildren(root))
            {
                if (child is T)
                {
                    yield return (T)(object)child;
                }
                foreach (T below in All<T>(child))
                {
                    yield return below;
                }
            }
        }

        internal static void Click(UIElement root, string content)
        {
            All<Button>(root).First(b => Equals(b.Content, content)).RaiseClick();
            Deployment.Current.Dispatcher.ProcessQueue();
        }

        /// <summary>
        /// Opens a menu entry and returns the view of the tab it shows.
        /// </summary>
        internal T Open<T>(string entry)
        {
            Click(Page, entry);
            return (T)Page.TopTabPage.Content;
        }

        internal static ChildWindow OnlyWindow()
        {
            return Assert.Single(ChildWindow.OpenWindows);
        }
    }
}
