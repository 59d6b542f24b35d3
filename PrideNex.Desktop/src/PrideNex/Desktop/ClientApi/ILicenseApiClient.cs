/*
 * Contract for fetching a GetLicensesModel, with each call offered in both async and blocking
 * forms.
 */
using System;
using System.Threading.Tasks;
using PrideNex.Desktop.Models;

namespace PrideNex.Desktop.ClientApi
{
	public interface ILicenseApiClient
	{
		[Obsolete("Use the more complex overload instead.")]
		Task<GetLicensesModel> GetLicensesAsync();

		[Obsolete("Use the more complex overload instead.")]
		GetLicensesModel GetLicenses();

		/// <summary>
		/// Use this overload: the parameterless overloads are marked obsolete in favour of passing
		/// product name and device id.
		/// </summary>
		Task<GetLicensesModel> GetLicensesAsync(string productName, string deviceId);

		GetLicensesModel GetLicenses(string productName, string deviceId);
	}
}
