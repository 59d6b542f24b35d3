/*
 * Shared string constants for desktop OpenID Connect sign-in: a redirect URI for signing in again
 * and a user-facing error message.
 */
namespace PrideNex.Desktop
{
	public static class OpenIdConnectDesktopConstants
	{
		public const string RedirectAgainUri = "oob://desktopclient/valletecsoftware/sign-in-again";

		public const string CurrentSignInErrorMessage = "Something went wrong with your current sign in.  Please try signing out and signing back in.  If this problem persists, please contact Valletec Software Support.";
	}
}
