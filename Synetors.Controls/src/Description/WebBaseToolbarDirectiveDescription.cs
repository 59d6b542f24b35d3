/*
 * Describes the abstract base for toolbar directives: text settings for the column list, an
 * overlay settings object, and five string references to opening, opened, closing, closed and
 * column-toggle events. The metadata class builds on the grid toolbar base action table, tags each
 * property, and links each reference to its client event. On the first marking for a context, it
 * also registers the overlay settings type and three event argument types. Register registers the
 * base action type first and adds no constructor, since the class is abstract.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public abstract class WebBaseToolbarDirectiveDescription : WebGridToolbarBaseActionDescription
	{
        /// <summary>
        /// Held as a string and tagged String in the metadata, so the text is stored as given, with
        /// no parsing here.
        /// </summary>
        string _columnListHeight;
		string _title;
		string _prompt;
		/// <summary>
		/// A nested description object; EnsureMetadata registers its type's metadata alongside this
		/// table, matching the ExportedType:WebOverlaySettings entry.
		/// </summary>
		WebOverlaySettingsDescription _overlaySettings;
		/// <summary>
		/// The event reference fields are named after the events, while the matching properties and
		/// metadata keys add a Ref suffix; for example, _opening backs OpeningRef.
		/// </summary>
		string _opening;
		string _opened;
		string _closing;
		string _closed;
		string _columnToggle;
        /// <summary>
        /// Overrides the parent's Type with the name Register uses here; the column-actions
        /// directive overrides it again with its own name.
        /// </summary>
        public override string Type
		{
			get
			{
				return @"WebBaseToolbarDirective";
			}
		}


		public WebBaseToolbarDirectiveDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("columnListHeight")]
        public string ColumnListHeight
        {
            get
            {
                return this._columnListHeight;
            }
			set
            {
                this._columnListHeight = value;
                this.MarkDirty("ColumnListHeight");
            }
        }

		[System.Runtime.CompilerServices.ClientName("title")]
        public string Title
        {
            get
            {
                return this._title;
            }
			set
            {
                this._title = value;
                this.MarkDirty("Title");
            }
        }

		[System.Runtime.CompilerServices.ClientName("prompt")]
        public string Prompt
        {
            get
            {
                return this._prompt;
            }
			set
            {
                this._prompt = value;
                this.MarkDirty("Prompt");
            }
        }

		[System.Runtime.CompilerServices.ClientName("overlaySettings")]
        public WebOverlaySettingsDescription OverlaySettings
        {
            get
            {
                return this._overlaySettings;
            }
			// Stores the reference, which may be null, and records the change under
			// OverlaySettings; this setter marks only the assignment itself.
			set
            {
                this._overlaySettings = value;
                this.MarkDirty("OverlaySettings");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("openingRef")]
        public string OpeningRef
        {
            get
            {
                return this._opening;
            }
			set
            {
                this._opening = value;
                this.MarkDirty("OpeningRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("openedRef")]
        public string OpenedRef
        {
            get
            {
                return this._opened;
            }
			set
            {
                this._opened = value;
                this.MarkDirty("OpenedRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("closingRef")]
        public string ClosingRef
        {
            get
            {
                return this._closing;
            }
			set
            {
                this._closing = value;
                this.MarkDirty("ClosingRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("closedRef")]
        public string ClosedRef
        {
            get
            {
                return this._closed;
            }
			set
            {
                this._closed = value;
                this.MarkDirty("ClosedRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("columnToggleRef")]
        public string ColumnToggleRef
        {
            get
            {
                return this._columnToggle;
            }
			set
            {
                this._columnToggle = value;
                this.MarkDirty("ColumnToggleRef");
            }
        }

	}

	public class WebBaseToolbarDirectiveDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
			// These registrations run only after MarkSeen, on a context's first visit. The first
			// is the overlay settings type and the other three are event argument types.
			WebOverlaySettingsDescriptionMetadata.Register(context);
			WebToggleViewCancelableEventArgsDescriptionMetadata.Register(context);
			WebToggleViewEventArgsDescriptionMetadata.Register(context);
			WebColumnToggledEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			// Base action entries go in first so that the settings below override shared keys; for
			// example, __qualifiedNameTS ends as String:BaseToolbarDirective.
			WebGridToolbarBaseActionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:BaseToolbarDirective";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
			metadata["ColumnListHeight"] = "String";
			metadata["Title"] = "String";
			metadata["Prompt"] = "String";
			metadata["OverlaySettings"] = "ExportedType:WebOverlaySettings";
			// Each reference entry is EventRef:: followed by the client event name and
			// customEvent; for example, OpeningRef links to opening.
			metadata["OpeningRef"] = "EventRef::opening:customEvent";
			metadata["OpenedRef"] = "EventRef::opened:customEvent";
			metadata["ClosingRef"] = "EventRef::closing:customEvent";
			metadata["ClosedRef"] = "EventRef::closed:customEvent";
			metadata["ColumnToggleRef"] = "EventRef::columnToggle:customEvent";
        }

        public static void Register(TypeDescriptionContext context)
        {
			// The base action type is registered before EnsureMetadata, so its table reaches the
			// context before this one.
			WebGridToolbarBaseActionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
            context.Register("WebBaseToolbarDirective", _metadata);
        }
	}

}
