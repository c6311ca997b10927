// Stand-in for Silverlight's browser plug-in, and no more: it starts the program from its package
// folder, prints the page and any open child window as text, and turns typed commands into clicks,
// selections and typing. MessageBox texts, page script and errors are printed as they come.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightHost
{
    internal class Program
    {
        // What each number on the screen does; typing gives it the text, a plain number gives null.
        private static readonly List<Action<string>> actions = new List<Action<string>>();

        private static void Main()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Application app = null;
            Run(() => app = Application.Start(() => new HomeGrownMVVM.App()));
            Console.WriteLine("Commands: a number clicks or selects that item, 'type N text' fills text box N, 'q' quits.");
            while (app != null)
            {
                PrintScreen(app);
                Console.Write("> ");
                string line = Console.ReadLine();
                if (line == null || line.Trim() == "q")
                {
                    break;
                }
                string[] words = line.Trim().Split(' ', 3);
                int number;
                bool typing = words[0] == "type" && words.Length == 3;
                if (int.TryParse(typing ? words[1] : words[0], out number) && number >= 1 && number <= actions.Count)
                {
                    Run(() => actions[number - 1](typing ? words[2] : null));
                    // Work queued with BeginInvoke runs only here, after each command, not
                    // continuously as in the Silverlight plug-in's own message loop.
                    Run(() => Deployment.Current.Dispatcher.ProcessQueue());
                }
                else
                {
                    Console.WriteLine("Type a number from the screen, 'type N text' or 'q'.");
                }
            }
            if (app != null)
            {
                app.Stop();
            }
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }
        }

        private static void PrintScreen(Application app)
        {
            actions.Clear();
            Console.WriteLine();
            Console.WriteLine("==== page ====");
            Print(app.RootVisual, "");
            foreach (ChildWindow window in ChildWindow.OpenWindows)
            {
                Console.WriteLine("==== window ====");
                Print(window, "  ");
            }
        }

        private static int Add(Action<string> action)
        {
            actions.Add(action);
            return actions.Count;
        }

        private static void Print(UIElement element, string indent)
        {
            if (element == null || element.Visibility == Visibility.Collapsed)
            {
                return;
            }
            if (element is TextBlock)
            {
                var text = (TextBlock)element;
                if (!string.IsNullOrEmpty(text.Text))
                {
                    Console.WriteLine(indent + text.Text);
                }
            }
            else if (element is TextBox)
            {
                var box = (TextBox)element;
                // Typing sets Text in one step, so no KeyDown events fire as they would for keys
                // pressed in a real text box. A plain number with no text keeps the current text.
                Console.WriteLine("{0}[{1}] text box: {2}", indent, Add(t => box.Text = t ?? box.Text), box.Text);
            }
            else if (element is Button)
            {
                var button = (Button)element;
                Console.WriteLine("{0}[{1}] {2}", indent, Add(t => button.RaiseClick()), button.Content);
            }
            else if (element is Border)
            {
                if (((Border)element).BorderThickness.Left > 0)
                {
                    Console.WriteLine(indent + "------");
                }
            }
            else if (element is DataGrid)
            {
                PrintGrid((DataGrid)element, indent);
            }
            else if (element is TabControl)
            {
                var tabs = (TabControl)element;
                foreach (TabItem tab in VisualTreeHelper.GetChildren(tabs))
                {
                    Console.WriteLine("{0}[{1}] tab{2}", indent, Add(t => tabs.SelectedItem = tab), tab == tabs.SelectedItem ? " (shown)" : "");
                    Print(tab.Header as UIElement, indent + "    ");
                }
                if (tabs.SelectedItem != null)
                {
                    Print(((TabItem)tabs.SelectedItem).Content as UIElement, indent);
                }
            }
            else if (element is TreeViewItem)
            {
                var node = (TreeViewItem)element;
                Console.WriteLine("{0}[{1}] {2}", indent, Add(t => node.IsSelected = true), Inline(node.Header));
                foreach (UIElement child in VisualTreeHelper.GetChildren(node).Where(c => c != node.Header))
                {
                    Print(child, indent + "    ");
                }
            }
            else
            {
                foreach (UIElement child in VisualTreeHelper.GetChildren(element))
                {
                    Print(child, indent);
                }
            }
        }

        private static void PrintGrid(DataGrid grid, string indent)
        {
            PropertyInfo[] columns = null;
            foreach (object row in grid.ItemsSource ?? new object[0])
            {
                if (columns == null)
                {
                    columns = row.GetType().GetProperties();
                    Console.WriteLine("{0}     {1}", indent, string.Join(" | ", columns.Select(c => c.Name)));
                }
                Console.WriteLine("{0}[{1}] {2}", indent, Add(t => grid.SelectedItem = row), string.Join(" | ", columns.Select(c => c.GetValue(row))));
            }
        }

        /// <summary>
        /// A tree node's header on one line: its texts, and its images by file name.
        /// </summary>
        private static string Inline(object header)
        {
            if (header is TextBlock)
            {
                return ((TextBlock)header).Text;
            }
            if (header is Image)
            {
                return "(" + Path.GetFileName(((Image)header).Source.OriginalString) + ")";
            }
            return header is UIElement ? string.Join(" ", VisualTreeHelper.GetChildren((UIElement)header).Select(Inline)) : Convert.ToString(header);
        }
    }
}
