/*
 * Supplies designer metadata for the Gantt control through static registration methods that each
 * take an AttributeCallbackBuilder. They attach new-item-type editors and an
 * ExpandableObjectConverter to the Project, ViewProvider and Timescale properties, and register
 * DefaultInitializerProjectControlBase so a newly placed control gets a Project.
 */
using System.Windows;

using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;

using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;
using System.ComponentModel.Design;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Synetors;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
	internal partial class MetadataStore : IProvideAttributeTable
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="MetadataStore"/> instance.
        /// </summary>
        public MetadataStore() { }
        #endregion //Constructor

        #region Project

        private static void RegisterProject(AttributeCallbackBuilder builder)
        {
            // If the helper returns null, the Project property gets neither the editor nor the
            // expandable converter.
            var projCollEditor = DesignTimeHelper.CreateNewItemTypesAttribute(typeof(Project));
            if (projCollEditor != null)
                builder.AddCustomAttributes("Project", projCollEditor, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));

            var projectViewProvider = DesignTimeHelper.CreateNewItemTypesAttribute(typeof(ProjectViewProviderBase));
            if (projectViewProvider != null)
                builder.AddCustomAttributes("ViewProvider", projectViewProvider, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
        }

        /// <summary>
        /// The feature attribute makes the designer run the initializer, which assigns a new
        /// Project to the item.
        /// </summary>
        private static void RegisterDefaultProjectInitializer(AttributeCallbackBuilder builder)
        {
            builder.AddCustomAttributes(
                new FeatureAttribute(typeof(DefaultInitializerProjectControlBase)));
        }

        #endregion

        #region TimeScale

        private static void RegisterTimeScale(AttributeCallbackBuilder builder)
        {
            // ExpandableObjectConverter lets the property grid expand the Timescale value into its
            // own properties.
            var tsCollEditor = DesignTimeHelper.CreateNewItemTypesAttribute(typeof(TimescaleBase));
            if (tsCollEditor != null)
                builder.AddCustomAttributes("Timescale", tsCollEditor, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
        }

        #endregion
    }
}
