using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Shows an EclipseColor in a property grid as its theme role, or as its colour when it has
    /// none, and expands to its Color and DevExColors properties.
    /// </summary>
    public class EclipseColorConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            EclipseColor eclipseColor = value as EclipseColor;
            if (destinationType == typeof(string) && eclipseColor != null)
            {
                if (eclipseColor.DevExColors != EclipseColor.Skin)
                {
                    return eclipseColor.DevExColors.ToString();
                }
                return TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(context, culture, eclipseColor.Color);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
