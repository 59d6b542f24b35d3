/*
 * Registers the property editor's description types, and the modules they depend on, into one
 * TypeDescriptionContext through a single Register call. Each line hands the same context to
 * another module or metadata class. The property description module comes second to last; it
 * registers the shared property metadata and, from there, the nested description object and
 * event-argument metadata. The editor's own metadata is registered last. A module reached by more
 * than one path (the panel module also pulls in the property description module) returns early on
 * a context that has already seen its metadata, so its dependents are not walked a second time.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;
    using Synetors;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Charts;
    /// <summary>
    /// Contains types registrations for specified category.
    /// Use Register(TypeDescriptionContext context) method to Register it in context.
    /// </summary>
	[SwiftExposedToObjCAttribute]
	[DontObfuscateAttribute]
    public class PropertyEditorDescriptionModule
    {
        /// <summary>
        /// Registers module in given the context.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The supporting control modules (input group, checkbox, button, data grid core,
            // multi-column combo box and the column types) are registered before the property
            // editor's own types.
            Synetors.Controls.Description.InputGroupDescriptionModule.Register(context);
            
            Synetors.Controls.Description.CheckboxDescriptionModule.Register(context);
            
            Synetors.Controls.Description.ButtonDescriptionModule.Register(context);
            
            Synetors.Controls.Description.DataGridCoreDescriptionModule.Register(context);
            
            Synetors.Controls.Description.MultiColumnComboBoxDescriptionModule.Register(context);
            
            Synetors.Controls.Description.NumericColumnDescriptionModule.Register(context);
            
            Synetors.Controls.Description.DateTimeColumnDescriptionModule.Register(context);
            
            Synetors.Controls.Description.ImageColumnDescriptionModule.Register(context);
            
            Synetors.Controls.Description.TextColumnDescriptionModule.Register(context);
            
            Synetors.Controls.Description.TemplateColumnDescriptionModule.Register(context);
            
            // This call reaches PropertyEditorPropertyDescriptionDescriptionMetadata.Register.
            // That in turn registers the description object metadata and the metadata for all four
            // event-argument types.
            Synetors.Controls.Description.PropertyEditorPropertyDescriptionDescriptionModule.Register(context);
            
            // The editor's own metadata goes last, after every type its properties can refer to
            // has been registered.
            Synetors.Controls.Description.PropertyEditorDescriptionMetadata.Register(context);
		}
	}
}
