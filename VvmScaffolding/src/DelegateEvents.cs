namespace VvmScaffolding
{
	using System.Windows;
	using System.Windows.Input;

	//once combine with the delegates of EventHander<>, 
	//then these keyterm can raise events defined in implementation classes.

	#region None Generic
	#region Positive Ones
	public delegate void LaunchChildEventHandler(object sender, ModelViewRelationEventArgs e);
	#endregion
	#endregion

	#region Generic One
	/// <summary>
	/// Signatures used by the view events and by the command binders.
	/// </summary>
	public delegate void ViewLoadedHandler(object sender, GenericEventArgs e);
	public delegate void NotifyEventHandler(object sender, GenericEventArgs e);
	public delegate ICommand GetCommandDelegate(DependencyObject depObj);
	public delegate object GetCommandParameterDelegate(DependencyObject depObj);
	/// <summary>
	/// Must return non-null for CreateAndBindViewAndViewModel to report success.
	/// </summary>
	public delegate UIElement InjectViewDelegate(ModelViewRelation mvRelation, UIElement boundView, UIElement host);
	#endregion
}
