/*
 * Holds the popup's model: its appearance and behaviour settings, its change notifications, and
 * its show and close transitions, with an IPopupView doing the actual rendering. Every property
 * setter goes through OnPropertyChanged, which tells listeners and then lets
 * PropertyUpdatedOverride push the change to the view. A show runs from
 * ShowRelativeToExclusionRect or ShowRelativeToTarget to ShowHelper, then PrepareForPopup, which
 * stores the anchor, direction, alignment and popupRect, and then ShowHideHelper, which either
 * applies the end state at once or plays a GrowShrink or FadeInOutSlide key-frame animation. The
 * animation geometry is read from the view's content size and from the stored popupRect, so
 * PrepareForPopup must run before any animation is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Synetors.Controls.Layouts.Implementation;
using Synetors.Controls.Layouts.ExportData;

namespace Synetors.Controls.Layouts.Implementation
{
	partial class Popup
	{
		#region Private Members
		/// <summary>
		/// Each name constant is both the key passed to OnPropertyChanged and a case label in
		/// PropertyUpdatedOverride, so a renamed constant silently stops the matching view update.
		/// </summary>
		internal const string IsFocusablePropertyName = "IsFocusable";
		private bool _isFocusable = false;

		internal const string AnimationDurationPropertyName = "AnimationDuration";
		/// <summary>
		/// Passed unchanged as the Duration of both key-frame timings, so showing and closing take
		/// the same time.
		/// </summary>
		private int animationDuration = 50;

		internal const string AnimationEnabledPropertyName = "AnimationEnabled";
		private bool animationEnabled = true;

		internal const string AnimationTypePropertyName = "AnimationType";
		/// <summary>
		/// CreateAnimation also falls back to GrowShrink for any type value it does not match.
		/// </summary>
		private PopupAnimationType _animationType = PopupAnimationType.GrowShrink;

		internal const string ElevationPropertyName = "Elevation";
		/// <summary>
		/// -1 means no explicit elevation: when Elevation changes, PropertyUpdatedOverride maps -1
		/// to DefaultElevation before storing ActualElevation.
		/// </summary>
		private int _Elevation = -1;

		internal const string ActualElevationPropertyName = "ActualElevation";
		/// <summary>
		/// Starts at DefaultElevation, the same value Elevation -1 resolves to, so an untouched
		/// popup is already consistent.
		/// </summary>
		private int _actualElevation = DefaultElevation;
		/// <summary>
		/// Read only when Elevation changes; a popup whose ActualElevation was already resolved
		/// keeps it until its Elevation is set to a different value.
		/// </summary>
		internal static int DefaultElevation = 2;

		internal const string IsShownPropertyName = "IsShown";
		/// <summary>
		/// Set to the requested state at the very start of ShowHideHelper, before any animation
		/// runs; the IsShown notification is raised only once that state has been applied.
		/// </summary>
		private bool isShown = false;

		internal const string ActualUmbraShadowColorPropertyName = "ActualUmbraShadowColor";
		private Brush _actualUmbraShadowColor = DefaultUmbraShadowColor;
		/// <summary>
		/// The three shadow layers default to black at alpha 66, 30 and 20, and these statics seed
		/// the matching Actual*ShadowColor fields above.
		/// </summary>
		internal static Brush DefaultUmbraShadowColor = BrushUtil.FromArgb(66, 0, 0, 0);

		internal const string ActualPenumbraShadowColorPropertyName = "ActualPenumbraShadowColor";
		private Brush _actualPenumbraShadowColor = DefaultPenumbraShadowColor;
		internal static Brush DefaultPenumbraShadowColor = BrushUtil.FromArgb(30, 0, 0, 0);

		internal const string ActualAmbientShadowColorPropertyName = "ActualAmbientShadowColor";
		private Brush _actualAmbientShadowColor = DefaultAmbientShadowColor;
		internal static Brush DefaultAmbientShadowColor = BrushUtil.FromArgb(20, 0, 0, 0);

		internal const string BackgroundPropertyName = "Background";
		private System.Windows.Media.Brush _background;

		internal const string CornerRadiusPropertyName = "CornerRadius";
		private double _cornerRadius;

		internal const string IsHitTestVisiblePropertyName = "IsHitTestVisible";
		private bool _isHitTestVisible = true;

		internal const string DisableHitTestDuringAnimationPropertyName = "DisableHitTestDuringAnimation";
		private bool _disableHitTestDuringAnimation;

		internal const string IsPointerEnabledPropertyName = "IsPointerEnabled";
		private bool _isPointerEnabled;

		internal const string PointerPositionPropertyName = "PointerPosition";
		private PopupPointerPosition _pointerPosition = PopupPointerPosition.Auto;

		internal const string PointerBackgroundPropertyName = "PointerBackground";
		private System.Windows.Media.Brush _pointerBackground;

		internal const string PointerSizePropertyName = "PointerSize";
		private double _pointerSize = 20;

		internal const string IsShowingPropertyName = "IsShowing";
		/// <summary>
		/// _isShowing and _isClosing are opposite while a transition runs and are both cleared when
		/// ShowHideHelper finishes, whether animated or not.
		/// </summary>
		private bool _isShowing = false;

		internal const string IsClosingPropertyName = "IsClosing";
		private bool _isClosing = false;

		/// <summary>
		/// Holds the current or last animation; it stays null until the first animated show or
		/// close, and IsAnimationInProgress treats null as not running.
		/// </summary>
		private PopupAnimation _popupAnimation;
		#endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Popup"/> class.
        /// </summary>
        public Popup()
        {
			// Runs on every construction, before the view is created.
			NativeUICoreFactory.Register();
            
            // View is assigned before InitializeModel, because any property the view sets on the
            // model during initialisation reaches PropertyUpdatedOverride, which dereferences
            // this.View.
            PopupView view = this.CreateView();
            this.View = view;
            view.InitializeModel(this);
        } // Popup
        #endregion // Constructor

		#region Events

		/// <summary>
		/// Occurs after the popup has been closed.
		/// </summary>
		[XamWidget]
		[WpfWidget]
		[UwpWidget]
		[WpfWidgetNamespace("Synetors.Controls.Layouts")]
		internal delegate void OnClosedEventHandler(object sender, OnClosedEventArgs args);
		
		/// <summary>
		/// Occurs when the popup has been opened.
		/// </summary>
		[XamWidget]
		[WpfWidget]
		[UwpWidget]
		[WpfWidgetNamespace("Synetors.Controls.Layouts")]
		internal delegate void OnPopupEventHandler(object sender, OnPopupEventArgs args);

		#endregion

		#region Event Properties
		/// <summary>
		/// Occurs after the popup has been closed.
		/// </summary>
		public event OnClosedEventHandler OnClosed;

		/// <summary>
		/// Occurs when the popup has been opened.
		/// </summary>
		public event OnPopupEventHandler OnPopup;

		#endregion // Event Properties

        #region INotifyPropertyChanged members
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called when a property has been modified.
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
        /// <param name="oldValue">The old value</param>
        /// <param name="newValue">The new value</param>
        protected void OnPropertyChanged( string propertyName, object oldValue, object newValue )
        {
            // Listeners get only the property name; the old and new values go to
            // PropertyUpdatedOverride alone, which runs after the listeners have been told.
            if ( this.PropertyChanged != null )
            {
                this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
            }

			// Runs whether or not anyone subscribed, so view updates never depend on an outside
			// listener.
			this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        } // OnPropertyChanged
        #endregion // INotifyPropertyChanged members

		#region Public Events

		/// <summary>
		/// Occurs when the mouse cursor enters the bounds of the popup.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public event MouseEventHandler PopupMouseEnter;

		/// <summary>
		/// Occurs when the mouse cursor leaves the bounds of the popup.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public event MouseEventHandler PopupMouseLeave;

		/// <summary>
		/// Occurs when the popup got focus.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public event FocusEventHandler PopupGotFocus;

		/// <summary>
		/// Occurs when the popup lost focus.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public event FocusEventHandler PopupLostFocus;

		#endregion // Public Events

		#region Internal Events
		/// <summary>
		/// Called when the popup mouse cursor enters its bounds.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="timestamp"></param>
		internal void OnMouseEnter(MouseDevice device, int timestamp)
		{
			if (this.PopupMouseEnter != null)
			{
				// A new MouseEventArgs is built on each call from the device and timestamp the
				// view passes in.
				this.PopupMouseEnter(this, new MouseEventArgs(device, timestamp));
			}
		}

		/// <summary>
		/// Called when the popup mouse cursor leaves its bounds.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="timestamp"></param>
		internal void OnMouseLeave(MouseDevice device, int timestamp)
		{
			if (this.PopupMouseLeave != null)
			{
				this.PopupMouseLeave(this, new MouseEventArgs(device, timestamp));
			}
		}

		/// <summary>
		/// Called when the popup got focus.
		/// </summary>
		internal void OnGotFocus()
		{
			if (this.PopupGotFocus != null)
			{
				this.PopupGotFocus(this, new FocusEventArgs());
			}
		}

		/// <summary>
		/// Called when the popup lost focus.
		/// </summary>
		internal void OnLostFocus(object lostFocusTo, object fromTarget)
		{
			if (this.PopupLostFocus != null)
			{
				// Target is where focus went and FromTarget where it came from, exactly as the
				// caller supplied them.
				this.PopupLostFocus(this, new FocusEventArgs() { Target = lostFocusTo, FromTarget = fromTarget });
			}
		}
		#endregion // Internal Events

		#region Properties

		#region View 
		/// <summary>
		/// Gets or sets the <see cref="IPopupView"/> Control.
		/// </summary>
		protected internal IPopupView View
		{
			// Set once in the constructor; every view-facing member below uses it without a null
			// check.
			get;
			set;
		} // View
		#endregion // View

		#region IsFocusable

		/// <summary>
		/// Gets or sets whether the popup can receive focus.
		/// </summary>
		/// <seealso cref="IsFocusableProperty" />
		public bool IsFocusable
		{
			get
			{
				return this._isFocusable;
			}
			set
			{
				// Store first and compare after: notification happens only on a real change, and
				// both listeners and PropertyUpdatedOverride already see the new value in the
				// field.
				bool oldValue = this._isFocusable;
				this._isFocusable = value;
				if (oldValue != this._isFocusable)
				{
					this.OnPropertyChanged(Popup.IsFocusablePropertyName, oldValue, this._isFocusable);
				}
			}
		}

		#endregion // IsFocusable

		#region AnimationDuration

		/// <summary>
		/// Gets or sets how long the popup should play the animation while being shown or closed.
		/// </summary>
		/// <seealso cref="AnimationDurationProperty" />
		public int AnimationDuration
		{
			get
			{
				return this.animationDuration;
			}
			set
			{
				int oldValue = this.animationDuration;
				this.animationDuration = value;
				if (oldValue != this.animationDuration)
				{
					// No case in PropertyUpdatedOverride handles this; the new duration takes
					// effect only when the next animation's timing is created.
					this.OnPropertyChanged(Popup.AnimationDurationPropertyName, oldValue, value);
				}
			}
		}

		#endregion // AnimationDuration

		#region AnimationEnabled

		/// <summary>
		/// Gets or sets whether the animation for the popup will be played when it starts being shown or closed.
		/// </summary>
		/// <seealso cref="AnimationEnabledProperty" />
		public bool AnimationEnabled
		{
			get
			{
				return animationEnabled;
			}
			set
			{
				bool oldValue = this.animationEnabled;
				this.animationEnabled = value;
				if (oldValue != this.animationEnabled)
				{
					// The view is updated through PropertyUpdatedOverride, which cancels a running
					// animation when this turns false.
					this.OnPropertyChanged(Popup.AnimationEnabledPropertyName, oldValue, value);
				}
			}
		}

		#endregion // AnimationEnabled

		#region AnimationType

		/// <summary>
		/// Gets or sets the AnimationType.
		/// </summary>
		/// <seealso cref="AnimationTypeProperty" />
		public PopupAnimationType AnimationType
		{
			get
			{
				return this._animationType;
			}
			set
			{
				PopupAnimationType oldValue = this._animationType;
				this._animationType = value;
				if (oldValue != this._animationType)
				{
					// Only listeners are told; the type is read when the next animation is built
					// and again when a canceled one is finished.
					this.OnPropertyChanged(Popup.AnimationTypePropertyName, oldValue, this._animationType);
				}
			}
		}

		#endregion // AnimationType

		#region Elevation

		/// <summary>
		/// Gets or sets the Elevation.
		/// </summary>
		/// <seealso cref="ElevationProperty" />
		public int Elevation
		{
			get
			{
				return this._Elevation;
			}
			set
			{
				int oldValue = this._Elevation;
				this._Elevation = value;
				if (oldValue != this._Elevation)
				{
					// Leads PropertyUpdatedOverride to recompute ActualElevation, which raises its
					// own change and refreshes the view; for example, setting 5 gives
					// ActualElevation 5 and setting -1 gives 2.
					this.OnPropertyChanged(Popup.ElevationPropertyName, oldValue, value);
				}
			}
		}

		#endregion // Elevation

		#region ActualElevation

		/// <summary>
		/// Gets actual elevation of presenter
		/// </summary>
		public int ActualElevation
		{
			get
			{
				return this._actualElevation;
			}

			// In this file only PropertyUpdatedOverride's Elevation case assigns this.
			internal set
			{
				int oldValue = this._actualElevation;
				this._actualElevation = value;
				if (oldValue != this._actualElevation)
				{
					this.OnPropertyChanged(Popup.ActualElevationPropertyName, oldValue, value);
				}
			}
		}

		#endregion // ActualElevation

		#region IsShown

		/// <summary>
		/// Gets a value indicating whether the popup is currently open.
		/// </summary>
		public bool IsShown
		{
			get
			{
				// IsShown has no setter; the field changes only inside ShowHelper and
				// ShowHideHelper.
				return this.isShown;
			}
		}

		#endregion // IsShown

		#region ActualUmbraShadowColor

		/// <summary>
		/// Returns the actual umbra shadow color.
		/// </summary>
		public System.Windows.Media.Brush ActualUmbraShadowColor
		{
			get
			{
				return _actualUmbraShadowColor;
			}
			// Each of the three shadow-colour setters triggers View.VerifyUI through
			// PropertyUpdatedOverride on a real change.
			internal set
			{
				Brush oldValue = this._actualUmbraShadowColor;
				this._actualUmbraShadowColor = value;
				if (oldValue != this._actualUmbraShadowColor)
				{
					this.OnPropertyChanged(Popup.ActualUmbraShadowColorPropertyName, oldValue, value);
				}
			}
		}

		#endregion // ActualUmbraShadowColor

		#region ActualPenumbraShadowColor

		/// <summary>
		/// Returns the actual penumbra shadow color.
		/// </summary>
		public System.Windows.Media.Brush ActualPenumbraShadowColor
		{
			get
			{
				return _actualPenumbraShadowColor;
			}
			internal set
			{
				Brush oldValue = this._actualPenumbraShadowColor;
				this._actualPenumbraShadowColor = value;
				if (oldValue != this._actualPenumbraShadowColor)
				{
					this.OnPropertyChanged(Popup.ActualPenumbraShadowColorPropertyName, oldValue, value);
				}
			}
		}

		#endregion // ActualPenumbraShadowColor

		#region ActualAmbientShadowColor

		/// <summary>
		/// Returns the actual ambient shadow color.
		/// </summary>
		public System.Windows.Media.Brush ActualAmbientShadowColor
		{
			get
			{
				return _actualAmbientShadowColor;
			}
			internal set
			{
				Brush oldValue = this._actualAmbientShadowColor;
				this._actualAmbientShadowColor = value;
				if (oldValue != this._actualAmbientShadowColor)
				{
					this.OnPropertyChanged(Popup.ActualAmbientShadowColorPropertyName, oldValue, value);
				}
			}
		}

		#endregion // ActualAmbientShadowColor

		#region Background

		/// <summary>
		/// Gets or sets the Background.
		/// </summary>
		/// <seealso cref="BackgroundProperty" />
		public System.Windows.Media.Brush Background
		{
			get
			{
				return this._background;
			}
			set
			{
				Brush oldValue = this._background;
				this._background = value;
				if (oldValue != this._background)
				{
					this.OnPropertyChanged(Popup.BackgroundPropertyName, oldValue, this._background);
				}
			}
		}

		#endregion // Background

		#region CornerRadius

		/// <summary>
		/// Gets or sets the CornerRadius.
		/// </summary>
		/// <seealso cref="CornerRadiusProperty" />
		public double CornerRadius
		{
			get
			{
				return this._cornerRadius;
			}
			set
			{
				double oldValue = this._cornerRadius;
				this._cornerRadius = value;
				// Doubles are compared with !=, so assigning NaN again still counts as a change,
				// since NaN never equals itself.
				if (oldValue != this._cornerRadius)
				{
					this.OnPropertyChanged(Popup.CornerRadiusPropertyName, oldValue, this._cornerRadius);
				}
			}
		}

		#endregion // CornerRadius

		#region IsHitTestVisible

		/// <summary>
		/// Gets or sets whether the popup is hit test visible.
		/// </summary>
		/// <seealso cref="IsHitTestVisibleProperty" />
		public bool IsHitTestVisible
		{
			get
			{
				return this._isHitTestVisible;
			}
			set
			{
				bool oldValue = this._isHitTestVisible;
				this._isHitTestVisible = value;
				if (oldValue != this._isHitTestVisible)
				{
					// PropertyUpdatedOverride passes the new value straight to
					// View.SetIsHitTestVisible.
					this.OnPropertyChanged(Popup.IsHitTestVisiblePropertyName, oldValue, this._isHitTestVisible);
				}
			}
		}

		#endregion // IsHitTestVisible

		#region DisableHitTestDuringAnimation

		/// <summary>
		/// Gets or sets whether hit test is enabled during an animation.
		/// </summary>
		/// <seealso cref="DisableHitTestDuringAnimationProperty" />
		public bool DisableHitTestDuringAnimation
		{
			get
			{
				return this._disableHitTestDuringAnimation;
			}
			set
			{
				bool oldValue = this._disableHitTestDuringAnimation;
				this._disableHitTestDuringAnimation = value;
				if (oldValue != this._disableHitTestDuringAnimation)
				{
					// No case in PropertyUpdatedOverride reacts to this, so a change only notifies
					// listeners.
					this.OnPropertyChanged(Popup.DisableHitTestDuringAnimationPropertyName, oldValue, this._disableHitTestDuringAnimation);
				}
			}
		}

		#endregion // DisableHitTestDuringAnimation

		#region IsPointerEnabled

		/// <summary>
		/// Gets or sets a value indicating whether the pointer should be shown.
		/// </summary>
		public bool IsPointerEnabled
		{
			get
			{
				return this._isPointerEnabled;
			}
			set
			{
				bool oldValue = this._isPointerEnabled;
				this._isPointerEnabled = value;
				if (oldValue != this._isPointerEnabled)
				{
					// Like the other pointer settings, no case in PropertyUpdatedOverride handles
					// this, so a change only notifies listeners.
					this.OnPropertyChanged(Popup.IsPointerEnabledPropertyName, oldValue, this._isPointerEnabled);
				}
			}
		}

		#endregion // IsPointerEnabled

		#region PointerPosition

		/// <summary>
		/// Gets or sets the position of the pointer.
		/// </summary>
		public PopupPointerPosition PointerPosition
		{
			get
			{
				return this._pointerPosition;
			}
			set
			{
				PopupPointerPosition oldValue = this._pointerPosition;
				this._pointerPosition = value;
				if (oldValue != this._pointerPosition)
				{
					this.OnPropertyChanged(Popup.PointerPositionPropertyName, oldValue, this._pointerPosition);
				}
			}
		}

		#endregion // PointerPosition

		#region PointerBackground

		/// <summary>
		/// Gets or sets the PointerBackground.
		/// </summary>
		/// <seealso cref="PointerBackgroundProperty" />
		public System.Windows.Media.Brush PointerBackground
		{
			get
			{
				return this._pointerBackground;
			}
			set
			{
				Brush oldValue = this._pointerBackground;
				this._pointerBackground = value;
				if (oldValue != this._pointerBackground)
				{
					this.OnPropertyChanged(Popup.PointerBackgroundPropertyName, oldValue, this._pointerBackground);
				}
			}
		}

		#endregion // PointerBackground

		#region PointerSize

		/// <summary>
		/// Gets or sets the PointerSize.
		/// </summary>
		/// <seealso cref="PointerSizeProperty" />
		public double PointerSize
		{
			get
			{
				return this._pointerSize;
			}
			set
			{
				double oldValue = this._pointerSize;
				this._pointerSize = value;
				if (oldValue != this._pointerSize)
				{
					this.OnPropertyChanged(Popup.PointerSizePropertyName, oldValue, this._pointerSize);
				}
			}
		}

		#endregion // PointerSize

		#region IsShowing

		/// <summary>
		/// Returns true if <see cref="Popup"/> is currently showing.
		/// </summary>
		public bool IsShowing
		{
			get
			{
				return this._isShowing;
			}
			private set
			{
				// Unlike the public settings, IsShowing and IsClosing change silently and raise no
				// PropertyChanged.
				this._isShowing = value;
			}
		}

		#endregion // IsShowing

		#region IsClosing

		/// <summary>
		/// Returns true if <see cref="Popup"/> is currently closing.
		/// </summary>
		public bool IsClosing
		{
			get
			{
				return this._isClosing;
			}
			private set
			{
				this._isClosing = value;
			}
		}

		#endregion // IsClosing
		#endregion // Properties

		#region CreateView

		/// <summary>
		/// Creates the view for <see cref="Popup"/>
		/// </summary>
		protected PopupView CreateView()
		{
			// Returns a new PopupView on each call; the constructor calls it once and keeps the
			// result as View.
			return new PopupView();
		} // CreateView

		#endregion // CreateView

		#region PropertyUpdatedOverride
		/// <summary>
		/// Called in response to a property changing, allowing you to 
		/// query properties and update the view as needed.
		/// </summary>
		protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
            {
				// Reached when a show or close has been applied, and also when ShowHelper hides an
				// already-shown popup before showing it again; a false value takes the popup off
				// the page and drops the stored target.
				case IsShownPropertyName:
					if (!this.IsShown)
					{
						this.View.RemovePopupFomPage();
						_target = null;
					}
					break;
				case ElevationPropertyName:
					// Resolves the sentinel: Elevation -1 gives DefaultElevation (2), and any
					// other value passes through, e.g. 8 gives 8.
					this.ActualElevation = this.Elevation == -1 ? DefaultElevation : this.Elevation;
					break;
				case ActualElevationPropertyName:
					// Reached through the Elevation case above when the resolved value differs, so
					// Elevation edits end in a UI refresh.
					this.View.VerifyUI();
					break;
				case BackgroundPropertyName:
				case CornerRadiusPropertyName:
				case ActualUmbraShadowColorPropertyName:
				case ActualPenumbraShadowColorPropertyName:
				case ActualAmbientShadowColorPropertyName:
					View.VerifyUI();
					break;
				case AnimationEnabledPropertyName:
					if (!AnimationEnabled)
					{
						// Turning animation off mid-transition cancels the running one; turning it
						// back on does nothing until the next show or close.
						CancelAnimationIfNeeded();
					}
					break;
				case IsHitTestVisiblePropertyName:
					View.SetIsHitTestVisible(IsHitTestVisible);
					break;
				case IsFocusablePropertyName:
					View.SetIsFocusable(IsFocusable);
					break;

			} // switch
		} // PropertyUpdatedOverride
		#endregion //PropertyUpdatedOverride

		#region Animation 

		internal void CancelAnimationIfNeeded()
		{
			// Does nothing when no animation exists or the last one has finished.
			if (IsAnimationInProgress())
			{
				_popupAnimation.Cancel();
			}
		}

		private IKeyFrameAnimation CreateInnerAnimation(bool popup)
		{
			// Builds a two-frame Transform animation that slides the content vertically; for
			// content 200 high, showing goes from Y -200 to 0 and closing from 0 to -200.
			var ai = GetInnerAnimationInfo(popup);
			var timing = popup ? CreateExpandAnimationTiming() : CreateCollapseAnimationTiming();
			var effect = View.CreateInnerAnimationEffect(timing);

			var frame0Props = new List<AnimationKeyFrameProperty>();
			var frame1Props = new List<AnimationKeyFrameProperty>();

			// A separate TranslateTransform for each frame, so the two key frames hold distinct
			// values.
			var initialTranslate = new System.Windows.Media.TranslateTransform();
			initialTranslate.Y = ai.InitialY;
			var targetTranslate = new System.Windows.Media.TranslateTransform();
			targetTranslate.Y = ai.TargetY;

			var prop0 = new AnimationKeyFrameProperty(UIElementPropertyId.Transform, initialTranslate);
			var prop1 = new AnimationKeyFrameProperty(UIElementPropertyId.Transform, targetTranslate);

			frame0Props.Add(prop0);
			frame1Props.Add(prop1);

			effect.AddFrame(frame0Props.ToArray());
			effect.AddFrame(frame1Props.ToArray());

			return KeyFrameAnimationFactory.Instance.CreateAnimation(effect);
		}

		private IKeyFrameAnimation[] CreateOuterAnimation(bool popup)
		{
			var result = new List<IKeyFrameAnimation>();

			var oi = GetOuterAnimationInfo(popup);
			// The view learns the final height before any effect is created; when closing this is
			// 0.
			View.AnimationStarted(oi.TargetHeight);
			var timing = popup ? CreateExpandAnimationTiming() : CreateCollapseAnimationTiming();
			var effect = View.CreateOuterAnimationEffect(timing);

			var frame0Props = new List<AnimationKeyFrameProperty>();
			var frame1Props = new List<AnimationKeyFrameProperty>();

			// Heights are cast to double for the key-frame values; with content 200 high, showing
			// runs 0 to 200 and closing 200 to 0.
			var prop0 = new AnimationKeyFrameProperty(UIElementPropertyId.Height, (double)oi.InitialHeight);
			var prop1 = new AnimationKeyFrameProperty(UIElementPropertyId.Height, (double)oi.TargetHeight);

			frame0Props.Add(prop0);
			frame1Props.Add(prop1);

			effect.AddFrame(frame0Props.ToArray());
			effect.AddFrame(frame1Props.ToArray());

			result.Add(KeyFrameAnimationFactory.Instance.CreateAnimation(effect));

			// For Up the popup grows upward, so a second animation moves its top edge while the
			// height grows, keeping the bottom edge in place; with popupRect Top 100 and Bottom
			// 300, showing moves Top from 300 to 100.
			if (lastPopupDirection == PopupDirection.Up)
			{
				var initialTop = oi.InitialTop;
				var targetTop = oi.TargetTop;
				var popupEffect = View.CreateEffectForPopup(timing);
				var popupFrame0Props = new List<AnimationKeyFrameProperty>();
				var popupFrame1Props = new List<AnimationKeyFrameProperty>();

				var popupProp0 = new AnimationKeyFrameProperty(UIElementPropertyId.Top, initialTop);
				var popupProp1 = new AnimationKeyFrameProperty(UIElementPropertyId.Top, targetTop);

				popupFrame0Props.Add(popupProp0);
				popupFrame1Props.Add(popupProp1);

				popupEffect.AddFrame(popupFrame0Props.ToArray());
				popupEffect.AddFrame(popupFrame1Props.ToArray());

				result.Add(KeyFrameAnimationFactory.Instance.CreateAnimation(popupEffect));
			}

			return result.ToArray();
		}

		private AnimationKeyFrameEffectTiming CreateCollapseAnimationTiming()
		{
			// Same settings as CreateExpandAnimationTiming: linear easing over AnimationDuration.
			return new AnimationKeyFrameEffectTiming()
			{
				Duration = AnimationDuration,
				Easing = KeyFrameEffectEasing.Linear
			};
		}

		private AnimationKeyFrameEffectTiming CreateExpandAnimationTiming()
		{
			return new AnimationKeyFrameEffectTiming()
			{
				Duration = AnimationDuration,
				Easing = KeyFrameEffectEasing.Linear
			};
		}

		private void EnsureAnimations()
		{
			// Lets the view set up its animation factory; ShowHideHelper calls it before each new
			// animation is created.
			View.EnsureAnimationFactory();
		}

		private InnerAnimationInfo GetInnerAnimationInfo(bool popup)
		{
			int targetHeight;
			int initialY;
			int targetY;

			var contentSize = View.ContentAreaSize;
			// The content height is truncated to int, and 500 is used whenever the view reports no
			// positive height.
			targetHeight = (int)contentSize.Height;
			if (targetHeight <= 0)
			{
				targetHeight = 500;
			}

			// Showing starts the content one full height above its resting place, e.g. -200 for
			// 200 high content, and ends at 0; closing reverses this.
			initialY = popup ? -targetHeight : 0;
			targetY = popup ? 0 : -targetHeight;

			// For Up the content is not slid at all; the movement comes from the outer Top
			// animation instead.
			if (lastPopupDirection == PopupDirection.Up)
			{
				initialY = 0;
				targetY = 0;
			}

			return new InnerAnimationInfo()
			{
				InitialY = initialY,
				TargetY = targetY
			};
		}

		/// <summary>
		/// Start and end vertical offsets of the inner content transform, in whole units.
		/// </summary>
		internal struct InnerAnimationInfo
		{
			public int InitialY { get; set; }
			public int TargetY { get; set; }
		}

		/// <summary>
		/// Heights come from the content size, with the same 500 fallback, and positions come from
		/// popupRect, which PrepareForPopup, NotifyContentSizeChanged and
		/// NotifyExclusionRectChanged keep current.
		/// </summary>
		private OuterAnimationInfo GetOuterAnimationInfo(bool popup)
		{
			int targetHeight;
			int initialHeight;
			double initialTop, targetTop, initialLeft, targetLeft;

			var contentSize = View.ContentAreaSize;
			targetHeight = (int)contentSize.Height;
			if (targetHeight <= 0)
			{
				targetHeight = 500;
			}

			// With content 200 high, showing yields 0 to 200 and closing 200 to 0.
			initialHeight = popup ? 0 : targetHeight;
			targetHeight = popup ? targetHeight : 0;


			initialTop = popupRect.Top;
			targetTop = popupRect.Top;
			initialLeft = popupRect.Left;
			targetLeft = initialLeft;

			switch(lastPopupDirection)
			{
				
				case PopupDirection.Up:
					// Up example with Top 100 and Bottom 300: showing moves Top from 300 to 100,
					// and closing moves it from 100 to 300.
					initialTop = popup ? popupRect.Bottom : popupRect.Top;
					targetTop = popup ? popupRect.Top : popupRect.Bottom;
					initialLeft = popupRect.Left;
					targetLeft = initialLeft;
					break;

				case PopupDirection.Down:
					// Down, Left and Right repeat the defaults set above, so only Up changes the
					// positions; for these the height alone animates.
					initialTop = popupRect.Top;
					targetTop = popupRect.Top;
					initialLeft = popupRect.Left;
					targetLeft = initialLeft;
					break;

				case PopupDirection.Left:
				case PopupDirection.Right:
					initialTop = popupRect.Top;
					targetTop = initialTop;
					initialLeft = popupRect.Left;
					targetLeft = initialLeft;
					break;
			}

			return new OuterAnimationInfo()
			{
				InitialHeight = initialHeight,
				TargetHeight = targetHeight,
				InitialTop = initialTop,
				TargetTop = targetTop,
				InitialLeft = initialLeft,
				TargetLeft = targetLeft
			};
		}

		/// <summary>
		/// Start and end height, top and left used by both animation types and by the cancel paths.
		/// </summary>
		internal struct OuterAnimationInfo
		{
			public int InitialHeight { get; set; }
			public int TargetHeight { get; set; }
			public double InitialTop { get; set; }
			public double TargetTop { get; set; }

			public double InitialLeft { get; set; }
			public double TargetLeft { get; set; }

			public double InitialOpacity { get; set; }
			public double TargetOpacity { get; set; }

		}

		internal bool IsAnimationInProgress()
		{
			// A popup that has never animated counts as not animating.
			if (_popupAnimation == null)
			{
				return false;
			}

			return _popupAnimation.InProgress;
		}
		#endregion

		#region Internal methods

		internal void NotifyContentSizeChanged()
		{
			// The view is told first, then popupRect is recomputed from the stored direction and
			// alignment, but only while shown.
			View.NotifyContentSizeChanged();

			if (IsShown)
			{
				// A target, when one is stored, takes precedence over the exclusion rect.
				if (Target != null)
				{
					popupRect = View.InitializePopupRect(Target, lastPopupDirection, lastPopupAlignment);
				}
				else
				{
					popupRect = View.InitializePopupRect(_exclusionRect, lastPopupDirection, lastPopupAlignment);
				}
			}
		}

		private void PrepareForPopup(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			// Stores the anchor, direction and alignment that later re-layouts and the animation
			// builders read back.
			_exclusionRect = exclusionRect;
			lastPopupDirection = popupDirection;
			lastPopupAlignment = popupAlignment;
			// The pointer offset is reset to 0 on every show.
			lastPointerOffset = 0.0;

			// The view is prepared for the show animation before popupRect is computed from it.
			View.PrepareForShowAnimation();
			popupRect = View.InitializePopupRect(exclusionRect, popupDirection, popupAlignment);
		}

		private void PrepareForPopup(object target, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			// Stores the target that NotifyContentSizeChanged later prefers over the exclusion
			// rect.
			_target = target;
			lastPopupDirection = popupDirection;
			lastPopupAlignment = popupAlignment;
			lastPointerOffset = 0.0;

			View.PrepareForShowAnimation();
			popupRect = View.InitializePopupRect(target, popupDirection, popupAlignment);
		}

		private void ShowHelper(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			// Showing an already-shown popup first marks it hidden and raises IsShown, which
			// removes it from the page, before the new show starts.
			if (this.isShown)
			{
				this.isShown = false;
				this.OnPropertyChanged(Popup.IsShownPropertyName, true, this.isShown);
			}

			this.PrepareForPopup(exclusionRect, popupDirection, popupAlignment);
			this.ShowHideHelper(true);
		}

		private void ShowHelper(object target, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			if (this.isShown)
			{
				this.isShown = false;
				this.OnPropertyChanged(Popup.IsShownPropertyName, true, this.isShown);
			}

			// Must come after the hide above, because the IsShown handler clears _target and this
			// call stores the new one.
			this.PrepareForPopup(target, popupDirection, popupAlignment);
			this.ShowHideHelper(true);
		}
		
		private void ShowHideHelper(bool show)
		{
			// oldValue is captured before the change and is the old value reported when the
			// transition completes.
			bool oldValue = this.isShown;
			this.isShown = show;
			// Both flags change even when a running animation is only reversed, so they always
			// match the most recent request.
			this.IsShowing = show;
			this.IsClosing = !show;

			// Without animation the end state is applied at once: AnimationEnded gets the final
			// geometry, then IsShown is raised, then OnPopup or OnClosed, then both flags are
			// cleared.
			if (!this.AnimationEnabled)
			{
				var oi = GetOuterAnimationInfo(show);
				var i = GetInnerAnimationInfo(show);
				View.AnimationEnded(ref oi, ref i);
				this.OnPropertyChanged(Popup.IsShownPropertyName, oldValue, this.isShown);
				if (this.isShown)
				{
					if (this.OnPopup != null)
					{
						this.OnPopup(this, new OnPopupEventArgs());
					}
				}
				else if (this.OnClosed != null)
				{
					this.OnClosed(this, new OnClosedEventArgs());
				}
				this.IsShowing = false;
				this.IsClosing = false;
				return;
			}

			// A transition already running is reversed rather than replaced; the callback of its
			// earlier Play then completes the work and reads isShown at that time, so it reports
			// the latest request.
			if (this.IsAnimationInProgress())
			{
				_popupAnimation.Reverse();
				return;
			}

			// The view's factory must exist before CreateAnimation builds effects through it.
			this.EnsureAnimations();

			_popupAnimation = CreateAnimation(AnimationType, isShown);

			_popupAnimation.Play((canceled) =>
			{
				// Runs on both normal completion and cancel, before any end values are forced.
				_popupAnimation.CommitStyles();

				// On cancel, every animated property is jumped to the end values for the current
				// isShown, chosen by AnimationType.
				if (canceled)
				{
					switch (AnimationType)
					{
						case PopupAnimationType.GrowShrink:
							CancelGrowShrink(isShown);
							break;
						case PopupAnimationType.FadeInOutSlide:
							CancelFadeInOutSlide(isShown);
							break;
					}
				}

				// Listeners get IsShown only after the animation ends, and a false value here
				// takes the popup off the page.
				this.OnPropertyChanged(Popup.IsShownPropertyName, oldValue, this.isShown);

				if (this.isShown)
				{
					if (this.OnPopup != null)
					{
						this.OnPopup(this, new OnPopupEventArgs());
					}
				}
				else
				{
					if (this.OnClosed != null)
					{
						this.OnClosed(this, new OnClosedEventArgs());
					}
				}

				this.IsShowing = false;
				this.IsClosing = false;
				// The view is told the final geometry last, after the events have fired and both
				// flags have been cleared.
				var oi = GetOuterAnimationInfo(isShown);
				var i = GetInnerAnimationInfo(isShown);
				View.AnimationEnded(ref oi, ref i);
			}
			);
		}

		private PopupAnimation CreateAnimation(PopupAnimationType type, bool showing)
		{
			// Any type that no case matches falls through to GrowShrink below.
			switch (type)
			{
				case PopupAnimationType.GrowShrink:
					return CreateGrowShrink(showing);

				case PopupAnimationType.FadeInOutSlide:
					return CreateFadeInOutSlide(showing);
			}

			return CreateGrowShrink(showing);
		}

		private PopupAnimation CreateGrowShrink(bool showing)
		{
			// The inner content slide comes first, then one or two outer animations: height, plus
			// Top for Up.
			var inner = CreateInnerAnimation(showing);
			var outer = CreateOuterAnimation(showing);
			var result = new PopupAnimation();
			result.Animations.Add(inner);
			foreach (var i in outer)
			{
				result.Animations.Add(i);
			}

			return result;
		}

		private void CancelGrowShrink(bool showing)
		{
			// Computes the end geometry for the requested state and writes it straight to each
			// animated element.
			OuterAnimationInfo oi = GetOuterAnimationInfo(showing);
			InnerAnimationInfo i = GetInnerAnimationInfo(showing);

			foreach (var anim in _popupAnimation.Animations)
			{
				// Each effect lists its properties and accessors at matching indexes; each known
				// property id is set to its target value and others are left as they are.
				for (int i2 = 0; i2 < anim.Effect.EffectProperties.Length; ++i2)
				{
					switch (anim.Effect.EffectProperties[i2])
					{
						case UIElementPropertyId.Transform:
							var transform = new System.Windows.Media.TranslateTransform();
							transform.Y = i.TargetY;
							anim.Effect.EffectPropertyAccessors[i2].SetValue(anim.Effect.Target, transform);
							break;
						case UIElementPropertyId.Height:
							anim.Effect.EffectPropertyAccessors[i2].SetValue(anim.Effect.Target, (double)oi.TargetHeight);
							break;
						case UIElementPropertyId.Top:
							anim.Effect.EffectPropertyAccessors[i2].SetValue(anim.Effect.Target, oi.TargetTop);
							break;
					}
				}
			}
		}

		private PopupAnimation CreateFadeInOutSlide(bool showing)
		{
			var oi = GetOuterAnimationInfo(showing);
			// The view gets the full content height both ways: showing passes TargetHeight and
			// closing InitialHeight, both equal to the content height.
			View.AnimationStarted(showing ? oi.TargetHeight : oi.InitialHeight);

			var timing = CreateExpandAnimationTiming();

			var popupEffect = View.CreateEffectForPopup(timing);
			// The slide distance is 30 converted with DeviceUtils.ToPixelUnits.
			var delta = DeviceUtils.ToPixelUnits(30);
			var prop = View.GetPopupTopProperty();

			// These defaults are the Down values, used if the direction matches no case.
			var popupPropFrom = oi.TargetTop - delta;
			var popupPropTo = oi.TargetTop;
			switch (lastPopupDirection)
			{
				case PopupDirection.Up:
					// For Up the popup starts delta below its resting top and rises into place;
					// closing uses InitialTop, which for closing is also popupRect.Top.
					popupPropFrom = showing ? oi.TargetTop + delta : oi.InitialTop + delta;
					popupPropTo = showing ? oi.TargetTop : oi.InitialTop;
					prop = View.GetPopupTopProperty();
					break;
				case PopupDirection.Down:
					popupPropFrom = oi.TargetTop - delta;
					popupPropTo = oi.TargetTop;
					prop = View.GetPopupTopProperty();
					break;

				case PopupDirection.Left:
					popupPropFrom = oi.TargetLeft + delta;
					popupPropTo = oi.TargetLeft;
					prop = View.GetPopupLeftProperty();
					break;

				case PopupDirection.Right:
					popupPropFrom = oi.TargetLeft - delta;
					popupPropTo = oi.TargetLeft;
					prop = View.GetPopupLeftProperty();
					break;
			}

			// Frames are swapped when closing, so the popup slides back out along the same path;
			// for Down with Top 100 and delta 30, showing runs 70 to 100 and closing 100 to 70.
			popupEffect.AddFrame(new AnimationKeyFrameProperty(prop, showing ? popupPropFrom : popupPropTo));
			popupEffect.AddFrame(new AnimationKeyFrameProperty(prop, showing ? popupPropTo : popupPropFrom));

			var containerEffect = View.CreateEffectForContainer(timing);
			// The container fades from 0 to 1 when showing and from 1 to 0 when closing.
			containerEffect.AddFrame(new AnimationKeyFrameProperty(UIElementPropertyId.Opacity,
				showing ? 0.0 : 1.0));
			containerEffect.AddFrame(new AnimationKeyFrameProperty(UIElementPropertyId.Opacity,
				showing ? 1.0 : 0.0));

			var contentEffect = View.CreateEffectForContent(timing);
			// Both frames carry the same height, so this effect holds the content at full height
			// for the whole fade instead of changing it.
			contentEffect.AddFrame(new AnimationKeyFrameProperty(UIElementPropertyId.Height,
				(double)(showing ? oi.TargetHeight : oi.InitialHeight)));
			contentEffect.AddFrame(new AnimationKeyFrameProperty(UIElementPropertyId.Height,
				(double)(showing ? oi.TargetHeight : oi.InitialHeight)));


			// Three parallel animations: popup position, container opacity and content height.
			var result = new PopupAnimation()
			{
				Animations =
				{
					KeyFrameAnimationFactory.Instance.CreateAnimation(popupEffect),
					KeyFrameAnimationFactory.Instance.CreateAnimation(containerEffect),
					KeyFrameAnimationFactory.Instance.CreateAnimation(contentEffect)
				}
			};

			return result;
		}

		private void CancelFadeInOutSlide(bool showing)
		{
			var oi = GetOuterAnimationInfo(showing);

			var prop = View.GetPopupTopProperty();
			// Stays NaN only if the direction matches no case.
			double endProp = Double.NaN;
			// Opacity and height end values: 1 and full height when showing, 0 and full height
			// when closing.
			var setOpacity = showing ? 1.0 : 0.0;
			var height = showing ? oi.TargetHeight : oi.InitialHeight;

			switch (lastPopupDirection)
			{
				case PopupDirection.Up:
					prop = View.GetPopupTopProperty();
					endProp = showing ? oi.TargetTop : oi.InitialTop;
					break;
				case PopupDirection.Down:
					prop = View.GetPopupTopProperty();
					endProp = oi.TargetTop;
					break;

				case PopupDirection.Left:
					prop = View.GetPopupLeftProperty();
					endProp = oi.TargetLeft;
					break;

				case PopupDirection.Right:
					prop = View.GetPopupLeftProperty();
					endProp = oi.TargetLeft;
					break;
			}

			foreach (var anim in _popupAnimation.Animations)
			{
				for (int i = 0; i < anim.Effect.EffectProperties.Length; ++i)
				{
					// Each effect property is matched by id: the slide property gets its resting
					// position, opacity its end value and height the full content height.
					if (anim.Effect.EffectProperties[i] == prop)
					{
						anim.Effect.EffectPropertyAccessors[i].SetValue(anim.Effect.Target, endProp);
					}
					else if (anim.Effect.EffectProperties[i] == UIElementPropertyId.Opacity)
					{
						anim.Effect.EffectPropertyAccessors[i].SetValue(anim.Effect.Target, setOpacity);
					}
					else if (anim.Effect.EffectProperties[i] == UIElementPropertyId.Height)
					{
						anim.Effect.EffectPropertyAccessors[i].SetValue(anim.Effect.Target, (double)height);
					}
				}
			}
		}

		[DontObfuscate]
		internal bool Contains(object element)
		{
			// Membership is decided entirely by the view.
			return View.Contains(element);
		}

		[DontObfuscate]
		internal void AppendPopupContent(object content)
		{
			View.AppendPopupContent(content);
		}

		[DontObfuscate]
		internal void RemovePopupContent(object content)
		{
			View.RemovePopupContent(content);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Closes the popup.
		/// </summary>
		public void Close()
		{
			// isShown turns true at the start of a show, so Close during a show animation reverses
			// that animation rather than starting a new one.
			if (!this.isShown)
			{
				return;
			}

			this.ShowHideHelper(false);
		}

		/// <summary>
		/// Shows the <see cref="Popup">popup</see> relative to an exclusion area. 
		/// </summary>
		/// <param name="exclusionRect">The exclusion area relative to which the <see cref="Popup">popup</see> should open.</param>
		/// <param name="popupDirection">The <see cref="PopupDirection">direction</see> relative to the <paramref name="exclusionRect"/> in which the <see cref="Popup">popup</see> should appear. </param>
		/// <param name="popupAlignment">How the <see cref="Popup">popup</see> should align.</param>
		[DontObfuscate]
		public void ShowRelativeToExclusionRect(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			// Any previous show is torn down first, then the popup opens against the given
			// rectangle.
			this.ShowHelper(exclusionRect, popupDirection, popupAlignment);
		}

		/// <summary>
		/// Shows the <see cref="Popup">popup</see> relative to a target. 
		/// </summary>
		/// <param name="target">The target relative to which the <see cref="Popup">popup</see> should open.</param>
		/// <param name="popupDirection">The <see cref="PopupDirection">direction</see> relative to the <paramref name="target"/> in which the <see cref="Popup">popup</see> should appear. </param>
		/// <param name="popupAlignment">How the <see cref="Popup">popup</see> should align.</param>
		internal void ShowRelativeToTarget(object target, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			this.ShowHelper(target, popupDirection, popupAlignment);
		}

		/// <summary>
		/// Notifies the <see cref="Popup"/> that the exclusion rect was changed.
		/// </summary>
		/// <param name="exclusionRect">The new target exclusion rect.</param>
		internal void NotifyExclusionRectChanged(Rect exclusionRect)
		{
			// Recomputes popupRect with the last direction and alignment whether or not the popup
			// is shown, without starting any animation.
			_exclusionRect = exclusionRect;
			this.popupRect = View.InitializePopupRect(exclusionRect, lastPopupDirection, lastPopupAlignment);
		}

		/// <summary>
		/// Notifies the <see cref="Popup">popup</see> that its content has been resized.
		/// </summary>
		[DontObfuscate]
        [SuppressWidgetMember]
		public void NotifySizeChanged()
		{
			
		}

		#endregion // Public Methods

		#region ExportVisualModel
		/// <summary>
		/// Exports the state of the internal visual model of this Popup.
		/// </summary>
		[JAVASuppressWidgetMember]
		[SwiftSuppressWidgetMember]
		[KotlinSuppressWidgetMember]
		public PopupVisualModelExport ExportVisualModel()
		{
		    // Returns a new snapshot on each call; later property changes do not update it.
		    return this.Export();
		}

		public string ExportSerializedVisualModel()
		{
		    // Builds a fresh export and returns its serialized form.
		    return this.Export().Serialize();
		}

		// /ExportVisualModel
		#endregion

		#region Export
		internal PopupVisualModelExport Export()
		{
		    // Only resolved state is exported: ActualElevation, IsShown and the three shadow
		    // brushes converted through AppearanceHelper.
		    PopupVisualModelExport VisualModelExport = new PopupVisualModelExport();
		    VisualModelExport.ActualElevation = this.ActualElevation;
		    VisualModelExport.IsShown = this.IsShown;
		    VisualModelExport.ActualUmbraShadowColor = AppearanceHelper.FromBrushExtended(this.ActualUmbraShadowColor);
		    VisualModelExport.ActualPenumbraShadowColor = AppearanceHelper.FromBrushExtended(this.ActualPenumbraShadowColor);
		    VisualModelExport.ActualAmbientShadowColor = AppearanceHelper.FromBrushExtended(this.ActualAmbientShadowColor);
		    return VisualModelExport;
		}
		// /Export
		#endregion

		internal PopupPointerPosition GetResolvedPointerPosition()
		{
			// An explicit position is returned as is; only Auto is resolved.
			var result = PointerPosition;
			if (result == PopupPointerPosition.Auto)
			{
				// Auto puts the pointer on the side facing back along the last direction, e.g. a
				// popup opened Right gets a Left pointer; a direction matching no case leaves
				// Auto.
				switch(LastPopupDirection)
				{
					case PopupDirection.Right: return PopupPointerPosition.Left;
					case PopupDirection.Left: return PopupPointerPosition.Right;
					case PopupDirection.Up: return PopupPointerPosition.Bottom;
					case PopupDirection.Down: return PopupPointerPosition.Top;
				}
			}

			return result;
		}

		public event PopupMeasuringContentSizeHandler MeasuringContentSize;
		internal void OnMeasuringContentSize()
		{
			// A new PopupMeasuringContentSizeEventArgs is raised to subscribers; nothing happens
			// without any.
			if (MeasuringContentSize != null)
			{
				MeasuringContentSize(this, new PopupMeasuringContentSizeEventArgs());
			}
		}
	}
} // Synetors.Controls.Layouts.Implementation
