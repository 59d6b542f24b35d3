/*
 * Describes the arguments of a property-changed event, which hold a single NewValue. The matching
 * metadata gives NewValue the type code "Unknown". The property description metadata names this
 * type as the "@args" type of ChangedRef.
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
    /// Default description for the PropertyEditorPropertyDescriptionChangedEventArgs type.
    /// </summary>
    [DontHide]
    [DontObfuscateAttribute]
    public class PropertyEditorPropertyDescriptionChangedEventArgsDescription : Description
    {
        /// <summary>
        /// Typed as object, so any value is accepted, including null.
        /// </summary>
        object _newValue;
        #region Type Property

        // leaf type

        /// <summary>Gets the type of this description.</summary>
		/// <value>The type of this description, which is PropertyEditorPropertyDescriptionChangedEventArgs.</value>
		public virtual string Type
        {
            // Must equal the registration key used by the matching metadata class.
            get { return "PropertyEditorPropertyDescriptionChangedEventArgs"; }
        }

        #endregion
        #region Properties 

        ///<ignore />
		public PropertyEditorPropertyDescriptionChangedEventArgsDescription()
        {
        }
        /// <summary>Gets or sets the newValue.</summary>
		[ClientName("newValue")]
        public object NewValue
        {
            get { return _newValue; }
            set
            {
                _newValue = value;
				// "NewValue" must match the metadata key for this property.
				MarkDirty("NewValue");
            }
        }
        #endregion
    }
}
