/*
 * Abstract Description subtype with only a parameterless constructor and a virtual Type name that
 * subclasses may override.
 */
using Synetors.Controls;
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public abstract class CellActionManagerDescriptionDescription : global::Synetors.Controls.Description.Description
	{
		
		/// <summary>
		/// Returns the same key the metadata class registers under.
		/// </summary>
		public virtual string Type { get { return "CellActionManagerDescription"; } }

        public CellActionManagerDescriptionDescription()
        {
        }
	}
}
