/*
 * Executor prefers SmartExecute over Execute for commands implementing this.
 */
namespace VvmScaffolding
{
	using System.Windows;
	using System.Windows.Input;

	public interface ICommandFromEvent : ICommand
	{
		void SmartExecute(object parameter);
	}
}
