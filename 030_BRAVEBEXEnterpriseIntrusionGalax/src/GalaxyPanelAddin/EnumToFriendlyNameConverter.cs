/*
 * Turns an enum value into display text by using the member's name as a resource key, and turns
 * text back into the target enum type by parsing it as a member name.
 */
using System;
using System.Windows.Data;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The enum member's name is the resource key, so value must not be null because
            // ToString is called on it.
            return ManagedResources.FindResourceString(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Parsing ignores case, so it succeeds only when the text matches a member name of
                // targetType; any other text makes Enum.Parse throw.
                return Enum.Parse(targetType, value.ToString(), true);
            }
            else
            {
                return (null);
            }
        }
    }
}
