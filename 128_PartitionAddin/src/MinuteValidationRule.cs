/*
 * Returns a failed ValidationResult when a bound value does not parse as an int or lies outside
 * the inclusive Min–Max range, and a valid result otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace PartitionAddin
{
    public class MinuteValidationRule : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var userInt = 0;

            try
            {
                // Empty or null text is treated as 0 and still goes through the range check. A
                // non-string value throws on the cast and is reported by the catch.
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
