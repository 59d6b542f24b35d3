/*
 * Describes cancelable event args whose one property, Detail, points to a nested detail
 * description. The metadata table tags Detail as "ExportedType:WebCancelableEventArgsDetail". The
 * first time this table is marked on a context, EnsureMetadata registers that detail type with the
 * same context, so one Register call leaves both types known. The browser variant builds on both
 * this table and this registration.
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
	public class WebCancelableEventArgsDescription : Description
	{
		#region Description Properties

		private WebCancelableEventArgsDetailDescription __detail;

		#region Detail

		[global::System.Runtime.CompilerServices.ClientName("detail")]
		public WebCancelableEventArgsDetailDescription Detail
		{
			get { return __detail; }
			// Any value, including null, is stored as given. The property name is then passed to
			// MarkDirty, and that string must match the "Detail" metadata key.
			set { __detail = value; this.MarkDirty("Detail"); }
		}
		#endregion // Detail

		#endregion // Description Properties

		/// <summary>
		/// Virtual so that subclasses such as the browser event-args description can report their
		/// own name.
		/// </summary>
		public virtual string Type
		{
			get 
			{
				return "WebCancelableEventArgs";
			}
		}

		public WebCancelableEventArgsDescription()




		{

		}

		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "CancelableEventArgs";
	}

	public class WebCancelableEventArgsDescriptionMetadata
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
			// Placed after the early return, so the detail type is registered only on the pass
			// that first marks this dictionary on the context. Later calls with the same context
			// skip it.
			WebCancelableEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CancelableEventArgs";
			// The browser variant sets these same six values again after copying this table. Its
			// only different value is __qualifiedNameTS.
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids" + '/' + "combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids" + '/' + "grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebCancelableEventArgsDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebCancelableEventArgs", delegate { return new WebCancelableEventArgsDescription(); });

			context.Register("WebCancelableEventArgs", _metadata);
		}
	}
}
