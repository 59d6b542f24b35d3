/*
 * Describes the base combo-box type: an abstract description with one Open flag, plus a metadata
 * class that registers its property table. Setting Open stores the value and calls MarkDirty with
 * the same string used as its metadata key. Register fills the shared static table on first use,
 * marks it on the context, then registers it under WebBaseComboBox; because the type is abstract,
 * it gets no constructor.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public abstract class WebBaseComboBoxDescription : Description
	{
        bool _open;
        public virtual string Type
		{
			get
			{
				return @"WebBaseComboBox";
			}
		}


		public WebBaseComboBoxDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("open")]
        public bool Open
        {
            get
            {
                return this._open;
            }
			set
            {
                this._open = value;
                this.MarkDirty("Open");
            }
        }

	}

	public class WebBaseComboBoxDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Checked on every call because the table is static and shared, while the seen mark
            // belongs to each context.
            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseComboBox";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Open"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
            context.Register("WebBaseComboBox", _metadata);
        }
	}

}
