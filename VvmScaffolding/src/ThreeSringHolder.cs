/*
 * Holds one MenuItem's Name, View and ViewModel attributes. Missing attributes arrive as null
 * through the three-argument constructor.
 */
namespace VvmScaffolding
{
	public class ThreeSringHolder
	{
		public string Name { get; set; }
		public string View{ get; set; }
		public string ViewModel{ get; set; }
		
		public ThreeSringHolder()
		{
			this.Name = string.Empty;
			this.View = string.Empty;
			this.ViewModel = string.Empty;
		}

		public ThreeSringHolder(string d, string v, string vm)
		{
			this.Name = d;
			this.View = v;
			this.ViewModel = vm;
		}
	}
}
