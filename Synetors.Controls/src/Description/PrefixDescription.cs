namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Used to describe a 'Prefix'.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PrefixDescription : global::Synetors.Controls.Description.InputGroupItemDescription{
        
        private string _id;
        
        private string _ariaLabel;
        
        private bool _isHover;
        
        private bool _disabled;
        
        /// <summary>
        /// Gets the 'type' associated with this description instance.'
        /// </summary>
        public override string Type {
            // Overrides the base Type, unlike the popup, which declares its own virtual Type; the
            // value must match the key in PrefixDescriptionMetadata.
            get {
                return "Prefix";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrefixDescription"/> class.
        /// </summary>
        public PrefixDescription() {
        }
        
        /// <summary>
        /// Gets or sets the id of the component.
        /// </summary>
        [ClientNameAttribute("id")]
        public string Id {
            get {
                return _id;
            }
            set {
                _id = value; 
                MarkDirty("Id");
            }
        }
        
        /// <summary>
        /// The Aria-Label for this element.
        /// </summary>
        [ClientNameAttribute("ariaLabel")]
        public string AriaLabel {
            get {
                return _ariaLabel;
            }
            set {
                _ariaLabel = value; 
                MarkDirty("AriaLabel");
            }
        }
        
        /// <summary>
        /// Gets or sets whether the prefix is being hovered.
        /// </summary>
        [ClientNameAttribute("isHover")]
        public bool IsHover {
            get {
                return _isHover;
            }
            set {
                _isHover = value; 
                MarkDirty("IsHover");
            }
        }
        
        /// <summary>
        /// Whether the prefix is disabled.
        /// </summary>
        [ClientNameAttribute("disabled")]
        public bool Disabled {
            get {
                return _disabled;
            }
            // The client name stays "disabled", while the metadata maps this property to
            // IsDisabled on the w, xam and p platforms.
            set {
                _disabled = value; 
                MarkDirty("Disabled");
            }
        }
    }
}
