using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for InputGroupItemDescription
	/// </summary>
    [DontHide]
    [DontObfuscate]
	public abstract class InputGroupItemDescription : Description 
	{
		
		/// <summary>
		/// Returns the Type string for this description
		/// </summary>
		public virtual string Type
        {
			// This is the type name for any item that has not set its own; subclasses override it,
			// as Label does.
			get { return "InputGroupItem"; }
		}
	}
}
