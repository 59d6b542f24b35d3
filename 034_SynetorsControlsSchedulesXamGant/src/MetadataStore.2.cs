/*
 * Holds shared design-time metadata and a default initializer that gives each newly created
 * control its own Project object. MetadataStore keeps the Project type identifier and three byte
 * codes. It also holds the ToolboxBrowsableBehavior type, which it finds by name among the
 * exported types of the designer assembly. The initializer reads ProjectType each time the
 * designer creates an item.
 */
using System.Diagnostics;
using System.Linq;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Services;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
        internal static TypeIdentifier ProjectType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("Project");

        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        private static byte _toolBoxBrowsableBehaviur_Disabled = 2;
        
        /// <summary>
        /// FirstOrDefault yields null when no exported type has exactly this simple name.
        /// </summary>
        internal static System.Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault( type => type.Name == "ToolboxBrowsableBehavior" );
    }

    public class DefaultInitializerProjectControlBase: DefaultInitializer
    {
        /// <summary>
        /// When the item has no editing context, nothing is set; otherwise the work moves to the
        /// two-argument overload.
        /// </summary>
        public override void InitializeDefaults(ModelItem item)
        {
            if (item.Context != null) 
            {
                this.InitializeDefaults(item, item.Context);
            }
        }

        public override void InitializeDefaults(ModelItem item, EditingContext context)
        {
            Debug.Assert(item != null, "Cannot initialize defaults on a null element.");
            Debug.Assert(context != null, "Cannot initialize defaults in a null element.");

            // A new Project model item is created in the same editing context and assigned to the
            // Project property. As a result, each new control starts with its own Project instead
            // of sharing one.
            ModelItem project = ModelFactory.CreateItem(context, MetadataStore.ProjectType);
            item.Properties["Project"].SetValue(project);
        }
    }
}
