/*
 * Converts an enum value for WPF binding into a localized display string by using the value's name
 * as a resource key. Converting back parses the text case-insensitively into the target enum type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IntrusionOutputAddin
{
    [ValueConversion(typeof(Enum), typeof(String))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value converts back to null rather than to a default enum member.
            if (value != null)
                return Enum.Parse(targetType, value.ToString(), true);
            else
                return null;
        }
    }
}
