/*
 * Checks that a text entry parses to a whole number lying between Min and Max inclusive, and
 * reports a message when it does not.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace IntrusionPanelAddin
{
    public class RangeValidationRule : ValidationRule
    {
        private int _min;
        private int _max;

        public RangeValidationRule() { }

        public int Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public int Max
        {
            get { return _max; }
            set { _max = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Empty text leaves this at 0, so with Min 1 and Max 10 an empty box fails the range
            // check below.
            int valueToInt = 0;

            try
            {
                if (((string)value).Length > 0)
                    valueToInt = Int32.Parse((String)value);
            }

           
            catch (Exception e)
            {
                // Any exception in the try block ends up here, including a null or non-string
                // value that fails the cast.
                return new ValidationResult(false, "Illegal characters or " + e.Message);
               
            }

            // Both bounds are inclusive, and Min and Max are 0 unless set.
            if ((valueToInt < Min) || (valueToInt > Max))
            {
                return new ValidationResult(false,
                  "Please enter a number in the range: " + Min + " - " + Max + ".");
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }
    }

    }
