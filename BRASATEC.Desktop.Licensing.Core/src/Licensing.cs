using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using Prism.Events;
using PrideNex;
using PrideNex.Configuration;
using PrideNex.Extensions;
using BRASATEC.Desktop.Licensing.Abstractions;

namespace BRASATEC.Desktop.Licensing.Core
{
	/// <summary>
	///     Primary class providing Licensing capabilities when this assembly in included in a Windows Desktop Application
	/// </summary>
	public class Licensing : ILicensing, IDisposable
	{
		/// <summary>
		///     Event aggregator used to publish the licensing events
		/// </summary>
		public IEventAggregator Events { get; } = new EventAggregator();

		public Licensing(CultureInfo? locale = null, bool minimizeWebCalls = false)
		{
			this.Locale = locale ?? CultureInfo.InvariantCulture;
			this._minimizeWebCalls = minimizeWebCalls;
			this._genericPrincipal = Thread.CurrentPrincipal;

			this._userPrincipal = new ClaimsPrincipal(this._genericPrincipal);

			this._openIdSettings = new OpenIdSettings(ConfigFileType.Desktop);
			this._persistData = new PersistEncryptedJson(new DpApiDataProtector(), this._openIdSettings.ClientId);
			this._desktopClient = new OidcDesktopClient(this._openIdSettings);

			try
			{
				// A failed read leaves no partial sign-in: the principal is reset and both the
				// user and license entries are deleted, so the user starts signed out with no
				// cached licenses.
				this.GetUserInfoFromDisk();
			}
			catch
			{
				// Something went wrong with reading this.   Clear anything there out and start over
				this._userPrincipal = new ClaimsPrincipal(this._genericPrincipal);
				this._persistData.Delete(PersistUserInfoKey);
				this._persistData.Delete(PersistLicenseInfoKey);
			}

			try
			{
				// The device id is created once and reused across runs, so the license API counts
				// this machine as the same device each time; it changes only if the stored entry
				// is missing or unreadable.
				if (this._persistData.Exists(PersistDeviceIdKey))
				{
					this._deviceid = this._persistData.Retrieve<string>(PersistDeviceIdKey);
				}
				else
				{
					this._deviceid = Guid.NewGuid().ToString();
					this._persistData.Store(PersistDeviceIdKey, this._deviceid);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"{DateTime.Now} - There was a problem finding or creating a device id. Message - {ex.Message}");
				// Any failure to read the stored id replaces it with a new one, which the license
				// API will see as a different device.
				this._deviceid = Guid.NewGuid().ToString();
				this._persistData.Store(PersistDeviceIdKey, this._deviceid);
			}

			this._monitor = new FileSystemWatcher(this._persistData.BasePath);
			this._monitor.Changed += (object? o, FileSystemEventArgs e) =>
			{
				// The watcher fires on any write to the user-info file, including this instance's
				// own writes; the flag keeps a sign-in in progress from re-reading half-written
				// data, so only changes made elsewhere trigger an automatic reload.
				if (e.Name == PersistUserInfoKey && !this._usersigninevent)
				{
					// Make sure this only happens after signin process completely done, and only if we are
					// doing auto sign in.
					this.GetUserInfoFromDisk();
				}
			};
		}

		public static readonly string CannotReachLicenseApiMessage = "Unable to reach http://licenseapi.brightline.example to validate your licenses. " + ConnectivityMessageSuffix;

		public static readonly string CannotReachAccountMessage = "Unable to reach http://account.brightline.example to sign in. " + ConnectivityMessageSuffix;

		/// <summary>
		///     Event that is raised when Licensing is needing to Sign the current user out and the user wants to cancel
		/// </summary>
		public event CancelEventHandler? UserSigningOut;

		/// <summary>
		///     The locale used to determine the language of licenses messages
		/// </summary>
		public CultureInfo Locale { get; }

		/// <summary>
		///     Was the current user sucessfully signed in
		/// </summary>
		public bool IsUserSignedIn => this._persistData.Exists(PersistUserInfoKey);

		/// <summary>
		///     Primary name of the current signed in user.
		/// </summary>
		public string UserName => this._userPrincipal.Identity.Name;

