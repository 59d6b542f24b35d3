/*
 * Describes the detail object of cancelable event args: a single Boolean, Cancel, plus the
 * metadata that registers it. The parent cancelable event-args metadata registers this type from
 * its own EnsureMetadata, and it can also be registered directly. Either way, EnsureMetadata
 * builds the shared table once and marks it on the context. Register then adds the factory and the
 * table under "WebCancelableEventArgsDetail".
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
	public class WebCancelableEventArgsDetailDescription : Description
	{
		#region Description Properties

		/// <summary>
		/// Defaults to false until set.
		/// </summary>
		private bool __cancel;

		#region Cancel

		[global::System.Runtime.CompilerServices.ClientName("cancel")]
		public bool Cancel
		{
			get { return __cancel; }
			// Setting the same value again still calls MarkDirty, because the setter does not
			// compare against the old value.
			set { __cancel = value; this.MarkDirty("Cancel"); }
		}
		#endregion // Cancel

		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCancelableEventArgsDetail";
			}
		}

		public WebCancelableEventArgsDetailDescription()




		{

		}

		/// <summary>
		/// The alias matches the name after "String:" in the __qualifiedNameTS entry.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "CancelableEventArgsDetail";
	}

	public class WebCancelableEventArgsDetailDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// A repeated call with the same context returns here without marking again, but
			// Register below still re-registers the factory and the table.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CancelableEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids" + '/' + "combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// The key and tag match the Cancel property and its bool type. Renaming the property
			// means changing this key and the MarkDirty string together.
			metadata["Cancel"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebCancelableEventArgsDetail", delegate { return new WebCancelableEventArgsDetailDescription(); });

			context.Register("WebCancelableEventArgsDetail", _metadata);
		}
	}
}
