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
    /// Default description for the PropertyEditorDescriptionObject type.
    /// </summary>
    [DontHide]
    [DontObfuscateAttribute]
    public class PropertyEditorDescriptionObjectDescription : Description
    {
        /// <summary>
        /// Backing fields hold the raw assigned values; only the property setters record changes
        /// through MarkDirty.
        /// </summary>
        string _descriptionType;
        PropertyEditorPropertyDescriptionDescription[] _properties;
        #region Type Property

        // leaf type

        /// <summary>Gets the type of this description.</summary>
		/// <value>The type of this description, which is PropertyEditorDescriptionObject.</value>
		public virtual string Type
        {
            // This name is the key used when the metadata registers a constructor, so the two
            // strings must stay identical.
            get { return "PropertyEditorDescriptionObject"; }
        }

        #endregion
        #region Properties 

        ///<ignore />
		public PropertyEditorDescriptionObjectDescription()
        {
        }
        /// <summary>Gets or sets the property description type.</summary>
		[ClientName("descriptionType")]
        public string DescriptionType
        {
            get { return _descriptionType; }
            set
            {
                // The setter always marks the property dirty, even when the same value is assigned
                // again.
                _descriptionType = value;
				// The string passed to MarkDirty is the C# property name, matching the key used in
				// the metadata dictionary.
				MarkDirty("DescriptionType");
            }
        }
        /// <summary>Gets or sets the sub properties of .</summary>
		[ClientName("properties")]
        public PropertyEditorPropertyDescriptionDescription[] Properties
        {
            get { return _properties; }
            set
            {
                // The array reference is stored as given; a null assignment is kept and still
                // marked dirty.
                _properties = value;
				MarkDirty("Properties");
            }
        }
        #endregion
    }
}
