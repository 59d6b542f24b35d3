using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for ripple description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RippleDescription: Description
    {
        #region Members

        /// <summary>
        /// Each setter below stores the value and then calls MarkDirty with the property name, so
        /// the changed property is recorded even when the new value equals the old one.
        /// </summary>
        string _eventSourceRef;
        /// <summary>
        /// Gets or sets the EventSourceRef of the RippleDescription being  described.
        /// </summary>
        [ClientName("eventSourceRef" )]
        public string EventSourceRef
        {
            get { return this._eventSourceRef; }
            // The name passed to MarkDirty is the C# property name, which matches the metadata key
            // and not the client name.
            set { _eventSourceRef = value; this.MarkDirty("EventSourceRef"); }
        }

        /// <summary>
        /// Colors are kept as strings here, although the metadata lists them as Brush.
        /// </summary>
        string _rippleColor;
        /// <summary>
        /// Gets or sets the RippleColor of the RippleDescription being  described.
        /// </summary>
        [ClientName("rippleColor" )]
        public string RippleColor
        {
            get { return this._rippleColor; }
            set { _rippleColor = value; this.MarkDirty("RippleColor"); }
        }

        string _hoverColor;
        /// <summary>
        /// Gets or sets the HoverColor of the RippleDescription being  described.
        /// </summary>
        [ClientName("hoverColor" )]
        public string HoverColor
        {
            get { return this._hoverColor; }
            set { _hoverColor = value; this.MarkDirty("HoverColor"); }
        }

        string _actualHoverColor;
        /// <summary>
        /// Gets or sets the ActualHoverColor of the RippleDescription being  described.
        /// </summary>
        [ClientName("actualHoverColor" )]
        public string ActualHoverColor
        {
            get { return this._actualHoverColor; }
            set { _actualHoverColor = value; this.MarkDirty("ActualHoverColor"); }
        }

        string _actualRippleColor;
        /// <summary>
        /// Gets or sets the ActualRippleColor of the RippleDescription being  described.
        /// </summary>
        [ClientName("actualRippleColor" )]
        public string ActualRippleColor
        {
            get { return this._actualRippleColor; }
            set { _actualRippleColor = value; this.MarkDirty("ActualRippleColor"); }
        }

        /// <summary>
        /// Stored as a double without any check; zero or negative values pass through unchanged.
        /// </summary>
        double _rippleDuration;
        /// <summary>
        /// Gets or sets the RippleDuration of the RippleDescription being  described.
        /// </summary>
        [ClientName("rippleDuration" )]
        public double RippleDuration
        {
            get { return this._rippleDuration; }
            set { _rippleDuration = value; this.MarkDirty("RippleDuration"); }
        }

        bool _isDisabled;
        /// <summary>
        /// Gets or sets the IsDisabled of the RippleDescription being  described.
        /// </summary>
        [ClientName("isDisabled" )]
        public bool IsDisabled
        {
            get { return this._isDisabled; }
            set { _isDisabled = value; this.MarkDirty("IsDisabled"); }
        }

        bool _isCentered;
        /// <summary>
        /// Gets or sets the IsCentered of the RippleDescription being  described.
        /// </summary>
        [ClientName("isCentered" )]
        public bool IsCentered
        {
            get { return this._isCentered; }
            set { _isCentered = value; this.MarkDirty("IsCentered"); }
        }

        bool _isHoverEnabled;
        /// <summary>
        /// Gets or sets the IsHoverEnabled of the RippleDescription being  described.
        /// </summary>
        [ClientName("isHoverEnabled" )]
        public bool IsHoverEnabled
        {
            get { return this._isHoverEnabled; }
            set { _isHoverEnabled = value; this.MarkDirty("IsHoverEnabled"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "Ripple"; } }
        #endregion
    }
}
