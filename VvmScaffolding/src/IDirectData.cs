/*
 * Views implementing this are assigned to the view model's DirectDataToView.
 */
namespace VvmScaffolding
{
	using System.Collections.Generic;

	public interface IDirectData
	{
        List<IModelViewData> DataFromViewModel { get; set; }
	}
}
