/*
 * Describes the card-actions element, whose only setting is an Orientation string, and registers
 * its metadata and a factory for it. EnsureMetadata builds the shared table once per process and
 * marks it on the given context. Register then adds the constructor delegate and the table under
 * "WebCardActions".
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
	public class WebCardActionsDescription : Description
	{
		#region Description Properties

		/// <summary>
		/// Null until set, so a new description carries no orientation.
		/// </summary>
		private string __orientation;

		#region Orientation

		[global::System.Runtime.CompilerServices.ClientName("orientation")]
		public string Orientation
		{
			get { return __orientation;}
			// Not checked against the names listed in metadata. Any string, including null or an
			// unlisted value, is stored and marked dirty.
			set { __orientation = value;  this.MarkDirty("Orientation"); }
		}
		#endregion // Orientation

		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCardActions";
			}
		}

		public WebCardActionsDescription()




		{

		}
	}

	public class WebCardActionsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CardActions";
			// The tag name is stored after the "String:" prefix, like the other string-typed
			// entries.
			metadata["__tagNameWC"] = "String:igc-card-actions";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// The tag ends with "string:ContentOrientation", which types the property as a named
			// string type rather than plain "String".
			metadata["Orientation"] = "ExportedType:string:ContentOrientation";
			// Companion entries attach to the property by key suffix. "Orientation@stringUnion"
			// lists two targets and "Orientation@names" the two names, each separated by
			// semicolons.
			metadata["Orientation@stringUnion"] = "WebComponents;React";
			metadata["Orientation@names"] = "Horizontal;Vertical";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebCardActions", delegate { return new WebCardActionsDescription(); });

			context.Register("WebCardActions", _metadata);
		}
	}
}
