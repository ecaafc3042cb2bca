/*
 * Converts an enum value to display text by looking up a resource whose key is the member name,
 * and converts text back by parsing it into the target enum type.
 */
using System;
using System.Windows;
using System.Windows.Data;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Windows.Controls;
using LanneDex.CrossFire.Common.Core;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class EnumToFriendlyNameConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The lookup key is value.ToString(), which for an enum is the member name.
            return ManagedResources.FindResourceString(value.ToString());
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Parsing ignores case but expects a member name, not the looked-up resource text.
                // Null input gives null.
                return Enum.Parse(targetType, value.ToString(), true);
            }
            return null;
        }
    }
}
