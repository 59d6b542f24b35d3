using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for selectallcheckboxchangedeventargs description.
    /// </summary>
	[DontHide()]
	[System.Reflection.Obfuscation(Exclude=true)]
    public class SelectAllCheckboxChangedEventArgsDescription: Description
    {
        #region Members

        bool _isChecked;
        /// <summary>
        /// Gets or sets the IsChecked of the SelectAllCheckboxChangedEventArgsDescription being  described.
        /// </summary>
        [ClientName("isChecked" )]
        public bool IsChecked
        {
            get { return this._isChecked; }
            // The setter marks the property dirty even when the value does not change.
            set { _isChecked = value; this.MarkDirty("IsChecked"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SelectAllCheckboxChangedEventArgs"; } }
        #endregion
    }
}
