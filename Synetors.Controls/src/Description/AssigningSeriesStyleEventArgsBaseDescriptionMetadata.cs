/*
 * Describes the 28 properties of the series style event base as a name-to-type table and registers
 * it with a TypeDescriptionContext. The table is a static dictionary filled on the first
 * EnsureMetadata call and then shared by every context. FillMetadata copies these entries into
 * whatever dictionary it is passed, and that is how subclass tables begin. Register ensures the
 * table, which also registers HighlightingInfo for a context not yet holding this dictionary, and
 * then registers the table under AssigningSeriesStyleEventArgsBase.
 */
using System.Collections.Generic;
using Synetors.Controls.Description;


namespace Synetors.Controls.Description
{
    public partial class AssigningSeriesStyleEventArgsBaseDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;
        static void EnsureMetadata(TypeDescriptionContext context)
            {
            if (_metadata == null)
                {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
                }
            if (context.HasMetadata(_metadata))
                {
                return;
                }
            // The nested registration comes after MarkSeen and sits behind the early return. It
            // therefore runs only on the path where the context did not already report this
            // dictionary, even when several derived types register through this class.
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.HighlightingInfoDescriptionMetadata.Register(context);
            }

        internal static void FillMetadata(Dictionary<string, string> metadata)
            {
            metadata["StartIndex"] = "Number:int";
            metadata["EndIndex"] = "Number:int";
            metadata["StartDate"] = "Date";
            metadata["EndDate"] = "Date";
            // Keys must match the names passed to MarkDirty in the description class, such as
            // StartIndex. The values are type tags, and Fill and Stroke are tagged Brush even
            // though their properties are strings.
            metadata["GetItemsRef"] = "(w:GetItems,p:GetItems)MethodRef";
            metadata["Fill"] = "Brush";
            metadata["Stroke"] = "Brush";
            metadata["Opacity"] = "Number:double";
            metadata["FadeOpacity"] = "Number:double";
            metadata["HighlightingInfo"] = "ExportedType:HighlightingInfo";
            metadata["SelectionHighlightingInfo"] = "ExportedType:HighlightingInfo";
            metadata["FocusHighlightingInfo"] = "ExportedType:HighlightingInfo";
            metadata["MaxAllSeriesHighlightingProgress"] = "Number:double";
            metadata["SumAllSeriesHighlightingProgress"] = "Number:double";
            metadata["MaxAllSeriesSelectionHighlightingProgress"] = "Number:double";
            metadata["SumAllSeriesSelectionHighlightingProgress"] = "Number:double";
            metadata["MaxAllSeriesFocusHighlightingProgress"] = "Number:double";
            metadata["SumAllSeriesFocusHighlightingProgress"] = "Number:double";
            metadata["TotalAllSeriesHighlightingProgress"] = "Number:double";
            metadata["TotalAllSeriesHighWaterMark"] = "Number:double";
            metadata["TotalAllSeriesFocusHighWaterMark"] = "Number:double";
            metadata["TotalAllSeriesSelectionHighWaterMark"] = "Number:double";
            metadata["TotalAllSeriesSelectionHighlightingProgress"] = "Number:double";
            metadata["TotalAllSeriesFocusHighlightingProgress"] = "Number:double";
            metadata["HighlightingHandled"] = "Boolean";
            metadata["HasDateRange"] = "Boolean";
            metadata["IsNegativeShape"] = "Boolean";
            metadata["IsThumbnail"] = "Boolean";
            }

        public static void Register(TypeDescriptionContext context)
            {
            EnsureMetadata(context);
            context.Register("AssigningSeriesStyleEventArgsBase", _metadata);
            }
        }
}
