/*
 * Builds the metadata table for the calendar resource-strings type and hands it to a
 * TypeDescriptionContext, together with a factory for its description object. Register drives the
 * flow. EnsureMetadata fills the shared static dictionary on first use and marks it on the
 * context. Register then adds the factory and the table under the key
 * "WebCalendarResourceStrings".
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Synetors.Windows.Helpers;
using Synetors.Controls.Interactions;
using Synetors.Controls.Layouts;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;
using Synetors.Controls.Menus;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Data;
using Synetors.Controls.Extensions;
using Synetors.Controls.Extensions.Primitives;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.Primitives;
using Synetors.Controls.Schedules;
using Synetors.Controls.Schedules.TimelineView;
using Synetors.Controls.Schedules.Primitives;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Menus.Primitives;
using Synetors.Themes;
using System.ComponentModel.Design.Serialization;
using Synetors.Collections;

using System.Runtime.CompilerServices;

using Synetors.Themes.Descriptions;

namespace Synetors.Controls.Description
{
	public class WebCalendarResourceStringsDescriptionMetadata
	{
		/// <summary>
		/// Built once per process and shared by every context passed to Register, so any change to
		/// it is seen by all of those contexts.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// When the context already reports this dictionary, MarkSeen is skipped. Register
			// still goes on to register the factory and the table again.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Writes 18 entries. The four keys that start with two underscores describe the type
		/// itself, and the other 14 are named after resource strings and tagged "String". The
		/// indexer overwrites, so a repeated key keeps its last value.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CalendarResourceStrings";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["SelectMonth"] = "String";
			metadata["SelectYear"] = "String";
			metadata["SelectDate"] = "String";
			metadata["SelectRange"] = "String";
			metadata["SelectedDate"] = "String";
			metadata["StartDate"] = "String";
			metadata["EndDate"] = "String";
			metadata["PreviousMonth"] = "String";
			metadata["NextMonth"] = "String";
			metadata["PreviousYear"] = "String";
			metadata["NextYear"] = "String";
			metadata["PreviousYears"] = "String";
			metadata["NextYears"] = "String";
			metadata["WeekLabel"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebCalendarResourceStrings", delegate { return new WebCalendarResourceStringsDescription(); });

			context.Register("WebCalendarResourceStrings", _metadata);
		}
	}

}
