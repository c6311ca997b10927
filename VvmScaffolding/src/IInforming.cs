/*
 * Views implementing this are passed to the view model's Subscribe.
 */
namespace VvmScaffolding
{
	using System.Windows;

	public interface IInforming
	{
		event NotifyEventHandler NotifyEvent;
	}
}
