/*
 * Supplies the enum's standard values to a property editor, leaving out every value whose name
 * contains "Custom", so a DashStyle list has no DashStyle.Custom entry.
 */
namespace LandaRix
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using System.Collections;

	public class DashStyleConverter : EnumConverter
	{
		public DashStyleConverter(Type type)
			: base(type)
		{

		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return base.GetStandardValuesSupported (context);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			StandardValuesCollection dashvalues = base.GetStandardValues (context);
			ArrayList arraydash = new ArrayList();
			StandardValuesCollection managedvalues = new StandardValuesCollection(arraydash);

			foreach(object o in dashvalues)
			{
				// Values are matched by name as text, and each kept name is parsed back into a
				// DashStyle.
				if (o.ToString().IndexOf("Custom") < 0)
					arraydash.Add(Enum.Parse(typeof(DashStyle), o.ToString()));
			}
			return managedvalues;
		}
	}
}
