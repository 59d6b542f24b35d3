namespace PrideNex.Desktop
{
	public enum AccessTokenValidationResult
	{
		Valid,
		Refreshed,
		Invalid,
		Error,

		// The names 120's Licensing and OidcDesktopClient give the same results
		StillValid = Valid,
		ValidAndRefreshed = Refreshed,
		ValidatedNow = Refreshed,
		RefreshTokenExpired = Invalid,
		SignOutRequired = Invalid,
		TokenValidationGeneralError = Error
	}
}
