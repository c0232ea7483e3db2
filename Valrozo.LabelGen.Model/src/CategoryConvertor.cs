namespace Valrozo.LabelGen.Model
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Converts a category id such as "Hazard" to its <see cref="SafetySignCategory"/>, for label
    /// files and XAML resources.
    /// </summary>
    public class CategoryConvertor : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var id = value as string;
            return id != null ? SafetySignCategory.Parse(id) : base.ConvertFrom(context, culture, value);
        }
    }
}
