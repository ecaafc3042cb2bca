/*
 * Turns an enum value into display text by looking up a resource string keyed by the value's name,
 * and turns text back into the target enum type by case-insensitive parsing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ManagedResources = JALBERIO.Unified.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    [ValueConversion(typeof (Enum), typeof (string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <param name="value">
        /// Current Value Of the Property
        /// </param>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return ManagedResources.FindResourceString(value.ToString());
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A null value converts back to null.
            return value != null ? System.Enum.Parse(targetType, value.ToString(), true) : null;
        }
    }
}
