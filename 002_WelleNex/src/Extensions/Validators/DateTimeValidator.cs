/*
 * WPF validation rule that accepts a value only when its ToString text parses as a DateTime, and
 * reports the KEIN_DATUM resource string otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using WelleNex._Resources.Languages;

namespace WelleNex.Extensions.Validators
{
    public class DateTimeValidator : ValidationRule
    {
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            // Null is rejected outright, since calling ToString on it would throw.
            if (value != null)
            {
                try
                {
	                DateTime result;
                    return new ValidationResult(DateTime.TryParse(value.ToString(), out result), Strings.KEIN_DATUM);
                }
	            catch { return new ValidationResult(false, Strings.KEIN_DATUM); }
            }
            else
                return new ValidationResult(false, Strings.KEIN_DATUM);
        }
    }
}
