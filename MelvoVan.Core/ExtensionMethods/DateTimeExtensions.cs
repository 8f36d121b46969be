/*
 * Builds English ordinal suffixes and culture-dependent month-and-day text.
 */
using System;
using System.Globalization;

namespace MelvoVan.Core.ExtensionMethods
{
	public static class DateTimeExtensions
	{
		/// <summary>
		/// Days 11 to 13 fall to the default, so 12 gives "th" and 22 gives "nd".
		/// </summary>
		public static string GetSuffix(this DateTime datetime)
		{
			switch(datetime.Day)
			{
				case 1:
				case 21:
				case 31:
					return "st";
				case 2:
				case 22:
					return "nd";
				case 3:
				case 23:
					return "rd";
				default:
					return "th";
			}
		}
		/// <summary>
		/// With en, March 22 gives "March 22nd". With de it gives "22. März" with no suffix. Other
		/// cultures get the plain month and day.
		/// </summary>
		public static string ToLocalizedSuffix(this DateTime datetime, CultureInfo cultureInfo)
		{
			if (cultureInfo != null &&
			    cultureInfo.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase))
				return datetime.ToString("MMMM d", cultureInfo) + GetSuffix(datetime);

			if (cultureInfo != null &&
			    cultureInfo.Name.StartsWith("de", StringComparison.OrdinalIgnoreCase))
				return datetime.ToString("d. MMMM", cultureInfo);

		    return datetime.ToString("MMMM d", cultureInfo);

		}
	}
}
