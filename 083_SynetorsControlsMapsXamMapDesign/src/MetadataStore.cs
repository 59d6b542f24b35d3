/*
 * Designer metadata provider implementing IProvideAttributeTable, created through its empty
 * parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design.Metadata;

namespace Synetors.Controls.Maps.XamMapDesign
{
	partial class MetadataStore : IProvideAttributeTable
	{

		public MetadataStore()
		{
		}
	}
}
