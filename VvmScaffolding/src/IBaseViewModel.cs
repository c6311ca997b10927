namespace VvmScaffolding
{
	using System.ComponentModel;

	/// <summary>
	/// Contract that CreateAndInject relies on to pass data to a view model and wire it to its
	/// view.
	/// </summary>
	public interface IBaseViewModel : INotifyPropertyChanged
	{
		object ModelData { get; set; }

		IDirectData DirectDataToView { get; set; }

		/// <summary>
		/// method as delegate of some view model
		/// </summary>
		void LoadData();

		/// <summary>
		/// provide injection of eventing view refer to Informing
		/// </summary>
		/// <param name="informingView">the eventing view</param>
		void Subscribe(IInforming informingView);

		/// <summary>
		/// provide injection of eventing view refer to LaunchChild
		/// </summary>
		/// <param name="launchingView">the eventing view</param>
		void Subscribe(ILaunchChild launchingView);
	}
}
