using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for KeyEventArgsDescription
	/// </summary>
	public class KeyEventArgsDescriptionMetadata 
	{
		/// <summary>
		/// The dictionary stays empty, but it is still created and marked as seen so the type can
		/// be registered like the others.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
            {
				_metadata = new Dictionary<string, string>();
				KeyEventArgsDescriptionMetadata.FillMetadata(_metadata);
			}
			
			if (context.HasMetadata(_metadata))
            {
				return;
			}
			
			context.MarkSeen(_metadata);
			
		}

		
		/// <summary>
		/// Intentionally left with no entries: KeyEventArgs is registered with an empty property
		/// map.
		/// </summary>
		internal static void FillMetadata(Dictionary<string,string> metadata)
        {

		}
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			// Even with no properties, the factory and the empty map are both registered so the
			// type can be looked up and built by name.
			KeyEventArgsDescriptionMetadata.EnsureMetadata(context);
			context.RegisterDescriptionConstructor("KeyEventArgs", () => new KeyEventArgsDescription());			
			context.Register("KeyEventArgs", _metadata);
		}
	}
}
