/*
 * Tells design-time property editors which item types they may create in two collection properties
 * of XamDiagram, by adding attributes to the builder passed in.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Charts.XamDiagramDesign
{
	internal partial class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
	{
		private void AddCustomAttributes( Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder )
		{
			// Properties are named by string, so renaming one on XamDiagram needs this text
			// changed too.
			builder.AddCustomAttributes( typeof( XamDiagram ), "ConnectionDefinitions", new System.Attribute[] { new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute( new System.Type[] { typeof( ConnectionDefinition ), typeof( ConnectionSourceDefinition ) } ) } );
			// The Items collection's new-item list offers only DiagramNode and DiagramConnection.
			builder.AddCustomAttributes( typeof( XamDiagram ), "Items", new System.Attribute[] { new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute( new System.Type[] { typeof( DiagramNode ), typeof( DiagramConnection ) } ) } );
		}
	}
}
