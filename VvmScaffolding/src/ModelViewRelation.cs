namespace VvmScaffolding
{
	/// <summary>
	/// Names a view, its view model and the assembly holding them, with defaults filled from app
	/// settings.
	/// </summary>
	public class ModelViewRelation
	{
		#region static fields defining some global settings
		/// <summary>
		/// used to determine the name of a viewModel by the view name.
		/// </summary>
		public static string ModelSuffix { get; set; }
		public static string ViewPath { get; set; }
		public static string ViewModelPath { get; set; }
		#endregion


		#region global stuff
		/// <summary>
		/// When a setting is missing the prior value is null, so the path becomes just "."; for
		/// example ViewPath "App.Views" gives "App.Views.".
		/// </summary>
		static ModelViewRelation()
		{
			ViewModelPath = AppSetting.GetAppSetting<string>("ViewModelPath", ViewModelPath) + ".";
			ViewPath = AppSetting.GetAppSetting<string>("ViewPath", ViewPath) + ".";
			ModelSuffix = AppSetting.GetAppSetting<string>("ModelSuffix", ModelSuffix);
		}
		#endregion

		#region fields about the names
		/// <summary>
		/// assemblyName
		/// </summary>
		private string assemblyName = "HomeGrownMVVM";//default value.
		/// <summary>
		/// Overwritten in Initialize by the AssemblyName setting whenever that setting is
		/// non-empty.
		/// </summary>
		public string AssemblyName { get { return assemblyName; } set { assemblyName = value; } }

		private string assemblyVersion = "1.0.0.0";//default value
		public string AssemblyVersion { get { return assemblyVersion; } set { assemblyVersion = value; } }

		private string viewName = string.Empty;
		/// <summary>
		/// just the name of the View
		/// </summary>
		public string ViewName { get { return ViewPath + viewName; } set { viewName = value; } }

		private string viewModelName = string.Empty;
		/// <summary>
		/// the full name of the ViewModel
		/// </summary>
		public string ViewModelName { get { return ViewModelPath + viewModelName; } set { viewModelName = value; } }

		private string displayName = string.Empty;
		/// <summary>
		/// the display name
		/// </summary>
		public string DisplayName { get { return displayName; } set { displayName = value; } }
		#endregion


		#region other infomation
		/// <summary>
		/// anything can be injected
		/// </summary>
		public object Anything { get; set; }

		public double SeparatorWidth { get; set; }

		private string separatorThicknes = "0";
		public string SeparatorThicknes { get { return separatorThicknes; } set { separatorThicknes = value; } }
		#endregion

		#region constructors combos
		/// <summary>
		/// construct from names only
		/// </summary>
		/// <param name="dName">menuitem name</param>
		/// <param name="vName">view and viewmodel name</param>
		public ModelViewRelation(string dName, string vName)
		{
			ViewName = vName;
			DisplayName = dName;

			// The field is written directly so the ViewModelPath prefix is not stored; "Home" with
			// suffix "ViewModel" gives "HomeViewModel".
			viewModelName = vName + ModelSuffix;

			Initialize();
		}

		/// <summary>
		/// construct from names only
		/// </summary>
		/// <param name="dName">menuitem name</param>
		/// <param name="vName">view name</param>
		/// <param name="vmName">viewmodel name</param>
		public ModelViewRelation(string dName, string vName, string vmName)
		{
			ViewName = vName;
			viewModelName = vmName;
			DisplayName = dName;

			Initialize();
		}
		#endregion

		#region 
		//some overload with anything to inject
		/// <summary>
		/// construct from names only
		/// </summary>
		/// <param name="dName">menuitem name</param>
		/// <param name="vName">view and viewmodel name</param>
		/// <param name="something">anything to inject</param>
		public ModelViewRelation(string dName, string vName, object something) : this(dName, vName)
		{
			Anything = something;
		}

		/// <summary>
		/// construct from names and anthing
		/// </summary>
		/// <param name="dName">menuitem name</param>
		/// <param name="vName">view name</param>
		/// <param name="vmName">viewmodel name</param>
		/// <param name="something">anything to inject</param>
		public ModelViewRelation(string dName, string vName, string vmName, object something) : this(dName, vName, vmName)
		{
			Anything = something;
		}
		#endregion

		/// <summary>
		/// Initialize some other member variable from AppSetting with default
		/// </summary>
		private void Initialize()
		{
			// A blank display name marks a separator entry: width 2 and thickness "1"; otherwise
			// both are 0.
			this.SeparatorWidth = string.IsNullOrWhiteSpace(this.DisplayName) ? 2 : 0;
			this.SeparatorThicknes = string.IsNullOrWhiteSpace(this.DisplayName) ? "1" : "0";

			AssemblyName = AppSetting.GetAppSetting<string>("AssemblyName", AssemblyName);
			// This reads the lower-case key "assemblyVersion", unlike "AssemblyName".
			AssemblyVersion = AppSetting.GetAppSetting<string>("assemblyVersion", assemblyVersion);
		}

		#region overrided methods
		/// <summary>
		/// Worked as a ToString() method
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string ret = "ModelViewRelation:\n d: [ {0} ],\n v: [ {1} ],\n vm: [ {2} ]\n of type [ {3} ]";
			return string.Format(ret, this.DisplayName, this.ViewName, this.ViewModelName, this.Anything);
		}
		#endregion
		
		/// <summary>
		/// indicate whether this M-V relation is valid to construct the M-V pair
		/// </summary>
		public bool IsValid
		{
			get
			{
				// A blank DisplayName makes the relation invalid, so separator entries never
				// create a view. The names are checked without their path prefix.
				return !string.IsNullOrWhiteSpace(viewName) && !string.IsNullOrWhiteSpace(viewModelName) &&
					!string.IsNullOrWhiteSpace(AssemblyName) && !string.IsNullOrWhiteSpace(AssemblyVersion) && !string.IsNullOrWhiteSpace(DisplayName);
			}
		}
	}
}
