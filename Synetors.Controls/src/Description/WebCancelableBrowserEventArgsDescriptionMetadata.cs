/*
 * Describes the cancelable browser event-args type as an extension of the cancelable event-args
 * description. The description class inherits the Detail property and only reports its own Type
 * name. The metadata class copies the base table and then overwrites some entries. Register first
 * registers the base type, which in turn registers the detail type, before registering this one.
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
	public class WebCancelableBrowserEventArgsDescription : WebCancelableEventArgsDescription
	{
		/// <summary>
		/// Overrides the base's virtual Type, so an instance reports
		/// "WebCancelableBrowserEventArgs" even when it is held as the base type.
		/// </summary>
		public override string Type
		{
			get 
			{
				return "WebCancelableBrowserEventArgs";
			}
		}

		public WebCancelableBrowserEventArgsDescription()




		{

		}

		/// <summary>
		/// The alias equals the name that follows "String:" in the __qualifiedNameTS entry below.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "CancelableBrowserEventArgs";
	}

	public class WebCancelableBrowserEventArgsDescriptionMetadata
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
			// Base entries go in first so the assignments below win. For example,
			// __qualifiedNameTS first holds "String:CancelableEventArgs" and is then replaced with
			// "String:CancelableBrowserEventArgs". "Detail" keeps its base value untouched.
			WebCancelableEventArgsDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:CancelableBrowserEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids" + '/' + "combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Runs the base registration first, and through it the detail type's registration,
			// before this type's own entries are added.
			WebCancelableEventArgsDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebCancelableBrowserEventArgs", delegate { return new WebCancelableBrowserEventArgsDescription(); });

			context.Register("WebCancelableBrowserEventArgs", _metadata);
		}
	}
}