		public string ContactId => this._userPrincipal.GetContactId();

		/// <summary>
		///     When the signed-in user's access token expires (UTC); null when signed out.
		/// </summary>
		public DateTime? SignInExpiration => this.IsUserSignedIn ? this._userPrincipal.Claims.GetExpiresAt() : null;

		/// <summary>
		///     Signs in the user.
		/// </summary>
		public async Task SignInAsync(IRequestSignInWindow signInWindow) 
		{
			try
			{
				// Set before any await so the file watcher ignores the user-info write made during
				// this sign-in; finally clears it on every exit path, including the early return.
				this._usersigninevent = true;
				if (!InternetServices.IsAccountWebsiteAvailable)
				{
					Trace.WriteLine($"{DateTime.Now} Licensing error event called due to no connection to account.");
					this.Events.GetEvent<LicensingErrorEvent>()
						.Publish(CannotReachAccountMessage);
					return;
				}

				Trace.WriteLine($"{DateTime.Now} About to sign in.");
				LoginResult? loginResult = await this._desktopClient.LoginAsync(signInWindow);
				Trace.WriteLine($"{DateTime.Now} Sign in succeeded.");
				// A null result means the sign-in window was closed without completing, which is
				// reported as a window-closed event rather than an error.
				if (loginResult != null)
				{
					try
					{
						// Check and make sure there have been no errors
						if (!string.IsNullOrEmpty(loginResult.Error))
						{
							// Turned into an exception so the catch below reports it through
							// LicensingErrorEvent like any other sign-in failure.
							throw new Exception(loginResult.Error);
						}

						Trace.WriteLine($"{DateTime.Now} Validated Sign in -- no errors.");
						// Save the user information so that we can use it later and it will survive opening and closing the app
						this.SignInSuccessSaveUserInfo(loginResult.User.Claims);

						Trace.WriteLine($"{DateTime.Now} Validating Sign in -- sending usersignedin event.");
						// Finally, notify anyone who's listening of the sign in
						this.Events.GetEvent<UserSignedInEvent>().Publish();
					}
					catch (Exception ex)
					{
						Trace.WriteLine($"{DateTime.Now} Validating Sign in -- exception thrown {ex.Message}.");
						this.Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
					}
				}
				else
				{
					Trace.WriteLine($"{DateTime.Now} Send closing window event.");
					this.Events.GetEvent <SignInWindowClosedEvent>().Publish();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"{DateTime.Now} Exception!!!!!! {ex}");
				throw;
			}
			finally
			{
				this._usersigninevent = false;
			}
		}

		/// <summary>
		///     Signout the currently signed in user.
		/// </summary>
		/// <remarks>
		///     This pops a browser dialog and signs the user out that client apps scope with the identity server AND all client
		///     app scopes
		///     that were logged into transiently by IdentityModel.OidcClient.  The reason for this is that the identity server
		///     does not know how
		///     to direction sign users out without also specifying a redirect url, which  is near impossible in a wpf app.
		///     OidcClient uses fake
		///     callbacks to sign all the user out.  It just requires that the user look at the browser and see that they have
		///     signed out.
		/// </remarks>
		public async Task SignOutAsync()
		{
			CancelEventArgs e = new();
			// Any handler setting Cancel stops the sign-out before the identity server call and
			// before any local data is deleted.
			this.UserSigningOut?.Invoke(this, e);
			if (e.Cancel)
			{
				return;
			}

			// Do this call to sign out all the users with the identity server.  If the user opens their browser they will 
			// see that we went back to the account site and all their browser cookies were deleted with the sign out
			// happened successfully.
			await this._desktopClient.LogoutAsync(this._userPrincipal.Claims);
			// Local state is cleared only after LogoutAsync completes; if it throws, the user
			// stays signed in locally and on disk.
			this._userPrincipal = new ClaimsPrincipal(this._genericPrincipal);
			this._persistData.Delete(PersistUserInfoKey);
			this._persistData.Delete(PersistLicenseInfoKey);

			this.Events.GetEvent<UserSignedOutEvent>().Publish();
		}

