/*
 * Checks a text entry as a whole number between Min and Max inclusive, with separate messages for
 * text that cannot be parsed and for numbers out of range.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace IntrusionPanelAddin
{
    public class MinuteValidationRule : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int minutes = 0;

            try
            {
                // A null or empty entry stays at 0, so it passes only when 0 lies in the range;
                // with Min 1 it is rejected.
                if (!String.IsNullOrEmpty((String)value))
                {
                    minutes = Int32.Parse((String)value);
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(false, "Illegal characters or " + e.Message);
            }

            if ((minutes < Min) || (minutes > Max))
            {
                return new ValidationResult(false,
                    "Please enter a number in the range: " + Min +" - " + Max + ".");
            }
            return new ValidationResult(true, null);
        }
    }
}
