/*
 * Describes the summary section of a column options panel: the caption of the button leading to
 * the summaries list, the density and colors of that list, and a count of active entries. Unlike
 * pin and sort, it derives directly from the section layer, so it has no Caption or ShowCaption.
 * Its metadata starts from the 24 section-base entries and adds eight, 32 in all. Register
 * registers GridColumnOptionsBase and GridColumnOptionsSectionBase before the factory and the
 * "GridColumnSummaryOptions" dictionary.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [DontHide]
    [DontObfuscate]
    public class GridColumnSummaryOptionsDescription : GridColumnOptionsSectionBaseDescription
    {
        public override string Type { get { return "GridColumnSummaryOptions"; } }


        /// <summary>
        /// Strings start as null and _activeCount as 0. Each density field and its Actual
        /// counterpart are stored independently, and nothing here copies one into the other.
        /// </summary>
        string _summaryCaption;
        string _summaryListDensity;
        string _actualSummaryListDensity;
        int _activeCount;
        string _summaryListTextColor;
        string _summaryListBackground;

        public GridColumnSummaryOptionsDescription()
        {
        }
        ///<summary>
        /// The label to display on the button leading to the summaries list.
        ///</summary>
        [ClientName("summaryCaption")]
        public string SummaryCaption
        {
            get
            {
                return _summaryCaption;
            }
            set
            {
                _summaryCaption = value;
                MarkDirty("SummaryCaption");
            }
        }
        ///<summary>
        /// The display density of the checkbox list.
        ///</summary>
        [ClientName("summaryListDensity")]
        public string SummaryListDensity
        {
            get
            {
                return _summaryListDensity;
            }
            set
            {
                _summaryListDensity = value;
                MarkDirty("SummaryListDensity");
            }
        }
        ///<summary>
        /// The actual display density of the checkbox list.
        ///</summary>
        [ClientName("actualSummaryListDensity")]
        public string ActualSummaryListDensity
        {
            get
            {
                return _actualSummaryListDensity;
            }
            set
            {
                _actualSummaryListDensity = value;
                MarkDirty("ActualSummaryListDensity");
            }
        }
        /// <summary>
        ///  Returns the number of checkboxes checked.
        /// </summary>
        [ClientName("activeCount")]
        public int ActiveCount
        {
            get
            {
                return _activeCount;
            }
            // Accepts any int, including negative values, with no link to the list items. Keeping
            // it consistent with the checked items is left to whoever sets it.
            set
            {
                _activeCount = value;
                MarkDirty("ActiveCount");
            }
        }
        /// <summary>
        /// Colors are held as strings here, while FillMetadata types them as Brush, like the base
        /// TextColor and BackgroundColor.
        /// </summary>
        [ClientName("summaryListTextColor")]
        public string SummaryListTextColor
        {
            get
            {
                return _summaryListTextColor;
            }
            set
            {
                _summaryListTextColor = value;
                MarkDirty("SummaryListTextColor");
            }
        }
        [ClientName("summaryListBackground")]
        public string SummaryListBackground
        {
            get
            {
                return _summaryListBackground;
            }
            set
            {
                _summaryListBackground = value;
                MarkDirty("SummaryListBackground");
            }
        }

    }

    public class GridColumnSummaryOptionsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnSummaryOptionsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// Calls the section-base FillMetadata rather than the simple-section one, matching the
        /// class hierarchy. As a result, this dictionary has no Caption or ShowCaption keys.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GridColumnOptionsSectionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["SummaryCaption"] = "String";
            // SummaryListDensity and its Actual counterpart reuse the ControlDisplayDensity type
            // and the same five names as the panel-level Density entries.
            metadata["SummaryListDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["SummaryListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["ActualSummaryListDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualSummaryListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // Number:int here, where the base font sizes use Number:double, matching the int and
            // double field types.
            metadata["ActiveCount"] = "Number:int";
            metadata["SummaryListTextColor"] = "Brush";
            metadata["SummaryListBackground"] = "Brush";
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Registers the parent chain first; it is two levels deep here, one fewer than for pin
            // and sort.
            GridColumnOptionsSectionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridColumnSummaryOptions", () => new GridColumnSummaryOptionsDescription());
            context.Register("GridColumnSummaryOptions", _metadata);
        }
    }
}
