// Stand-in for the PreciseLocale plugin (not served on NuGet): GetRegion answers the two-letter
// region of the machine's culture.
using System.Globalization;

public static class PreciseLocale
{
	public static string GetRegion()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
