using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for selectedvaluechangedeventargs description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class SelectedValueChangedEventArgsDescription: Description
    {
        #region Members

        /// <summary>
        /// DateTime fields start as DateTime.MinValue when never set, not as null.
        /// </summary>
        DateTime _oldValue;
        /// <summary>
        /// Gets or sets the OldValue of the SelectedValueChangedEventArgsDescription being  described.
        /// </summary>
        [ClientName("oldValue" )]
        public DateTime OldValue
        {
            get { return this._oldValue; }
            set { _oldValue = value; this.MarkDirty("OldValue"); }
        }

        DateTime _newValue;
        /// <summary>
        /// Gets or sets the NewValue of the SelectedValueChangedEventArgsDescription being  described.
        /// </summary>
        [ClientName("newValue" )]
        public DateTime NewValue
        {
            get { return this._newValue; }
            set { _newValue = value; this.MarkDirty("NewValue"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SelectedValueChangedEventArgs"; } }
        #endregion
    }
}
