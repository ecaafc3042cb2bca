/*
 * Converts a WPF collection of validation errors into text for one-way binding, showing only the
 * first error's exception message or, failing that, its error content.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace ConnectedPro.Client.RENBELIX.PanelAddin
{   
    [ValueConversion(typeof(ReadOnlyCollection<ValidationError>), typeof(string))]
    public class ValidationErrorToStringConverter  : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                                CultureInfo culture)
        {
            ReadOnlyCollection<ValidationError> errors =
                value as ReadOnlyCollection<ValidationError>;
            // A null value, a value of another type or an empty collection leaves error null, so
            // an empty string is returned.
            ValidationError error = (errors != null && errors.Count > 0) ? errors[0] : null;
            if(error != null)
            {
                if (error.Exception != null)
                {
                    return error.Exception.Message;
                }
                else
                {
                    // ErrorContent is returned as the object it is, not converted to a string.
                    return error.ErrorContent;
                }
            }
            return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter,
                                    CultureInfo culture)
        {
            return null;
        }
    }
}
