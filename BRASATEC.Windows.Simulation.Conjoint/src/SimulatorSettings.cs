using System;
using System.Windows.Media;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Where the loaded project's data came from.
    /// </summary>
    internal enum ProjectDataSource
    {
        None,
        HbuFile,
        SimPackageFile,
        ExternalApplication,
    }

    /// <summary>
    /// Interface describing the settings for the client simulator
    /// </summary>
	public interface ISimulatorSettings : IWPFApplicationSettings
	{
        /// <summary>
        /// Gets or sets the list of most recently used projects
        /// </summary>
        string[] MostRecentlyUsed { get; set; }

        /// <summary>
        /// Gets or sets the option to take when the application is launched
        /// </summary>
        StartupOption StartupOption { get; set; }

        /// <summary>
        /// Gets or sets whether or not the getting started screen is shown at startup
        /// </summary>
        bool ShowGettingStarted { get; set; }

        /// <summary>
        /// Gets the default folder in which to create new projects
        /// </summary>
        string DefaultNewProjectDirectory { get; }

        /// <summary>
        /// Gets additional (untyped) settings for the Simulator.
        /// </summary>
        SerializableDictionary<string, string> AdditionalSettings { get; }
	}

    /// <summary>
    /// Flags, so Percentage and Currency can combine; Normal is zero and means no extra formatting.
    /// </summary>
    [Flags]
    internal enum SimulatorGridCellStyles
    {
        Normal      = 0x00,
        Percentage  = 0x01,
        Currency    = 0x02,
    }

    /// <summary>
    /// Grid that writes one cell at a time at the current position, with optional per-cell
    /// formatting.
    /// </summary>
    internal interface ISimulatorReportGrid : IReportGrid
    {
        /// <summary>
        /// When mergedcellcount is given, the written cell spans that many cells; isformula writes
        /// the value as a formula instead of literal text.
        /// </summary>
        void Write(object obj,
                   ReportGridAlignment alignment = ReportGridAlignment.Automatic,
                   ReportGridFontStyle fstyle = ReportGridFontStyle.Automatic,
                   ReportGridCellStyles cstyle = ReportGridCellStyles.Automatic,
                   SimulatorGridCellStyles dstyle = SimulatorGridCellStyles.Normal,
                   int? fontsize = null,
                   Color? foreground = null,
                   int? mergedcellcount = null,
                   bool isformula = false);

        void SetCurrentSheet(string sheetname);
        void SetPosition(int r, int c);

        int GetRow();
        int GetColumn();
    }
}
