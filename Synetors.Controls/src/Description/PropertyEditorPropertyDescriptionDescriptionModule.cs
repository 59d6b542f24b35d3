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
    public class PropertyEditorPropertyDescriptionDescriptionModule
    {
        /// <summary>
        /// Registers module in given the context.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // This module only registers the property description metadata, which also pulls in
            // its nested and event argument types.
            Synetors.Controls.Description.PropertyEditorPropertyDescriptionDescriptionMetadata.Register(context);
		}
	}
}
