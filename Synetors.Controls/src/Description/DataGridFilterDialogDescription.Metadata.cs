/*
 * Builds and registers the property, method and event metadata for the DataGridFilterDialog
 * description type. Register calls EnsureMetadata, which fills one static name-to-type map on
 * first use. The first time a given context sees that map, EnsureMetadata also registers the
 * metadata of the event-argument types this dialog refers to. Register then adds a factory for new
 * DataGridFilterDialogDescription objects and the map under the DataGridFilterDialog name. The map
 * is static, so every context receives the same instance.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;
using Synetors.Controls.Editors;
using Synetors.Controls.Charts;
using Synetors.Controls.Menus;
using Synetors.Controls.Charts.Annotations;
using Synetors.Controls.Charts.Styling;
using Synetors.Controls.Charts.Util;
using System.Windows.Controls;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.DataVisualization;
using Synetors.Controls.DataVisualization.Primitives;
using Synetors.Controls.DataVisualization.Diagnostics;
using Synetors.Controls.P;
using Synetors.Shared;
using Synetors.Controls;
using Synetors.Controls.Scheduling.Primitives;

namespace Synetors.Controls.Description
{
	public class DataGridFilterDialogDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		#region Initialization

		/// <summary>
		/// Builds the shared map if needed, then runs the dependent registrations only when the
		/// context does not yet report this map through HasMetadata.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A repeat call for the same context returns here, but Register still performs its own
			// two registrations afterward.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			// Marking before the dependent Register calls means that a nested request for this map
			// during them already finds it seen.
			context.MarkSeen(_metadata);

			// register enumerations & other type converters used by the type
            GridFilterDialogOpeningEventArgsDescriptionMetadata.Register(context);
            // Each event's @args key names one of these argument types, so their metadata must be
            // registered with this type; the opening-event args are registered just before this
            // call.
            GridFilterDialogFilterChangeEventArgsDescriptionMetadata.Register(context);
            FilterDialogRenderCompletedEventArgsDescriptionMetadata.Register(context);


		}

		/// <summary>
		/// Adds one entry per exposed member, keyed by member name, whose string gives the value
		/// type. The forms are plain names such as Boolean or Brush, Number with its numeric kind
		/// after a colon, or, for members mapped differently per target, a parenthesised
		/// comma-separated list of tag:target entries, some with a /transform suffix, before the
		/// type. The indexer overwrites existing keys instead of throwing, so filling a map that
		/// already has these keys is harmless.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["IsAnimationEnabled"] = "Boolean";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["IconColor"] = "Brush";
			metadata["ViewSize"] = "Number:double";
			metadata["ColumnOptionsBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarHoverBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarActiveBackground"] = "Brush";
			metadata["ColumnOptionsTextColor"] = "Brush";
			// Example: under some tags the font family maps straight to ColumnOptionsFontFamily,
			// under others to the FontFamilyTransform of ColumnOptionsTextStyle, while the value
			// type after the parenthesis stays String.
			metadata["ColumnOptionsFontFamily"] = "(w:ColumnOptionsFontFamily/FontFamilyTransform,s:ColumnOptionsTextStyle/FontFamilyTransform,xam:ColumnOptionsFontFamily,wf:ColumnOptionsFontFamily,web:columnOptionsTextStyle/FontFamilyTransform)String";
			metadata["ColumnOptionsFontSize"] = "(w:ColumnOptionsFontSize,s:ColumnOptionsTextStyle/FontSizeTransform,xam:ColumnOptionsFontSize,wf:ColumnOptionsFontSize,web:columnOptionsTextStyle/FontSizeTransform)Number:double";
			metadata["ColumnOptionsFontStyle"] = "(w:ColumnOptionsFontStyle/FontStyleTransform,p:ColumnOptionsFontStyle/FontStyleTransform,wf:ColumnOptionsTextStyle/FontStyleTransform,s:ColumnOptionsTextStyle/FontStyleTransform,web:columnOptionsTextStyle/FontStyleTransform)String";
			metadata["ColumnOptionsFontWeight"] = "(w:ColumnOptionsFontWeight/FontWeightTransform,p:ColumnOptionsFontWeight/FontWeightTransform,wf:ColumnOptionsTextStyle/FontWeightTransform,s:ColumnOptionsTextStyle/FontWeightTransform,web:columnOptionsTextStyle/FontWeightTransform)String";
			metadata["ColumnOptionsHoverBackgroundColor"] = "Brush";
			metadata["ColumnOptionsToolTipBackgroundColor"] = "Brush";
			metadata["ColumnOptionsToolTipTextColor"] = "Brush";
			metadata["ColumnOptionsHighlightColor"] = "Brush";
			metadata["ColumnOptionsSeparatorColor"] = "Brush";
			metadata["ColumnOptionsGroupHeaderBackground"] = "Brush";
			metadata["ColumnOptionsGroupHeaderTextColor"] = "Brush";
			metadata["ColumnOptionsGroupHeaderFontFamily"] = "(w:ColumnOptionsGroupHeaderFontFamily/FontFamilyTransform,s:ColumnOptionsGroupHeaderTextStyle/FontFamilyTransform,xam:ColumnOptionsGroupHeaderFontFamily,wf:ColumnOptionsGroupHeaderFontFamily,web:columnOptionsGroupHeaderTextStyle/FontFamilyTransform)String";
			metadata["ColumnOptionsGroupHeaderFontSize"] = "(w:ColumnOptionsGroupHeaderFontSize,s:ColumnOptionsGroupHeaderTextStyle/FontSizeTransform,xam:ColumnOptionsGroupHeaderFontSize,wf:ColumnOptionsGroupHeaderFontSize,web:columnOptionsGroupHeaderTextStyle/FontSizeTransform)Number:double";
			metadata["ColumnOptionsGroupHeaderFontStyle"] = "(w:ColumnOptionsGroupHeaderFontStyle/FontStyleTransform,p:ColumnOptionsGroupHeaderFontStyle/FontStyleTransform,wf:ColumnOptionsGroupHeaderTextStyle/FontStyleTransform,s:ColumnOptionsGroupHeaderTextStyle/FontStyleTransform,web:columnOptionsGroupHeaderTextStyle/FontStyleTransform)String";
			metadata["ColumnOptionsGroupHeaderFontWeight"] = "(w:ColumnOptionsGroupHeaderFontWeight/FontWeightTransform,p:ColumnOptionsGroupHeaderFontWeight/FontWeightTransform,wf:ColumnOptionsGroupHeaderTextStyle/FontWeightTransform,s:ColumnOptionsGroupHeaderTextStyle/FontWeightTransform,web:columnOptionsGroupHeaderTextStyle/FontWeightTransform)String";
			metadata["ColumnOptionsAccentColor"] = "Brush";
			metadata["ColumnOptionsRowHeight"] = "Number:int";




			// region methods
			metadata["CommandCompletedRef"] = "(w:CommandCompleted,p:CommandCompleted)MethodRef";
			// Method entries use the MethodRef type with a two-tag map to the member name without
			// the Ref suffix.
			metadata["InvalidateActionsRef"] = "(w:InvalidateActions,p:InvalidateActions)MethodRef";

			// region events
			metadata["DialogOpeningRef"] = "EventRef:GridFilterDialogOpeningEventHandler:dialogOpening";
			// Event values read EventRef, handler type and client event name; each @args key names
			// the argument type whose metadata EnsureMetadata registers, and the two filter events
			// share one such type.
			metadata["DialogOpeningRef@args"] = "GridFilterDialogOpeningEventArgs";
			metadata["FilterChangingRef"] = "EventRef:GridFilterDialogFilterChangingEventHandler:filterChanging";
			metadata["FilterChangingRef@args"] = "GridFilterDialogFilterChangeEventArgs";
			metadata["FilterChangedRef"] = "EventRef:GridFilterDialogFilterChangedEventHandler:filterChanged";
			metadata["FilterChangedRef@args"] = "GridFilterDialogFilterChangeEventArgs";
			metadata["RenderCompletedRef"] = "EventRef:FilterDialogRenderCompletedEventHandler:renderCompleted";
			metadata["RenderCompletedRef@args"] = "FilterDialogRenderCompletedEventArgs";

		}

		#endregion

		#region Public Methods

		/// <summary>
		/// EnsureMetadata must run first, since on the first call _metadata stays null until
		/// EnsureMetadata fills it.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("DataGridFilterDialog", () => new DataGridFilterDialogDescription());
			context.Register("DataGridFilterDialog", _metadata);

		}

		#endregion

		#region Properties
		#endregion
	}
}
