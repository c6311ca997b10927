namespace VvmScaffolding
{
	/// <summary>
	/// Data that a view model hands directly to an IDirectData view; no member is called yet.
	/// </summary>
	public interface IModelViewData
	{
	}
}
