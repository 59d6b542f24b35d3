namespace Synetors.Controls.Charts.XamDiagramDesign
{
	using Microsoft.Windows.Design.Metadata;

	/// <summary>
	/// Contains IProvideAttributeTable - this class simply needs to exist for Design Time to instantiate the attribute table from the aggregating and separate design-time assemblies they will explore for custom design-time attributes 
	/// </summary>
	internal partial class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MetadataStore" /> class.
		/// </summary>
		public MetadataStore()
		{
		}
	}

}
