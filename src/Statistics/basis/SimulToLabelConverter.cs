/*
 * Internal WPF converter that maps five exact codes to fixed labels. Any other value yields an
 * empty string. It is one-way, like PanierToLabelConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EVVOTIX.Statistics.basis
{
	class SimulToLabelConverter:IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The match is on ToString(), so 10 and "10" both give "S03 ".
			switch (value.ToString())
			{
				case "10":
					return "S03 ";
				case "20":
					return "S20 ";
				case "30":
					return "S55 ";
				case "40":
					return "S75 ";
				case "50":
					return "S90 ";
				default:
					return "";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