		/// <summary>
		///     Gets a list of all license information associated with the signed in Account user.
		/// </summary>
		public async Task<IEnumerable<License>> GetLicenseInfoAsync(params string[] productIds)
		{
			// Signed-in state is decided by the user-info entry existing on disk, not by the
			// in-memory principal.
			if (this.IsUserSignedIn == false)
			{
				return Enumerable.Empty<License>();
			}

			try
			{
				// With minimizeWebCalls the disk cache wins whenever it holds at least one
				// verified license, and the server is only asked when it holds none; otherwise the
				// server wins and the disk is the fallback.
				if (this._minimizeWebCalls)
				{
					IEnumerable<License> localcache = Filter_and_verify_licenses(this.GetLicensesFromDisk());
					if (localcache.Any())
					{
						return localcache;
					}

					IEnumerable<License> fromserver = await Get_Licenses_From_Server();
					return ReturnNoLicenses(fromserver);
				}

				IEnumerable<License> remote = await Get_Licenses_From_Server();
				if (remote.Any())
				{
					return remote;
				}

				// Disk licenses are filtered and verified the same way as server ones, so a stale
				// or tampered cache yields nothing rather than unverified licenses.
				return ReturnNoLicenses(Filter_and_verify_licenses(this.GetLicensesFromDisk()));
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"{DateTime.Now} GetLicenses other error: " + ex.ToString());
				this.Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
				return Enumerable.Empty<License>();
			}

			// Only keep licenses that verify, and that match the requested products if any were given
			IEnumerable<License> Filter_and_verify_licenses(IEnumerable<License> licenses)
			{
				// A null or empty productIds means no product filter; every license must still
				// pass Verify().
				if (productIds?.Any() == true)
				{
					return licenses.Where(x => productIds.Contains(x.ProductID) && x.Verify().IsValid);
				}

				return licenses.Where(x => x.Verify().IsValid);
			}

			async Task<IEnumerable<License>> Get_Licenses_From_Server()
			{
				try
				{
					if (InternetServices.IsAccountWebsiteAvailable)
					{
						Trace.WriteLine($"{DateTime.Now} GetLicenses GetLicensesFromServer.");
						GetLicensesModel? model = await this.GetLicensesFromServer().ConfigureAwait(false);
						if (model is not null)
						{
							Trace.WriteLine($"{DateTime.Now} Got licenses.");
							IEnumerable<License> licenses = model.Licenses;
							// A model served from the server's cache with no licenses is not
							// written, so an empty cached answer never overwrites licenses already
							// saved on disk; a fresh answer is always written, even when empty.
							if (!model.LicensesCameFromCache || licenses.Any())
							{
								this.WriteLicensesToDisk(licenses);
							}

							return Filter_and_verify_licenses(licenses);
						}
					}
				}
				catch (UnauthorizedAccessException ex)
				{
					Trace.WriteLine($"{DateTime.Now} GetLicenses error unauthorized access exception: " + ex.ToString());
					this.Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
					return Enumerable.Empty<License>();
				}
				catch (PrideNexException ex)
				{
					Trace.WriteLine($"{DateTime.Now} GetLicenses pridenex error: httpstatuscode = {ex.HttpStatusCode}, full: {ex}, json error = " + ex.RawJson);
					// Only a 401 publishes an error here; other status codes fall through to the
					// empty result, so the caller then tries the disk cache.
					if (ex.HttpStatusCode == HttpStatusCode.Unauthorized)
					{
						this.Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
						return Enumerable.Empty<License>();
					}
				}

				return Enumerable.Empty<License>();
			}

			IEnumerable<License> ReturnNoLicenses(IEnumerable<License> licenses)
			{
				if (licenses.Any())
				{
					return licenses;
				}

				Trace.WriteLine($"{DateTime.Now} No licenses on disk.");
				// The error event is published only when the license API is unreachable; an empty
				// result with connectivity stays silent.
				if (!InternetServices.IsLicenseApiAvailable)
				{
					Trace.WriteLine($"{DateTime.Now} Unable to download licenses because of no connectivity to licenseapi.brightline.example.");
					this.Events.GetEvent<LicensingErrorEvent>().Publish(CannotReachLicenseApiMessage);
				}

				Trace.WriteLine($"{DateTime.Now} returning no licenses.");
				return Enumerable.Empty<License>();
			}
		}

