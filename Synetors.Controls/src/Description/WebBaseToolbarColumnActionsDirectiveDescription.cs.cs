/*
 * Describes the base toolbar column-actions directive, a concrete subtype of the toolbar directive
 * description that adds no properties. Its metadata copies the toolbar directive table, then
 * overrides the grid package settings and the qualified name. Register walks the parent chain
 * first, so the toolbar directive and its own parent are registered before this type adds its
 * factory and table.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseToolbarColumnActionsDirectiveDescription : WebBaseToolbarDirectiveDescription
	{
        public override string Type
		{
			get
			{
				return @"WebBaseToolbarColumnActionsDirective";
			}
		}


		public WebBaseToolbarColumnActionsDirectiveDescription()
		{
        }
	}

	public class WebBaseToolbarColumnActionsDirectiveDescriptionMetadata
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
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			// Parent entries go in first, and the assignments below then replace the parent's
			// values. So __qualifiedNameTS becomes String:BaseToolbarColumnActionsDirective, while
			// inherited keys such as Title stay.
			WebBaseToolbarDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:BaseToolbarColumnActionsDirective";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
			WebBaseToolbarDirectiveDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebBaseToolbarColumnActionsDirective", () => { return new WebBaseToolbarColumnActionsDirectiveDescription(); });
            context.Register("WebBaseToolbarColumnActionsDirective", _metadata);
        }
	}

}
