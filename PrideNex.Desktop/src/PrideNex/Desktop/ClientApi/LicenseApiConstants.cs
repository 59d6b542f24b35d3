/*
 * Relative endpoint path segments for the license API, kept in a Demo region.
 */
namespace PrideNex.Desktop.ClientApi
{
	public static class LicenseApiConstants
	{
		#region -= Demo =-
		public const string LicenseApiBaseEndpoint = "v1";

		public const string GetLicensesEndpoint = "Licenses";
		#endregion
	}
}
