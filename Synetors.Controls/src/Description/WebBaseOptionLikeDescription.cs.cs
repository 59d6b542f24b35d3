/*
 * Describes the base option-like type as an abstract description with Active, Disabled and
 * Selected flags and a string Value. Each setter stores its value and calls MarkDirty with the
 * property's name, which is also its metadata key. The metadata class fills a static table on
 * first use, tags the flags as Boolean and Value as String, and marks the table on the context.
 * Register then passes it on under WebBaseOptionLike with no constructor, because the class is
 * abstract.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public abstract class WebBaseOptionLikeDescription : Description
	{
        bool _active;
		bool _disabled;
		bool _selected;
		string _value;
        public virtual string Type
		{
			get
			{
				return @"WebBaseOptionLike";
			}
		}


		public WebBaseOptionLikeDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("active")]
        public bool Active
        {
            get
            {
                return this._active;
            }
			set
            {
                this._active = value;
                this.MarkDirty("Active");
            }
        }

		[System.Runtime.CompilerServices.ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return this._disabled;
            }
			set
            {
                this._disabled = value;
                this.MarkDirty("Disabled");
            }
        }

		[System.Runtime.CompilerServices.ClientName("selected")]
        public bool Selected
        {
            get
            {
                return this._selected;
            }
			set
            {
                this._selected = value;
                this.MarkDirty("Selected");
            }
        }

		[System.Runtime.CompilerServices.ClientName("value")]
        public string Value
        {
            get
            {
                return this._value;
            }
			set
            {
                this._value = value;
                this.MarkDirty("Value");
            }
        }

	}

	public class WebBaseOptionLikeDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			// The table is created and filled only while the field is null, then reused for every
			// later context.
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The early return skips MarkSeen when the context already has the table; this type
            // registers no dependent types in either case.
            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseOptionLike";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Active"] = "Boolean";
			metadata["Disabled"] = "Boolean";
			metadata["Selected"] = "Boolean";
			metadata["Value"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
            context.Register("WebBaseOptionLike", _metadata);
        }
	}

}
