/*
 * Builds a flat map from FinancialSeries property names to descriptor strings and hands it to a
 * TypeDescriptionContext. Register first registers the base series metadata. It then calls
 * EnsureMetadata, which fills the static map once, copying the base entries in before the
 * financial ones. On a context's first visit, EnsureMetadata also registers the two event-args
 * types that the map's event entries name. Finally Register stores the map under
 * "FinancialSeries", without registering any description constructor for that name.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class FinancialSeriesDescriptionMetadata
    {
        static FinancialSeriesDescriptionMetadata()
        {
        }
        /// <summary>
        /// Shared by every context and every call, this map is filled only on the first
        /// EnsureMetadata. The same instance is then passed to each context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // The early return comes after the fill, so the map is built even on a call that stops
            // here. Once a context reports the map, the mark and the nested event-args
            // registrations below are skipped for it.
            if (context.HasMetadata(_metadata)) {return;}
            // The mark is set before the nested Register calls, so it is already in place while
            // they run.
            context.MarkSeen(_metadata);
AssigningCategoryStyleEventArgsDescriptionMetadata.Register(context);
FinancialEventArgsDescriptionMetadata.Register(context);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base series entries are written first. The indexer assignments below overwrite any
            // key the base also set, so for a shared key the financial value wins.
            SeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["NegativeBrush"] = "Brush";
            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            metadata["XAxisRef@nameBinding"] = "true";
            metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
            metadata["YAxisRef@nameBinding"] = "true";
            metadata["OpenMemberPath"] = "String";
            metadata["HighMemberPath"] = "String";
            metadata["LowMemberPath"] = "String";
            metadata["CloseMemberPath"] = "String";
            metadata["VolumeMemberPath"] = "String";
            metadata["HighlightedOpenMemberPath"] = "String";
            metadata["HighlightedHighMemberPath"] = "String";
            metadata["HighlightedLowMemberPath"] = "String";
            metadata["HighlightedCloseMemberPath"] = "String";
            metadata["HighlightedVolumeMemberPath"] = "String";
            metadata["IsCustomCategoryStyleAllowed"] = "Boolean";
            metadata["TransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
            // The "@names" key pairs with the key just before it and holds the allowed names
            // separated by semicolons. Split on ";", this value gives 21 names, from "Auto"
            // through "FromParent".
            metadata["TransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
            metadata["IsTransitionInEnabled"] = "Boolean";
            metadata["AssigningCategoryStyleRef"] = "EventRef:AssigningCategoryStyleEventHandler:assigningCategoryStyle";
            metadata["AssigningCategoryStyleRef@args"] = "AssigningCategoryStyleEventArgs";
            metadata["TypicalRef"] = "EventRef:FinancialEventHandler:typical";
            metadata["TypicalRef@args"] = "FinancialEventArgs";
            metadata["TypicalBasedOnRef"] = "EventRef:FinancialEventHandler:typicalBasedOn";
            metadata["TypicalBasedOnRef@args"] = "FinancialEventArgs";
        }
        public static void Register(TypeDescriptionContext context)
        {
            // The base description is registered before this type's own map is ensured and
            // registered under its name.
            SeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("FinancialSeries",_metadata);
        }
    }
}
