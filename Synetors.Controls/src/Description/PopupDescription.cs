namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Used to describe a 'Popup'.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PopupDescription : global::Synetors.Controls.Description.Description{
        
        /// <summary>
        /// Each field backs the property of the same name; every setter stores the value and then
        /// calls MarkDirty with the property's own name, so a renamed property needs its MarkDirty
        /// string renamed too or changes get recorded under a stale key.
        /// </summary>
        private bool _isFocusable;
        
        /// <summary>
        /// Kept in milliseconds as an int; the setter does no range check, so zero or negative
        /// values are stored as given.
        /// </summary>
        private int _animationDuration;
        
        private bool _animationEnabled;
        
        private string _animationType;
        
        /// <summary>
        /// Elevation is stored unchecked; the documented range warning is not enforced here, so any
        /// int, including 6 to 25, passes straight through.
        /// </summary>
        private int _elevation;
        
        /// <summary>
        /// The Actual* values sit beside their requested counterparts as separate fields, and
        /// setting one never touches the other.
        /// </summary>
        private int _actualElevation;
        
        private string _actualUmbraShadowColor;
        
        private string _actualPenumbraShadowColor;
        
        private string _actualAmbientShadowColor;
        
        private string _background;
        
        private double _cornerRadius;
        
        private bool _isHitTestVisible;
        
        private bool _disableHitTestDuringAnimation;
        
        private bool _isPointerEnabled;
        
        private string _pointerPosition;
        
        private string _pointerBackground;
        
        private double _pointerSize;
        
        private bool _isShowing;
        
        private bool _isClosing;
        
        private bool _isFixed;
        
        private bool _useTopLayer;
        
        /// <summary>
        /// The event fields keep the short names while their properties carry a Ref suffix; the
        /// MarkDirty strings and the client names use the Ref form, so that is the name to match
        /// when editing.
        /// </summary>
        private string _onClosed;
        
        private string _onPopup;
        
        private string _popupGotFocus;
        
        private string _popupLostFocus;
        
        private string _measuringContentSize;
        
        /// <summary>
        /// Gets the 'type' associated with this description instance.'
        /// </summary>
        public virtual string Type {
            get {
                // This string is the key under which PopupDescriptionMetadata registers the
                // constructor and metadata, so the two must stay identical.
                return "Popup";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupDescription"/> class.
        /// </summary>
        public PopupDescription() {
        }
        
        /// <summary>
        /// Determines if the xamPopup receives focus when opened.
        /// </summary>
        [ClientNameAttribute("isFocusable")]
        public bool IsFocusable {
            get {
                return _isFocusable;
            }
            // The value is stored before MarkDirty runs, so anything reacting to the dirty mark
            // reads the new value; all setters keep this order.
            set {
                _isFocusable = value; 
                MarkDirty("IsFocusable");
            }
        }
        
        /// <summary>
        /// Duration in milliseconds to change From one desired width/height to another desired width/height.
        /// </summary>
        [ClientNameAttribute("animationDuration")]
        public int AnimationDuration {
            get {
                return _animationDuration;
            }
            set {
                _animationDuration = value; 
                MarkDirty("AnimationDuration");
            }
        }
        
        /// <summary>
        /// Enables the application of animations.
        /// </summary>
        [ClientNameAttribute("animationEnabled")]
        public bool AnimationEnabled {
            get {
                return _animationEnabled;
            }
            set {
                _animationEnabled = value; 
                MarkDirty("AnimationEnabled");
            }
        }
        
        /// <summary>
        /// Type of animation to use when animations are enabled.
        /// </summary>
        [ClientNameAttribute("animationType")]
        public string AnimationType {
            get {
                return _animationType;
            }
            // Holds the name of an exported enum; the metadata lists GrowShrink and FadeInOutSlide
            // as the accepted names, and the setter does not validate against them.
            set {
                _animationType = value; 
                MarkDirty("AnimationType");
            }
        }
        
        /// <summary>
        /// Determines the level of shadow applied to the popup when drawer is used as modal.
        /// Comes in the form of a number (numbers above 6 and below 25 will produce unpredictable results).
        /// </summary>
        [ClientNameAttribute("elevation")]
        public int Elevation {
            get {
                return _elevation;
            }
            set {
                _elevation = value; 
                MarkDirty("Elevation");
            }
        }
        
        /// <summary>
        /// Gets the actual elevation.
        /// </summary>
        [ClientNameAttribute("actualElevation")]
        public int ActualElevation {
            get {
                return _actualElevation;
            }
            set {
                _actualElevation = value; 
                MarkDirty("ActualElevation");
            }
        }
        
        /// <summary>
        /// Gets the actual umbra shadow color of the popup.
        /// </summary>
        [ClientNameAttribute("actualUmbraShadowColor")]
        public string ActualUmbraShadowColor {
            get {
                return _actualUmbraShadowColor;
            }
            set {
                _actualUmbraShadowColor = value; 
                MarkDirty("ActualUmbraShadowColor");
            }
        }
        
        /// <summary>
        /// Gets the actual penumbra shadow color of the popup.
        /// </summary>
        [ClientNameAttribute("actualPenumbraShadowColor")]
        public string ActualPenumbraShadowColor {
            get {
                return _actualPenumbraShadowColor;
            }
            set {
                _actualPenumbraShadowColor = value; 
                MarkDirty("ActualPenumbraShadowColor");
            }
        }
        
        /// <summary>
        /// Gets the actual ambient shadow color of the popup.
        /// </summary>
        [ClientNameAttribute("actualAmbientShadowColor")]
        public string ActualAmbientShadowColor {
            get {
                return _actualAmbientShadowColor;
            }
            set {
                _actualAmbientShadowColor = value; 
                MarkDirty("ActualAmbientShadowColor");
            }
        }
        
        /// <summary>
        /// The background color of the popup.
        /// </summary>
        [ClientNameAttribute("background")]
        public string Background {
            get {
                return _background;
            }
            set {
                _background = value; 
                MarkDirty("Background");
            }
        }
        
        /// <summary>
        /// The corner radius of the popup.
        /// </summary>
        [ClientNameAttribute("cornerRadius")]
        public double CornerRadius {
            get {
                return _cornerRadius;
            }
            set {
                _cornerRadius = value; 
                MarkDirty("CornerRadius");
            }
        }
        
        /// <summary>
        /// Determines if xamPopup should be hidden when not showing.
        /// </summary>
        [ClientNameAttribute("isHitTestVisible")]
        public bool IsHitTestVisible {
            get {
                return _isHitTestVisible;
            }
            set {
                _isHitTestVisible = value; 
                MarkDirty("IsHitTestVisible");
            }
        }
        
        /// <summary>
        /// Determines if xamPopup suspends hit testing during an animation.
        /// </summary>
        [ClientNameAttribute("disableHitTestDuringAnimation")]
        public bool DisableHitTestDuringAnimation {
            get {
                return _disableHitTestDuringAnimation;
            }
            set {
                _disableHitTestDuringAnimation = value; 
                MarkDirty("DisableHitTestDuringAnimation");
            }
        }
        
        /// <summary>
        /// Determines if a pointer should be shown.
        /// </summary>
        [ClientNameAttribute("isPointerEnabled")]
        public bool IsPointerEnabled {
            get {
                return _isPointerEnabled;
            }
            set {
                _isPointerEnabled = value; 
                MarkDirty("IsPointerEnabled");
            }
        }
        
        /// <summary>
        /// Gets or sets PointerPosition.
        /// </summary>
        [ClientNameAttribute("pointerPosition")]
        public string PointerPosition {
            // Accepts any string; the metadata names Auto, Top, Bottom, Left and Right as the
            // accepted values.
            get {
                return _pointerPosition;
            }
            set {
                _pointerPosition = value; 
                MarkDirty("PointerPosition");
            }
        }
        
        /// <summary>
        /// Gets or sets PointerBackground.
        /// </summary>
        [ClientNameAttribute("pointerBackground")]
        public string PointerBackground {
            get {
                return _pointerBackground;
            }
            set {
                _pointerBackground = value; 
                MarkDirty("PointerBackground");
            }
        }
        
        /// <summary>
        /// Gets or sets PointerSize.
        /// </summary>
        [ClientNameAttribute("pointerSize")]
        public double PointerSize {
            get {
                return _pointerSize;
            }
            set {
                _pointerSize = value; 
                MarkDirty("PointerSize");
            }
        }
        
        /// <summary>
        /// Gets or sets IsShowing.
        /// </summary>
        [ClientNameAttribute("isShowing")]
        public bool IsShowing {
            get {
                return _isShowing;
            }
            set {
                _isShowing = value; 
                MarkDirty("IsShowing");
            }
        }
        
        /// <summary>
        /// Gets or sets IsClosing.
        /// </summary>
        [ClientNameAttribute("isClosing")]
        public bool IsClosing {
            get {
                return _isClosing;
            }
            set {
                _isClosing = value; 
                MarkDirty("IsClosing");
            }
        }
        
        /// <summary>
        /// Gets or sets IsFixed.
        /// </summary>
        [ClientNameAttribute("isFixed")]
        public bool IsFixed {
            get {
                return _isFixed;
            }
            set {
                _isFixed = value; 
                MarkDirty("IsFixed");
            }
        }
        
        /// <summary>
        /// If set to true, applies certain properties that render the xamPopup's popupContainer above the top layer in order to reliably fix the popup layer above any adjacent/obstructing elements.
        /// </summary>
        [ClientNameAttribute("useTopLayer")]
        public bool UseTopLayer {
            get {
                return _useTopLayer;
            }
            set {
                _useTopLayer = value; 
                MarkDirty("UseTopLayer");
            }
        }
        
        /// <summary>
        /// Called when the xamPopup is closed.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("onClosedRef")]
        public string OnClosedRef {
            // The string is a reference to a handler, not the handler itself; the metadata maps it
            // to the onClosed event with OnClosedEventArgs.
            get {
                return _onClosed;
            }
            set {
                _onClosed = value; 
                MarkDirty("OnClosedRef");
            }
        }
        
        /// <summary>
        /// Called when an xamPopup is opened.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("onPopupRef")]
        public string OnPopupRef {
            get {
                return _onPopup;
            }
            set {
                _onPopup = value; 
                MarkDirty("OnPopupRef");
            }
        }
        
        /// <summary>
        /// Called when the xamPopup receives focus.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("popupGotFocusRef")]
        public string PopupGotFocusRef {
            get {
                return _popupGotFocus;
            }
            set {
                _popupGotFocus = value; 
                MarkDirty("PopupGotFocusRef");
            }
        }
        
        /// <summary>
        /// Called when the xamPopup loses focus.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("popupLostFocusRef")]
        public string PopupLostFocusRef {
            get {
                return _popupLostFocus;
            }
            set {
                _popupLostFocus = value; 
                MarkDirty("PopupLostFocusRef");
            }
        }
        
        /// <summary>
        /// The event called when popup is measuring content size before or after the render.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("measuringContentSizeRef")]
        public string MeasuringContentSizeRef {
            get {
                return _measuringContentSize;
            }
            set {
                _measuringContentSize = value; 
                MarkDirty("MeasuringContentSizeRef");
            }
        }
    }
}
