using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicShapeSeriesBaseBase'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class GeographicShapeSeriesBaseBaseDescription : GeographicMapSeriesHostDescription
	{
		/// <summary>
		/// An abstract description that adds nothing to GeographicMapSeriesHostDescription apart
		/// from its type name.
		/// </summary>
		public override string Type { get { return "GeographicShapeSeriesBaseBase"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeriesBaseBaseDescription"/> class.
		/// </summary>
		public GeographicShapeSeriesBaseBaseDescription()
			: base()
		{
		}

	}
}
