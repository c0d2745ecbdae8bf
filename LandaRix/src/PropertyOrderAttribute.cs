using System;

namespace LandaRix
{
	/// <summary>
	/// Place of a property inside its category in the property grid; read by PropertySorter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		private int order;

		public PropertyOrderAttribute(int order)
		{
			this.order = order;
		}

		public int Order
		{
			get { return order; }
		}
	}
}
