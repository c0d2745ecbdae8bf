/*
 * Type converter that turns any incoming value into a float by casting it to a string and parsing
 * it with NumberUtility.ParseInch. It reports conversion from every source type as supported. Any
 * failure, including a value that is not a string, yields 0.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LandaRix
{
    public class PropertyFloatParser : DoubleConverter
    {
        public override bool GetCreateInstanceSupported(
                                                 ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, 
                                            Type sourceType)
        {
             return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, 
                           System.Globalization.CultureInfo culture, 
                           object value)
        {
            try
            {
                // A non-string value throws an InvalidCastException here, which the catch turns
                // into 0.
                return NumberUtility.ParseInch((String)value);
            }
            catch (Exception)
            {
                return (float)0.0;
            }
        }
    }
}
