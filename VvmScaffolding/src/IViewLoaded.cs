/*
 * Exposes a ViewLoadedEvent whose handlers receive GenericEventArgs.
 */
namespace VvmScaffolding
{
	using System.Windows;

	public interface IViewLoaded
	{
		event ViewLoadedHandler ViewLoadedEvent;
	}
}
