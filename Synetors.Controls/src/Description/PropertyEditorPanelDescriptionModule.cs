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
    public class PropertyEditorPanelDescriptionModule
    {
        /// <summary>
        /// Registers module in given the context.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Property descriptions are registered first because the panel's Properties and
            // ActualDataSource contain them.
            Synetors.Controls.Description.PropertyEditorPropertyDescriptionDescriptionModule.Register(context);
            
            Synetors.Controls.Description.ToolbarDescriptionModule.Register(context);
            
            // Panel metadata goes last, after the modules it depends on.
            Synetors.Controls.Description.PropertyEditorPanelDescriptionMetadata.Register(context);
		}
	}
}
