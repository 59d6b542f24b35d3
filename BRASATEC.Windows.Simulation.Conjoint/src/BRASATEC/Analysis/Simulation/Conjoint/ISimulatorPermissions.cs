using System.Collections.Generic;
using System.ComponentModel;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// Describes the permissions a Simulator has to access different properties of the simulation
    /// </summary>
    public interface ISimulatorPermissions
    {
        IEnumerable<SimulatorPermission> FixedPermissions { get; }
        /// <summary>
        /// Gives the current level for a permission; GetAllowedLevels lists the levels it may take.
        /// </summary>
        PermissionLevel this[SimulatorPermission permission] { get; }
        IEnumerable<PermissionLevel> GetAllowedLevels(SimulatorPermission permission);
    }

    /// <summary>
    /// Specifies the level of permission the Simulator has
    /// </summary>
    public enum PermissionLevel
    {
        /// <summary>
        /// Indicates that the end user has full permissions and may view and edit values.
        /// </summary>
        [Description("Full")]                                      Full,

        /// <summary>
        /// Indicates that the end user may view values, but may not edit them.
        /// </summary>
        [Description("Read-only")]                                          ReadOnly,

        /// <summary>
        /// Indicates that the end user may not view, edit, or otherwise interact with a particular
        /// value or selection.
        /// </summary>
        [Description("Hide")]                                          Hide,

        /// <summary>
        /// Indicates that a group of booleans or fixed list values are shown
        /// </summary>
        [Description("Show")]  Show,

        /// <summary>
        /// Indicates that a boolean is "true"
        /// </summary>
        [Description("Yes")]                            Yes,

        /// <summary>
        /// Indicates that a boolean is "false"
        /// </summary>
        [Description("No")]                              No
    }

    /// <summary>
    /// Specifies specific permissions (or functionality) available to the Simulator.
    /// </summary>
    public enum SimulatorPermission
    {
        /// <summary>
        /// Specifies the permission to show/hide the Project Data tab in the file menu.
        /// </summary>
        [Description("Show/hide the Project Data tab on the File menu")]
        ProjectDataMenuItem,

        /// <summary>
        /// Specifies the permission to view, enter, or edit Project Data in the file menu for a project.
        /// </summary>
        [Description("View/edit the Project Data tab on the File menu")]                                      ProjectData,

        /// <summary>
        /// Specifies the permission to create a new project
        /// </summary>
        [Description("Ability to create new projects")]                                      NewProject,

        /// <summary>
        /// Specifies the permission to add a new scenario or duplicate an existing scenario.
        /// </summary>
        [Description("Ability to add or duplicate scenarios")]                                      AddDuplicateScenario,

        /// <summary>
        /// Specifies the permission to rename a scenario.
        /// </summary>
        [Description("Ability to rename scenarios")]                                      RenameScenario,

        /// <summary>
        /// Specifies the permission to select the utility run used for simulation.
        /// </summary>
        [Description("Ability to select utility run")]                                          UtilityRun,

        /// <summary>
        /// Specifies the permission to view or hide the attribute information button.
        /// </summary>
        [Description("Show/hide attribute information button")]                                  AttributeInfoButton,

        /// <summary>
        /// Specifies the permission to view or edit attribute information.
        /// </summary>
        [Description("View/edit attribute information")]                                      AttributeInfo,

        /// <summary>
        /// Specifies the permission to view or hide the conditional price information button.
        /// </summary>
        [Description("Show/hide conditional price information button")]                 ConditionalPriceButton,
        /// <summary>
        /// Specifies the permission to view or modify the conditional price information.
        /// </summary>
        [Description("View/edit conditional price information")]                        ConditionalPrice,

        /// <summary>
        /// Specifies the permission to view or hide the revenues & costs information button.
        /// </summary>
        [Description("Show/hide revenues & costs information button")]                           PricingInfoButton,

        /// <summary>
        /// Specifies the permission to view or modify the revenues & costs information.
        /// </summary>
        [Description("View/edit revenues & costs information")]                                  PricingInfo,

        /// <summary>
        /// Specifies the permission to view or hide the prohibitions information.
        /// </summary>
        [Description("Show/hide prohibition information")]                                ProhibitionsButton,

        /// <summary>
        /// Specifies the permission to view or modify the prohibition information.
        /// </summary>
        [Description("View/edit prohibition information")]                                        Prohibitions,

        /// <summary>
        /// Specifies the permission to view the utility report.
        /// </summary>
        [Description("View utility report")]                          UtilityReport,

        /// <summary>
        /// Specifies the permission to create an Excel report.
        /// </summary>
        [Description("Create Excel report")]                                 ExcelReport,

        /// <summary>
        /// Specifies the permission to create a PowerPoint report.
        /// </summary>
        [Description("Create PowerPoint report")]                             PowerPointReport,
        
        /// <summary>
        /// Specifies the permission to create client simulators.
        /// </summary>
        [Description("Create client simulators")]                                 ClientSimulations,

        /// <summary>
        /// Specifies the permission to view or edit the simulaiton method.
        /// </summary>
        [Description("View/edit the simulation method")]                                 SimulationMethod,
        /// <summary>
        /// Specifies the permission to view or hide the simulation method settings button.
        /// </summary>
        [Description("Show/hide the simulation method settings button")]                 SimulationMethodSettings,

        /// <summary>
        /// Specifies the permission to view or edit the range behavior.
        /// </summary>
        [Description("View/edit the range behavior")]                                 RangeBehavior,
        /// <summary>
        /// Specifies the permission to view or hide the range behavior settings button.
        /// </summary>
        [Description("Show/hide the range behavior settings button")]                 RangeBehaviorSettings,

        /// <summary>
        /// Specifies the permission to view or edit inclusion of the none option.
        /// </summary>
        [Description("View/edit whether to include the none option")]                                 NoneOption,

        /// <summary>
        /// Specifies the permission to view or hide the metrics to be reported in results
        /// </summary>
        [Description("Show/hide the metrics to be reported in results")]               Metrics,

        /// <summary>
        /// Specifies the permission to view or hide the segmentation options.
        /// </summary>
        [Description("View/edit segments")]                                 Segments,

        /// <summary>
        /// Specifies the permission to view or edit respondent-level weighting options.
        /// </summary>
        [Description("View/edit respondent weighting")]                                 Weighting,

        /// <summary>
        /// Specifies the permission to view or split the product availability and its settings.
        /// </summary>
        [Description("View/edit product availability and its settings")]                                      ProductAvailability,

        /// <summary>
        /// Specifies the permission to view or split the product awareness information and its settings.
        /// </summary>
        [Description("View/edit product awareness and its settings")]                                      ProductAwareness,

        /// <summary>
        /// Specifies the permission to view or split share adjustment and its settings.
        /// </summary>
        [Description("View/edit share adjustment and its settings")]                        ShareAdjustment,

        /// <summary>
        /// Specifies the permission to view or hide the exponent button.
        /// </summary>
        [Description("Show/hide exponent button")]                                       ExponentButton,

        /// <summary>
        /// Specifies the permission to view or edit the exponent.
        /// </summary>
        [Description("View/edit exponent settings")]                                       Exponent,

        /// <summary>
        /// Specifies the permission to view or edit the reporting of individual respondent results.
        /// </summary>
        [Description("View/edit including individual results")]                 IndividualResults,

        /// <summary>
        /// Specifies the permission to view or hide netted shares button.
        /// </summary>
        [Description("Show/hide netted shares button")]                                   NettedSharesButton,

        /// <summary>
        /// Specifies the permission to view or edit netted share definitions.
        /// </summary>
        [Description("View/edit netted shares")]                                   NettedShares,

        /// <summary>
        /// Specifies the permission to view or edit the precision of results.
        /// </summary>
        [Description("View/edit precision")]                                     Precision,
    }
}
