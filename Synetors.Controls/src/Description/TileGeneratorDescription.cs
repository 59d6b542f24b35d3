using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the object TileGeneratorDescription description."
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public abstract class TileGeneratorDescription : Description
	{
		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public virtual string Type { get { return "TileGenerator"; } }

		/// <summary>
		/// Creates a new TileGeneratorDescription
		/// </summary>
		public TileGeneratorDescription() { }
	}
}
