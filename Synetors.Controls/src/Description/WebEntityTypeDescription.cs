/*
 * Describes an entity type as a tree: each entity holds an array of field descriptions and an
 * array of child entities of its own type. Setters store the array and report the property name to
 * MarkDirty. The metadata class fills a shared dictionary of type keys and array-typed property
 * entries. After MarkSeen, EnsureMetadata registers the field type and then calls this type's own
 * Register.
 */
using Synetors.Controls.Description;
using Synetors;
using System.Collections.Generic;
#region Synetors Source Cleanup Region

#pragma warning disable
#endregion

namespace Synetors.Controls.Description
{

	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebEntityTypeDescription : Synetors.Description
	{

		#region Members

		
        /// <summary>
        /// Null until set; the array holds the field descriptions of this entity.
        /// </summary>
        private WebFieldTypeDescription[] _fields;
		
        /// <summary>
        /// Uses the enclosing type as its element type, so entities nest to any depth; null means
        /// no children have been set.
        /// </summary>
        private WebEntityTypeDescription[] _childEntities;
		#endregion // Members
		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebEntityType";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebEntityType constructor.
		/// </summary>
		
		public WebEntityTypeDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties
		
		/// <summary>
		/// Gets/sets the Fields.
		/// </summary>
		[ClientName("fields")]
		public WebFieldTypeDescription[] Fields
		{
			get
			{
				return this._fields;
			}
			set
			{
				// The setter keeps the array reference it is given, so replacing an element inside
				// the array does not call MarkDirty; only assigning a new array does.
				this._fields = value;
				this.MarkDirty("Fields");
			}
		}
		
		/// <summary>
		/// Gets/sets the ChildEntities.
		/// </summary>
		[ClientName("childEntities")]
		public WebEntityTypeDescription[] ChildEntities
		{
			get
			{
				return this._childEntities;
			}
			set
			{
				this._childEntities = value;
				this.MarkDirty("ChildEntities");
			}
		}

		#endregion // Properties

		
    }


	public class WebEntityTypeDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// The field type is registered because Fields holds its elements.
			WebFieldTypeDescriptionMetadata.Register(context);
			// Register calls EnsureMetadata again, so this second pass returns early only if
			// HasMetadata reports the dictionary that MarkSeen has just marked.
			Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:EntityType";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Name"] = "String";
			// Array entries name the element description class, followed by a second name after
			// another colon.
			metadata["Fields"] = "Array:WebFieldTypeDescription:FieldType";
			metadata["ChildEntities"] = "Array:WebEntityTypeDescription:EntityType";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// When EnsureMetadata completes a full pass, the nested Register call above has
			// already registered the constructor and metadata, and the two lines below register
			// them a second time.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebEntityType", delegate { return new WebEntityTypeDescription(); });
			context.Register("WebEntityType", _metadata);
		}
	}
}

#pragma warning restore
