using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the type TileGeneratorMapImageryDescription description.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class TileGeneratorMapImageryDescription : GeographicMapImageryDescription
	{
		/// <summary>
		/// Holds a TileGeneratorDescription, which is abstract, so any value is an instance of a
		/// derived description.
		/// </summary>
		private TileGeneratorDescription _tileGenerator;

		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public override string Type { get { return "TileGeneratorMapImagery"; } }

		/// <summary>
		/// Creates a new TileGeneratorMapImageryDescription
		/// </summary>
		public TileGeneratorMapImageryDescription() : base() { }

		/// <summary>
		/// Gets or sets the value of the TileGenerator property of the series.
		/// </summary>
		 [ClientName("tileGenerator")]
		public TileGeneratorDescription TileGenerator
		{
			get { return _tileGenerator; }
			// The stored value is marked dirty under "TileGenerator", matching the metadata key,
			// so the change is tracked even when null is assigned.
			set { _tileGenerator = value; MarkDirty("TileGenerator"); }
		}
	}
}
