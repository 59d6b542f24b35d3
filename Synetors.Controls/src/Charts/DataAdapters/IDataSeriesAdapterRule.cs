/*
 * Defines a rule ranked by an integer Priority; Evaluate and the three string queries for axis
 * labels and extra value properties each receive a DataSeriesAdapterRunContext.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	[DontHide]
	[JAVAClientName("DataSeriesAdapterRule")]
	public interface IDataSeriesAdapterRule
	{
		string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context);
		string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context);
		string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context);

		void Evaluate(DataSeriesAdapterRunContext context);

		int Priority { get; }
	}
}
