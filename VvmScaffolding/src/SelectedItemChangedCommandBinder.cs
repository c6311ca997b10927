namespace VvmScaffolding
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Controls;

	/// <summary>
	/// Attached properties that run a command when the target raises SelectedItemChanged.
	/// </summary>
	public class SelectedItemChangedCommandBinder
	{
		#region private fields
		/// <summary>
		/// Must match the event name on the target exactly, because the event is looked up by
		/// reflection.
		/// </summary>
		private const string EName = "SelectedItemChanged";
		#endregion

		#region Dependency Properties
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(SelectedItemChangedCommandBinder), new PropertyMetadata(CommandParameterChanged));
		#endregion

		#region Get And Set
		/// <summary>
		/// set CommandParameter of a target
		/// </summary>
		/// <param name="depObj">the dependency object being set injected.</param>
		public static void SetCommandParameter(DependencyObject depObj, object param)
		{
			depObj.SetValue(CommandParameterProperty, param);
		}

		/// <summary>
		/// get the CommandParameter of a target.
		/// Note that this method is usually called in the event handle via the instance variable depObj.
		/// </summary>
		public static object GetCommandParameter(DependencyObject depObj)
		{
			return depObj.GetValue(CommandParameterProperty);
		}
		#endregion

		/// <summary>
		/// Changing the parameter needs no work here; it is read when the event fires.
		/// </summary>
		private static void CommandParameterChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs depArgs)
		{
		}

		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(SelectedItemChangedCommandBinder), new PropertyMetadata(CommandChanged));

		public static void SetCommand(DependencyObject depObj, ICommand cmd)
		{
			depObj.SetValue(CommandProperty, cmd);
		}

		public static ICommand GetCommand(DependencyObject depObj)
		{
			return (ICommand)depObj.GetValue(CommandProperty);
		}

		/// <summary>
		/// CommandChanged: the kind of initial handler driven by CommandProperty being injected with a value
		/// </summary>
		/// <param name="depObj">the depObj being set command</param>
		/// <param name="depArgs">some info</param>
		protected static void CommandChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs depArgs)
		{
			// The type argument must match the event's handler signature, or creating the delegate
			// fails.
			Executor<RoutedPropertyChangedEventArgs<Object>> aExe = new Executor<RoutedPropertyChangedEventArgs<Object>>(EName);
			aExe.CommandGetter = GetCommand;
			aExe.ParameterGetter = GetCommandParameter;
			aExe.CommandChanged(depObj, depArgs);
		}
	}
}
