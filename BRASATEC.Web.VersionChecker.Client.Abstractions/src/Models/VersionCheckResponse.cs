namespace BRASATEC.Web.VersionChecker.Client.Abstractions.Models
{
    /// <summary>
    /// Answer to a version check; Update and Latest both come from the release data, while the
    /// links point to the download and history pages.
    /// </summary>
    public class VersionCheckResponse
    {
        /// <summary>
        /// A Link to the history page
        /// </summary>
        public string HistoryLink { get; set; }
        /// <summary>
        /// A link to the download
        /// </summary>
        public string DownloadLink { get; set; }
        /// <summary>
        /// <para>null if the given version is already the latest version,</para>
        /// <para>Otherwise returns the next needed update</para>
        /// </summary>
        public VersionInfoModel Update { get; set; }

        /// <summary>
        /// The latest release; unlike Update, no null case is documented here.
        /// </summary>
        public VersionInfoModel Latest { get; set; }
    }
}
