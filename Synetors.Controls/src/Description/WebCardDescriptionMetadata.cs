/*
 * Describes the card element and its one Boolean setting, Elevated, then registers it with a
 * TypeDescriptionContext. Register calls EnsureMetadata, which builds the shared table on first
 * use and marks it on the context. Register then registers a factory for WebCardDescription and
 * the table under "WebCard".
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
	[DontHide]
	[DontObfuscate]
	public class WebCardDescription : Description
	{
		#region Description Properties

		/// <summary>
		/// Defaults to false, so a new card description is not elevated.
		/// </summary>
		private bool __elevated;

		#region Elevated

		[global::System.Runtime.CompilerServices.ClientName("elevated")]
		public bool Elevated
		{
			get { return __elevated; }
			// Stores the value, then calls MarkDirty with "Elevated", the same string used as the
			// metadata key.
			set { __elevated = value; this.MarkDirty("Elevated"); }
		}
		#endregion // Elevated

		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCard";
			}
		}

		public WebCardDescription()




		{

		}
	}

	public class WebCardDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// When the context already reports this dictionary, MarkSeen is skipped, but Register
			// still re-registers the factory and the table.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Card";
			metadata["__tagNameWC"] = "String:igc-card";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// The only property entry. The four keys above with two leading underscores describe
			// the type itself.
			metadata["Elevated"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// Registered before the table, under the same key string.
			context.RegisterDescriptionConstructor("WebCard", delegate { return new WebCardDescription(); });

			context.Register("WebCard", _metadata);
		}
	}
}
