/*
 * Builds and registers the metadata for the abstract category series, adding style-event,
 * collision, fidelity and transition entries on top of the marker series entries. Register
 * registers the marker series first, then EnsureMetadata fills the static dictionary once. When
 * the context does not yet report that dictionary, EnsureMetadata also registers the two
 * event-args types named by the @args entries. No description constructor is registered here,
 * which matches the abstract CategorySeriesDescription.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public partial class CategorySeriesDescriptionMetadata
    {
        static partial void Initialize();
        static CategorySeriesDescriptionMetadata()
        {
            Initialize();
        }

        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CategorySeriesDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // These registrations sit after the early return, so they run only when HasMetadata is
            // false for this dictionary. They supply the types that the @args entries below name.
            AssigningCategoryStyleEventArgsDescriptionMetadata.Register(context);
            AssigningCategoryMarkerStyleEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            MarkerSeriesDescriptionMetadata.FillMetadata(metadata);
            // IsCustomCategoryStyleAllowed
            metadata["IsCustomCategoryStyleAllowed"] = "Boolean";
            // IsCustomCategoryMarkerStyleAllowed
            metadata["IsCustomCategoryMarkerStyleAllowed"] = "Boolean";
            // CategoryCollisionMode
            metadata["CategoryCollisionMode"] = "ExportedType:string:CategoryCollisionMode";
            metadata["CategoryCollisionMode@names"] = "WholeColumn;MatchHeight";
            // UseHighMarkerFidelity
            metadata["UseHighMarkerFidelity"] = "Boolean";
            // TransitionInMode
            metadata["TransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
            // Twenty-one transition names, in the order the semicolon list gives them.
            metadata["TransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
            // IsTransitionInEnabled
            metadata["IsTransitionInEnabled"] = "Boolean";
            // AssigningCategoryStyleRef
            metadata["AssigningCategoryStyleRef"] = "EventRef:AssigningCategoryStyleEventHandler:assigningCategoryStyle";
            // Names the event-args type for this event; EnsureMetadata registers that type in the
            // same context.
            metadata["AssigningCategoryStyleRef@args"] = "AssigningCategoryStyleEventArgs";
            // AssigningCategoryMarkerStyleRef
            metadata["AssigningCategoryMarkerStyleRef"] = "EventRef:AssigningCategoryMarkerStyleEventHandler:assigningCategoryMarkerStyle";
            metadata["AssigningCategoryMarkerStyleRef@args"] = "AssigningCategoryMarkerStyleEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            MarkerSeriesDescriptionMetadata.Register(context);

            CategorySeriesDescriptionMetadata.EnsureMetadata(context);
            // Registered under "CategorySeries", the string that CategorySeriesDescription.Type
            // returns.
            context.Register("CategorySeries", _metadata);
        }
    }
}
