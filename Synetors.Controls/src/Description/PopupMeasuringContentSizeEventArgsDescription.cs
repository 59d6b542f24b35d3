namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Used to describe 'PopupMeasuringContentSizeEventArgs'.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PopupMeasuringContentSizeEventArgsDescription : global::Synetors.Controls.Description.Description{
        
        /// <summary>
        /// Gets the 'type' associated with this description instance.'
        /// </summary>
        public virtual string Type {
            // This must match the name used by
            // PopupMeasuringContentSizeEventArgsDescriptionMetadata and the @args value in
            // PopupDescriptionMetadata.
            get {
                return "PopupMeasuringContentSizeEventArgs";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupMeasuringContentSizeEventArgsDescription"/> class.
        /// </summary>
        public PopupMeasuringContentSizeEventArgsDescription() {
        }
    }
}
