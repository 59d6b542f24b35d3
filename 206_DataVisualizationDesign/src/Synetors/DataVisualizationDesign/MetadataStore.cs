using System.Diagnostics.CodeAnalysis;
using Microsoft.Windows.Design.Metadata;
using System.Linq.Expressions;
using Synetors.Shared;

namespace Synetors.DataVisualizationDesign
{
	internal partial class MetadataStore : IProvideAttributeTable
	{
		
	}
}
