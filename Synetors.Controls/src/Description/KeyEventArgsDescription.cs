using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for KeyEventArgsDescription
	/// </summary>
    [DontHide]
    [DontObfuscate]
	public class KeyEventArgsDescription : Description 
	{
		
		/// <summary>
		/// Returns the Type string for this description
		/// </summary>
		public virtual string Type
        {
			// The name must match the key used in RegisterDescriptionConstructor for KeyEventArgs.
			get { return "KeyEventArgs"; }
		}
	}
}
