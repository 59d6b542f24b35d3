/*
 * A description type with no properties of its own. It carries only its Type name, under which its
 * metadata class registers an empty map and a constructor. The property description metadata names
 * it as the "@args" type for the button-click event.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System;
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
    /// Default description for the PropertyEditorPropertyDescriptionButtonClickEventArgs type.
    /// </summary>
    [DontHide]
    [DontObfuscateAttribute]
    public class PropertyEditorPropertyDescriptionButtonClickEventArgsDescription : Description
    {
        #region Type Property

        // leaf type

        /// <summary>Gets the type of this description.</summary>
		/// <value>The type of this description, which is PropertyEditorPropertyDescriptionButtonClickEventArgs.</value>
		public virtual string Type
        {
            // Must equal the key passed to RegisterDescriptionConstructor and context.Register in
            // the matching metadata class.
            get { return "PropertyEditorPropertyDescriptionButtonClickEventArgs"; }
        }

        #endregion
        #region Properties 

        ///<ignore />
		public PropertyEditorPropertyDescriptionButtonClickEventArgsDescription()
        {
        }
        #endregion
    }
}
