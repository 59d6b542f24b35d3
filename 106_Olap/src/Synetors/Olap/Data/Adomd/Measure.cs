using System;

namespace Synetors.Olap.Data.Adomd
{
	/// <summary>
	/// Class Measure.
	/// </summary>
	public class Measure : Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Measure
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Measure" /> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="uniqueName">Name of the unique.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="description">The description.</param>
		/// <param name="defaultFormat">The default format.</param>
		/// <param name="groupName">Name of the group.</param>
		/// <param name="aggregatorType">Type of the aggregator.</param>
		public Measure(string name, string uniqueName, string caption, string description, string defaultFormat, string groupName, AggregatorType aggregatorType)
			: base(name, uniqueName, caption, description, defaultFormat, groupName, aggregatorType)
		{ }

		/// <summary>
		/// Gets the name of the measure display folder.
		/// </summary>
		/// <value>The name of the measure display folder.</value>
		new public string MeasureDisplayFolder
		{
			// Redeclared with "new" so this type can set the value internally, while callers
			// outside the assembly can only read it.
			get
			{
				return base.MeasureDisplayFolder;
			}
			// Writes go straight to the base property, so a reference typed as the base class sees
			// the same value.
			protected internal set
			{
				base.MeasureDisplayFolder = value;
			}
		}
	}
}
