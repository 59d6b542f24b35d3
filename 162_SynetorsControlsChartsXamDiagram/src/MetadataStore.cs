/*
 * Registers design-time metadata for XamDiagram so the designer's collection editors know which
 * item types they can create for two of its collection properties.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Charts.XamDiagramDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
        void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // The editor for ConnectionDefinitions offers ConnectionDefinition and
            // ConnectionSourceDefinition as new items.
            builder.AddCustomAttributes(typeof(XamDiagram), "ConnectionDefinitions", new Attribute[] { new NewItemTypesAttribute(typeof(ConnectionDefinition), typeof(ConnectionSourceDefinition)) });
            // New Items entries can be DiagramNode or DiagramConnection.
            builder.AddCustomAttributes(typeof(XamDiagram), "Items", new Attribute[] { new NewItemTypesAttribute(typeof(DiagramNode), typeof(DiagramConnection)) });
        }
    }
}
