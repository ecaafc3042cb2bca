/*
 * WPF value converter that shows an enum value as the resource string keyed by its name, and turns
 * text back into a value of the target enum type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JALBERIO.Unified.Client.Framework;

namespace IntrusionVirtualZoneAddin
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The lookup key is the value's ToString name; a null value throws here.
            return ManagedResources.FindResourceString(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The parse ignores case. Null input gives null instead of an enum value.
                return Enum.Parse(targetType, value.ToString(), true);
            }

            return null;
        }
    }
}
