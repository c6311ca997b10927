/*
 * An ICommand built from an action and an optional predicate. CanExecute remembers its last result
 * and raises CanExecuteChanged only when that result flips. SmartExecute runs the action only when
 * CanExecute allows it.
 */
namespace VvmScaffolding
{
	using System;
	using System.Windows;
	using System.Windows.Input;

	public class CommandBase : ICommandFromEvent
	{
		public CommandBase(Action<object> commandDelegate, Func<object, bool> canExecuteDelegate = null)
		{
			commandAction = commandDelegate;
			isExecuteAllowed = canExecuteDelegate;
		}

		#region ICommand implementations
		/// <summary>
		/// Holds the last result of CanExecute and starts false. The first true result therefore
		/// raises CanExecuteChanged, and a null predicate counts as true.
		/// </summary>
		private bool canExecuteLocal = false;
		public bool CanExecute(object parameter)
		{
			bool canExecute = true;//default tb changed

			if (isExecuteAllowed != null)
			{
				canExecute = isExecuteAllowed(parameter);
			}

			if (canExecuteLocal != canExecute)
			{
				canExecuteLocal = canExecute;

				if (CanExecuteChanged != null)
				{
					CanExecuteChanged(this, new System.EventArgs());
				}
			}

			return canExecuteLocal;
		}

		public event EventHandler CanExecuteChanged;

		public void Execute(Object parameter)
		{
			if (commandAction != null)
			{
				commandAction(parameter);
			}
			else
			{
				// With no action assigned, Execute shows a message box instead of throwing.
				MessageBox.Show("Command is not assigned");
			}
		}
		#endregion

		/// <summary>
		/// execution to meet canExecute
		/// </summary>
		/// <param name="parameter">the only parameter</param>
		public void SmartExecute(Object parameter)
		{
			if (CanExecute(parameter))
			{
				Execute(parameter);
			}
		}

		private readonly Func<Object, bool> isExecuteAllowed = null;
		private readonly Action<Object> commandAction = null;
	}
}
