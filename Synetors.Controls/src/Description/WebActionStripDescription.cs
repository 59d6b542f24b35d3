/*
 * Registers the WebActionStrip type with a TypeDescriptionContext and defines its description
 * object. EnsureMetadata builds the static dictionary once, and the first time a context sees it,
 * also registers the resource-strings description that the ResourceStrings entry refers to.
 * Register calls no base registration first. The description holds an action-button array, a
 * hidden flag and a resource-strings object, and each setter reports its key through MarkDirty.
 */
using System;

#region Module Metadata
namespace Synetors.Controls.Description {
	
	public class WebActionStripDescriptionMetadata	{
		static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			// Registered here because the ResourceStrings entry names
			// WebActionStripResourceStrings as its exported type; it runs only on a context's
			// first sight of this dictionary.
			WebActionStripResourceStringsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
		{
			// Double-underscore keys hold type-level settings, and no property in the description
			// class corresponds to them.
			metadata["__qualifiedNameTS"] = "String:ActionStrip";
			metadata["__tagNameWC"] = "String:igc-action-strip";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__portalChildrenWC"] = "Boolean";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["__manageItemInMarkup"] = "Boolean";
			// Colon-separated collection descriptor; the matching property is an array of
			// WebGridActionsBaseDirectiveDescription.
			metadata["ActionButtons"] = "Collection:WebGridActionsBaseDirective:GridActionsBaseDirectiveCollection:WebGridActionsBaseDirective";
			metadata["Hidden"] = "Boolean";
			metadata["ResourceStrings"] = "ExportedType:WebActionStripResourceStrings";
			metadata["Name"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// EnsureMetadata must run before context.Register, since _metadata is null until its
			// first call.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebActionStrip", () => new WebActionStripDescription());
			context.Register("WebActionStrip", _metadata);
		}
	}
}
#endregion
#region Module Description
namespace Synetors.Controls.Description {

	/// <summary>
	/// Defines the descriptive metadata associated with this class for use by the <see cref="TypeDescriptionContext"/> for serialization of markup with keys corresponding to those used in the markup serialization.
	/// </summary>
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebActionStripDescription : Description 
	{
		private WebGridActionsBaseDirectiveDescription[] _actionButtons;
		private System.Boolean _hidden;
		private WebActionStripResourceStringsDescription _resourceStrings;

		public virtual System.String Type
		{
			get
			{
return "WebActionStrip";
			}
		}

		public WebActionStripDescription() : base()
		{
		}

		[System.Runtime.CompilerServices.ClientName(@"actionButtons")]
		public WebGridActionsBaseDirectiveDescription[] ActionButtons
		{
			get
			{
				return this._actionButtons;
			}

			set
			{
				// The array reference is kept as given, so changing elements inside it later does
				// not call MarkDirty; only assigning the property does.
				this._actionButtons = value;
				this.MarkDirty("ActionButtons"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"hidden")]
		public System.Boolean Hidden
		{
			get
			{
				return this._hidden;
			}

			set
			{
				this._hidden = value;
				this.MarkDirty("Hidden"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"resourceStrings")]
		public WebActionStripResourceStringsDescription ResourceStrings
		{
			get
			{
				return this._resourceStrings;
			}

			set
			{
				this._resourceStrings = value;
				this.MarkDirty("ResourceStrings"); 
			}
		}

	}
}
#endregion

namespace Synetors.Controls.Description {

	[System.Runtime.CompilerServices.SwiftExposedToObjC]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebActionStripDescriptionModule	{
		public static void Register(TypeDescriptionContext context)
		{
			WebActionStripDescriptionMetadata.Register(context);
		}
	}

}
