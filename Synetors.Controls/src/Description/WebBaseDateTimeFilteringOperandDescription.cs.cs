/*
 * Describes the base date-time filtering operand, a concrete subtype of the filtering operand
 * description that adds no properties. Its metadata starts from the parent's table and then
 * overrides or adds the grid package settings. Register registers the parent type first, then
 * builds and marks this table, registers a factory that creates a new description, and finally
 * registers the table under WebBaseDateTimeFilteringOperand.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseDateTimeFilteringOperandDescription : WebFilteringOperandDescription
	{
        public override string Type
		{
			get
			{
				return @"WebBaseDateTimeFilteringOperand";
			}
		}


		public WebBaseDateTimeFilteringOperandDescription()
		{
        }
	}

	public class WebBaseDateTimeFilteringOperandDescriptionMetadata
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
			// The parent's entries go in first so that the assignments below replace any value the
			// parent wrote for the same key; for example, __qualifiedNameTS ends up as
			// String:BaseDateTimeFilteringOperand.
			WebFilteringOperandDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:BaseDateTimeFilteringOperand";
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
			context.RegisterDescriptionConstructor("WebBaseDateTimeFilteringOperand", () => { return new WebBaseDateTimeFilteringOperandDescription(); });
            context.Register("WebBaseDateTimeFilteringOperand", _metadata);
        }
	}

}
