/*
 * WPF value converter that turns a value into a bool for bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DorsaRia.XInvoice.Utilities
{
	internal class StringToBoolConverter : IValueConverter
	{
		/// <summary>
		/// With a parameter, true when the value equals it; without one, true for any non-null
		/// value.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null && parameter != null)
				return value.Equals(parameter);
			else
				return value != null;
		}

		/// <summary>
		/// A bool, true or false alike, converts back to the parameter's text; anything else
		/// becomes an empty string.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value.GetType() == typeof(bool))
				return parameter.ToString();
			else
				return "";
		}
	}
}
