/*
 * Forwards a TypeDescriptionContext to WebGridActionsBaseDirectiveDescriptionMetadata.Register and
 * keeps no state of its own.
 */
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.v20252;
using System.Windows;
namespace Synetors.Controls.Description
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xaml;
    using System.Windows.Markup;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Automation.Peers;
    using System.Windows.Media.Animation;
    using Synetors;
    using Synetors.Shared;
    using Synetors.Controls.Charts;
    using Synetors.Windows.Charts;
    using Synetors.Windows.Internal;
    using Synetors.AutomationPeers;



    /// <summary>
    /// Contains logic for the WebGridActionsBaseDirectiveDescription to register all WebGridActionsBaseDirective types.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebGridActionsBaseDirectiveDescriptionModule
    {
        /// <summary>
        /// Static entry point whose only step is the call below, so any further registration for
        /// these directive types goes into the metadata class.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The same context instance is passed on unchanged, with no null check at this level.
            WebGridActionsBaseDirectiveDescriptionMetadata.Register(context);
        }
    }


}
