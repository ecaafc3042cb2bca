using System;
using System.Windows.Data;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
	/// <summary>
	/// Open an XAML file to see an example implementation. Use ResourceReference Markup Extension pattern to lookup the translated resource string.
	/// </summary>
	[ValueConversion(typeof(Enum), typeof(String))]
	public class EnumToFriendlyNameConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // value must be non-null. Its ToString text, the enum member name, is the resource
            // key.
            return ManagedResources.FindResourceString(value.ToString());
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Parses by member name ignoring case and throws if no member matches. Null maps back
			// to null.
			if (value != null)
				return Enum.Parse(targetType, value.ToString(), true);
			return null;
		}

		#endregion
	}
}
