namespace VvmScaffolding.Example
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;

	/// <summary>
	/// Sets each event-to-command binder on an element of the Silverlight stand-in, raises the
	/// event through the stand-in's host hooks, and prints what the command received.
	/// </summary>
	internal class Program
	{
		private static void Main()
		{
			var print = new CommandBase(p =>
			{
				var wrapper = (ParameterWrapper)p;
				Console.WriteLine("{0}: sender {1}, event args {2}", wrapper.Parameter, wrapper.Sender.GetType().Name, wrapper.EventArgs.GetType().Name);
			});
			// SmartExecute asks CanExecute first, so this one never runs.
			var refused = new CommandBase(p => Console.WriteLine("the refused command ran"), p => false);

			var page = new StackPanel();
			var grid = new DataGrid();
			var tree = new TreeView { ItemsSource = new[] { "a node" } };
			LoadedCommandBinder.SetCommandParameter(page, "Loaded");
			LoadedCommandBinder.SetCommand(page, print);
			KeyDownCommandBinder.SetCommandParameter(page, "KeyDown");
			KeyDownCommandBinder.SetCommand(page, print);
			SelectionChangedCommandBinder.SetCommandParameter(grid, "SelectionChanged");
			SelectionChangedCommandBinder.SetCommand(grid, print);
			SelectedItemChangedCommandBinder.SetCommandParameter(tree, "SelectedItemChanged");
			SelectedItemChangedCommandBinder.SetCommand(tree, print);
			KeyDownCommandBinder.SetCommand(grid, refused);

			new Application().RootVisual = page;
			page.RaiseKeyDown(new KeyEventArgs());
			grid.RaiseKeyDown(new KeyEventArgs());
			grid.SelectedItem = "a row";
			((TreeViewItem)VisualTreeHelper.GetChildren(tree).Single()).IsSelected = true;
		}
	}
}
