// Replacement for the device-locale plug-in: the two-letter region of this machine's culture.
using System.Globalization;

public static class DetectLocale
{
	public static string DetectCountry()
	{
		CultureInfo.CurrentCulture.ClearCachedData();
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
