/*
 * Describes base event arguments that carry a Detail object and are marked to be passed by value
 * under the alias BaseEventArgs. The metadata class builds one static table on first use and marks
 * it on each context. On that first marking it also registers the detail type's metadata, since
 * the Detail entry refers to that type as ExportedType:WebBaseEventArgsDetail. Register then adds
 * a factory and registers the table under WebBaseEventArgs.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseEventArgsDescription : Description
	{
        WebBaseEventArgsDetailDescription _detail;
        public virtual string Type
		{
			get
			{
				return @"WebBaseEventArgs";
			}
		}


		public WebBaseEventArgsDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("detail")]
        public WebBaseEventArgsDetailDescription Detail
        {
            get
            {
                return this._detail;
            }
			set
            {
                this._detail = value;
                this.MarkDirty("Detail");
            }
        }

		/// <summary>
		/// The alias equals the part of __qualifiedNameTS after the String: tag, and the flag pairs
		/// with the __marshalByValue metadata entry.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscate]
		static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscate]
		static string __marshalByValueAlias = "BaseEventArgs";
	}

	public class WebBaseEventArgsDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already has this table returns here, so repeat calls do not register
            // the detail type again.
            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
			WebBaseEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebBaseEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebBaseEventArgs", () => { return new WebBaseEventArgsDescription(); });
            context.Register("WebBaseEventArgs", _metadata);
        }
	}

}
