/*
 * Event arguments carrying an arbitrary payload in Camel. OriginalSource is copied from an
 * optional routed event and stays null without one.
 */
namespace VvmScaffolding
{
	using System.Windows;

	public class GenericEventArgs : RoutedEventArgs
	{
		private readonly object originalSource = null;

		public object Camel { get; set; }
		public bool Handled { get; set; }

		public object OriginalSource { get { return originalSource; } }

		public GenericEventArgs(object camel, RoutedEventArgs routedEvent = null)
		{
			this.Camel = camel;
			this.Handled = false;

			if (routedEvent != null)
			{
				this.originalSource = routedEvent.OriginalSource;
			}
		}
	}
}
