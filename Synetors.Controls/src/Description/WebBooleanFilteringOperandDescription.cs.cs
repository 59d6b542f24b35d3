/*
 * Describes the Boolean filtering operand, a concrete subtype of the filtering operand description
 * with no new properties. Its metadata starts from the parent's table and then sets the grid
 * package settings and its own qualified name. Register registers the parent first, then builds
 * and marks this table, adds a factory returning a new description, and registers the table under
 * WebBooleanFilteringOperand.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBooleanFilteringOperandDescription : WebFilteringOperandDescription
	{
        public override string Type
		{
			get
			{
				return @"WebBooleanFilteringOperand";
			}
		}


		public WebBooleanFilteringOperandDescription()
		{
        }
	}

	public class WebBooleanFilteringOperandDescriptionMetadata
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
			// Copying the parent's entries first lets the assignments below win on shared keys.
			// For example, __qualifiedNameTS ends as String:BooleanFilteringOperand, without the
			// Web prefix that the Type name carries.
			WebFilteringOperandDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:BooleanFilteringOperand";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
			WebFilteringOperandDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebBooleanFilteringOperand", () => { return new WebBooleanFilteringOperandDescription(); });
            context.Register("WebBooleanFilteringOperand", _metadata);
        }
	}

}