		public void Dispose() => this._persistData.Dispose();

		#region private methods

		private void GetUserInfoFromDisk()
		{
			if (this._persistData.Exists(PersistUserInfoKey))
			{
				IEnumerable<Claim> claims = this._persistData.Retrieve<IEnumerable<Tuple<string, string>>>(PersistUserInfoKey).ToClaims();
				this.CreatePrincipal(claims);
			}
		}

		/// <summary>
		///     Saves the user info and principal to disk and to the class
		/// </summary>
		/// <param name="claims">Claims of the signed in user</param>
		private void SignInSuccessSaveUserInfo(IEnumerable<Claim> claims)
		{
			// saves information to disk which raises an event asynchronously.  To be safe, wait until this is
			// done before resetting it
			bool signinflag = this._usersigninevent;
			// Raised for the duration of the store so the file watcher ignores the write this
			// method causes; the previous value is restored rather than cleared because
			// SignInAsync already holds the flag and resets it in its finally block.
			this._usersigninevent = true;
			this.CreatePrincipal(claims);
			this._persistData.Store(PersistUserInfoKey, claims.ToTuples());
			this._usersigninevent = signinflag;
		}

		private void CreatePrincipal(IEnumerable<Claim> claims)
		{
			// Create a principal for the class from the claims and keep it there.
			ClaimsIdentity claimsid = new(claims, "AuthorizationCode", "email", "role");
			this._userPrincipal = new ClaimsPrincipal(claimsid);
		}

		/// <summary>
		///     Writes license information to disk
		/// </summary>
		/// <param name="licensesfromserver">Llicenses to write to disk</param>
		private void WriteLicensesToDisk(IEnumerable<License> licensesfromserver)
		{
			Trace.WriteLine($"{DateTime.Now} Writing licenses to disk.");
			// Save out to disk
			this._persistData.Store(PersistLicenseInfoKey, licensesfromserver.ToArray()); // Make sure it doesn't return yet another enumerator which will be hard to assert on
			Trace.WriteLine($"{DateTime.Now} Wrote licenses to disk.");
		}

		private IEnumerable<License> GetLicensesFromDisk()
		{
			if (!this._persistData.Exists(PersistLicenseInfoKey))
			{
				return Enumerable.Empty<License>();
			}

			IEnumerable<License>? localcache = this._persistData.Retrieve<License[]>(PersistLicenseInfoKey);

			return localcache;
		}

		/// <summary>
		///     Get licenses from the server.  Returns null if no license api client is available.
		/// </summary>
		private async Task<GetLicensesModel?> GetLicensesFromServer()
		{
			// If there is anything wrong with the licenseapi client we tell the user we are
			// shutting down.   That is the smoothest way to handle this and quickest owrkaround
			ILicenseApiClient? clients = await this.GetLicenseApi()
				.ConfigureAwait(false);
			if (clients is not null)
			{
				// Checked before calling the API because the device id is sent with every license
				// request.
				if (string.IsNullOrEmpty(this._deviceid))
				{
					throw new InvalidOperationException("_deviceid cannot be null when requesting licenses.");
				}

				System.Reflection.AssemblyName assembly = System.Reflection.Assembly.GetEntryAssembly().GetName();
				string producttype = $"{assembly.Name} v{assembly.Version}";
				GetLicensesModel model = await clients.GetLicensesAsync(producttype, this._deviceid).ConfigureAwait(false);

				Trace.WriteLine($"{DateTime.Now} - {model.Licenses.Count()} licenses were downloaded from the server");
				Trace.WriteLine($"Licenses came from cache = {model.LicensesCameFromCache}.");
				return model;
			}

			return null;
		}

