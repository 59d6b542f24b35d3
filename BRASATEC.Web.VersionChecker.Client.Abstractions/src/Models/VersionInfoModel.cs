/*
 * Pairs a Version with a description string; VersionCheckResponse uses this type for its Update
 * and Latest properties.
 */
using System;

namespace BRASATEC.Web.VersionChecker.Client.Abstractions.Models
{
    public class VersionInfoModel
    {
        public Version Version { get; set; }
        public string Description { get; set; }
    }
}
