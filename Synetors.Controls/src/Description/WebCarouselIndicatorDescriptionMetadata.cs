/*
 * Describes the carousel-indicator element and registers it. The element has no settings, so the
 * description only returns its Type name. EnsureMetadata builds the four-entry table once per
 * process and marks it on the context. Register then adds a factory and the table under
 * "WebCarouselIndicator".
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
	/// Declares no properties, so this class never calls MarkDirty. An instance just names the
	/// element type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebCarouselIndicatorDescription : Description
	{
		#region Description Properties



		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCarouselIndicator";
			}
		}

		public WebCarouselIndicatorDescription()




		{

		}
	}

	public class WebCarouselIndicatorDescriptionMetadata
	{
		/// <summary>
		/// Filled lazily and then shared by every context given to Register.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// For a context that already reports this dictionary, marking is skipped, while the
			// registrations in Register still run.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// Unlike the carousel table, no property or event keys follow, and no args types are
			// registered.
			metadata["__qualifiedNameTS"] = "String:CarouselIndicator";
			metadata["__tagNameWC"] = "String:igc-carousel-indicator";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// A new indicator description is returned each time this delegate runs.
			context.RegisterDescriptionConstructor("WebCarouselIndicator", delegate { return new WebCarouselIndicatorDescription(); });

			context.Register("WebCarouselIndicator", _metadata);
		}
	}
}
