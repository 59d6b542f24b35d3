/*
 * Registers the DataGridSortIndicator description type with a TypeDescriptionContext. It uses a
 * lazily built static map of the type's property and event types, and registers its
 * render-completed argument metadata once per context. It also adds a factory creating new
 * DataGridSortIndicatorDescription objects, in the same EnsureMetadata-then-Register order as the
 * other metadata classes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

using Synetors.Controls.Grids;
using Synetors.Shared;
using Synetors.Controls.Description;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Description
{
	public class DataGridSortIndicatorDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		#region Initialization

		private static void EnsureMetadata(TypeDescriptionContext context)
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

			context.MarkSeen(_metadata);

			// register enumerations & other type converters used by the type
            SortIndicatorRenderCompletedEventArgsDescriptionMetadata.Register(context);


		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Enumeration-valued properties are stored as strings: the ExportedType entry names
			// the enumeration, and the matching @names key lists its allowed names separated by
			// semicolons, such as None, Ascending or Descending for SortDirection.
			metadata["SortDirection"] = "ExportedType:string:ColumnSortDirection";
			metadata["SortDirection@names"] = "None;Ascending;Descending";
			metadata["IconColor"] = "Brush";
			metadata["IsAnimationEnabled"] = "Boolean";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["SortIndicatorStyle"] = "ExportedType:string:SortIndicatorStyle";
			metadata["SortIndicatorStyle@names"] = "Default;FadingUpDownArrows;FadingSimpleUpDownArrows;None;Unset";
			metadata["IsHitTestVisible"] = "Boolean";




			// region methods

			// region events
			metadata["RenderCompletedRef"] = "EventRef:SortIndicatorRenderCompletedEventHandler:renderCompleted";
			metadata["RenderCompletedRef@args"] = "SortIndicatorRenderCompletedEventArgs";

		}

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// Both registrations use the same type name that the description's Type property
			// returns.
			context.RegisterDescriptionConstructor("DataGridSortIndicator", () => new DataGridSortIndicatorDescription());
			context.Register("DataGridSortIndicator", _metadata);

		}

		#endregion

		#region Properties
		#endregion
	}
}
