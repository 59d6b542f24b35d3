/*
 * Shows a popup model's content in a WPF native Popup, with a rotated-square pointer, a rounded
 * and clipped content border, and an elevation shadow. OnContainerProvided takes the host Grid,
 * builds the element tree through InitializeMainGrid and OnMainGridInitialized, and binds a
 * ContentPresenter to the model's external object. AddPopupToPage creates the native popup on
 * first use, lays out the pointer around the content by row or column, and opens it.
 * InitializePopupRect then computes offsets from an exclusion rectangle and keeps the popup 5
 * pixels from the window edges. Content size is measured in NotifyContentSizeChanged and applied
 * by UpdatePopupElementSize, which waits while an animation runs. Hit testing is switched through
 * the WS_EX_TRANSPARENT style on the popup's window.
 */
namespace Synetors.Controls.Layouts.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Synetors;    
    using System.Security;

    using System.Windows.Controls;
    using PopupControl = System.Windows.Controls.Primitives.Popup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Input;

/// <summary>
/// Implements IPopupView for WPF. The element tree is built once per provided container, and the
/// native popup is created on the first AddPopupToPage and then reused.
/// </summary>
internal class PopupView : IPopupView
    {
        #region Members
       
        #region Private
        /// <summary>
        /// Cached natural size of contentAreaInner, taken by measuring with unlimited space in
        /// NotifyContentSizeChanged. It starts at 0x0 and is read through ContentAreaSize.
        /// </summary>
        private Size contentAreaSize = new Size(0d, 0d);    
        /// <summary>
        /// Starts true so the first size read or the first AddPopupToPage measures the content. It
        /// is set to true again when a size change is reported while the popup is not on the page.
        /// </summary>
        private bool contentSizeDirty = true;
        private Popup model;
        private Grid mainGrid;
        /// <summary>
        /// Root of the popup content: it carries the shadow effect and its margin, becomes the
        /// native popup's Child, and holds contentAreaOuter plus the pointer in a row or column
        /// layout.
        /// </summary>
        private Grid contentShadowContainer;
        /// <summary>
        /// Rounded Border clipped by _contentAreaClip. UpdatePopupElementSize,
        /// NotifyContentSizeChanged and the animations set its Width and Height.
        /// </summary>
        private Border contentAreaOuter;
        private Grid contentAreaInner;
        /// <summary>
        /// Grid wrapping one 15x15 Border turned 45 degrees. AddPopupToPage removes it and re-adds
        /// it on each layout pass.
        /// </summary>
        private Grid pointer;
        private object _childContentComponent;
        private PopupControl _popup;
        /// <summary>
        /// Intended open state, kept next to _popup.IsOpen. NotifyContentSizeChanged opens the
        /// popup briefly to measure and then restores both values.
        /// </summary>
        private bool _isPopupOpen;
        /// <summary>
        /// Set by AnimationStarted, and by PrepareForShowAnimation when animation is enabled;
        /// cleared by AnimationEnded. OnNativePopupOpened reads it to keep hit testing off while an
        /// animation runs.
        /// </summary>
        private bool _animationStarted;
        /// <summary>
        /// Set when a size update was put off because an animation was running, so AnimationEnded
        /// can apply it afterwards.
        /// </summary>
        private bool updatePopupElementSizePending;
        #endregion

        #region Internal
        /// <summary>
        /// Win32 extended-style bit that SetIsHitTestVisible adds or removes. GWL_EXSTYLE is the
        /// index that selects the extended style in GetWindowLong and SetWindowLong.
        /// </summary>
        public const int WS_EX_TRANSPARENT = 0x00000020;
        public const int GWL_EXSTYLE = (-20);

        /// <summary>
        /// The user32 GetWindowLong and SetWindowLong entry points, used for a read-modify-write of
        /// the popup window's extended style.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hwnd, int index);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);
        #endregion
  
        #endregion
        
        
        #region Methods

		public void OnDetachedFromUI()
		{
		}


        #region Public

        
        #region IPopupView

        /// <summary>
        /// The model must be set, here or through InitializeModel, before OnContainerProvided runs,
        /// because OnMainGridInitialized and the content binding read it.
        /// </summary>
        protected internal Popup Model
        {
            get { return this.model; }
            set { this.model = value; }
        }


        #region Containment

        protected Grid Container { get { return this.container; } }

        /// <summary>
        /// Host grid. The native popup is added to its Children, and EnsureAnimationFactory takes
        /// its Dispatcher. It is null after OnContainerProvided receives null.
        /// </summary>
        private Grid container = null;

        /// <summary>
        /// Provides an outer container within which the view will be put on the UI. This may be the visual tree itself or a permanently open <see cref="PopupControl"/>.
        /// </summary>
        /// <param name="cont">New value of container</param>
        public void OnContainerProvided( object cont )
        {
            // A non-Grid argument throws InvalidCastException here. A null argument casts to null
            // and only clears container; elements built earlier are left as they are.
            Grid containerGrid = (Grid)cont;

            if (containerGrid == null)
            {
                this.container = null;
                return;
            }

            this.container = containerGrid;
			// Hit testing is turned off on the host grid itself. The content is shown in the
			// native popup that AddPopupToPage adds to this grid.
			container.IsHitTestVisible = false;

            Grid grid = containerGrid;

            // This call must come before the presenter is added, because it is what creates
            // contentAreaInner.
            this.InitializeMainGrid( grid );


			// The presenter is centred in contentAreaInner, and its Content follows the Content
			// property of the model's ExternalObject through a binding, apart from anything added
			// with AppendPopupContent.
			_presenter = new ContentPresenter() { HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment=System.Windows.VerticalAlignment.Center, };
			_presenter.SetBinding( ContentPresenter.ContentProperty, new System.Windows.Data.Binding() { Path = new PropertyPath("Content"), Source = Model.ExternalObject} );
			this.contentAreaInner.Children.Add(_presenter);
        }

        #region Implementation Details

        private ContentPresenter _presenter;

        #endregion

        #endregion // Containment


        /// <summary>
        /// Builds the popup's visual parts without attaching them to any window. They appear only
        /// once AddPopupToPage makes contentShadowContainer the native popup's Child.
        /// </summary>
        protected virtual void OnMainGridInitialized()
        {
			// The host grid is collapsed to zero size so it takes no layout space in its parent.
			mainGrid.Width = 0;
			mainGrid.Height = 0;

            this.contentShadowContainer = new Grid();
            this.contentShadowContainer.UseLayoutRounding = true;

            this.pointer = new Grid();


            // A ZIndex of -1 draws the pointer behind contentAreaOuter where the two overlap, such
            // as the one-pixel overlap made in the Top layout.
            Panel.SetZIndex(this.pointer, -1);

			Border pointerBorder = new Border();
            // The pointer is a 15x15 square turned 45 degrees. Its diagonal is about 15 * 1.414 =
            // 21.2, which AddPopupToPage uses to size the pointer grid to 21.2 by 10.6, or 10.6 by
            // 21.2.
            pointerBorder.Width = 15d;
            pointerBorder.Height = 15d;
      
            // When PointerBackground is null the pointer takes the content Background. VerifyUI
            // applies the same rule again on every refresh.
            pointerBorder.Background = this.Model.PointerBackground != null ? this.Model.PointerBackground : this.Model.Background;
            pointerBorder.LayoutTransform = new RotateTransform( 45d, pointerBorder.Width / 2d, pointerBorder.Width / 2d );                       
			this.pointer.Children.Add(pointerBorder);

            this.contentAreaOuter = new Border();
            #region SetIsFocusable
// The native popup does not exist yet, so this call only sets contentAreaOuter.Focusable. Later
// calls also reach the popup.
this.SetIsFocusable(this.Model.IsFocusable);
			#endregion // SetIsFocusable

            // Mouse and focus events on the content border are passed to the model by the handlers
            // near the end of the class.
            this.contentAreaOuter.MouseEnter += new MouseEventHandler( this.OnMouseEnter );
            this.contentAreaOuter.MouseLeave += new MouseEventHandler( this.OnMouseLeave );
            this.contentAreaOuter.GotFocus += new RoutedEventHandler( this.OnGotFocus ); 
            this.contentAreaOuter.LostFocus += new RoutedEventHandler( this.OnLostFocus );


			// Keeps the clip rectangle equal to the border's actual size. At creation ActualWidth
			// and ActualHeight are 0, so the first clip rectangle stays 0x0 until the first layout
			// pass.
			this.contentAreaOuter.SizeChanged += new SizeChangedEventHandler(OnSizeChanged);

            _contentAreaClip = new RectangleGeometry();
            // One corner radius serves both axes. VerifyUI copies the model's value in again.
            _contentAreaClip.RadiusX = this.Model.CornerRadius;
			_contentAreaClip.RadiusY = _contentAreaClip.RadiusX;
			_contentAreaClip.Rect = new Rect(0, 0, contentAreaOuter.ActualWidth, contentAreaOuter.ActualHeight );
            contentAreaOuter.Clip = _contentAreaClip;      

            this.contentAreaInner = new Grid();
            this.contentAreaInner.ClipToBounds = true;
            this.contentAreaOuter.Child = this.contentAreaInner;


            // Only the content border is added here. The pointer is placed by AddPopupToPage to
            // match the chosen pointer position.
            this.contentShadowContainer.Children.Add(this.contentAreaOuter);

        }

		  void OnSizeChanged(object sender, SizeChangedEventArgs e)
		  {
			  _contentAreaClip.Rect = new Rect(0, 0, contentAreaOuter.ActualWidth, contentAreaOuter.ActualHeight );
		  }


		  /// <summary>
		  /// Takes the shadow effect for the model's elevation and penumbra colour, then sets a
		  /// margin so the blur has room inside the popup. For example, blur 8 and depth 4 give
		  /// margins of left 8, top max(0, 4 - 8) = 0, right 8 and bottom 4 + 8 = 12.
		  /// </summary>
		  public void VerifyShadowElevation()
		  {
			  var model = this.Model;

			  var shadow = Synetors.ElevationHelper.GetElevationShadow(model.ActualElevation, model.ActualPenumbraShadowColor);

			  this.contentShadowContainer.Effect = shadow;
			  this.contentShadowContainer.Margin = new Thickness( shadow.BlurRadius, Math.Max( 0, shadow.ShadowDepth - shadow.BlurRadius ), shadow.BlurRadius, shadow.ShadowDepth + shadow.BlurRadius );
		  }


        /// <summary>
        /// Does nothing until a container has been provided. After that it pulls shadow, corner
        /// radius, clip radii and backgrounds from the model, and AddPopupToPage calls it on every
        /// show.
        /// </summary>
        public virtual void VerifyUI()
        {
            if (this.mainGrid == null)
            {
                return;
            }        
			
			this.VerifyShadowElevation();



            if (this.contentAreaOuter != null)
            {
                this.contentAreaOuter.CornerRadius = new CornerRadius( this.Model.CornerRadius );
				_contentAreaClip.RadiusX = this.Model.CornerRadius;
				_contentAreaClip.RadiusY = _contentAreaClip.RadiusX;

				this.contentAreaOuter.Background = this.Model.Background;
            }



            if (this.pointer != null)
            {
                ((Border)this.pointer.Children[0]).Background = this.Model.PointerBackground != null ? this.Model.PointerBackground : this.model.Background;
            }

        }


        /// <summary>
        /// Shows the popup. It refreshes the visuals and collapses the content height to 0. On the
        /// first call after being off the page it also creates or reuses the native popup, lays out
        /// the pointer and measures the content, then opens the popup on every call. It does
        /// nothing before a container has been provided.
        /// </summary>
        public void AddPopupToPage()
        {
			if( this. contentAreaOuter != null)
			{
				this.VerifyUI();
                
				// The height starts at 0. UpdatePopupElementSize or the show animation gives the
				// final height, and NotifyContentSizeChanged resets it to NaN while measuring.
				this.contentAreaOuter.Height = 0;

            
			    // If the popup is already on the page, the pointer layout and size are kept and
			    // the popup is only opened again below.
			    if ( this.isPopupAddedToPage)
			    {
			    }
			    else
			    {

				    if ( this._popup == null )
				    {
                        this._popup = new PopupControl();


                        #region Popup Mods

						this._popup.IsOpen = false;
						this._popup.Child = this.contentShadowContainer;
						// The Opened handler applies the hit-test state once the popup's window
						// exists, since SetIsHitTestVisible needs that window's HwndSource.
						this._popup.Opened += OnNativePopupOpened;
                        #endregion // Popup Mods

						#region Popup

						// The target is the root visual of the model's external object. With
						// Relative placement, HorizontalOffset and VerticalOffset count from that
						// root's top-left, which is how InitializePopupRect's coordinates are
						// applied.
						this._popup.PlacementTarget = PlatformProxy.GetRootVisual( (DependencyObject)this.Model.ExternalObject );
						this._popup.Placement = PlacementMode.Relative;

						// AllowsTransparency lets the rounded corners and the shadow margin show
						// what lies beneath instead of a solid window background.
						this._popup.AllowsTransparency = true;
						this.Container.Children.Add(this._popup);

						#region Popup HorizontalOffset Update Assist
						// if the placement target is a Window, add a LocationChanged eventHandler for when the windw is moved while the popup is open
						// see OnWindowLocationChanged
						if ( this._popup.PlacementTarget is Window )
						{
							((Window)this._popup.PlacementTarget).LocationChanged += OnWindowLocationChanged;
						}
						#endregion // Popup HorizontalOffset Update Assist

						#endregion // Popup
				    }

                    // The pointer is removed first so each layout pass adds it at most once. When
                    // the pointer is disabled, or no position branch below matches, it stays out.
                    this.contentShadowContainer.Children.Remove( this.pointer );

                    if (this.Model.IsPointerEnabled)
                    {
                        PopupPointerPosition popupPointerPosition = this.Model.PointerPosition;

                        // Auto puts the pointer on the side facing the target: opening Right gives
                        // Left, opening Up gives Bottom. Any other direction leaves Auto, which
                        // matches no branch below.
                        if (popupPointerPosition == PopupPointerPosition.Auto)
                        {
                            switch (this.Model.LastPopupDirection)
                            {
                                case PopupDirection.Right:
                                    popupPointerPosition = PopupPointerPosition.Left;
                                    break;
                                case PopupDirection.Left:
                                    popupPointerPosition = PopupPointerPosition.Right;
                                    break;
                                case PopupDirection.Up:
                                    popupPointerPosition = PopupPointerPosition.Bottom;
                                    break;
                                case PopupDirection.Down:
                                    popupPointerPosition = PopupPointerPosition.Top; 
                                    break;
                            }
                        }


                        // Pointer above the content. The grid is 21.2 wide and 10.6 tall, in an
                        // Auto row above a star row that holds the content.
                        if (popupPointerPosition == PopupPointerPosition.Top)
                        {
                            this.pointer.Width = ((Border)this.pointer.Children[0]).Width * 1.414;
                            this.pointer.Height = this.pointer.Width / 2d;


                            // Near and Far push the pointer 10 from an edge and add
                            // LastPointerOffset as a left margin. For Middle the pointer is
                            // centred, and a left margin of twice the offset moves it right by the
                            // offset, because a centred element shifts by half its left margin; an
                            // offset of 6 gives a margin of 12 and a shift of 6.
                            switch (this.Model.LastPopupAlignment)
                            {
                                case PopupAlignment.Near:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Left;
                                    this.pointer.Margin = new Thickness(this.Model.LastPointerOffset + 10d, 0d, 0d, 0d);
                                    break;
                                case PopupAlignment.Far:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Right;
                                    this.pointer.Margin = new Thickness(this.Model.LastPointerOffset, 0d, 10d, 0d);
                                    break;
                                case PopupAlignment.Auto:
                                case PopupAlignment.Middle:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Center;
                                    this.pointer.Margin = new Thickness(this.Model.LastPointerOffset * 2, 0d, 0d, 0d);
                                    break;
                            }

                            ((Border)this.pointer.Children[0]).Margin = new Thickness(0);


                            this.contentShadowContainer.RowDefinitions.Clear();
                            this.contentShadowContainer.RowDefinitions.Add( new RowDefinition() { 
                            Height = GridLength.Auto } );
                            this.contentShadowContainer.RowDefinitions.Add( new RowDefinition() { 
                            Height = new GridLength(  1d, GridUnitType.Star  ) } );

                            
                            Grid.SetRow(this.pointer, 0);
                            Grid.SetRow(this.contentAreaOuter, 1);

                            this.contentShadowContainer.Children.Insert( 0, this.pointer );

							// A top margin of -1 makes the content overlap the pointer row by one
							// pixel, with the pointer drawn behind.
							this.contentAreaOuter.Margin = new Thickness( 0, -1, 0, 0 );

                        }

                        else if (popupPointerPosition == PopupPointerPosition.Bottom)
                        {
                            // Pointer below the content: a star row for the content above an Auto
                            // row for the pointer.
                            this.pointer.Width = ((Border)this.pointer.Children[0]).Width * 1.414;
                            this.pointer.Height = this.pointer.Width / 2d;

                            switch (this.Model.LastPopupAlignment)
                            {

                                case PopupAlignment.Near:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Left;
                                    this.pointer.Margin = new Thickness(10d, 0d, 0d, 0d);
                                    break;
                                case PopupAlignment.Far:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Right;
                                    this.pointer.Margin = new Thickness(0d, 0d, 10d, 0d);
                                    break;
                                case PopupAlignment.Auto:
                                case PopupAlignment.Middle:
                                    this.pointer.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    this.pointer.Margin = new Thickness(0d);
                                    break;
                            }

                            ((Border)this.pointer.Children[0]).Margin = new Thickness(0, -pointer.Height, 0, 0);


                            this.contentShadowContainer.RowDefinitions.Clear();
                            this.contentShadowContainer.RowDefinitions.Add( new RowDefinition() { 
                            Height = new GridLength(  1d, GridUnitType.Star  ) } );
                            this.contentShadowContainer.RowDefinitions.Add( new RowDefinition() { 
                            Height = GridLength.Auto } );

                            this.contentShadowContainer.Children.Add( this.pointer );
                            Grid.SetRow(this.contentAreaOuter, 0);
                            Grid.SetRow(this.pointer, 1);

							this.contentAreaOuter.Margin = new Thickness( 0, 0, 0, 0 );

                        }

                        else if (popupPointerPosition == PopupPointerPosition.Left)
                        {
                            // Pointer left of the content. The grid is 10.6 wide and 21.2 tall, in
                            // an Auto column before the star content column.
                            this.pointer.Height = ((Border)this.pointer.Children[0]).Height * 1.414;
                            this.pointer.Width = this.pointer.Height / 2d;

                            switch (this.Model.LastPopupAlignment)
                            {
                                case PopupAlignment.Near:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Top;
                                    this.pointer.Margin = new Thickness(0d, 10d, 0d, 0d);
                                    break;
                                case PopupAlignment.Far:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Bottom;
                                    this.pointer.Margin = new Thickness(0d, 0d, 0d, 10d);
                                    break;
                                case PopupAlignment.Auto:
                                case PopupAlignment.Middle:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Stretch;
                                    this.pointer.Margin = new Thickness(0d);
                                    break;
                            }

                            

                            // Rows are cleared too, so a leftover Top or Bottom layout does not
                            // split the grid. With no row definitions, every Grid.Row value falls
                            // into the single implicit row.
                            this.contentShadowContainer.RowDefinitions.Clear();
                            this.contentShadowContainer.ColumnDefinitions.Clear();
                            this.contentShadowContainer.ColumnDefinitions.Add( new ColumnDefinition() { 
                            Width = GridLength.Auto } );
                            this.contentShadowContainer.ColumnDefinitions.Add( new ColumnDefinition() { 
                            Width = new GridLength(  1d, GridUnitType.Star  ) } );


                            ((Border)this.pointer.Children[0]).Margin = new Thickness(0);

                            this.contentShadowContainer.Children.Add( this.pointer );
                            Grid.SetColumn(this.pointer, 0);
                            Grid.SetColumn(this.contentAreaOuter, 1);

							this.contentAreaOuter.Margin = new Thickness( 0, 0, 0, 0 );

                        }

                        else if (popupPointerPosition == PopupPointerPosition.Right)
                        {
                            this.pointer.Height = ((Border)this.pointer.Children[0]).Height * 1.414;
                            this.pointer.Width = this.pointer.Height / 2d;

                            switch (this.Model.LastPopupAlignment)
                            {
                                case PopupAlignment.Near:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Top;
                                    this.pointer.Margin = new Thickness(0d, 10d, 0d, 0d);
                                    break;
                                case PopupAlignment.Far:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Bottom;
                                    this.pointer.Margin = new Thickness(0d, 0d, 0d, 10d);
                                    break;
                                case PopupAlignment.Auto:
                                case PopupAlignment.Middle:
                                    this.pointer.VerticalAlignment = VerticalAlignment.Stretch;
                                    this.pointer.Margin = new Thickness(0d);
                                    break;
                            }

                            ((Border)this.pointer.Children[0]).Margin = new Thickness(-pointer.Width, 0, 0, 0);


                            this.contentShadowContainer.RowDefinitions.Clear();
                            this.contentShadowContainer.ColumnDefinitions.Clear();
                            this.contentShadowContainer.ColumnDefinitions.Add( new ColumnDefinition() { 
                            Width = new GridLength(  1d, GridUnitType.Star  ) } );
                            this.contentShadowContainer.ColumnDefinitions.Add( new ColumnDefinition() { 
                            Width = GridLength.Auto } );

                            this.contentShadowContainer.Children.Add( this.pointer );
                            Grid.SetColumn(this.contentAreaOuter, 0);
                            Grid.SetColumn(this.pointer, 1);

							this.contentAreaOuter.Margin = new Thickness( 0, 0, 0, 0 );

                        }
                    }

                    // The flag must be set before measuring, because NotifyContentSizeChanged only
                    // measures while the popup is on the page.
                    this.isPopupAddedToPage = true;
				    if (this.contentSizeDirty)
				    {
					    this.NotifyContentSizeChanged();
				    }
			    }


				// The popup is opened on every call, whether the layout above ran or was skipped.
				this._isPopupOpen = true;
				this._popup.IsOpen = true;

			}
		}

		/// <summary>
		/// Only for Middle alignment. Once edge clamping has moved the popup, the pointer is
		/// shifted back toward where the unclamped popup would have pointed. For example, a desired
		/// left of 2 clamped to 5 gives a delta of -3, a margin of -6, and a centred pointer moved
		/// 3 to the left. Other alignments keep the margin from AddPopupToPage.
		/// </summary>
		private void UpdatePointerPosition()
		{
			if (this.Model.LastPopupDirection == PopupDirection.Down || this.Model.LastPopupDirection == PopupDirection.Up )
			{
				switch (this.Model.LastPopupAlignment)
				{
					case PopupAlignment.Middle:				
						double horizDelta = this._desiredHorizontalOffset - this._popup.HorizontalOffset;
						this.pointer.Margin = new Thickness(horizDelta * 2, 0, 0, 0);
						return;
				}
			}
			else if (this.Model.LastPopupDirection == PopupDirection.Left || this.Model.LastPopupDirection == PopupDirection.Right)
			{
				switch (this.Model.LastPopupAlignment)
				{
					case PopupAlignment.Middle:
						double vertDelta = this._desiredVerticalOffset - this._popup.VerticalOffset;
						this.pointer.Margin = new Thickness(0, vertDelta * 2, 0, 0);
						return;
				}
			}
		}

		#region Popup HorizontalOffset Update Assist
		/// <summary>
		/// Handler registered only when the placement target is a Window.
		/// </summary>
		private void OnWindowLocationChanged(object sender, System.EventArgs e)
		{
			// Update the popup's horizontal offset but it only seems to work when the popup is re-opened
			// so we'll change the actual value and then set it back.
			if (this._popup != null && this._popup.IsOpen)
			{
				double horizOffset = this._popup.HorizontalOffset;
				double vertOffset = this._popup.VerticalOffset;
				this._popup.HorizontalOffset = horizOffset + .1;
				this._popup.HorizontalOffset = horizOffset;
			}
		}
		#endregion // Popup HorizontalOffset Update Assist

		#region OnNativePopupOpened
		/// <summary>
		/// The popup's window exists once Opened fires. While an animation runs with
		/// DisableHitTestDuringAnimation set, the window stays click-through; otherwise it takes
		/// the model's IsHitTestVisible.
		/// </summary>
		private void OnNativePopupOpened(object sender, EventArgs e)
		{
			if (_animationStarted 
				&& this.Model.DisableHitTestDuringAnimation
				)
			{
				SetIsHitTestVisible(false);
			}
			else
			{
				SetIsHitTestVisible(Model.IsHitTestVisible);
			}
		}
		#endregion //OnNativePopupOpened

        /// <summary>
        /// Writes the animation's final values directly: popup top, content height, inner top, full
        /// opacity and no render transform. It clears the recorded target height, applies any size
        /// update that was put off, and restores hit testing if the animation had turned it off.
        /// </summary>
        public void AnimationEnded(ref Popup.OuterAnimationInfo outerAnimationInfo, ref Popup.InnerAnimationInfo innerAnimationInfo)
        {
			_animationStarted = false;

            this._popup.VerticalOffset = outerAnimationInfo.TargetTop;
            this.contentAreaOuter.Height = outerAnimationInfo.TargetHeight;
            Canvas.SetTop(this.contentAreaInner, innerAnimationInfo.TargetY);
            this.contentAreaInner.Opacity = 1;
            this.contentAreaInner.RenderTransform = null;
			currentAnimationTargetHeight = 0;
			if (updatePopupElementSizePending)
			{
				UpdatePopupElementSize();
			}

			if (Model.DisableHitTestDuringAnimation)
			{
				SetIsHitTestVisible(Model.IsHitTestVisible);
			}
        }

        /// <summary>
        /// Records the target height so UpdatePopupElementSize can skip updates that would set the
        /// same height while the animation runs.
        /// </summary>
        public void AnimationStarted(double targetHeight)
        {
			_animationStarted = true;
			currentAnimationTargetHeight = targetHeight;
            if (Model.DisableHitTestDuringAnimation)
            {
                SetIsHitTestVisible(false);
            }
        }

		/// <summary>
		/// Closes the native popup but keeps it and its child for reuse. Clearing the flag makes
		/// the next AddPopupToPage redo the pointer layout and measurement. It does nothing unless
		/// the popup is built and on the page.
		/// </summary>
		public
		void RemovePopupFomPage()
		{
		    if (this.contentAreaOuter != null && this.isPopupAddedToPage)
	        {                      
                  _popup.IsOpen = false;
				  _isPopupOpen = false;

                this.isPopupAddedToPage = false;	
	        }
		}

		/// <summary>
		/// Gates measuring, size reports and pointer layout. It is true between AddPopupToPage and
		/// RemovePopupFomPage.
		/// </summary>
		private bool isPopupAddedToPage = false;
		/// <summary>
		/// Height the running animation is heading for, or 0 when none is running.
		/// </summary>
		private double currentAnimationTargetHeight = 0;

		/// <summary>
		/// The content must be a UIElement or the cast throws. Size changes of FrameworkElement
		/// content are reported to the model while the popup is on the page, and RemovePopupContent
		/// removes that handler.
		/// </summary>
		public void AppendPopupContent(object content)
		{
				this.contentAreaInner.Children.Add((UIElement)content);

			if ( content is FrameworkElement )
			{
				((FrameworkElement)content).SizeChanged += new SizeChangedEventHandler( OnContentSizeChanged );
			}
		}

		private void OnContentSizeChanged(object sender, SizeChangedEventArgs args)
		{
			if (this.isPopupAddedToPage)
			{
				this.Model.NotifyContentSizeChanged();
			}
		}

		/// <summary>
		/// Each factory wraps one element of the tree as a native animation target.
		/// CreateOuterAnimationEffect and CreateEffectForContent both target contentAreaOuter.
		/// </summary>
		public AnimationKeyFrameEffect CreateInnerAnimationEffect(AnimationKeyFrameEffectTiming timing)
		{
			return new AnimationKeyFrameEffect( this.contentAreaInner, AnimationKeyFrameEffectTargetType.NativeView, null, timing );
		}

		public AnimationKeyFrameEffect CreateOuterAnimationEffect(AnimationKeyFrameEffectTiming timing)
		{
			return new AnimationKeyFrameEffect( this.contentAreaOuter, AnimationKeyFrameEffectTargetType.NativeView, null, timing );
		}

		/// <summary>
		/// The native popup is null until the first AddPopupToPage, so this effect wraps null
		/// before then.
		/// </summary>
		public AnimationKeyFrameEffect CreateEffectForPopup(AnimationKeyFrameEffectTiming timing)
		{
			return new AnimationKeyFrameEffect( this._popup, AnimationKeyFrameEffectTargetType.NativeView, null, timing );
		}

		public AnimationKeyFrameEffect CreateEffectForContent(AnimationKeyFrameEffectTiming timing)
		{
			return new AnimationKeyFrameEffect( this.contentAreaOuter, AnimationKeyFrameEffectTargetType.NativeView, null, timing );
		}

		public AnimationKeyFrameEffect CreateEffectForContainer(AnimationKeyFrameEffectTiming timing)
		{
			return new AnimationKeyFrameEffect( this.contentShadowContainer, AnimationKeyFrameEffectTargetType.NativeView, null, timing );
		}


		/// <summary>
		/// Animations of the popup's top and left drive the native popup's VerticalOffset and
		/// HorizontalOffset, the same properties SetContentLocation writes.
		/// </summary>
		public
        UIElementPropertyId
        GetPopupTopProperty()
        {
            return UIElementPropertyId.VerticalOffset;
        }

        public
        UIElementPropertyId
        GetPopupLeftProperty()
        {
            return UIElementPropertyId.HorizontalOffset;
        }


		/// <summary>
		/// Sets the shared animation dispatcher only once, from the first view whose container
		/// calls this. A container must already be provided.
		/// </summary>
		public void EnsureAnimationFactory()
		{
			if ( KeyFrameAnimationFactory.Dispatcher == null )
			{
				KeyFrameAnimationFactory.Dispatcher = this.Container.Dispatcher;
			}
		}

        /// <summary>
        /// Reading the size may trigger a measurement. While the popup is off the page,
        /// NotifyContentSizeChanged only marks the size dirty, so the last cached size is returned,
        /// which is 0x0 at first.
        /// </summary>
        public Size ContentAreaSize { get { 
			if (contentSizeDirty)
			{
				NotifyContentSizeChanged();
			}

			return this.contentAreaSize; 
		} }

		#region CalculatePopupRect

		/// <summary>
		/// For Left, the popup ends at the rectangle's left edge, less the pointer width when the
		/// pointer is on. For Down, Middle centres it: with Left 100, width 40 and content 200, the
		/// result is 140 - 20 - 100 = 20.
		/// </summary>
		private double GetLeft(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			double desiredLeft;

			switch (popupDirection)
			{
				case PopupDirection.Left:
					desiredLeft = exclusionRect.Left - (ContentAreaSize.Width + (this.Model.IsPointerEnabled ? pointer.Width : 0d));
					break;
				case PopupDirection.Right:
                    desiredLeft = exclusionRect.Right; // just to the right
					break;
				default:
					switch (popupAlignment)
					{
						case PopupAlignment.Far:
							desiredLeft = exclusionRect.Right - ContentAreaSize.Width;
							break;
						case PopupAlignment.Middle:
							desiredLeft = exclusionRect.Right - (exclusionRect.Width / 2.0) - (ContentAreaSize.Width / 2.0);
							break;
						default:
							desiredLeft = exclusionRect.Left;
							break;
					}
					break;
			}


			// Records the desired offset and clamps it to the screen edges, but only when the last
			// direction was Up or Down.
			CheckCollisionsHorizontal(ref desiredLeft, ContentAreaSize.Width);


			// menu drop alignment
			if (SystemParameters.MenuDropAlignment)
			{
				_desiredHorizontalOffset += ContentAreaSize.Width;
				desiredLeft += ContentAreaSize.Width;

				if (true == this.Model.IsPointerEnabled)
				{
					if (popupDirection == PopupDirection.Left || popupDirection == PopupDirection.Right)
					{
						desiredLeft += this.pointer.Width;
						_desiredHorizontalOffset += this.pointer.Width;

					}
				}
			}

			return desiredLeft;
		}

		/// <summary>
		/// For Left or Right with Middle alignment, the content is centred on the rectangle: Top
		/// 300, height 40 and content 100 give 300 - 50 + 20 = 270. For Up, the popup sits above
		/// the rectangle, and above the pointer height when the pointer is on.
		/// </summary>
		private double GetTop(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			double desiredTop;

			switch (popupDirection)
			{

				case PopupDirection.Left:
				case PopupDirection.Right:
					switch (popupAlignment)
					{
						case PopupAlignment.Far:
							desiredTop = exclusionRect.Bottom - ContentAreaSize.Height ;
							break;
						case PopupAlignment.Middle:
							desiredTop = exclusionRect.Top - (ContentAreaSize.Height / 2.0) + (exclusionRect.Height / 2.0) ;
							break;
						default:
							desiredTop = exclusionRect.Top;
							break;
					}
					break;
				case PopupDirection.Up:
					desiredTop = exclusionRect.Top - (ContentAreaSize.Height  + (this.Model.IsPointerEnabled ? pointer.Height : 0d ) );
					break;
				default:
					desiredTop = exclusionRect.Bottom;
					break;
			}

			CheckCollisionsVertical(ref desiredTop, ContentAreaSize.Height);

			return desiredTop;
		}

		/// <summary>
		/// Offsets computed before clamping. UpdatePointerPosition compares them with the popup's
		/// actual offsets.
		/// </summary>
		private double _desiredHorizontalOffset = 0;
		private double _desiredVerticalOffset = 0;
		private RectangleGeometry _contentAreaClip;
		/// <summary>
		/// Keeps a 5-pixel gap from the edges reported by NativeUIWindow. The left edge is checked
		/// first and returns, so content wider than the screen stays at 5. For example, left 900
		/// and width 200 on a 1000-wide screen give a right of 1100, past 995, so left becomes 900
		/// - 105 = 795. The check keys on LastPopupDirection, not on any parameter.
		/// </summary>
		private void CheckCollisionsHorizontal(ref double left, double width)
		{
			this._desiredHorizontalOffset = left;

			if ((this.Model.LastPopupDirection == PopupDirection.Down || this.Model.LastPopupDirection == PopupDirection.Up))
			{
				double screenWidth = NativeUIWindow.GetWidth(this._popup);

				double leftPosition = left;
				double rightPosition = left + width;

				// Left position is less than 5 pixel buffer
				if (leftPosition < 5)
				{
					left = 5;

					return;
				}

				// if the right position puts it beyond the 5 pixel buffer
				if (rightPosition > screenWidth - 5)
				{
					left = leftPosition - (rightPosition - (screenWidth - 5));
				}
			}
		}

		/// <summary>
		/// The same rule on the vertical axis, applied only when the last direction was Left or
		/// Right. For example, top 700 and height 100 on an 780-high screen give a bottom of 800,
		/// past 775, so top becomes 675.
		/// </summary>
		private void CheckCollisionsVertical(ref double top, double height)
		{
			this._desiredVerticalOffset = top;
			if ((this.Model.LastPopupDirection == PopupDirection.Left || this.Model.LastPopupDirection == PopupDirection.Right))
			{
				double screenHeight = NativeUIWindow.GetHeight(this._popup);

				double topPosition = top;
				double bottomPosition = top + height;

				// Top position is less than 5 pixel buffer
				if (topPosition < 5)
				{
					top = 5;

					return;
				}

				// if the bottom position puts it beyond the 5 pixel buffer
				if (bottomPosition > screenHeight - 5)
				{
					top = topPosition - (bottomPosition - (screenHeight - 5));
				}
			}
		}

		/// <summary>
		/// This overload does no positioning and returns Rect.Empty.
		/// </summary>
		public Rect InitializePopupRect(object target, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			return Rect.Empty;
		}

		/// <summary>
		/// Computes top then left, and moves the popup to that spot. For Up or Far alignment, it
		/// recomputes until two passes agree or ten passes have run, because the result depends on
		/// ContentAreaSize. It then adjusts the pointer and returns the final rectangle at the
		/// cached content size.
		/// </summary>
		public Rect InitializePopupRect( Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment)
		{
			double initialTop;
			
			initialTop = GetTop(exclusionRect, popupDirection, popupAlignment);

			double initialLeft;
			initialLeft = GetLeft(exclusionRect, popupDirection, popupAlignment);

			this.SetContentLocation(initialLeft, initialTop);


			// Initial placement is not correct pending measuring of content area on the above lines because the
			// sizes are not available

			if (popupDirection == PopupDirection.Up ||
				popupAlignment == PopupAlignment.Far )
			{
				for (int i = 10; i > 0; i--)
				{
					double nextTop = GetTop(exclusionRect, popupDirection, popupAlignment);
					double nextLeft = GetLeft(exclusionRect, popupDirection, popupAlignment);

					if (nextTop == initialTop && nextLeft == initialLeft)
					{
						i = 0;
						break;
					}
					else
					{
						initialTop = nextTop;
						initialLeft = nextLeft;

						SetContentLocation(initialLeft, initialTop);
					}
				}
			}

			// Runs after the final location is set, so the pointer delta uses the offsets actually
			// applied.
			UpdatePointerPosition();

			return new Rect(initialLeft, initialTop, ContentAreaSize.Width, ContentAreaSize.Height);
		}
		#endregion


		/// <summary>
		/// On the page, clears the explicit size so the border sizes to its content. If the popup
		/// is closed, it opens it invisibly at opacity 0 so measuring works, then restores it. It
		/// caches the inner grid's natural size and applies it through UpdatePopupElementSize. Off
		/// the page it only marks the size dirty, and AddPopupToPage measures later.
		/// </summary>
		public void NotifyContentSizeChanged()
		{
			if ( this.isPopupAddedToPage )
			{
				contentAreaOuter.Width = double.NaN;
				contentAreaOuter.Height = double.NaN;

				bool closePopupCache = !this._isPopupOpen;

				if ( closePopupCache )
				{
					this._popup.Opacity = 0;
					this._isPopupOpen = true;
					this._popup.IsOpen = true;
				}

				// Only the inner grid is measured, so the cached size leaves out the border,
				// pointer and shadow margin.
				contentAreaInner.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

				contentAreaSize = new Size( contentAreaInner.DesiredSize.Width, contentAreaInner.DesiredSize.Height );

				if ( closePopupCache )
				{
					this._popup.Opacity = 1;
					this._popup.IsOpen = false;
					this._isPopupOpen = false;
				}

				this.contentSizeDirty = false;

				this.UpdatePopupElementSize();
				
			}
			else
			{
				this.contentSizeDirty = true;
			}
				
		}

		/// <summary>
		/// Does nothing before the native popup exists, so positioning before AddPopupToPage only
		/// computes values.
		/// </summary>
		private void SetContentLocation(double left, double top)
		{
			if (this._popup != null)
			{
				this._popup.HorizontalOffset = left;
				this._popup.VerticalOffset = top;
			}
		}

		/// <summary>
		/// Creates the outer most element for the popup on the Internal popup.
		/// </summary>
		/// <param name="mainGrid">The grid that hosts the popup.</param>
		protected void InitializeMainGrid(Grid mainGrid)
		{
			this.mainGrid = mainGrid;
			this.OnMainGridInitialized();
		}

		#region IPopupView Members

		public void InitializeModel(Popup model)
		{
			this.model = model;
		}


		public virtual void NotifySizeChanged()
		{
		}


		/// <summary>
		/// Flags the animation so the Opened handler keeps hit testing off, then adds and opens the
		/// popup. If the model is not yet shown, the content gets its width with height 0, ready
		/// for the show animation to grow it.
		/// </summary>
		public void PrepareForShowAnimation()
		{		
			if ( this.Model.AnimationEnabled )
			{
				_animationStarted = true;
			}

			this.AddPopupToPage();
			if ( this.Model.IsShown)
				return;

			// need to ensure the the final size is correct for show animation
			//
			this.UpdatePopupElementSize();
		}
		#endregion

        public PopupView()
        {
		}

		#region IsFocusable
		#region EventHandlers

		void OnMouseEnter( object sender, MouseEventArgs args )
		{
			this.Model.OnMouseEnter( args.MouseDevice, args.Timestamp );
		}

		void OnMouseLeave( object sender, MouseEventArgs args )
		{
			this.Model.OnMouseLeave( args.MouseDevice, args.Timestamp );
		}

		void OnGotFocus( object sender, RoutedEventArgs args )
		{
			this.Model.OnGotFocus();
		}

		void OnLostFocus( object sender, RoutedEventArgs args )
		{
			// Passes the element that now holds keyboard focus, together with the event source, to
			// the model.
			this.Model.OnLostFocus( Keyboard.FocusedElement, args.Source );
		}

		#endregion // EventHandlers
		#endregion // IsFocusable

		#region RemovePopupContent
		/// <summary>
		/// Removing a new delegate instance works because delegates compare by target and method. A
		/// non-UIElement argument throws on the cast.
		/// </summary>
		public void RemovePopupContent(object content)
		{
			if ( content is FrameworkElement )
			{
				((FrameworkElement)content).SizeChanged -= new SizeChangedEventHandler(OnContentSizeChanged);
				}

			this.contentAreaInner.Children.Remove((UIElement)content);
				
		}
		#endregion // RemovePopupContent

		#region SetIsHitTestVisible
		/// <summary>
		/// Acts only while the popup exists and is open, or flagged open. It takes the HwndSource
		/// of the popup's window through contentAreaOuter and sets or clears only the
		/// WS_EX_TRANSPARENT bit: a style of 0x100 becomes 0x120 when hit testing is off, and goes
		/// back to 0x100 when it is on.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public void SetIsHitTestVisible(bool isHitTestVisible)
        {
			if ( this._popup != null )
			{
				if (_popup.IsOpen || _isPopupOpen)
				{
					PresentationSource source = PresentationSource.FromVisual(this.contentAreaOuter);
					if (source != null)
					{
						IntPtr hwnd = ((HwndSource)source).Handle;
						int exStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
						if (!isHitTestVisible)

							SetWindowLong(hwnd, GWL_EXSTYLE, exStyle | WS_EX_TRANSPARENT);
						else
							SetWindowLong(hwnd, GWL_EXSTYLE, exStyle & (~WS_EX_TRANSPARENT));
					}
				}
			}
		}
		#endregion // SetIsHitTestVisible

		#region SetIsFocusable
		/// <summary>
		/// Either element may be missing. Only the ones that exist are updated, and later calls
		/// reach the popup once it is created.
		/// </summary>
		public void SetIsFocusable( bool focusable )
		{
			if ( this.contentAreaOuter != null )
				this.contentAreaOuter.Focusable = focusable;

			if ( this._popup != null )
				this._popup.Focusable = focusable;
		}
		#endregion // SetIsFocusable

		#region Contains
		/// <summary>
		/// Walks up from the element's parent, falling back to the logical parent where the visual
		/// chain ends, and returns true on reaching contentShadowContainer. The element itself is
		/// never compared, and a non-DependencyObject argument throws on the cast.
		/// </summary>
		public bool Contains(object element)
		{
			if ( element != null )
			{
				DependencyObject obj = VisualTreeHelper.GetParent((DependencyObject)element) as DependencyObject;

				while (obj != null)
				{
					if ( obj == this.contentShadowContainer )
						return true;

					DependencyObject parent = VisualTreeHelper.GetParent(obj);

					if ( parent == null )
					{
						parent = LogicalTreeHelper.GetParent(obj);
					}

					obj = parent;
				}

			}

			return false;
		}
		#endregion // Contains

		#region updatePopupElementSize
		/// <summary>
		/// The width always follows the content. The height is 0 unless the popup is on the page
		/// and the model is shown or closing, because the condition reads !added || (!shown
		/// &amp;&amp; !closing). During an animation the update is dropped when closing or when the
		/// height equals the target; otherwise the animation is cancelled and the update waits for
		/// AnimationEnded.
		/// </summary>
		private void UpdatePopupElementSize() 
		{

			Size popupSize = new Size(ContentAreaSize.Width, ContentAreaSize.Height);

            if (!isPopupAddedToPage || !Model.IsShown && !Model.IsClosing)
			{
				// Show content but not animate as host is not ready to show it.
				popupSize.Height = 0;
			}

			double width = popupSize.Width;
			double height = popupSize.Height;

			if (model.IsAnimationInProgress())
			{
				// the animation is already updating the height so just bail if this is still the same
				if (Model.IsClosing || currentAnimationTargetHeight == height)
					return;
				
					// cancel the running animation and update the size once it has ended
					model.CancelAnimationIfNeeded();

                    updatePopupElementSizePending = true;
				return;
			}
			else
			{
				updatePopupElementSizePending = false;
			}

			this.contentAreaOuter.Width = width;
			this.contentAreaOuter.Height = height;
		}
		#endregion // updatePopupElementSize

        #endregion // IPopupView

        #endregion // Public
        
        #endregion // Methods

	}

}
