using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Controls.Layouts;
using Synetors.Controls.Layouts.Implementation;
using Synetors.Controls.Layouts.ExportData;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.Design;
namespace Synetors.Controls.Layouts
{
    /// <summary>
    /// Represents a popup that appears relative to an applications imagery at a specified location.
    /// </summary>
    [InheritsFromTypeAttribute(typeof(System.Windows.Controls.ContentControl))]
    public partial class XamPopup : System.Windows.Controls.ContentControl, IWidgetExternalObject, INotifyPropertyChanged
    {
        #region Public Properties
        /// <summary>
        /// Gets a brush that will be used for ambient shadows. The value is calculated based on <see cref="ElevationSettings"/>.
        /// </summary>
        /// <value>
        /// The ambient shadow color.
        /// </value>
        
        public System.Windows.Media.Brush ActualAmbientShadowColor
        {
            get
            {
                
                // Read-only value. It only changes when the implementation reports
                // ActualAmbientShadowColor and the value is copied through the property key.
                return (System.Windows.Media.Brush)this.GetValue(XamPopup.ActualAmbientShadowColorProperty);
            }
            // This is private because the value is derived by the implementation. Callers cannot
            // write it; only the key can.
            private set
            {
                this.SetValue(XamPopup.ActualAmbientShadowColorPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets the elevation level of the popup based off the <see cref="Elevation"/> designated.
        /// </summary>
        /// <value>
        /// The elevation.
        /// </value>
        
        public int ActualElevation
        {
            get
            {
                
                // This is the elevation actually in use. When Elevation is -1 it can differ from
                // Elevation.
                return (int)this.GetValue(XamPopup.ActualElevationProperty);
            }
            // This is written only from implementation change notifications, through
            // ActualElevationPropertyKey.
            private set
            {
                this.SetValue(XamPopup.ActualElevationPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets a brush that will be used for penumbra shadows. The value is calculated based on <see cref="ElevationSettings"/>.
        /// </summary>
        /// <value>
        /// The penumbra shadow color.
        /// </value>
        
        public System.Windows.Media.Brush ActualPenumbraShadowColor
        {
            get
            {
                
                // Read-only mirror of the implementation's penumbra brush.
                return (System.Windows.Media.Brush)this.GetValue(XamPopup.ActualPenumbraShadowColorProperty);
            }
            private set
            {
                this.SetValue(XamPopup.ActualPenumbraShadowColorPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets a brush that will be used for umbra shadows. The value is calculated based on <see cref="ElevationSettings"/>.
        /// </summary>
        /// <value>
        /// The umbra shadow color.
        /// </value>
        
        public System.Windows.Media.Brush ActualUmbraShadowColor
        {
            get
            {
                
                // Read-only mirror of the implementation's umbra brush.
                return (System.Windows.Media.Brush)this.GetValue(XamPopup.ActualUmbraShadowColorProperty);
            }
            private set
            {
                this.SetValue(XamPopup.ActualUmbraShadowColorPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets or sets how long the popup animations will last.
        /// </summary>
        /// <value>
        /// The animation duration.
        /// </value>
        
        public int AnimationDuration
        {
            get
            {
                
                // The default is 50. Changes are pushed to the implementation as an int.
                return (int)this.GetValue(XamPopup.AnimationDurationProperty);
            }
            set
            {
                this.SetValue(XamPopup.AnimationDurationProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether or not the popup will be animating its appearance.
        /// </summary>
        /// <value>
        /// The animation enabled.
        /// </value>
        
        public bool AnimationEnabled
        {
            get
            {
                
                // The default is true. Changes are forwarded to the implementation.
                return (bool)this.GetValue(XamPopup.AnimationEnabledProperty);
            }
            set
            {
                this.SetValue(XamPopup.AnimationEnabledProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the animation type applied when the popup appears or closes.
        /// </summary>
        /// <value>
        /// The animation type.
        /// </value>
        
        public PopupAnimationType AnimationType
        {
            get
            {
                
                // The default is GrowShrink. The value is converted to the implementation's enum
                // by numeric value, so both enums must keep the same member order.
                return (PopupAnimationType)this.GetValue(XamPopup.AnimationTypeProperty);
            }
            set
            {
                this.SetValue(XamPopup.AnimationTypeProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the brush used on the backer of the popup.
        /// </summary>
        /// <value>
        /// The background.
        /// </value>
        
        public System.Windows.Media.Brush Background
        {
            get
            {
                
                // The default is null. The pointer also uses this brush when PointerBackground is
                // null.
                return (System.Windows.Media.Brush)this.GetValue(XamPopup.BackgroundProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.BackgroundProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the corner radius designated for the popup.
        /// </summary>
        /// <value>
        /// The corner radius.
        /// </value>
        
        public double CornerRadius
        {
            get
            {
                
                // A single double is applied to all corners, with a default of 0. This member
                // hides the usual WPF meaning of a corner radius type.
                return (double)this.GetValue(XamPopup.CornerRadiusProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.CornerRadiusProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether the popup will have hit test visibility while animating.
        /// </summary>
        /// <value>
        /// The disable hit test during animation.
        /// </value>
        
        public bool DisableHitTestDuringAnimation
        {
            get
            {
                
                // The default is false. The value is forwarded to the implementation, which
                // decides hit testing during animation.
                return (bool)this.GetValue(XamPopup.DisableHitTestDuringAnimationProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.DisableHitTestDuringAnimationProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the desired elevation for the popup. The value -1 indicates the popup will determine the elevation level based on its depth in the layout.
        /// </summary>
        /// <value>
        /// The elevation.
        /// </value>
        
        public int Elevation
        {
            get
            {
                
                // The default is -1, which means the implementation picks the level.
                // ActualElevation reports the result.
                return (int)this.GetValue(XamPopup.ElevationProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.ElevationProperty, value);
            }
        }
        
        internal Synetors.Controls.Layouts.Implementation.Popup Implementation
        {
            get
            {
                // This is the backing object that every public member delegates to. It is fixed at
                // construction and never null after a successful constructor.
                return this._implementation;
            }
        }
        
        /// <summary>
        /// Gets whether the object is closing.
        /// </summary>
        /// <value>
        /// The is closing.
        /// </value>
        
        public bool IsClosing
        {
            get
            {
                
                // True while a close is in progress. It is written only when the implementation
                // reports IsClosing.
                return (bool)this.GetValue(XamPopup.IsClosingProperty);
            }
            private set
            {
                this.SetValue(XamPopup.IsClosingPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether the popup can be focusable.
        /// </summary>
        /// <value>
        /// The is focusable.
        /// </value>
        
        public bool IsFocusable
        {
            get
            {
                
                // The default is false. PopupGotFocus and PopupLostFocus are documented for
                // focusable popups.
                return (bool)this.GetValue(XamPopup.IsFocusableProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.IsFocusableProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether the popup should receive hit test events.
        /// </summary>
        /// <value>
        /// The is hit test visible.
        /// </value>
        
        public bool IsHitTestVisible
        {
            get
            {
                
                // This is a separate dependency property with the same name as
                // UIElement.IsHitTestVisible. It hides the base member and only reaches the
                // implementation; the default is true.
                return (bool)this.GetValue(XamPopup.IsHitTestVisibleProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.IsHitTestVisibleProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether the popup arrow will be shown
        /// </summary>
        /// <value>
        /// The is pointer enabled.
        /// </value>
        
        public bool IsPointerEnabled
        {
            get
            {
                
                // The default is false, so no pointer arrow is drawn unless this is enabled.
                return (bool)this.GetValue(XamPopup.IsPointerEnabledProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.IsPointerEnabledProperty, value);
            }
        }
        
        /// <summary>
        /// Gets whether the object is in the process of showing.
        /// </summary>
        /// <value>
        /// The is showing.
        /// </value>
        
        public bool IsShowing
        {
            get
            {
                
                // True while the show sequence runs. It is set only from implementation
                // notifications.
                return (bool)this.GetValue(XamPopup.IsShowingProperty);
            }
            private set
            {
                this.SetValue(XamPopup.IsShowingPropertyKey, value);
            }
        }
        
        /// <summary>
        /// Gets whether the object is currently being displayed.
        /// </summary>
        /// <value>
        /// The is shown.
        /// </value>
        
        public bool IsShown
        {
            get
            {
                
                // True while the popup is displayed. It mirrors the implementation's IsShown.
                return (bool)this.GetValue(XamPopup.IsShownProperty);
            }
            private set
            {
                this.SetValue(XamPopup.IsShownPropertyKey, value);
            }
        }
        
        
        #region IWidgetExternalObject Members
        /// <summary>
        /// Returns the internal object that is connected to the WidgetControl root
        /// </summary>
        /// <value>The internal object</value>
        object IWidgetExternalObject.InternalObject
        {
            // Widget utilities use this to map the wrapper back to its implementation object.
            get { return this.Implementation; }
        }
        #endregion
        
        /// <summary>
        /// Gets or sets background for the pointer. The default value is null which indicates the <see cref="Background"/> 
        /// color will be used for the pointer.
        /// </summary>
        /// <value>
        /// The pointer background.
        /// </value>
        
        public System.Windows.Media.Brush PointerBackground
        {
            get
            {
                
                // Null means the pointer falls back to Background.
                return (System.Windows.Media.Brush)this.GetValue(XamPopup.PointerBackgroundProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.PointerBackgroundProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the desired position for the pointer.
        /// </summary>
        /// <value>
        /// The pointer position.
        /// </value>
        
        public PopupPointerPosition PointerPosition
        {
            get
            {
                
                // The default is Auto. The value is converted to the implementation enum by
                // numeric value.
                return (PopupPointerPosition)this.GetValue(XamPopup.PointerPositionProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.PointerPositionProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the size of the pointer.
        /// </summary>
        /// <value>
        /// The pointer size.
        /// </value>
        
        public double PointerSize
        {
            get
            {
                
                // The default is 20. The value is passed unchanged to the implementation.
                return (double)this.GetValue(XamPopup.PointerSizeProperty);
            }
            set
            {
                
                this.SetValue(XamPopup.PointerSizeProperty, value);
            }
        }
        #endregion //Public Properties
        
        #region Public Methods
        /// <summary>
        /// This delegates entirely to the implementation. State changes come back through property
        /// notifications such as IsClosing and IsShown.
        /// </summary>
        public void Close()
        {
            this.Implementation.Close();
        }
        /// <summary>
        /// Serializes this object's state to XML
        /// </summary>
        /// <returns>This object's state serialized to XML</returns>
        
        public string ExportSerializedVisualModel() { return this.Implementation.ExportSerializedVisualModel(); }
        /// <summary>
        /// Serializes this object's state
        /// </summary>
        /// <returns>This object's state</returns>
        
        public Synetors.Controls.Layouts.ExportData.PopupVisualModelExport ExportVisualModel() { return this.Implementation.ExportVisualModel(); }
        #endregion Public Methods
    }
}
