/*
 * Builds a view and its view model by reflection from a ModelViewRelation and connects them. It
 * then hands the view to a caller-supplied InjectViewDelegate, which places it in a host. The
 * assembly is loaded by name and version, and the view is created only after a view model exists.
 * Wiring sets the model data and the direct data link, calls LoadData, sets DataContext and
 * subscribes to the view's events.
 */
namespace VvmScaffolding
{
	using System;

	using System.Reflection;

	using System.Windows;

	public class CreateAndInject
	{
		#region functions

		/// <summary>
		/// Returns false when no view was created, showing a message that names the relation.
		/// Otherwise returns whether injectView gave back a non-null element.
		/// </summary>
		public static bool CreateAndBindViewAndViewModel(ModelViewRelation mvRelation, InjectViewDelegate injectView, UIElement host = null, IBaseViewModel substitute = null)
		{
			UIElement view;
			var viewModel = CreateViewModelAndView(mvRelation, substitute, out view);
			WireAndBind(mvRelation, view, viewModel);

			if (view == null)
			{
				MessageBox.Show("Fail to launch " + mvRelation.ToString());
				return false;
			}

			return injectView(mvRelation, view, host) != null;
		}

		private static object CreateViewModelAndView(ModelViewRelation mvRelation, IBaseViewModel substitute, out UIElement view)
		{
			view = null;
			Assembly assembly = null;
			object viewModel = null;

			if (mvRelation.IsValid)
			{
				#region load the corresponding assembly
				string asmName = string.Format("{0}, Version={1}, Culture=neutral, PublicKeyToken=null", mvRelation.AssemblyName, mvRelation.AssemblyVersion);
				try
				{
					assembly = Assembly.Load(asmName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}

				if (assembly != null)
				{
					// A view model name ending in ".this" takes the caller's substitute instead of
					// creating an instance. A null substitute then means no view is created.
					viewModel = mvRelation.ViewModelName.EndsWith(".this") ? substitute : CreateTheObject(assembly, mvRelation.ViewModelName);
				}

				if (viewModel != null)
				{
					view = CreateTheObject(assembly, mvRelation.ViewName) as UIElement;
				}
				#endregion
			}

			return viewModel;
		}
		#endregion

		private static void WireAndBind(ModelViewRelation mvRelation, UIElement view, object viewModel)
		{
			if (view != null)
			{
				// LoadData runs only after ModelData and DirectDataToView are set, so it can use
				// both. DataContext is assigned after that.
				if (viewModel is IBaseViewModel)
				{
					if (mvRelation.Anything != null)
					{
						(viewModel as IBaseViewModel).ModelData = mvRelation.Anything;
					}

					if (view is IDirectData)
					{
						(viewModel as IBaseViewModel).DirectDataToView = view as IDirectData;
					}

					(viewModel as IBaseViewModel).LoadData();
				}

				if (view is FrameworkElement)
				{
					(view as FrameworkElement).DataContext = viewModel;
				}

				if ((view is IInforming) && (viewModel is IBaseViewModel))
				{
					(viewModel as IBaseViewModel).Subscribe(view as IInforming);
				}

				if ((view is ILaunchChild) && (viewModel is IBaseViewModel))
				{
					(viewModel as IBaseViewModel).Subscribe(view as ILaunchChild);
				}
			}
		}

		/// <summary>
		/// Returns null when the assembly has no type with that full name. Creating the instance
		/// needs a public parameterless constructor.
		/// </summary>
		private static object CreateTheObject(Assembly assembly, string objectName)
		{
			object ret = null;

			var aViewType = assembly.GetType(objectName);
			if (aViewType != null)
			{
				ret = Activator.CreateInstance(aViewType);
			}
			return ret;
		}
    }
}
