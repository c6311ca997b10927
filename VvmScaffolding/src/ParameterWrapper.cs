namespace VvmScaffolding
{
	using System;
	using System.Windows;

	/// <summary>
	/// Parameter Wrapper
	/// </summary>
	public class ParameterWrapper
	{
		#region properties in construcor
		/// <summary>
		/// Parameter value
		/// </summary>
		public object Parameter { get; set; }

		/// <summary>
		/// the sender who tirggle the event
		/// </summary>
		public object Sender { get; set; }

		/// <summary>
		/// Event Arguments
		/// </summary>
		public RoutedEventArgs EventArgs { get; set; }
		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		public ParameterWrapper(object parameter, object sender = null, System.Windows.RoutedEventArgs eventArgs = null)
		{
			Parameter = parameter;
			Sender = sender;
			EventArgs = eventArgs;
		}
	}
}
