/*
 * Registers the ToolCommand descriptor and factory with a TypeDescriptionContext, registering the
 * ToolCommandArgument type from EnsureMetadata before its own. On a fresh context, Register runs
 * EnsureMetadata, which fills the dictionary if needed, marks it seen and calls
 * ToolCommandArgumentDescriptionMetadata.Register; only then are the ToolCommand constructor and
 * descriptor registered.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolCommandDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;
		
		private static void RegisterOtherTypes(TypeDescriptionContext context)
		{
			ToolCommandArgumentDescriptionMetadata.Register(context);
		}
		static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
				_metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // When the context already reports this dictionary, the return also skips registering
            // the argument type again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
			RegisterOtherTypes(context);
        }
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            			  metadata["__marshalByValue"] = "Boolean";
			  metadata["CommandId"] = "String";
			  metadata["ArgumentsList"] = "Collection:ToolCommandArgument:ToolCommandArgumentCollection:ToolCommandArgument";

         }
		public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolCommand", () =>
			{
				return new ToolCommandDescription();
			});
			context.Register("ToolCommand", _metadata);
        }
		static ToolCommandDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
