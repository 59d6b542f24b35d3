/*
 * Describes the card-content element, which has no settings of its own, and registers it. The
 * description only reports its Type name. The metadata class fills a shared four-entry table once
 * and marks it on the context, then registers a factory and the table under "WebCardContent".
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
	/// <summary>
	/// Has no properties, so this class never calls MarkDirty. An instance only identifies the
	/// element type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebCardContentDescription : Description
	{
		#region Description Properties



		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCardContent";
			}
		}

		public WebCardContentDescription()




		{

		}
	}

	public class WebCardContentDescriptionMetadata
	{
		/// <summary>
		/// Static and shared, so every context receives the same dictionary instance.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// Lets a repeated call with the same context skip marking.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Only the four type-level keys are written. There are no property keys because the
		/// description has no properties.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CardContent";
			metadata["__tagNameWC"] = "String:igc-card-content";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// The delegate creates a new description each time it is invoked.
			context.RegisterDescriptionConstructor("WebCardContent", delegate { return new WebCardContentDescription(); });

			context.Register("WebCardContent", _metadata);
		}
	}
}
