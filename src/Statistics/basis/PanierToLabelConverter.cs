/*
 * Turns a bound value into a short label with a trailing space for a WPF binding. It matches exact
 * codes from 110 to 300 in steps of ten. The conversion is one-way.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EVVOTIX.Statistics.basis
{
	public class PanierToLabelConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The switch compares value.ToString(), so the int 150 and the string "150" both give
			// "P15 ". A null value throws.
			switch (value.ToString())
			{
				// Unlike the other cases, "110" maps to "PXX ". Each other case gives P plus the
				// code's first two digits.
				case "110":
					return "PXX ";
				case "120":
					return "P12 ";
				case "130":
					return "P13 ";
				case "140":
					return "P14 ";
				case "150":
					return "P15 ";
				case "160":
					return "P16 ";
				case "170":
					return "P17 ";
				case "180":
					return "P18 ";
				case "190":
					return "P19 ";
				case "200":
					return "P20 ";
				case "210":
					return "P21 ";
				case "220":
					return "P22 ";
				case "230":
					return "P23 ";
				case "240":
					return "P24 ";
				case "250":
					return "P25 ";
				case "260":
					return "P26 ";
				case "270":
					return "P27 ";
				case "280":
					return "P28 ";
				case "290":
					return "P29 ";
				case "300":
					return "P30 ";
				// Any unlisted value, such as "115", shows as an empty label.
				default:
					return "";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Throws if used, so it suits only one-way bindings.
			throw new NotImplementedException();
		}
	}
}
