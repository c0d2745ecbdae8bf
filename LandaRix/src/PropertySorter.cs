using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LandaRix
{
	/// <summary>
	/// Expandable converter that hands the property grid the properties sorted by PropertyOrder,
	/// ties by name. A property without the attribute counts as order 0.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value, attributes))
			{
				properties.Add(property);
			}
			properties.Sort(delegate(PropertyDescriptor a, PropertyDescriptor b)
			{
				int result = GetOrder(a).CompareTo(GetOrder(b));
				return result != 0 ? result : String.Compare(a.Name, b.Name);
			});
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		private static int GetOrder(PropertyDescriptor property)
		{
			PropertyOrderAttribute attribute = (PropertyOrderAttribute)property.Attributes[typeof(PropertyOrderAttribute)];
			return attribute == null ? 0 : attribute.Order;
		}
	}
}
