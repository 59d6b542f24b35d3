/*
 * Registers the ToolCommandEventArgs descriptor and factory, first pulling in the command types it
 * refers to. On a fresh context this EnsureMetadata calls ToolCommandDescriptionMetadata.Register,
 * whose EnsureMetadata calls ToolCommandArgumentDescriptionMetadata.Register, so the argument type
 * is registered first, then ToolCommand, then ToolCommandEventArgs.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolCommandEventArgsDescriptionMetadata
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
            {
                return;
            }
            context.MarkSeen(_metadata);
			ToolCommandDescriptionMetadata.Register(context);
        }
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
                        // The ToolCommand name here matches the name
                        // ToolCommandDescriptionMetadata registers.
                        metadata["Command"] = "ExportedType:ToolCommand";
            metadata["CloseOnExecute"] = "Boolean";

         }
		public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolCommandEventArgs", () =>
			{
				return new ToolCommandEventArgsDescription();
			});
			context.Register("ToolCommandEventArgs", _metadata);
        }
		static ToolCommandEventArgsDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
