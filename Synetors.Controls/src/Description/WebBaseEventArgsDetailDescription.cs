/*
 * Describes the detail object inside base event arguments: an Owner of any type, plus a by-value
 * marshaling flag and alias. The metadata table holds the grid package settings and tags Owner as
 * Unknown, in line with its object type. This metadata class registers no dependent types, so
 * EnsureMetadata only builds the shared table and marks it. Register then adds a factory and
 * registers the table under WebBaseEventArgsDetail.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseEventArgsDetailDescription : Description
	{
        object _owner;
        public virtual string Type
		{
			get
			{
				return @"WebBaseEventArgsDetail";
			}
		}


		public WebBaseEventArgsDetailDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("owner")]
        public object Owner
        {
            get
            {
                return this._owner;
            }
			// Any value, including null, is stored as given; MarkDirty is then called with Owner,
			// the same string as the metadata key.
			set
            {
                this._owner = value;
                this.MarkDirty("Owner");
            }
        }

		[System.Runtime.CompilerServices.DontObfuscate]
		static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscate]
		static string __marshalByValueAlias = "BaseEventArgsDetail";
	}

	public class WebBaseEventArgsDetailDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The table is built only while the static field is null, but this check repeats for
            // each context because the seen mark is kept by the context.
            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Owner"] = "Unknown";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebBaseEventArgsDetail", () => { return new WebBaseEventArgsDetailDescription(); });
            context.Register("WebBaseEventArgsDetail", _metadata);
        }
	}

}
