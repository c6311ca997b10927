namespace VvmScaffolding
{
	using System;

	/// <summary>
	/// Carries the view/view-model relation for a request to launch a child.
	/// </summary>
	public class ModelViewRelationEventArgs : EventArgs
	{
		/// <summary>
		/// holder of a set of relative info in the program
		/// </summary>
		public ModelViewRelation Holder { get; set; }

		/// <summary>
		/// contructor for the class
		/// </summary>
		/// <param name="holder">holder object</param>
		public ModelViewRelationEventArgs(ModelViewRelation holder)
		{
			this.Holder = holder;
		}
	}
}
