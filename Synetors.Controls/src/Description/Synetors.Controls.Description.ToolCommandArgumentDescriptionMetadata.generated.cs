/*
 * Builds the ToolCommandArgument type descriptor once and hands it, with a factory for new
 * ToolCommandArgumentDescription objects, to a TypeDescriptionContext.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolCommandArgumentDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;
		
		/// <summary>
		/// Creates and fills the shared dictionary on first use only; every later context gets the
		/// same instance.
		/// </summary>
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

        }
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
                        metadata["__marshalByValue"] = "Boolean";
            metadata["ArgumentName"] = "String";
            // Value is typed object, so its type entry is Unknown rather than a concrete type
            // name.
            metadata["Value"] = "Unknown";

         }
		public static void Register(TypeDescriptionContext context)
        {
			// Must come first, since _metadata stays null until EnsureMetadata creates it.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolCommandArgument", () =>
			{
				return new ToolCommandArgumentDescription();
			});
			context.Register("ToolCommandArgument", _metadata);
        }
		static ToolCommandArgumentDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