		private async Task<ILicenseApiClient?> GetLicenseApi()
		{
			// If we are signed in ...
			AccessTokenValidationInfo validate = await this._desktopClient.ValidateAccessTokenAsync(this._userPrincipal.Claims)
				.ConfigureAwait(false);
			switch (validate.Result)
			{
				case AccessTokenValidationResult.Valid:
					// The api client just gets the user's claims.  It doesn't try to validate them because the constructor
					// cannot do asynch method calls.  The client code has to check the user is valid *before* construcing the api client
					return new LicenseApiClient(this._openIdSettings, this._userPrincipal.GetAccessToken());
				case AccessTokenValidationResult.ValidAndRefreshed:
					// Refreshed claims are saved to disk and the principal rebuilt before the
					// access token is read, so the client below gets the new token.
					this.SignInSuccessSaveUserInfo(validate.RefreshedClaims!);
					return new LicenseApiClient(this._openIdSettings, this._userPrincipal.GetAccessToken());

				case AccessTokenValidationResult.RefreshTokenExpired:
					// Thrown as UnauthorizedAccessException so GetLicenseInfoAsync catches it and
					// publishes the message asking the user to sign in again.
					throw new UnauthorizedAccessException("Your sign in has expired.  Please sign in again.");
				case AccessTokenValidationResult.TokenValidationGeneralError:
					// Callers need to know why this happened so we throw it up.  We don't try to wrap this in somethign
					// more user friendly because this is the message ther users get shown
					if (validate.ErrorMessage.StartsWith("Error validating token response"))
					{
						throw new Exception("An error occurred communicating with the Brightline Account server. Your system clock may be off. More info:\n\n" + validate.ErrorMessage);
					}

					throw new Exception(validate.ErrorMessage);
				default:
					// Any result added to AccessTokenValidationResult later fails here until it
					// gets its own case.
					throw new InvalidOperationException($"'{validate.Result}' is an unhandled AccessTokenValidationResult!");
			}
		}

		#endregion private methods

		#region Local Members

		// Keeps track of user information that we are currently signed in.
		private readonly IPrincipal _genericPrincipal;

		// Keeps track of a claims principal that the license api uses to tell the downstream system who our
		// user is.  This is primarily used to get the authentication token from the claims.
		private ClaimsPrincipal _userPrincipal;

		// Used for Save and Retrieve of system wide personal data.  This class will persist the data encrypted with the current user
		private readonly IPersistData _persistData;

		// These properties are keys for saving and retrieving data in the _user data store
		private const string PersistUserInfoKey = "valletecaccountuser";     // Des containing user info returned in Principal
		private const string PersistLicenseInfoKey = "userlicenses";         // Array of License objects
		private const string PersistDeviceIdKey = "device";             // Contains the system generated device id generated by this class
		private readonly OpenIdSettings _openIdSettings;                // Contains the settings necessary to communicate this with our identity server
		private readonly OidcDesktopClient _desktopClient;              // Manages communicatio between us and the identity server

		// A device id that is passed to the license api when requesting license for determining the number of machines a license is validated for
		private readonly string _deviceid;

		/// <summary>
		/// Appended to both connectivity messages, so the host shows the same closing notice
		/// whether the account site or the license API is unreachable.
		/// </summary>
		private const string ConnectivityMessageSuffix = @"Make sure you are connected to the internet and your firewall is not blocking this site. See https://brightline.example/resources/knowledge-base/general-issues/what-is-a-brightline-account#problems for more information.

The software will now close.";

		private readonly FileSystemWatcher _monitor;                         // Monitor used for when the user signs in
		private bool _usersigninevent;                                  // Set to true when the user signs i
		private readonly bool _minimizeWebCalls;
		#endregion Local Members
	}

	#region Events

	/// <summary>
	///     Primary event to know if a user has signed in
	/// </summary>
	public class UserSignedInEvent : PubSubEvent
	{
    }

	public class SignInWindowClosedEvent : PubSubEvent
    {

    }

	/// <summary>
	///     Event that notifies users of this library that the current user has signed out
	/// </summary>
	public class UserSignedOutEvent : PubSubEvent
	{
    }

	/// <summary>
	///     Event raised by this assembly when there is an error
	/// </summary>
	public class LicensingErrorEvent : PubSubEvent<string>
    {

    }

	public class LicensingModeChanged : PubSubEvent
    {

    }

	/// <summary>
	///		Event used to inform the licensing engine that if must recache its licenses from disk.
	/// </summary>
	public class LicenseCacheUpdated : PubSubEvent
    {

    }
		#endregion Events

}
