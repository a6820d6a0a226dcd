/*
 * Formats decimal amounts as currency text for WPF bindings and parses edited text back to
 * decimal, returning the input unchanged whenever conversion fails.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace RenraVel.Payments.Aplication
{
    [ValueConversion(typeof(decimal), typeof(string))]
    public class PriceConverter: IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null && value.ToString() != String.Empty )
                {
                    decimal sPrice = System.Convert.ToDecimal(value);
                    // The C format uses the current thread culture, not the culture argument, so
                    // the currency symbol and separators follow the machine settings.
                    return sPrice.ToString("C");
                }

                return null;
            }
            catch (Exception)
            {
                return value;
            }

        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                decimal price;
                // NumberStyles.Any accepts currency symbols, signs and thousands separators, and
                // the null provider means the current culture.
                if (decimal.TryParse(value.ToString(), NumberStyles.Any, null, out price))
                {
                    return price;
                }
                return value;
            }
            catch (Exception )
            {
                return value;
            }
        }
    }
}
