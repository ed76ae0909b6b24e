using System.Globalization;

namespace MelriRia
{
	public static class Tools
	{
		/// <summary>
		/// Whole number with thousands separators, e.g. 1234567 gives "1,234,567".
		/// </summary>
		public static string getNumericFormatString(long number)
		{
			return number.ToString("N0", CultureInfo.InvariantCulture);
		}

		public static string getNumericFormatString(double number)
		{
			return number.ToString("N0", CultureInfo.InvariantCulture);
		}
	}
}
