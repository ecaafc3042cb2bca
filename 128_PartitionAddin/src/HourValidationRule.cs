/*
 * Checks a bound text value against the inclusive range from Min to Max. It fails when the text
 * will not parse as an int or falls outside the range.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace PartitionAddin
{
    public class HourValidationRule : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var userInt = 0;

            try
            {
                // Null or empty text skips parsing and is checked as 0, so it passes whenever Min
                // is 0 or below. A value that is not a string throws on the cast and ends in the
                // catch.
                if (!string.IsNullOrEmpty((string)value))
                {
                    userInt = int.Parse((String)value);
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(false, "Illegal characters or " + e.Message);
            }

            if ((userInt < Min) || (userInt > Max))
            {
                return new ValidationResult(false,
                  "Please enter a number in the range: " + Min + " - " + Max + ".");
            }

            return new ValidationResult(true, null);
        }
    }
}
