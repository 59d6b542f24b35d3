using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for serieslayerpropertyoverlayvalueresolvingeventargs description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class SeriesLayerPropertyOverlayValueResolvingEventArgsDescription: Description
    {
        #region Members

        string _valueRef;
        /// <summary>
        /// Gets or sets the ValueRef of the SeriesLayerPropertyOverlayValueResolvingEventArgsDescription being  described.
        /// </summary>
        [ClientName("valueRef" )]
        public string ValueRef
        {
            // Marks the value dirty on every set, whatever value is assigned.
            get { return this._valueRef; }
            set { _valueRef = value; this.MarkDirty("ValueRef"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SeriesLayerPropertyOverlayValueResolvingEventArgs"; } }
        #endregion
    }
}
