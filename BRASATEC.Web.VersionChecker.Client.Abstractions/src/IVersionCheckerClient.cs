/*
 * Defines the client contract for asking whether a named product at a given Version has an update,
 * with the result wrapped in an ApiResponse.
 */
using System;
using System.Threading.Tasks;
using Web.Shared.Response.Abstractions.DtoModels;
using BRASATEC.Web.VersionChecker.Client.Abstractions.Models;

namespace BRASATEC.Web.VersionChecker.Client.Abstractions
{
    public interface IVersionCheckerClient
    {
        Task<ApiResponse<VersionCheckResponse>> CheckForUpdateAsync(string productName, Version productVersion);
    }
}
