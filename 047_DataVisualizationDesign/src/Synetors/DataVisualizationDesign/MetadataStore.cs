/*
 * Partial class supplying a design-time attribute table through IProvideAttributeTable; its
 * constructor does nothing.
 */
using Microsoft.Windows.Design.Metadata;

namespace Synetors.DataVisualizationDesign
{
	internal partial class MetadataStore : IProvideAttributeTable
	{
		public MetadataStore()
		{
		}
	}
}
