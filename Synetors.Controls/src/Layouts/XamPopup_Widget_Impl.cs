/*
 * Forms the dependency-property layer of the popup control over its implementation object. Each
 * writable property's change callback pushes the new value inward through SetInnerProperty.
 * Changes the implementation reports flow back through OnImplementation_PropertyChanged, which
 * copies the value into the matching dependency property and re-raises PropertyChanged. The name
 * recorded during an inner push is what keeps a pushed value from being echoed back. Public events
 * are relays: the first subscriber hooks the implementation's event, the last removal unhooks it,
 * and each relay converts arguments before invoking the stored delegate.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Controls.Layouts;
using Synetors.Controls.Layouts.Implementation;
using Synetors.Controls.Layouts.ExportData;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.Design;
using System.Windows.Input;

namespace Synetors.Controls.Layouts
{
	/// <summary>
	/// Represents a popup that appears relative to an applications imagery at a specified location.
	/// </summary>
	public partial class XamPopup : System.Windows.Controls.ContentControl, IWidgetExternalObject, INotifyPropertyChanged
	{
		#region Dependency Properties
		#region ActualAmbientShadowColor
		/// <summary>
		/// Read-only properties are registered through a key that stays private, so only this class
		/// can write them, via SetValue with the key as OnImplementation_PropertyChanged does.
		/// Outside code sees only the public DependencyProperty below. The default comes from the
		/// implementation's own constant, so the value shown before the first sync agrees with the
		/// implementation's starting shadow brush.
		/// </summary>
		private static readonly System.Windows.DependencyPropertyKey ActualAmbientShadowColorPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "ActualAmbientShadowColor", 
                  typeof(System.Windows.Media.Brush), 
                  typeof(XamPopup),
                  (object)Synetors.Controls.Layouts.Implementation.Popup.DefaultAmbientShadowColor,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="ActualAmbientShadowColor"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty ActualAmbientShadowColorProperty = ActualAmbientShadowColorPropertyKey.DependencyProperty;
        #endregion
        #region ActualElevation
        /// <summary>
        /// ActualElevation is kept apart from the requested Elevation. Elevation defaults to -1,
        /// while this property starts at Popup.DefaultElevation and changes only when the
        /// implementation reports "ActualElevation" or a full refresh runs. No change callback is
        /// registered, because nothing flows from this property back into the implementation.
        /// </summary>
        private static readonly System.Windows.DependencyPropertyKey ActualElevationPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "ActualElevation", 
                  typeof(int), 
                  typeof(XamPopup),
                  (object)Synetors.Controls.Layouts.Implementation.Popup.DefaultElevation,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="ActualElevation"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty ActualElevationProperty = ActualElevationPropertyKey.DependencyProperty;
        #endregion
        #region ActualPenumbraShadowColor
        /// <summary>
        /// Like the other shadow brushes, this one starts at an implementation default and is
        /// replaced only when the implementation reports "ActualPenumbraShadowColor" or a full
        /// refresh runs.
        /// </summary>
        private static readonly System.Windows.DependencyPropertyKey ActualPenumbraShadowColorPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "ActualPenumbraShadowColor", 
                  typeof(System.Windows.Media.Brush), 
                  typeof(XamPopup),
                  (object)Synetors.Controls.Layouts.Implementation.Popup.DefaultPenumbraShadowColor,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="ActualPenumbraShadowColor"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty ActualPenumbraShadowColorProperty = ActualPenumbraShadowColorPropertyKey.DependencyProperty;
        #endregion
        #region ActualUmbraShadowColor
        /// <summary>
        /// The umbra brush follows the same one-way path, from the implementation to the control
        /// only. Because there is no callback, writing it through the key from inside this class
        /// would not reach the implementation.
        /// </summary>
        private static readonly System.Windows.DependencyPropertyKey ActualUmbraShadowColorPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "ActualUmbraShadowColor", 
                  typeof(System.Windows.Media.Brush), 
                  typeof(XamPopup),
                  (object)Synetors.Controls.Layouts.Implementation.Popup.DefaultUmbraShadowColor,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="ActualUmbraShadowColor"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty ActualUmbraShadowColorProperty = ActualUmbraShadowColorPropertyKey.DependencyProperty;
        #endregion
        #region AnimationDuration
		/// <summary>
		/// Identifies the <see cref="AnimationDuration"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty AnimationDurationProperty =
            DependencyPropertyUtilities.Register("AnimationDuration", 
                                                    typeof(int),
                                                    typeof(XamPopup), 
                                                    (object)50,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Every writable property uses this same callback
                                                                // shape. It casts the sender back to XamPopup and
                                                                // hands SetInnerProperty the new value, a setter
                                                                // lambda and the property's own name. For example,
                                                                // changing AnimationDuration from its default 50 to
                                                                // 200 marks "AnimationDuration" as the name in
                                                                // progress and assigns 200 to the implementation.
                                                                // Any PropertyChanged named "AnimationDuration" that
                                                                // the implementation raises during that assignment
                                                                // is then ignored.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.AnimationDuration = (int)v; }, "AnimationDuration");
                           
                                                            }
                                                        ));
		#endregion

        #region AnimationEnabled
		/// <summary>
		/// Identifies the <see cref="AnimationEnabled"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty AnimationEnabledProperty =
            DependencyPropertyUtilities.Register("AnimationEnabled", 
                                                    typeof(bool),
                                                    typeof(XamPopup), 
                                                    (object)true,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // A change callback runs only when the effective
                                                                // value actually changes, so the default true is
                                                                // never pushed. The implementation keeps its own
                                                                // starting value until this property first moves
                                                                // away from its default.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.AnimationEnabled = (bool)v; }, "AnimationEnabled");
                           
                                                            }
                                                        ));
		#endregion

        #region AnimationType
		/// <summary>
		/// Identifies the <see cref="AnimationType"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty AnimationTypeProperty =
            DependencyPropertyUtilities.Register("AnimationType", 
                                                    typeof(PopupAnimationType),
                                                    typeof(XamPopup), 
                                                    (object)PopupAnimationType.GrowShrink,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // The two PopupAnimationType enums are converted by
                                                                // casting, which maps members by underlying number
                                                                // rather than by name. Both enums must therefore
                                                                // keep matching values; GrowShrink here has to carry
                                                                // the same number as the implementation's
                                                                // GrowShrink.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.AnimationType = (Synetors.Controls.Layouts.Implementation.PopupAnimationType)(PopupAnimationType)v; }, "AnimationType");
                           
                                                            }
                                                        ));
		#endregion

        #region Background
		/// <summary>
		/// Identifies the <see cref="Background"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty BackgroundProperty =
            DependencyPropertyUtilities.Register("Background", 
                                                    typeof(System.Windows.Media.Brush),
                                                    typeof(XamPopup), 
                                                    (object)null,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Background defaults to null. The implementation is
                                                                // assigned null from here only after a non-null
                                                                // brush was set and then cleared back to the
                                                                // default, since only that produces a real change.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.Background = (System.Windows.Media.Brush)v; }, "Background");
                           
                                                            }
                                                        ));
		#endregion

        #region CornerRadius
		/// <summary>
		/// Identifies the <see cref="CornerRadius"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty CornerRadiusProperty =
            DependencyPropertyUtilities.Register("CornerRadius", 
                                                    typeof(double),
                                                    typeof(XamPopup), 
                                                    (object)0d,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Literal defaults such as 0d carry a type suffix so
                                                                // that the boxed default is a double, matching the
                                                                // registered type; a plain 0 would box an int.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.CornerRadius = (double)v; }, "CornerRadius");
                           
                                                            }
                                                        ));
		#endregion

        #region DisableHitTestDuringAnimation
		/// <summary>
		/// Identifies the <see cref="DisableHitTestDuringAnimation"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisableHitTestDuringAnimationProperty =
            DependencyPropertyUtilities.Register("DisableHitTestDuringAnimation", 
                                                    typeof(bool),
                                                    typeof(XamPopup), 
                                                    (object)false,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Defaults to false, so the implementation's own
                                                                // initial value governs until this property is first
                                                                // changed.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.DisableHitTestDuringAnimation = (bool)v; }, "DisableHitTestDuringAnimation");
                           
                                                            }
                                                        ));
		#endregion

        #region Elevation
		/// <summary>
		/// Identifies the <see cref="Elevation"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty ElevationProperty =
            DependencyPropertyUtilities.Register("Elevation", 
                                                    typeof(int),
                                                    typeof(XamPopup), 
                                                    (object)(-1),
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Only the requested elevation is pushed inward. The
                                                                // resolved level comes back separately through
                                                                // ActualElevation, so reading Elevation right after
                                                                // setting it returns the requested value, not the
                                                                // resolved one.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.Elevation = (int)v; }, "Elevation");
                           
                                                            }
                                                        ));
		#endregion

        #region IsClosing
		/// <summary>
		/// IsClosing, IsShowing and IsShown are state flags that the implementation owns. They are
		/// written only in OnImplementation_PropertyChanged, so they read false until the
		/// implementation first reports them or a full refresh runs.
		/// </summary>
		private static readonly System.Windows.DependencyPropertyKey IsClosingPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "IsClosing", 
                  typeof(bool), 
                  typeof(XamPopup),
                  (object)false,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="IsClosing"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsClosingProperty = IsClosingPropertyKey.DependencyProperty;
        #endregion
        #region IsFocusable
		/// <summary>
		/// Identifies the <see cref="IsFocusable"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsFocusableProperty =
            DependencyPropertyUtilities.Register("IsFocusable", 
                                                    typeof(bool),
                                                    typeof(XamPopup), 
                                                    (object)false,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // When the implementation later reports
                                                                // "IsFocusable", SetCurrentValue writes that value
                                                                // back here. If it differs from the current value,
                                                                // this callback runs again and assigns the
                                                                // implementation the very value it just reported,
                                                                // with the name marked as in progress.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.IsFocusable = (bool)v; }, "IsFocusable");
                           
                                                            }
                                                        ));
		#endregion

        #region IsHitTestVisible
		/// <summary>
		/// Identifies the <see cref="IsHitTestVisible"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsHitTestVisibleProperty =
            DependencyPropertyUtilities.Register("IsHitTestVisible", 
                                                    typeof(bool),
                                                    typeof(XamPopup), 
                                                    (object)true,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // IsHitTestVisible defaults to true, unlike most of
                                                                // the flags here. Since defaults are never pushed,
                                                                // the two sides agree before the first change only
                                                                // when the implementation also starts at true.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.IsHitTestVisible = (bool)v; }, "IsHitTestVisible");
                           
                                                            }
                                                        ));
		#endregion

        #region IsPointerEnabled
		/// <summary>
		/// Identifies the <see cref="IsPointerEnabled"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsPointerEnabledProperty =
            DependencyPropertyUtilities.Register("IsPointerEnabled", 
                                                    typeof(bool),
                                                    typeof(XamPopup), 
                                                    (object)false,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // The four pointer settings (this one,
                                                                // PointerBackground, PointerPosition and
                                                                // PointerSize) each push separately. Changing
                                                                // several of them therefore issues one
                                                                // implementation assignment per property.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.IsPointerEnabled = (bool)v; }, "IsPointerEnabled");
                           
                                                            }
                                                        ));
		#endregion

        #region IsShowing
		private static readonly System.Windows.DependencyPropertyKey IsShowingPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "IsShowing", 
                  typeof(bool), 
                  typeof(XamPopup),
                  (object)false,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="IsShowing"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsShowingProperty = IsShowingPropertyKey.DependencyProperty;
        #endregion
        #region IsShown
		private static readonly System.Windows.DependencyPropertyKey IsShownPropertyKey 
            = DependencyPropertyUtilities.RegisterReadOnly(
                  "IsShown", 
                  typeof(bool), 
                  typeof(XamPopup),
                  (object)false,
                  (System.Windows.PropertyChangedCallback)null);
        /// <summary>
        /// Identifies the <see cref="IsShown"/> dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsShownProperty = IsShownPropertyKey.DependencyProperty;
        #endregion
        #region PointerBackground
		/// <summary>
		/// Identifies the <see cref="PointerBackground"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty PointerBackgroundProperty =
            DependencyPropertyUtilities.Register("PointerBackground", 
                                                    typeof(System.Windows.Media.Brush),
                                                    typeof(XamPopup), 
                                                    (object)null,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Clearing this property after a brush was set
                                                                // pushes null to the implementation. Whatever the
                                                                // implementation reports, null included, is copied
                                                                // back through SetCurrentValue.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.PointerBackground = (System.Windows.Media.Brush)v; }, "PointerBackground");
                           
                                                            }
                                                        ));
		#endregion

        #region PointerPosition
		/// <summary>
		/// Identifies the <see cref="PointerPosition"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty PointerPositionProperty =
            DependencyPropertyUtilities.Register("PointerPosition", 
                                                    typeof(PopupPointerPosition),
                                                    typeof(XamPopup), 
                                                    (object)PopupPointerPosition.Auto,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // Two casts are chained here. The first unboxes the
                                                                // public PopupPointerPosition, and the second
                                                                // converts it by underlying number to the
                                                                // implementation's enum.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.PointerPosition = (Synetors.Controls.Layouts.Implementation.PopupPointerPosition)(PopupPointerPosition)v; }, "PointerPosition");
                           
                                                            }
                                                        ));
		#endregion

        #region PointerSize
		/// <summary>
		/// Identifies the <see cref="PointerSize"/> dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty PointerSizeProperty =
            DependencyPropertyUtilities.Register("PointerSize", 
                                                    typeof(double),
                                                    typeof(XamPopup), 
                                                    (object)20d,
                                                    new System.Windows.PropertyChangedCallback((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                                                            {
                                                                // PointerSize defaults to 20d; as with CornerRadius,
                                                                // the suffix keeps the boxed default a double.
                                                                SetInnerProperty((XamPopup)d, e.NewValue, (XamPopup c, object v) => { c.Implementation.PointerSize = (double)v; }, "PointerSize");
                           
                                                            }
                                                        ));
		#endregion

		#endregion

        #region Public Members
        #region Events
        /// <summary>
        /// Fires when a sizing operation has been performed by the <see cref="XamPopup"/>
        /// </summary>
        /// 
        public event PopupMeasuringContentSizeHandler MeasuringContentSize
        {
            // The add accessor hooks the implementation's event only on the change from no
            // subscribers to one. However many handlers are added, the implementation holds a
            // single relay to OnMeasuringContentSize.
            add
            {
                // previous captures the delegate before combining so the null-to-non-null
                // transition can be detected. Looking only at the value after += could not tell a
                // first subscriber from a later one.
                PopupMeasuringContentSizeHandler previous = this._measuringContentSize;
                this._measuringContentSize += value;
                if (this._measuringContentSize != null && previous == null)
                {
                    // The relay is this control's private OnMeasuringContentSize, not the
                    // subscriber's handler, so subscribers are invoked by this control with itself
                    // as sender.
                    this.Implementation.MeasuringContentSize += new Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeHandler(this.OnMeasuringContentSize);
                }
            }
            // The remove accessor mirrors add: the relay is unhooked only when the last handler
            // leaves. Removing a handler that was never added leaves the chain as it was, so
            // previous and the new value are both null or both non-null and nothing is unhooked.
            remove
            {
                PopupMeasuringContentSizeHandler previous = this._measuringContentSize;
                this._measuringContentSize -= value;
                if (this._measuringContentSize == null && previous != null)
                {
                    // A fresh delegate is built for removal. Delegate equality compares target and
                    // method, so it matches the instance added earlier.
                    this.Implementation.MeasuringContentSize -= new Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeHandler(this.OnMeasuringContentSize);
                }
            }
        }

        /// <summary>
        /// OnClosed, OnPopup and the focus and mouse events below follow the same lazy hooking
        /// pattern. None of them touch the implementation while they have no subscribers.
        /// </summary>
        public event OnClosedEventHandler OnClosed
        {
            add
            {
                OnClosedEventHandler previous = this._onClosed;
                this._onClosed += value;
                if (this._onClosed != null && previous == null)
                {
                    // The implementation's event uses a delegate type nested in Popup, so the
                    // relay OnOnClosed is wrapped in that type rather than in the public
                    // OnClosedEventHandler.
                    this.Implementation.OnClosed += new Synetors.Controls.Layouts.Implementation.Popup.OnClosedEventHandler(this.OnOnClosed);
                }
            }
            // Removal works against the stored _onClosed chain, so only handlers actually added
            // through this event can bring it down to null and unhook the relay.
            remove
            {
                OnClosedEventHandler previous = this._onClosed;
                this._onClosed -= value;
                if (this._onClosed == null && previous != null)
                {
                    this.Implementation.OnClosed -= new Synetors.Controls.Layouts.Implementation.Popup.OnClosedEventHandler(this.OnOnClosed);
                }
            }
        }

        public event OnPopupEventHandler OnPopup
        {
            add
            {
                OnPopupEventHandler previous = this._onPopup;
                this._onPopup += value;
                if (this._onPopup != null && previous == null)
                {
                    this.Implementation.OnPopup += new Synetors.Controls.Layouts.Implementation.Popup.OnPopupEventHandler(this.OnOnPopup);
                }
            }
            remove
            {
                OnPopupEventHandler previous = this._onPopup;
                this._onPopup -= value;
                if (this._onPopup == null && previous != null)
                {
                    this.Implementation.OnPopup -= new Synetors.Controls.Layouts.Implementation.Popup.OnPopupEventHandler(this.OnOnPopup);
                }
            }
        }
        /// <summary>
        /// Fires when the <see cref="XamPopup"/> which has <see cref="IsFocusable"/> 'true' has gotten focus.
        /// </summary>
        /// 
        public event Synetors.FocusEventHandler PopupGotFocus
        {
            add
            {
                Synetors.FocusEventHandler previous = this._popupGotFocus;
                this._popupGotFocus += value;
                if (this._popupGotFocus != null && previous == null)
                {
                    // Focus events use the same Synetors.FocusEventHandler type on both sides, so
                    // this relay passes arguments through without conversion.
                    this.Implementation.PopupGotFocus += new Synetors.FocusEventHandler(this.OnPopupGotFocus);
                }
            }
            remove
            {
                Synetors.FocusEventHandler previous = this._popupGotFocus;
                this._popupGotFocus -= value;
                if (this._popupGotFocus == null && previous != null)
                {
                    this.Implementation.PopupGotFocus -= new Synetors.FocusEventHandler(this.OnPopupGotFocus);
                }
            }
        }
        /// <summary>
        /// Fires when the <see cref="XamPopup"/> which has <see cref="IsFocusable"/> 'true' has lost focus.
        /// </summary>
        /// 
        public event Synetors.FocusEventHandler PopupLostFocus
        {
            add
            {
                Synetors.FocusEventHandler previous = this._popupLostFocus;
                this._popupLostFocus += value;
                if (this._popupLostFocus != null && previous == null)
                {
                    this.Implementation.PopupLostFocus += new Synetors.FocusEventHandler(this.OnPopupLostFocus);
                }
            }
            remove
            {
                Synetors.FocusEventHandler previous = this._popupLostFocus;
                this._popupLostFocus -= value;
                if (this._popupLostFocus == null && previous != null)
                {
                    this.Implementation.PopupLostFocus -= new Synetors.FocusEventHandler(this.OnPopupLostFocus);
                }
            }
        }
        /// <summary>
        /// Fires when the mouse enters the <see cref="XamPopup"/> with the <see cref="IsHitTestVisible"/> 'true' and <see cref="IsHitTestVisible"/> 'true'.
        /// </summary>
        /// 
        public event System.Windows.Input.MouseEventHandler PopupMouseEnter
        {
            add
            {
                System.Windows.Input.MouseEventHandler previous = this._popupMouseEnter;
                // Combining with += on a null field yields just the new handler, which is how the
                // first subscription shows up as a null-to-non-null change.
                this._popupMouseEnter += value;
                if (this._popupMouseEnter != null && previous == null)
                {
                    // Mouse events likewise share the WPF MouseEventHandler type with the
                    // implementation.
                    this.Implementation.PopupMouseEnter += new System.Windows.Input.MouseEventHandler(this.OnPopupMouseEnter);
                }
            }
            remove
            {
                System.Windows.Input.MouseEventHandler previous = this._popupMouseEnter;
                this._popupMouseEnter -= value;
                if (this._popupMouseEnter == null && previous != null)
                {
                    this.Implementation.PopupMouseEnter -= new System.Windows.Input.MouseEventHandler(this.OnPopupMouseEnter);
                }
            }
        }
        /// <summary>
        /// Fires when the mouse leaves the <see cref="XamPopup"/> with the <see cref="IsHitTestVisible"/> 'true' and <see cref="IsHitTestVisible"/> 'true'.
        /// </summary>
        /// 
        public event System.Windows.Input.MouseEventHandler PopupMouseLeave
        {
            add
            {
                System.Windows.Input.MouseEventHandler previous = this._popupMouseLeave;
                this._popupMouseLeave += value;
                if (this._popupMouseLeave != null && previous == null)
                {
                    this.Implementation.PopupMouseLeave += new System.Windows.Input.MouseEventHandler(this.OnPopupMouseLeave);
                }
            }
            remove
            {
                System.Windows.Input.MouseEventHandler previous = this._popupMouseLeave;
                this._popupMouseLeave -= value;
                if (this._popupMouseLeave == null && previous != null)
                {
                    this.Implementation.PopupMouseLeave -= new System.Windows.Input.MouseEventHandler(this.OnPopupMouseLeave);
                }
            }
        }
#region INotifyPropertyChanged members
        /// <summary>
        /// Entry point for every PropertyChanged the implementation raises; the constructor
        /// subscribes it right after linking the implementation.
        /// </summary>
        private void OnImplementation_PropertyChangedImpl(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	     {
            // While SetInnerProperty runs, it stores the name of the property being pushed. A
            // notification with that same name is the implementation reporting the value this
            // control just gave it, so it is dropped instead of being copied back and re-raised.
            // Notifications for other names still pass. For instance, if pushing Elevation makes
            // the implementation report "ActualElevation", that notification is handled normally.
            if (e.PropertyName == this._innerPropertyBeingSet)
                 return; //from inner Property
            OnImplementation_PropertyChanged(e.PropertyName);
		 }
        
        /// <summary>
        /// Fires when property changed
        /// </summary>
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                    
#endregion //INotifyPropertyChanged members
#endregion // Events
        #endregion // Public Members
        
        #region Methods

        #region Private Members
#region Private members


        #region _implementation private field
        //We use an underscore because otherwise Property Name Collisions could happen like a collection called Frames. :(
		internal readonly Synetors.Controls.Layouts.Implementation.Popup _implementation;
        #endregion // _implementation private field
        /// <summary>
        /// Holds the name of the property currently being pushed into the implementation, or null
        /// at the outermost level when no push is in progress. Being protected, it is also visible
        /// to derived classes.
        /// </summary>
        protected string _innerPropertyBeingSet;
        /// <summary>
        /// Backing delegates for the public events. Each is null exactly when its event has no
        /// subscribers, which is the condition the add and remove accessors test to hook or unhook
        /// the implementation.
        /// </summary>
        private PopupMeasuringContentSizeHandler _measuringContentSize;
        private OnClosedEventHandler _onClosed;
        private OnPopupEventHandler _onPopup;
        private Synetors.FocusEventHandler _popupGotFocus;
        private Synetors.FocusEventHandler _popupLostFocus;
        private System.Windows.Input.MouseEventHandler _popupMouseEnter;
        private System.Windows.Input.MouseEventHandler _popupMouseLeave;
        #endregion // Private members
        /// <summary>
        /// Called at the end of the constructor, after the implementation has been linked and
        /// subscribed, so Implementation is already set here.
        /// </summary>
        private void OnCreateImplementation()
        {			
            // Points the default style lookup at XamPopup, so the default style keyed by this type
            // is the one used.
            this.DefaultStyleKey = typeof(XamPopup);
            this.SizeChanged += XamPopup_SizeChanged;

			// The grid is created before any template exists and is handed to the implementation's
			// view as its container. OnApplyTemplate later places this same grid inside
			// PART_CONTENT, so it must exist before the template is applied.
			this._contentGrid = new System.Windows.Controls.Grid();
            this.Implementation.View.OnContainerProvided(this._contentGrid);
        }
        /// <summary>
        /// Copies implementation values into the dependency properties, then raises this control's
        /// PropertyChanged. An empty name triggers a full refresh of all twenty properties, and a
        /// known name refreshes just that one. An unknown name matches neither switch and does
        /// nothing.
        /// </summary>
        internal virtual void OnImplementation_PropertyChanged(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                // Read-only properties must be written with SetValue and their private key.
                // Calling SetValue with the public DependencyProperty of a read-only property
                // throws.
                this.SetValue (ActualAmbientShadowColorPropertyKey, this.Implementation.ActualAmbientShadowColor);
                this.SetValue (ActualElevationPropertyKey, this.Implementation.ActualElevation);
                this.SetValue (ActualPenumbraShadowColorPropertyKey, this.Implementation.ActualPenumbraShadowColor);
                this.SetValue (ActualUmbraShadowColorPropertyKey, this.Implementation.ActualUmbraShadowColor);
                // Writable properties use SetCurrentValue, which changes the effective value
                // without replacing a binding or changing the value source. A binding set on
                // AnimationDuration, for example, survives the implementation reporting a new
                // duration.
                this.SetCurrentValue(AnimationDurationProperty, this.Implementation.AnimationDuration);
                this.SetCurrentValue(AnimationEnabledProperty, this.Implementation.AnimationEnabled);
                // The cast converts the implementation's enum back to the public one by underlying
                // number.
                this.SetCurrentValue(AnimationTypeProperty, (PopupAnimationType)this.Implementation.AnimationType);
                this.SetCurrentValue(BackgroundProperty, this.Implementation.Background);
                this.SetCurrentValue(CornerRadiusProperty, this.Implementation.CornerRadius);
                this.SetCurrentValue(DisableHitTestDuringAnimationProperty, this.Implementation.DisableHitTestDuringAnimation);
                this.SetCurrentValue(ElevationProperty, this.Implementation.Elevation);
                this.SetValue (IsClosingPropertyKey, this.Implementation.IsClosing);
                this.SetCurrentValue(IsFocusableProperty, this.Implementation.IsFocusable);
                this.SetCurrentValue(IsHitTestVisibleProperty, this.Implementation.IsHitTestVisible);
                this.SetCurrentValue(IsPointerEnabledProperty, this.Implementation.IsPointerEnabled);
                this.SetValue (IsShowingPropertyKey, this.Implementation.IsShowing);
                this.SetValue (IsShownPropertyKey, this.Implementation.IsShown);
                this.SetCurrentValue(PointerBackgroundProperty, this.Implementation.PointerBackground);
                this.SetCurrentValue(PointerPositionProperty, (PopupPointerPosition)this.Implementation.PointerPosition);
                this.SetCurrentValue(PointerSizeProperty, this.Implementation.PointerSize);
                
            }
            else
            {
                // The case labels are the implementation's property names and must match them
                // exactly, since string switch comparison is case-sensitive. For example,
                // "Elevation" updates only ElevationProperty and leaves ActualElevation to its own
                // notification.
                switch (propertyName)
                {
                        case "ActualAmbientShadowColor":
                            {
                                // Each case reads the current value from the implementation rather
                                // than from the event args, which carry only the name.
                                this.SetValue (ActualAmbientShadowColorPropertyKey, this.Implementation.ActualAmbientShadowColor);
                                break;
                            }
                        case "ActualElevation":
                            {
                                this.SetValue (ActualElevationPropertyKey, this.Implementation.ActualElevation);
                                break;
                            }
                        case "ActualPenumbraShadowColor":
                            {
                                this.SetValue (ActualPenumbraShadowColorPropertyKey, this.Implementation.ActualPenumbraShadowColor);
                                break;
                            }
                        case "ActualUmbraShadowColor":
                            {
                                this.SetValue (ActualUmbraShadowColorPropertyKey, this.Implementation.ActualUmbraShadowColor);
                                break;
                            }
                        case "AnimationDuration":
                            {
                                this.SetCurrentValue(AnimationDurationProperty, this.Implementation.AnimationDuration);
                                break;
                            }
                        case "AnimationEnabled":
                            {
                                this.SetCurrentValue(AnimationEnabledProperty, this.Implementation.AnimationEnabled);
                                break;
                            }
                        case "AnimationType":
                            {
                                this.SetCurrentValue(AnimationTypeProperty, (PopupAnimationType)this.Implementation.AnimationType);
                                break;
                            }
                        case "Background":
                            {
                                this.SetCurrentValue(BackgroundProperty, this.Implementation.Background);
                                break;
                            }
                        case "CornerRadius":
                            {
                                this.SetCurrentValue(CornerRadiusProperty, this.Implementation.CornerRadius);
                                break;
                            }
                        case "DisableHitTestDuringAnimation":
                            {
                                this.SetCurrentValue(DisableHitTestDuringAnimationProperty, this.Implementation.DisableHitTestDuringAnimation);
                                break;
                            }
                        case "Elevation":
                            {
                                this.SetCurrentValue(ElevationProperty, this.Implementation.Elevation);
                                break;
                            }
                        case "IsClosing":
                            {
                                // IsClosing is read-only, so like the Actual properties it is
                                // written with its key instead of SetCurrentValue.
                                this.SetValue (IsClosingPropertyKey, this.Implementation.IsClosing);
                                break;
                            }
                        case "IsFocusable":
                            {
                                this.SetCurrentValue(IsFocusableProperty, this.Implementation.IsFocusable);
                                break;
                            }
                        case "IsHitTestVisible":
                            {
                                this.SetCurrentValue(IsHitTestVisibleProperty, this.Implementation.IsHitTestVisible);
                                break;
                            }
                        case "IsPointerEnabled":
                            {
                                this.SetCurrentValue(IsPointerEnabledProperty, this.Implementation.IsPointerEnabled);
                                break;
                            }
                        case "IsShowing":
                            {
                                this.SetValue (IsShowingPropertyKey, this.Implementation.IsShowing);
                                break;
                            }
                        case "IsShown":
                            {
                                this.SetValue (IsShownPropertyKey, this.Implementation.IsShown);
                                break;
                            }
                        case "PointerBackground":
                            {
                                this.SetCurrentValue(PointerBackgroundProperty, this.Implementation.PointerBackground);
                                break;
                            }
                        case "PointerPosition":
                            {
                                this.SetCurrentValue(PointerPositionProperty, (PopupPointerPosition)this.Implementation.PointerPosition);
                                break;
                            }
                        case "PointerSize":
                            {
                                this.SetCurrentValue(PointerSizeProperty, this.Implementation.PointerSize);
                                break;
                            }
                }
                
            }
            // Notification comes only after the values are updated, so PropertyChanged subscribers
            // that read a property see the new value.
            if (String.IsNullOrEmpty(propertyName))
            {
                // A full refresh is reported as a single PropertyChanged with an empty name, which
                // by INotifyPropertyChanged convention means all properties changed. A null name
                // is normalized to empty here.
                this.OnPropertyChanged(string.Empty);
                return;
            }

            // Only the twenty mirrored names are re-raised. An implementation property not
            // mirrored here produces no PropertyChanged on this control.
            switch (propertyName)
            {
                    case "ActualAmbientShadowColor":
                    case "ActualElevation":
                    case "ActualPenumbraShadowColor":
                    case "ActualUmbraShadowColor":
                    case "AnimationDuration":
                    case "AnimationEnabled":
                    case "AnimationType":
                    case "Background":
                    case "CornerRadius":
                    case "DisableHitTestDuringAnimation":
                    case "Elevation":
                    case "IsClosing":
                    case "IsFocusable":
                    case "IsHitTestVisible":
                    case "IsPointerEnabled":
                    case "IsShowing":
                    case "IsShown":
                    case "PointerBackground":
                    case "PointerPosition":
                    case "PointerSize":
                        {
                            // The same name is passed on. A listener on this control sees
                            // "CornerRadius" exactly when the implementation reported
                            // "CornerRadius" and the dependency property has been updated.
                            this.OnPropertyChanged(propertyName);
                            break;
                        }
            }

        }
        #endregion

        #region SetInnerProperty
        /// <summary>
        /// Runs a setter with propertyName recorded as the property being pushed, so
        /// OnImplementation_PropertyChangedImpl can recognize and drop the implementation's echo.
        /// For example, a binding sets CornerRadius to 8: the callback passes "CornerRadius", the
        /// setter assigns 8 inward, and a PropertyChanged("CornerRadius") raised in response is
        /// ignored. The constraint gives access to _innerPropertyBeingSet.
        /// </summary>
        internal static void SetInnerProperty<T>(T d, object newValue, System.Action<T, object> setter, string propertyName) where T : XamPopup
        {
            // The previous name is saved rather than assumed null because pushes can nest. If the
            // implementation answers one push by reporting a different writable property,
            // SetCurrentValue fires that property's callback. The inner call then stores its own
            // name and afterward hands the outer one back.
            var previous = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;

            try
            {
                // Only a PropertyChanged that the implementation raises synchronously during this
                // call is checked against propertyName; one raised later sees the restored name.
                setter(d, newValue);
            }
            finally
            {
                // Restored in finally so an exception from the setter cannot leave the name set.
                // If it stayed set, every later notification with that name would be dropped.
                d._innerPropertyBeingSet = previous;
            }
        }
        #endregion SetInnerProperty
        #region Public Members
        #region Methods

        /// <summary>
        /// Shows this popup relative to an exclusion rectangle.
        /// </summary>
        /// <param name="popupDirection">The value representing the direction the popup should appear relative to the exclusion rectangle.</param>
        /// <param name="popupAlignment">The value representing how the popup should align along the side of the direction.</param>
        /// <param name="exclusionRect">A <see cref="System.Windows.Rect"/> representing the rectangle that is being used to present the popup.</param>

        public void ShowRelativeToExclusionRect(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
        {
            // Forwards to the implementation with both enums cast by underlying number; the WPF
            // Rect passes through unchanged.
            this.Implementation.ShowRelativeToExclusionRect(exclusionRect, (Synetors.Controls.Layouts.Implementation.PopupDirection)popupDirection, (Synetors.Controls.Layouts.Implementation.PopupAlignment)popupAlignment);
        }

        #endregion // Methods

        #region Events
#region MeasuringContentSize

		/// <summary>
		/// This relay is subscribed to the implementation only while MeasuringContentSize has
		/// subscribers. WidgetUtilities.ToExternalObject turns the implementation's args into an
		/// object, which is cast to the public args type before the protected overload runs.
		/// </summary>
		private void OnMeasuringContentSize(object sender,Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeEventArgs args)
		{
				this.OnMeasuringContentSize((PopupMeasuringContentSizeEventArgs)WidgetUtilities.ToExternalObject(args));
		}
		
		/// <summary>
		/// Called when <see cref="MeasuringContentSize"/> is fired.
		/// </summary>
		/// <param name="e">a PopupMeasuringContentSizeEventArgs object representing the event parameters.</param>
		/// <remarks><p class="body">Fires when a sizing operation has been performed by the <see cref="XamPopup"/></p></remarks>
		
		protected virtual void OnMeasuringContentSize(PopupMeasuringContentSizeEventArgs e)
		{
			  // The delegate is copied to a local before the null check, so a handler removed
			  // between the check and the call cannot leave a null delegate being invoked.
			  PopupMeasuringContentSizeHandler handler = this._measuringContentSize;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //MeasuringContentSize
		#region OnClosed
		
		/// <summary>
		/// Same relay shape as OnMeasuringContentSize: the implementation's args are converted,
		/// then the overridable overload invokes subscribers with this control, not the
		/// implementation, as sender.
		/// </summary>
		private void OnOnClosed(object sender,Synetors.Controls.Layouts.Implementation.OnClosedEventArgs args)
		{
				this.OnOnClosed((OnClosedEventArgs)WidgetUtilities.ToExternalObject(args));
		}
		
		/// <summary>
		/// Called when <see cref="OnClosed"/> is fired.
		/// </summary>
		/// <param name="e">a OnClosedEventArgs object representing the event parameters.</param>
		
		
		protected virtual void OnOnClosed(OnClosedEventArgs e)
		{
			  OnClosedEventHandler handler = this._onClosed;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //OnClosed
		#region OnPopup
		
		/// <summary>
		/// The sender from the implementation is discarded, so subscribers receive this control as
		/// sender.
		/// </summary>
		private void OnOnPopup(object sender,Synetors.Controls.Layouts.Implementation.OnPopupEventArgs args)
		{
				this.OnOnPopup((OnPopupEventArgs)WidgetUtilities.ToExternalObject(args));
		}
		
		/// <summary>
		/// Called when <see cref="OnPopup"/> is fired.
		/// </summary>
		/// <param name="e">a OnPopupEventArgs object representing the event parameters.</param>
		
		
		protected virtual void OnOnPopup(OnPopupEventArgs e)
		{
			  // An override that does not call this base method keeps subscribers from being
			  // notified.
			  OnPopupEventHandler handler = this._onPopup;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //OnPopup
		#region PopupGotFocus
		
		/// <summary>
		/// Focus args need no conversion and are forwarded as received.
		/// </summary>
		private void  OnPopupGotFocus(object sender,Synetors.FocusEventArgs args)
		{
				this.OnPopupGotFocus(args);
		}
		
		/// <summary>
		/// Called when <see cref="PopupGotFocus"/> is fired.
		/// </summary>
		/// <param name="e">a FocusEventArgs object representing the event parameters.</param>
		/// <remarks><p class="body">Fires when the <see cref="XamPopup"/> which has <see cref="IsFocusable"/> 'true' has gotten focus.</p></remarks>
		
		protected virtual void OnPopupGotFocus(Synetors.FocusEventArgs e)
		{
			  Synetors.FocusEventHandler handler = this._popupGotFocus;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //PopupGotFocus
		#region PopupLostFocus
		
		private void  OnPopupLostFocus(object sender,Synetors.FocusEventArgs args)
		{
				this.OnPopupLostFocus(args);
		}
		
		/// <summary>
		/// Called when <see cref="PopupLostFocus"/> is fired.
		/// </summary>
		/// <param name="e">a FocusEventArgs object representing the event parameters.</param>
		/// <remarks><p class="body">Fires when the <see cref="XamPopup"/> which has <see cref="IsFocusable"/> 'true' has lost focus.</p></remarks>
		
		protected virtual void OnPopupLostFocus(Synetors.FocusEventArgs e)
		{
			  Synetors.FocusEventHandler handler = this._popupLostFocus;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //PopupLostFocus
		#region PopupMouseEnter
		
		/// <summary>
		/// Mouse args are forwarded unchanged; only the sender is replaced by this control.
		/// </summary>
		private void  OnPopupMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
				this.OnPopupMouseEnter(e);
		}
		
		/// <summary>
		/// Called when <see cref="PopupMouseEnter"/> is fired.
		/// </summary>
		/// <param name="e">a MouseEventArgs object representing the event parameters.</param>
		/// <remarks><p class="body">Fires when the mouse enters the <see cref="XamPopup"/> with the <see cref="IsHitTestVisible"/> 'true' and <see cref="IsHitTestVisible"/> 'true'.</p></remarks>
		
		protected virtual void OnPopupMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
			  System.Windows.Input.MouseEventHandler handler = this._popupMouseEnter;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //PopupMouseEnter
		#region PopupMouseLeave
		
		private void  OnPopupMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
				this.OnPopupMouseLeave(e);
		}
		
		/// <summary>
		/// Called when <see cref="PopupMouseLeave"/> is fired.
		/// </summary>
		/// <param name="e">a MouseEventArgs object representing the event parameters.</param>
		/// <remarks><p class="body">Fires when the mouse leaves the <see cref="XamPopup"/> with the <see cref="IsHitTestVisible"/> 'true' and <see cref="IsHitTestVisible"/> 'true'.</p></remarks>
		
		protected virtual void OnPopupMouseLeave(System.Windows.Input.MouseEventArgs e)
		{
			  // The backing delegate is copied for the same reason as in OnMeasuringContentSize.
			  System.Windows.Input.MouseEventHandler handler = this._popupMouseLeave;
			  if(handler != null)
				handler(this, e);
		}		
		#endregion //PopupMouseLeave
#region INotifyPropertyChanged members

		
		/// <summary>
		/// Called when <see cref="PropertyChanged"/> is fired.
		/// </summary>
		/// <param name="propertyName">the string representing the name of the changed property.</param>
		
		
		protected virtual void OnPropertyChanged(string propertyName)
		{
			  // Raised only when a subscriber exists. Within this class it is called from
			  // OnImplementation_PropertyChanged, after the dependency properties have been
			  // updated.
			  if (null != PropertyChanged)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
#endregion //INotifyPropertyChanged members
		#endregion // Events
		#endregion // Public Members
		#endregion // Methods
    }
}
