/*
 * Builds the design-time attribute table for the Gantt types whenever the designer reads
 * AttributeTable. AddCustomAttributes fills the builder in two ways: per-type callbacks, which run
 * only when the designer asks for that type's metadata, and type-level converter attributes added
 * at once.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Microsoft.Windows.Design.Metadata;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
    #region MetadataStore class
    internal partial class MetadataStore : IProvideAttributeTable
    {
        #region Methods

        #region Private

			#region AddCustomAttributes

        private void AddCustomAttributes(AttributeTableBuilder builder)
        {         

            // The callback is stored rather than run here, so its attributes are added only when
            // the designer first inspects this type.
            builder.AddCallback(typeof(Project), b =>
                {
                    DesignTimeHelper.HideInheritedUIProperties(b);
                    DesignTimeHelper.HideProperty(b, "DataContext");
                    DesignTimeHelper.HideProperty(b, "Style");
                });

			builder.AddCallback(typeof(ProjectViewProviderBase), b =>
			    {
			        DesignTimeHelper.HideInheritedUIProperties(b);
			        DesignTimeHelper.HideProperty(b, "DataContext");
			        DesignTimeHelper.HideProperty(b, "Style");
			    });

			builder.AddCallback(typeof(XamGantt), b =>
			{
				
				// EditorBrowsableState.Never keeps the member out of code-completion lists in
				// editors that honor the attribute, while leaving it usable in code.
				b.AddCustomAttributes("Project", new Attribute[] { new EditorBrowsableAttribute(EditorBrowsableState.Never) });
			});

			builder.AddCallback(typeof(ProjectControlBase), b =>
			{
				b.AddCustomAttributes("GanttProject", new Attribute[] { new EditorBrowsableAttribute(EditorBrowsableState.Never) });
			});

			builder.AddCallback(typeof(ProjectViewSettings), b =>
			{
				
				b.AddCustomAttributes("Template", new Attribute[] { new EditorBrowsableAttribute(EditorBrowsableState.Never) });
			});

			
			// One attribute instance is shared by all three settings types, so the property grid
			// shows each settings object's own properties as expandable nested rows.
			TypeConverterAttribute expandableConverter = new TypeConverterAttribute(typeof(ExpandableObjectConverter));
			builder.AddCustomAttributes(typeof(ProjectSettings), expandableConverter);
			builder.AddCustomAttributes(typeof(ProjectViewSettings), expandableConverter);
			builder.AddCustomAttributes(typeof(ProjectColumnSettings), expandableConverter);
        }

			#endregion //AddCustomAttributes

        #endregion //Private

        #endregion //Methods

        #region Interface Members

			#region IProvideAttributeTable Members

		AttributeTable IProvideAttributeTable.AttributeTable
		{
			get
			{
				// A new builder is made on every read, so each access rebuilds the table and
				// nothing is cached between calls.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				AddCustomAttributes(builder);
				AttributeTable attTable = builder.CreateTable();
				
				
				return attTable;
			}
		}

			#endregion //IProvideAttributeTable Members

        #endregion //Interface Members
    }
    #endregion //MetadataStore class
}
