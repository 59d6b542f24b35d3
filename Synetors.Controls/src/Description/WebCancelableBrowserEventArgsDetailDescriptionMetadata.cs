/*
 * Declares an abstract description for the cancelable browser event-args detail, plus the metadata
 * that marks it by value. The metadata class builds its table once, marks it on the context and
 * registers it under "WebCancelableBrowserEventArgsDetail".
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
	/// Abstract and without properties of its own, so it carries only its Type name. Any instance
	/// has to come from a subclass.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class WebCancelableBrowserEventArgsDetailDescription : Description
	{
		#region Description Properties



		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCancelableBrowserEventArgsDetail";
			}
		}

		public WebCancelableBrowserEventArgsDetailDescription()




		{

		}

		/// <summary>
		/// The alias matches the name after "String:" in this type's __qualifiedNameTS entry.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "CancelableBrowserEventArgsDetail";
	}

	public class WebCancelableBrowserEventArgsDetailDescriptionMetadata
	{
		/// <summary>
		/// Filled on first use and then shared by every context.
		/// </summary>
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
			// Two entries only. Unlike the cancelable event-args tables, it sets no package or
			// import keys.
			metadata["__qualifiedNameTS"] = "String:CancelableBrowserEventArgsDetail";
			metadata["__marshalByValue"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// Only the metadata is registered here, with no constructor delegate. The description
			// class is abstract, so a factory could not create it.
			context.Register("WebCancelableBrowserEventArgsDetail", _metadata);
		}
	}
}
