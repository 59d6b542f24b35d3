/*
 * Registers the ToolbarSubMenuOpeningEventArgs factory and an empty descriptor with a
 * TypeDescriptionContext; FillMetadata adds nothing, matching a description that has no
 * properties.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Synetors.Controls;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class ToolbarSubMenuOpeningEventArgsDescriptionMetadata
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

        }
		
		/// <summary>
		/// Left empty; any property added to the description needs its key added here as well.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
         }
		public static void Register(TypeDescriptionContext context)
        {
			// Even with no entries, this must run first so a non-null dictionary is registered
			// rather than null.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ToolbarSubMenuOpeningEventArgs", () =>
			{
				return new ToolbarSubMenuOpeningEventArgsDescription();
			});
			context.Register("ToolbarSubMenuOpeningEventArgs", _metadata);
        }
		static ToolbarSubMenuOpeningEventArgsDescriptionMetadata()
		{
		}
    }
}
#pragma warning restore 1591
