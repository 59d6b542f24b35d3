/*
 * Describes an expansion panel for the client side: open and disabled flags, an indicator position
 * string, and four string references to opening, opened, closing and closed handlers. Each setter
 * stores its value and passes the C# property name to MarkDirty. The Metadata class keeps one
 * static dictionary for these properties and registers it with a constructor under
 * WebExpansionPanel. Its EnsureMetadata and the event-args Metadata class each register the other,
 * and the seen mark set before that call ends the cycle.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpansionPanelDescription : Description
	{

		private bool _open;
		private bool _disabled;
		private string _indicatorPosition;
		/// <summary>
		/// _opening through _closed back OpeningRef through ClosedRef; the field names drop the Ref
		/// suffix, but MarkDirty receives the property names.
		/// </summary>
		private string _opening;
		private string _opened;
		private string _closing;
		private string _closed;

		public virtual string Type
		{
			get
			{
				return "WebExpansionPanel";
			}
		}

		public WebExpansionPanelDescription() : base() { }

		[ClientName("open")]
		public bool Open
		{
			get
			{
				return this._open;
			}
			set
			{
				this._open = value;
				MarkDirty("Open");
			}
		}

		[ClientName("disabled")]
		public bool Disabled
		{
			get
			{
				return this._disabled;
			}
			set
			{
				this._disabled = value;
				MarkDirty("Disabled");
			}
		}

		[ClientName("indicatorPosition")]
		public string IndicatorPosition
		{
			get
			{
				return this._indicatorPosition;
			}
			set
			{
				this._indicatorPosition = value;
				MarkDirty("IndicatorPosition");
			}
		}

		/// <summary>
		/// The four Ref properties hold strings, not delegates. The metadata describes each one as
		/// an EventRef that names a handler type and a client event.
		/// </summary>
		[NativeProperty]
		[ClientName("openingRef")]
		public string OpeningRef
		{
			get
			{
				return this._opening;
			}
			set
			{
				this._opening = value;
				MarkDirty("OpeningRef");
			}
		}

		[NativeProperty]
		[ClientName("openedRef")]
		public string OpenedRef
		{
			get
			{
				return this._opened;
			}
			set
			{
				this._opened = value;
				MarkDirty("OpenedRef");
			}
		}

		[NativeProperty]
		[ClientName("closingRef")]
		public string ClosingRef
		{
			get
			{
				return this._closing;
			}
			set
			{
				this._closing = value;
				MarkDirty("ClosingRef");
			}
		}

		[NativeProperty]
		[ClientName("closedRef")]
		public string ClosedRef
		{
			get
			{
				return this._closed;
			}
			set
			{
				this._closed = value;
				MarkDirty("ClosedRef");
			}
		}

	}
	public class WebExpansionPanelDescriptionMetadata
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
			// Trace from the module: args Register marks args seen and calls this Register. This
			// one marks the panel seen and calls args Register again, where EnsureMetadata finds
			// args already seen and returns. That nested call adds the args constructor and
			// dictionary before the outer args call does.
			WebExpansionPanelComponentEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExpansionPanel";
			metadata["__tagNameWC"] = "String:igc-expansion-panel";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Open"] = "Boolean";
			metadata["Disabled"] = "Boolean";
			// IndicatorPosition is a plain string on the description. @names lists three names,
			// Start, End and None, and @stringUnion lists two targets, also separated by
			// semicolons.
			metadata["IndicatorPosition"] = "ExportedType:string:ExpansionPanelIndicatorPosition";
			metadata["IndicatorPosition@stringUnion"] = "WebComponents;React";
			metadata["IndicatorPosition@names"] = "Start;End;None";
			metadata["OpeningRef"] = "EventRef:ExpansionPanelComponentEventHandler:opening";
			metadata["OpeningRef@args"] = "ExpansionPanelComponentEventArgs";
			metadata["OpenedRef"] = "EventRef:ExpansionPanelComponentEventHandler:opened";
			metadata["OpenedRef@args"] = "ExpansionPanelComponentEventArgs";
			metadata["ClosingRef"] = "EventRef:ExpansionPanelComponentEventHandler:closing";
			metadata["ClosingRef@args"] = "ExpansionPanelComponentEventArgs";
			metadata["ClosedRef"] = "EventRef:ExpansionPanelComponentEventHandler:closed";
			metadata["ClosedRef@args"] = "ExpansionPanelComponentEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExpansionPanel", () =>
			{
				return new WebExpansionPanelDescription();
			});
			context.Register("WebExpansionPanel", _metadata);
		}
	}
}
