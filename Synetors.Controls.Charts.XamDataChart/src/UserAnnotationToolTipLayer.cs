namespace Synetors.Controls.Charts
{
    #region Using directives

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Media;
    using System.Runtime.CompilerServices;
    using Synetors.Controls;
    using System.Windows.Controls;
    using Synetors;
    using Synetors.Shared;
	using Synetors.Controls.Charts.Util;

    #endregion // Using directives
	/// <summary>
	/// Represents an annotation layer that displays tool tips for user annotations.
	/// </summary>
	public class UserAnnotationToolTipLayer : AnnotationLayer
	{
		#region Methods

		
		#region CreateCloneInstance

		/// <summary>
        /// Called when CloneInstance is called by the base class.  Provides the series
        /// an opportunity to return a derived type.
		/// </summary>
		/// <returns></returns>
        protected override Series CreateCloneInstance()
		{
			return new UserAnnotationToolTipLayer();
		}
		#endregion //CreateCloneInstance

		#endregion //Methods

		#region IsAnnotationHoverLayer
		/// <summary>
		/// Returns whether the series instance is an annotation hover layer.
		/// </summary>
		public override bool IsAnnotationHoverLayer
		{
			get { return true; }
		}
		#endregion // IsAnnotationHoverLayer

		#region Constructor

		/// <summary>
		/// Instantiates an instance of the <see cref="UserAnnotationToolTipLayer"/>.
		/// </summary>
		public UserAnnotationToolTipLayer()
		{
			// Previous, current and transition frames must all be this frame type because
			// PrepareFrame, RenderFrame and Interpolate cast to it.
			UserAnnotationTooltipLayerFrame previousFrame = new UserAnnotationTooltipLayerFrame();
			UserAnnotationTooltipLayerFrame currentFrame = new UserAnnotationTooltipLayerFrame();
			UserAnnotationTooltipLayerFrame transitionFrame = new UserAnnotationTooltipLayerFrame();

			this.PreviousFrame = previousFrame;
			this.CurrentFrame = currentFrame;
			this.TransitionFrame = transitionFrame;
			this.DefaultStyleKey = typeof(UserAnnotationToolTipLayer);
		}
		#endregion // Constructor

		#region CreateView

		/// <summary>
		/// Creates the view for the layer.
		/// </summary>
		/// <returns>The created view.</returns>
		protected override SeriesView CreateView()
		{
			return new UserAnnotationToolTipLayerView(this);
		}
		#endregion // CreateView

		#region OnViewCreated

		/// <summary>
		/// Called when the view for the layer has been created.
		/// </summary>
		/// <param name="view">The created view.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The view is kept with its concrete type because tool tip placement calls members
			// only this view has.
			this.UserAnnotationTooltipView = (UserAnnotationToolTipLayerView)view;
		}
		#endregion // OnViewCreated

		#region Properties

		#region Public Properties

		
		#region TargetSeriesName

		/// <summary>
		/// Identifies the TargetSeriesName dependency property.
		/// </summary>
		/// <seealso cref="TargetSeriesName"/>
		public static readonly DependencyProperty TargetSeriesNameProperty =
			DependencyProperty.Register("TargetSeriesName",
				typeof(string),
				typeof(UserAnnotationToolTipLayer),
				new PropertyMetadata(null, (sender, e) => { (sender as UserAnnotationToolTipLayer).RaisePropertyChanged("TargetSeriesName", e.OldValue, e.NewValue); }));
		internal const string TargetSeriesNamePropertyName = "TargetSeriesName";

		/// <summary>
		/// Returns or sets the name of the series to target
		/// </summary>
		/// <seealso cref="TargetSeriesNameProperty"/>
		public string TargetSeriesName
		{
			get
			{
				return (string)this.GetValue(TargetSeriesNameProperty);
			}
			set
			{
				this.SetValue(TargetSeriesNameProperty, value);
			}
		}
		#endregion TargetSeriesName

        /// <summary>
        /// A layer with no TargetSeries targets every series; otherwise only its target.
        /// </summary>
        internal override bool Targets(Series series)
        {
            if (this.TargetSeries == null)
            {
                return true;
            }

            if (this.TargetSeries == series)
            {
                return true;
            }

            return false;
        }

		
		#region TargetSeries

		/// <summary>
		/// Identifies the TargetSeries dependency property.
		/// </summary>
		/// <seealso cref="TargetSeries"/>
		public static readonly DependencyProperty TargetSeriesProperty =
			DependencyProperty.Register("TargetSeries",
				typeof(Series),
				typeof(UserAnnotationToolTipLayer),
				new PropertyMetadata(null, (sender, e) => { (sender as UserAnnotationToolTipLayer).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue); }));
		internal const string TargetSeriesPropertyName = "TargetSeries";

		/// <summary>
		/// Sets or returns the target series of the annotation layer.
		/// </summary>
		/// <seealso cref="TargetSeriesProperty"/>
		[JSSuppressWidgetMember]
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		public Series TargetSeries
		{
			get
			{
				return (Series)this.GetValue(TargetSeriesProperty);
			}
			set
			{
				this.SetValue(TargetSeriesProperty, value);
			}
		}
		#endregion TargetSeries

		
		#region SkipUnknownValues
		/// <summary>
		/// Identifies the SkipUnknownValues dependency property.
		/// </summary>
		/// <seealso cref="SkipUnknownValues"/>
		public static readonly DependencyProperty SkipUnknownValuesProperty =
			DependencyProperty.Register("SkipUnknownValues", typeof(bool), typeof(UserAnnotationToolTipLayer), new PropertyMetadata(true, (sender, e) => { (sender as UserAnnotationToolTipLayer).RaisePropertyChanged("SkipUnknownValues", e.OldValue, e.NewValue); }));
		internal const string SkipUnknownValuesPropertyName = "SkipUnknownValues";

        /// <summary>
        /// Returns or sets whether to render annotations for entries that does not have a value in this series. By default, this property is set to true.
        /// </summary>
        /// <seealso cref="SkipUnknownValuesProperty"/>
        [WidgetDefaultBoolean(true)]
		public bool SkipUnknownValues
		{
			get
			{
				return (bool)this.GetValue(SkipUnknownValuesProperty);
			}
			set
			{
				this.SetValue(SkipUnknownValuesProperty, value);
			}
		}
		#endregion //SkipUnknownValues

		
		#region ToolTipStyle

		/// <summary>
		/// Identifies the ToolTipStyle dependency property.
		/// </summary>
		/// <seealso cref="ToolTipStyle"/>
		public static readonly DependencyProperty ToolTipStyleProperty =
			DependencyProperty.Register("ToolTipStyle", typeof(Style), typeof(UserAnnotationToolTipLayer), new PropertyMetadata(null, (sender, e) => { (sender as UserAnnotationToolTipLayer).RaisePropertyChanged("ToolTipStyle", e.OldValue, e.NewValue); }));
		internal const string ToolTipStylePropertyName = "ToolTipStyle";

		/// <summary>
		/// Returns or sets the style for the tool tip.
		/// </summary>
		/// <seealso cref="ToolTipStyleProperty"/>
		[SuppressWidgetMember()]
		public Style ToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(ToolTipStyleProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleProperty, value);
			}
		}
		#endregion // ToolTipStyle

		
		#region PointerToolTipStyle

		/// <summary>
		/// Identifies the PointerToolTipStyle dependency property.
		/// </summary>
		/// <seealso cref="PointerToolTipStyle"/>
		public static readonly DependencyProperty PointerToolTipStyleProperty =
			DependencyProperty.Register("PointerToolTipStyle", typeof(Style), typeof(UserAnnotationToolTipLayer), new PropertyMetadata(null, (sender, e) => { (sender as UserAnnotationToolTipLayer).RaisePropertyChanged("PointerToolTipStyle", e.OldValue, e.NewValue); }));
		internal const string PointerToolTipStylePropertyName = "PointerToolTipStyle";

		/// <summary>
		/// Returns or sets the style for the tool tip.
		/// </summary>
		/// <seealso cref="PointerToolTipStyleProperty"/>
		[SuppressWidgetMember()]
		public Style PointerToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(PointerToolTipStyleProperty);
			}
			set
			{
				this.SetValue(PointerToolTipStyleProperty, value);
			}
		}
		#endregion // PointerToolTipStyle

		#endregion Public Properties

		#endregion Properties

		#region Methods

        #region Override

		
        #region PropertyUpdatedOverride

		/// <summary>
		/// Called when a property has been updated.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			switch ( propertyName )
			{
				#region TargetSeriesName
				case TargetSeriesNamePropertyName:
				#endregion TargetSeriesName

				#region TargetSeries
				case TargetSeriesPropertyName:
				#endregion TargetSeries

				#region ToolTipStyle
				case ToolTipStylePropertyName:
				#endregion ToolTipStyle

				#region PointerToolTipStyle
				case PointerToolTipStylePropertyName:
				#endregion PointerToolTipStyle

				#region SkipUnknownValues
				case SkipUnknownValuesPropertyName:
				#endregion SkipUnknownValues
					{
						// Any of these properties changes what or how the tool tip shows, so the
						// layer re-renders.
						this.RenderSeries(true);
					}
				break;

				#region SeriesViewer
				case SeriesViewerPropertyName:
					{
                        // Events move from the old viewer to the new one before the view is told,
                        // so the old viewer stops sending hover events and ContentUpdating reaches
                        // only the new handler.
                        this.HandleSeriesViewerChanged((Synetors.Controls.SeriesViewer)oldValue, (Synetors.Controls.SeriesViewer)newValue);
						this.UserAnnotationTooltipView.OnSeriesViewerChanged();
					}
				break;
				#endregion SeriesViewer
			}
		}

        #endregion //PropertyUpdatedOverride

        #endregion //Override
        
        #region HandleSeriesViewerChanged

        private void HandleSeriesViewerChanged(Synetors.Controls.SeriesViewer oldSeriesViewer, Synetors.Controls.SeriesViewer newSeriesViewer)
        {
			if (oldSeriesViewer != null)
			{
				oldSeriesViewer.AxisPanelMouseOver -= this.NewSeriesViewer_AxisPanelMouseOver;
				oldSeriesViewer.AxisLabelMouseOver -= this.SeriesViewer_AxisLabelMouseOver;
				oldSeriesViewer.AxisLabelMouseLeave -= this.NewSeriesViewer_AxisLabelMouseLeave;
				this.ContentUpdating -= oldSeriesViewer.OnUserAnnotationToolTipContentUpdating;
			}
			if (newSeriesViewer != null)
			{
				newSeriesViewer.AxisPanelMouseOver += this.NewSeriesViewer_AxisPanelMouseOver;
				newSeriesViewer.AxisLabelMouseOver += this.SeriesViewer_AxisLabelMouseOver;
				newSeriesViewer.AxisLabelMouseLeave += this.NewSeriesViewer_AxisLabelMouseLeave;
				this.ContentUpdating += newSeriesViewer.OnUserAnnotationToolTipContentUpdating;
			}
        }

        #endregion //HandleSeriesViewerChanged

        
        #region NewSeriesViewer_AxisPanelMouseOver

        [Weak]
        Axis _cachedAxis;
		Rect _cachedAxisViewport;
		AxisLabelsLocation _cachedAxisLocation;
		[Weak]
		AxisAnnotation _cachedAxisAnnotation;
		Point _cachedMousePositionOverAxis;
		AnnotationBackingArrangedSize _cachedAxisAnnotationBounds;
		Rect _cachedAxisAnnotationLabelBounds;
		Point _cachedAxisPanelPosition;
		[Weak]
		TextBlock _cachedAxisTextBlock;
		[Weak]
		AnnotationBadge _cachedAxisAnnotationBadge;
		LabelPosition _cachedAxisLabelPosition;
		bool _isOverAxisUserAnnotation;
		System.Windows.Shapes.Rectangle _cachedAxisAnnotationBacking;
		[Weak]
		private void NewSeriesViewer_AxisPanelMouseOver(object sender, AxisMouseEventArgs args)
		{
			// The world position from axis panel hover is stored for the axis tool tip path.
			this._cachedMousePositionOverAxis = args.WorldPosition;
		}

        #endregion //NewSeriesViewer_AxisPanelMouseOver

        #region NewSeriesViewer_AxisLabelMouseLeave

        [Weak]
        private void NewSeriesViewer_AxisLabelMouseLeave(object sender, AxisMouseEventArgs args)
        {
		}
        #endregion //NewSeriesViewer_AxisLabelMouseLeave
        
        #region SeriesViewer_AxisLabelMouseOver

        [Weak]
        private void SeriesViewer_AxisLabelMouseOver(object sender, AxisMouseEventArgs args)
        {
			// The flag is cleared before any early return, so a hover that does not land on a user
			// annotation label switches PrepareFrame back to the callout path.
			this._isOverAxisUserAnnotation = false;
			if (args.Axis.AutoAnnotations.Count == 0)
			{
				return;
			}
			// LastHoveredLabel indexes the label panel's text blocks; the matching entry in the
			// active annotation pool gives the index shared by AutoAnnotations, AnnotationBadges,
			// LabelPositions and AnnotationBackings, so those collections must stay parallel.
			var lp = args.Axis.LabelPanel.TextBlocks[args.Axis.LastHoveredLabel];
			var pool = args.Axis.AnnotationTextBlocks;
			int annotationIndex = -1;
			_cachedAxisTextBlock = null;
			foreach (var item in pool.Active)
			{
				if (item == lp)
				{
					annotationIndex = pool.Active.IndexOf(item);
					_cachedAxisTextBlock = item;
					_cachedAxisAnnotationBadge = args.Axis.AnnotationBadges[annotationIndex];
					_cachedAxisLabelPosition = args.Axis.LabelPositions[annotationIndex];
					_cachedAxisAnnotationBacking = args.Axis.AnnotationBackings[annotationIndex];
				}
			}
			if (annotationIndex == -1)
			{
				return;
			}
			this._cachedAxisAnnotation = args.Axis.AutoAnnotations[annotationIndex];
			// Annotations without CreatedBy were not made by a user annotation layer and get no
			// tool tip.
			if (this._cachedAxisAnnotation.CreatedBy == null)
			{
				return;
			}

			// The owning layer is found by matching UserLayerID to CreatedBy; the first match
			// wins.
			foreach (var series in this.SeriesViewer.FullSeries)
			{
				var layer = series as UserAnnotationLayer;
				if (layer != null && layer.UserLayerID.Equals(this._cachedAxisAnnotation.CreatedBy))
				{
					_cachedUserAnnotationLayer = layer;
					break;
				}
			}
			// _cachedUserAnnotationLayer is not cleared before the search, so a layer found on an
			// earlier hover stays in place when no match is found now.
			if (_cachedUserAnnotationLayer == null)
			{
				return;
			}
			_cachedMousePositionOverAxis = args.WorldPosition;
			_cachedAxisAnnotationLabelBounds = args.Axis.LabelPanel.LabelBounds[args.Axis.LastHoveredLabel];
			_cachedAxisAnnotationBounds = args.Axis.AnnotationBackingArrangedBounds[args.Axis.LastHoveredAnnotation];
			// The label panel offset relative to the viewer is added to the cached bounds so they
			// share the viewer's coordinate space; for example a label at Left 10 in a panel
			// offset by 40 becomes Left 50.
			var matrix = Synetors.TransformUtil.GetMatrix(args.Axis.LabelPanel.TransformToVisual(this.SeriesViewer));

			this._cachedAxisAnnotationBounds = new AnnotationBackingArrangedSize() { Left = this._cachedAxisAnnotationBounds.Left + matrix.OffsetX, Top = this._cachedAxisAnnotationBounds.Top + matrix.OffsetY, Width = this._cachedAxisAnnotationBounds.Width, Height = this._cachedAxisAnnotationBounds.Height };
			this._cachedAxisAnnotationLabelBounds = new Rect(this._cachedAxisAnnotationLabelBounds.Left + matrix.OffsetX, this._cachedAxisAnnotationLabelBounds.Top + matrix.OffsetY, this._cachedAxisAnnotationLabelBounds.Width, this._cachedAxisAnnotationLabelBounds.Height);
			this._cachedAxis = args.Axis;
			this._cachedAxisViewport = args.Axis.View.ExportLabelsPanelViewport();
			this._cachedAxisPanelPosition = args.Axis.View.ExportLabelsPanelPosition();
			this._cachedAxisLocation = args.Axis.LabelPanel.ActualLabelLocation;
			this._isOverAxisUserAnnotation = true;
			// Rendering with the axis state set makes PrepareFrame take the axis branch on this
			// pass.
			this.RenderSeries(true);
        }
        #endregion //SeriesViewer_AxisLabelMouseOver

        
        #region OnDependentSeriesRender

        /// <summary>
		/// Called when a dependent series is rendered.
		/// </summary>
		/// <param name="series">The series being rendered.</param>
        /// <param name="animate">Whether to animate.</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			// A null TargetSeries means the layer follows every series, matching Targets.
			// Rendering is skipped while ContentInfo is dirty because that content will be
			// rendered anyway.
			if (TargetSeries == null || TargetSeries == series)
			{
                if (!this.ContentInfo.IsDirty)
                    this.RenderSeries(animate);
			}
		}
		#endregion //OnDependentSeriesRender

		
		#region IsSeriesValid

		/// <summary>
		/// Returns whether the specified series is valid for this layer.
		/// </summary>
		/// <param name="series">The series to check.</param>
		/// <returns>True if the series is valid; otherwise, false.</returns>
		protected override bool IsSeriesValid(Series series)
		{
			if (series == null)
			{
				return false;
			}

            // Only callout layers can carry user annotation callouts; value overlays and this
            // layer itself are excluded so the layer never tries to prepare a tool tip from
            // itself.
            if (!series.IsAnnotationCalloutLayer)
            {
                return false;
            }

            if (series.IsValueOverlay)
            {
                return false;
            }

			if (series == this)
			{
				return false;
			}

            // The final check defers to the series' own validation against its current viewport
            // and window.
            return series.ValidateSeries(series.View.Viewport, series.View.WindowRect, series.View);
		}

		#endregion // IsSeriesValid

		
		#region PrepareFrame

		/// <summary>
		/// Prepares a frame.
		/// </summary>
		/// <param name="frame">The frame to prepare.</param>
		/// <param name="view">The render context.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view);
			UserAnnotationTooltipLayerFrame f = frame as UserAnnotationTooltipLayerFrame;


			bool skipUnknowns = this.SkipUnknownValues;

			// The frame is reset first so a pass that prepares nothing leaves no stale container
			// or data context, which makes RenderFrame hide the container.
			f.TooltipYCoord = 0;
			f.TooltipContainer = null;
			f.TooltipXCoord = 0;
			f.TooltipObject = null;
			f.TooltipDataContext = null;
			f.TooltipWidth = 0;
			f.TooltipHeight = 0;
			f.LeaderBrush = null;


			// The axis branch is taken only when the last axis label hover found a user annotation
			// and the pointer has no plot position (NaN X), which is how hovering an axis label
			// reaches this layer; any real plot position falls through to the callout path.
			bool isOverCrosshairAnnotation = this._isOverAxisUserAnnotation && double.IsNaN(this.CurrentPosition.X);
			int count = 0;
			this._cachedCalloutView = null;
			if (!this.IsDisabled)
			{
				if (isOverCrosshairAnnotation)
				{
					// This inner test always holds here because isOverCrosshairAnnotation already
					// requires _isOverAxisUserAnnotation.
					if (_isOverAxisUserAnnotation)
					{
						this._cachedCalloutView = null;
						if (this.TryPreparingAxisAnnotation(f))
						{
							count = 1;
						}
					}
					else
					{
						this.UserAnnotationTooltipView.HideContainer(this.UserAnnotationTooltipView.GetContainer());
						return;
					}
				}
				else
				{
					// Leaving the axis path drops the cached axis annotation so RenderFrame and
					// GetTooltipSize receive null and treat the tool tip as a series callout
					// rather than an axis label.
					_isOverAxisUserAnnotation = false;
					_cachedAxisAnnotation = null;
					if (IsSeriesValid(this.TargetSeries))
					{
						if (this.TryPreparingCalloutSeries(this.TargetSeries, f, skipUnknowns, 0))
						{
							count++;
						}
					}
					else
                    {
                        // With no valid TargetSeries every valid callout layer is tried; count
                        // grows per success, so more than one match leaves the view neither
                        // activated nor deactivated.
                        foreach (Series series in this.SeriesViewer.FullSeries)
                        {
                            if (IsSeriesValid(series) && this.TryPreparingCalloutSeries(series, f, skipUnknowns, count))
                            {
                                count++;
                            }
                        }
                    }
				}
			}

			// Exactly one prepared tool tip activates the view; zero clears the cached mouse
			// position and axis flag so the next hover starts fresh. Counts above one change
			// neither state.
			if (count == 1)
			{
				this.UserAnnotationTooltipView.Activate();
			}
			else if (count == 0)
			{
				this._hasCachedMousePosition = false;
				this._isOverAxisUserAnnotation = false;
				this.UserAnnotationTooltipView.Deactivate();
			}
		}
        #endregion //PrepareFrame

		/// <summary>
		/// Returns or sets the view of the layer.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		protected UserAnnotationToolTipLayerView UserAnnotationTooltipView { get; set; }
		
		#region TryPreparingAxisAnnotation

		private bool TryPreparingAxisAnnotation(UserAnnotationTooltipLayerFrame f)
		{
			this._cachedItem = null;
			if (this._cachedAxisAnnotation == null)
				return false;
			if (!this._cachedAxisAnnotation.ShowUserAnnotationTooltip)
				return false;
			// The tool tip is anchored at the top left of the annotation backing bounds, not at
			// the pointer.
			var axisAnnotationWorldPoint = new Point(this._cachedAxisAnnotationBounds.Left, this._cachedAxisAnnotationBounds.Top);
			var worldPoint = this._cachedMousePositionOverAxis;
			if (double.IsNaN(axisAnnotationWorldPoint.X) || double.IsNaN(axisAnnotationWorldPoint.Y))
				return false;
			this._hasCachedMousePosition = true;
			this._cachedMousePosition = worldPoint;
			this._cachedFontInfo = this._cachedAxis.GetFontInfo();
			// The axis path uses the annotation's information as the data item, while the callout
			// path uses the owning layer.
			UserAnnotationInformation item = this._cachedAxisAnnotation.UserAnnotation.GetUserAnnotationInformation();
			object container = this.UserAnnotationTooltipView.GetContainer();
			DataContext dc = null;
			dc = new DataContext();
			dc.Item = item;
			dc.Series = this._cachedUserAnnotationLayer;
			object subContent = UserAnnotationTooltipView.ConfigureTooltipForAxis(this._cachedUserAnnotationLayer, container, dc, this._cachedAxis, this._cachedAxisTextBlock, this._cachedAxisAnnotationBadge, this._cachedAxisLabelPosition, this._cachedAxisAnnotationLabelBounds, null, this._cachedAxisAnnotation);
			// The axis label margins serve as the original padding passed on to MoveTooltip.
			this._originalCalloutPadding = new Thickness(this._cachedAxis.LabelPanel.View.GetLabelLeftMargin(), this._cachedAxis.LabelPanel.View.GetLabelTopMargin(), this._cachedAxis.LabelPanel.View.GetLabelRightMargin(), this._cachedAxis.LabelPanel.View.GetLabelBottomMargin());
			this.GetUserContent(subContent, item);
			Size tooltipSize = this.UserAnnotationTooltipView.GetTooltipSize(container, dc,this._cachedAxisAnnotation, this._cachedCalloutView);
			// The anchor goes from viewer coordinates to this layer's, then to absolute
			// coordinates through the view.
			Point absPoint = this.SeriesViewer.TransformToVisual(this).Transform(axisAnnotationWorldPoint);
			var adjustedAbsPoint = UserAnnotationTooltipView.RelativeToAbsolute(absPoint);
			double x = adjustedAbsPoint.X;
			double y = adjustedAbsPoint.Y;
			var brush = this.ActualBrush;
			if (brush == null)
				brush = this.Brush;

			// While the pointer has a plot position it must fall inside the tool tip's rectangle,
			// or nothing is shown; a NaN position skips this test.
			var absMouse = this.SeriesViewer.FromWorld(this.CurrentPosition);

			var bounds = new Rect(axisAnnotationWorldPoint.X, axisAnnotationWorldPoint.Y, tooltipSize.Width, tooltipSize.Height);
			if (!double.IsNaN(absMouse.X) && !bounds.Contains(absMouse))
				return false;
			
			this._cachedItem = item;
			f.TooltipContainer = container;
			f.TooltipDataContext = dc;
			f.TooltipObject = subContent;
			f.TooltipXCoord = x;
			f.TooltipYCoord = y;
			f.TooltipWidth = tooltipSize.Width;
			f.TooltipHeight = tooltipSize.Height;
			f.LeaderBrush = brush;
			return true;
		}
        #endregion //TryPreparingAxisAnnotation
        
        #region TryPreparingCalloutSeries

        private bool TryPreparingCalloutSeries(Series series, UserAnnotationTooltipLayerFrame f, bool skipUnknowns, int i)
        {
			_cachedItem = null;
            var positionCategoryTuple = this.GetCategoryPosition(series, CurrentPosition);
			// With no category position under the pointer, a previously cached mouse position
			// keeps the tool tip alive so it does not flicker off between items.
			if (!positionCategoryTuple.Item1 && !this._hasCachedMousePosition)
				return false;
			Point worldPoint;
			// Once a position is cached it takes precedence over the live pointer, keeping the
			// tool tip pinned to the callout first hit.
			if (double.IsNaN(positionCategoryTuple.Item2.X) || this._hasCachedMousePosition)
				worldPoint = _cachedMousePosition;
			else
				worldPoint = positionCategoryTuple.Item2;
			Point calloutBasePoint = series.GetSeriesValuePosition(worldPoint, false, skipUnknowns);

			// If the pointer maps to no series value, the cached position is tried once more;
			// failing both, no tool tip is shown.
			if (double.IsNaN(calloutBasePoint.X) || double.IsNaN(calloutBasePoint.Y))
			{
				if (!this._hasCachedMousePosition)
					return false;
				worldPoint = this._cachedMousePosition;
				calloutBasePoint = series.GetSeriesValuePosition(this._cachedMousePosition, false, skipUnknowns);
				if (double.IsNaN(calloutBasePoint.X) || double.IsNaN(calloutBasePoint.Y))
					return false;
			}
			else
			{
				// A successful lookup caches this world point so later passes reuse it.
				this._hasCachedMousePosition = true;
				this._cachedMousePosition = worldPoint;
			}
            var tuple = series.GetItem(worldPoint) as Tuple<CalloutAnnotationWrapper, CalloutView> ;
			CalloutAnnotationWrapper callout = null;
			CalloutView cv = null;
			if (tuple != null)
			{
				callout = tuple.Item1;
				cv = tuple.Item2;
			}
			// GetItem must return a callout and view pair; anything else means the pointer is not
			// over a callout.
			if (callout == null) return false;

			// The unformatted text is preferred so the tool tip shows the full callout text; the
			// formatted Text is the fallback.
			this._cachedCalloutFullText = callout.Callout.UnformattedText;
			if (this._cachedCalloutFullText == null)
				_cachedCalloutFullText = callout.Callout.Text;
			// CreatedBy links the callout series to the user annotation layer that owns it; series
			// without it get no tool tip.
			var id = series.CreatedBy;
			if (id == null)
				return false;
			UserAnnotationLayer calloutUserAnnotationLayer = null;
			foreach (var tempseries in this.SeriesViewer.FullSeries)
			{
				var layer = tempseries as UserAnnotationLayer;
				if (layer != null && layer.UserLayerID.Equals(id))
				{
					calloutUserAnnotationLayer = layer;
					break;
				}
			}
			if (calloutUserAnnotationLayer == null)
				return false;
			this._cachedUserAnnotationLayer = calloutUserAnnotationLayer;

			UserAnnotationInformation item = callout.Callout.UserAnnotationDataContext.UserAnnotation.GetUserAnnotationInformation();
			double labelHalfWidth = callout.Label.LabelHalfWidth;
			double labelHalfHeight = callout.Label.LabelHalfHeight;
			double labelLeft = callout.Label.ActualCenterX - labelHalfWidth;
			double labelTop = callout.Label.ActualCenterY - labelHalfHeight;
			var pointBeforeAdjustingForContent = ToWorldPosition(new Point(labelLeft, labelTop));
			object container = UserAnnotationTooltipView.GetContainer();
			DataContext dc = null;
			dc = new DataContext();
			dc.Item = this._cachedUserAnnotationLayer;
			dc.Series = this._cachedUserAnnotationLayer;
			// The callout view is cloned so clearing its padding and replacing its content for the
			// tool tip leaves the visible callout untouched; the original padding is kept for
			// MoveTooltip.
			this._cachedCalloutView = cv.Clone();
			_originalCalloutPadding = this._cachedCalloutView.CalloutPadding;
			this._cachedCalloutView.CalloutPadding = new Thickness(0);

			this._cachedCalloutView.Content = this._cachedCalloutFullText;
            CalloutLayer layer2 = series as CalloutLayer;
			// The series is assumed to be a CalloutLayer here; IsSeriesValid only admits callout
			// layers.
			_cachedFontInfo = layer2.FontInfo;

            object subContent = UserAnnotationTooltipView.ConfigureTooltipForSeries(series, calloutUserAnnotationLayer, container, dc, this._cachedCalloutView, this._cachedFontInfo);
			// When the view builds no content, the series' own ToolTip is used and ContentUpdating
			// is not raised for it.
			if (subContent == null)
			{
				subContent = series.ToolTip;
			}
			else
			{
				this.GetUserContent(subContent, item);
			}
			Size tooltipSize = UserAnnotationTooltipView.GetTooltipSize(container, dc, this._cachedAxisAnnotation, this._cachedCalloutView);
			var pointAfterAdjustingForContent = calloutBasePoint;
			pointAfterAdjustingForContent = UserAnnotationTooltipView.RelativeToAbsolute(calloutBasePoint);
			double x = pointAfterAdjustingForContent.X;
			double y = pointAfterAdjustingForContent.Y;
			double w = pointAfterAdjustingForContent.X;
			double z = pointAfterAdjustingForContent.Y;
			var brush = this.ActualBrush;
			if (brush == null)
				brush = this.Brush;
			if (brush == null)
				brush = series.ActualBrush;
			// The pointer must lie inside the tool tip rectangle anchored at the callout's base
			// point, or nothing is shown; a NaN X skips this check.
			var absMouse = UserAnnotationTooltipView.RelativeToAbsolute(this.FromWorldPosition(this.CurrentPosition));
			var bounds = new Rect(x, y, tooltipSize.Width, tooltipSize.Height);
			if (!double.IsNaN(absMouse.X) && !bounds.Contains(absMouse))
				return false;
			this._cachedItem = item;
			f.TooltipContainer = container;
			f.TooltipDataContext = dc;
			f.TooltipObject = subContent;
			// w and z hold the same values as x and y.
			f.TooltipXCoord = w;
			f.TooltipYCoord = z;
			f.TooltipWidth = tooltipSize.Width;
			f.TooltipHeight = tooltipSize.Height;
			f.LeaderBrush = brush;

			return true;
		}
        #endregion //TryPreparingCalloutSeries

        #region GetCachedUserContent

        internal void GetCachedUserContent(object subContent)
		{
			GetUserContent(subContent, this._cachedItem);
		}
        #endregion //GetCachedUserContent
		internal CalloutView GetCachedCalloutView()
		{
			return this._cachedCalloutView;
		}
		string _cachedCalloutFullText;
		CalloutView _cachedCalloutView;

        
        #region GetUserContent

        private void GetUserContent(object subContent, UserAnnotationInformation item)
		{
			// The event is raised only when someone listens and both content and annotation
			// information exist, so handlers never receive null in either field.
			if (this.ContentUpdating == null)
			{
				return;
			}
			if (subContent == null || item == null)
			{
				return;
			}
			this.ContentUpdating(this, new UserAnnotationToolTipContentUpdatingEventArgs() { Content = subContent, AnnotationInfo = item });
		}
        #endregion //GetUserContent

		/// <summary>
		/// Hides the tooltip.
		/// </summary>
		public override void HideToolTips()
		{
			// Setting the position to NaN makes the next PrepareFrame fail its pointer checks, so
			// the render call clears the tool tip before the view hides it.
			this.CurrentPosition = new Point(double.NaN, double.NaN);
			this.RenderSeries(false);
			this.UserAnnotationTooltipView.HideTooltips(false);
		}


		/// <summary>
		/// Hides the tooltip instantly.
		/// </summary>
		public override void HideToolTipsImmediate()
		{
			this.CurrentPosition = new Point(double.NaN, double.NaN);
			this.RenderSeries(false);
			this.UserAnnotationTooltipView.HideTooltips(true);
		}

        
        #region RenderFrame

        /// <summary>
		/// Renders a frame.
		/// </summary>
		/// <param name="frame">The frame to prepare.</param>
		/// <param name="view">The render context.</param>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);
			UserAnnotationTooltipLayerFrame f = frame as UserAnnotationTooltipLayerFrame;

			// NaN coordinates or missing content or data context mean no tool tip was prepared, so
			// the container is hidden.
			if (double.IsNaN(f.TooltipXCoord) || double.IsNaN(f.TooltipYCoord) || f.TooltipObject == null || f.TooltipDataContext == null)
			{
				this.UserAnnotationTooltipView.HideContainer(this.UserAnnotationTooltipView.GetContainer());
				return;
			}

			double xCoord = f.TooltipXCoord;
			double yCoord = f.TooltipYCoord;

			var container = f.TooltipContainer;

            double x = xCoord;
            double y = yCoord;

			if (container != null)
			{
				this.UserAnnotationTooltipView.MoveTooltip(container, x, y, this._cachedCalloutView, _cachedAxisAnnotation, _originalCalloutPadding);
			}
        }
        #endregion //RenderFrame

		
		#region RequiresPrepare

		/// <summary>
		/// Returns whether the frame requires a prepare pass.
		/// </summary>
		/// <returns>True if the frame requires a prepare pass.</returns>
		protected override bool RequiresPrepare()
		{
			// Prepare always runs because the tool tip depends on the pointer, not just on data
			// changes.
			return true;
		}
		#endregion // RequiresPrepare

		
		#region IsUserAnnotationToolTipLayer
		/// <summary>
		/// Returns whether the series instance is an user annotation tool tip layer.
		/// </summary>
        public override bool IsUserAnnotationToolTipLayer
		{
			get { return true; }
		}
		#endregion

		
		#region IsToolTipLayer
		/// <summary>
		/// Returns whether the series instance is a tool tip layer.
		/// </summary>
        public override bool IsToolTipLayer
		{
			get { return true; }
		}
		#endregion // IsToolTipLayer


		internal bool IsDisabled { get; set; }
        
        #region ShouldAnimate

        internal override bool ShouldAnimate(bool animate)
        {
			// Animation is always off so the tool tip follows the pointer without lagging behind
			// interpolated frames.
			return false;
        }
        #endregion // ShouldAnimate
		
		#region GetCachedFontInfo

		internal FontInfo GetCachedFontInfo()
		{
			return this._cachedFontInfo;
		}
		#endregion

		#region GetCachedAxisAnnotation
		internal AxisAnnotation GetCachedAxisAnnotation()
		{
			return this._cachedAxisAnnotation;
		}
		#endregion

		#region GetCachedAxis
		internal Axis GetCachedAxis()
		{
			return this._cachedAxis;
		}
		#endregion

		#region GetAxisAnnotationBacking
		internal System.Windows.Shapes.Rectangle GetAxisAnnotationBacking()
		{
			return this._cachedAxisAnnotationBacking;
		}
		#endregion

		/// <summary>
		/// Raised when the content of the user annotation tool tip is updating.
		/// </summary>
		/// <see cref="UserAnnotationToolTipContentUpdatingEventArgs"/>
		[WidgetHighFrequencyEvent]
		public event UserAnnotationToolTipContentUpdatingEventHandler ContentUpdating;

		[Weak]
		UserAnnotationLayer _cachedUserAnnotationLayer;
		Thickness _originalCalloutPadding;
		FontInfo _cachedFontInfo;
		[Weak]
		UserAnnotationInformation _cachedItem;
		bool _hasCachedMousePosition;
		Point _cachedMousePosition;
		#endregion //Methods
	}

	#region UserAnnotationTooltipLayerFrame Class
	/// <summary>
	/// Utility object created to cache information between Prepare and RenderFrame
	/// for the UserAnnotation Tooltip layer.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UserAnnotationTooltipLayerFrame : Frame
	{
		/// <summary>
		/// Returns or sets the Y value of the tooltip coordinates.
		/// </summary>
		public double TooltipYCoord { get; set; }

		/// <summary>
		/// Returns or sets the X value of the tooltip coordinates.
		/// </summary>
		public double TooltipXCoord { get; set; }

		/// <summary>
		/// Returns or sets the value of the tooltip object.
		/// </summary>
		public object TooltipObject { get; set; }

		/// <summary>
		/// Returns or sets the value of the tooltip data context.
		/// </summary>
		public object TooltipDataContext { get; set; }

		/// <summary>
		/// Returns or sets the value of the tooltip container.
		/// </summary>
		public object TooltipContainer { get; set; }

		/// <summary>
		/// Returns or sets the value of the tooltip width.
		/// </summary>
		public double TooltipWidth { get; set; }

		/// <summary>
		/// Returns or sets the value of the tooltip height.
		/// </summary>
		public double TooltipHeight { get; set; }

		/// <summary>
		/// Returns or sets the value of the leader brush.
		/// </summary>
		public Brush LeaderBrush { get; set; }

		/// <summary>
		/// Instantiates an instance of the <see cref="UserAnnotationTooltipLayerFrame"/>.
		/// </summary>
		public UserAnnotationTooltipLayerFrame()
		{
			this.TooltipYCoord = 0;
			this.TooltipXCoord = 0;
			this.TooltipObject = null;
			this.TooltipDataContext = null;
			this.TooltipContainer = null;
			this.TooltipWidth = 0;
			this.TooltipHeight = 0;
			this.LeaderBrush = null;
		}

		/// <summary>
		/// Interpolates the values for each property with values from two other frames.
		/// </summary>
		/// <param name="p">How much to weight the <c>min</c> property over the <c>max</c> property.</param>
		/// <param name="min">The minimum frame to use for the interpolation.</param>
		/// <param name="max">The maximum frame to use for the interpolation.</param>
		public override void Interpolate(float p, Frame min, Frame max)
		{
			UserAnnotationTooltipLayerFrame minLayer = (UserAnnotationTooltipLayerFrame)min;
			UserAnnotationTooltipLayerFrame maxLayer = (UserAnnotationTooltipLayerFrame)max;
			// Numeric fields and the brush are interpolated; object fields take the max frame's
			// value.
			this.TooltipYCoord = Frame.Interpolate(p, minLayer.TooltipYCoord, maxLayer.TooltipYCoord);
			this.TooltipXCoord = Frame.Interpolate(p, minLayer.TooltipXCoord, maxLayer.TooltipXCoord);
			this.TooltipWidth = Frame.Interpolate(p, minLayer.TooltipWidth, maxLayer.TooltipWidth);
			this.TooltipHeight = Frame.Interpolate(p, minLayer.TooltipHeight, maxLayer.TooltipHeight);
			this.LeaderBrush = FrameExtended.Interpolate(p, minLayer.LeaderBrush, maxLayer.LeaderBrush, InterpolationMode.RGB);
			// Tool tip objects cannot be blended, so the max frame's value is taken and the
			// factory creates null.
			InterpolationUtil.InterpolateValue(this.TooltipObject, p, minLayer.TooltipObject, maxLayer.TooltipObject,
				() =>
				{
					return null;
				},
				(ip, iq, minVal, maxVal) =>
				{
					return maxVal;
				});
			InterpolationUtil.InterpolateValue(this.TooltipDataContext, p, minLayer.TooltipDataContext, maxLayer.TooltipDataContext,
				() =>
				{
					return null;
				},
				(ip, iq, minVal, maxVal) =>
				{
					return maxVal;
				});
			InterpolationUtil.InterpolateValue(this.TooltipContainer, p, minLayer.TooltipContainer, maxLayer.TooltipContainer,
				() =>
				{
					return null;
				},
				(ip, iq, minVal, maxVal) =>
				{
					return maxVal;
				});
		}
	}
	#endregion //UserAnnotationTooltipLayerFrame Class

	/// <summary>
	/// Arguments for the overlay text updating event.
	/// </summary>
	[System.Runtime.CompilerServices.XamWidget]
	[System.Runtime.CompilerServices.UwpWidget]
	[System.Runtime.CompilerServices.WFWidget]
	[System.Runtime.CompilerServices.TSWidget]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class OverlayTextUpdatingEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the data index.
		/// </summary>
		public int DataIndex { get; internal set; }

		/// <summary>
		/// Returns or sets the margin to the left and top of the shape.
		/// </summary>
		public double HorizontalMargin { get; set; }

		/// <summary>
		/// Returns or sets the inner padding on the left and right.
		/// </summary>
		public double HorizontalPadding { get; set; }

		/// <summary>
		/// Returns or sets the inner padding on the top and bottom.
		/// </summary>
		public double VerticalPadding { get; set; }

		/// <summary>
		///  Returns or sets the margin to the top of the shape.
		/// </summary>
		public double VerticalMargin { get; set; }

		/// <summary>
		/// Returns or sets the border radius of the shape.
		/// </summary>
		public double BorderRadius { get; set; }

		/// <summary>
		/// Returns or sets the border thickness of the shape.
		/// </summary>
		public double BorderThickness { get; set; }

		/// <summary>
		/// Returns or sets the border shift of the shape.
		/// </summary>
		public double BorderShift { get; set; }

		/// <summary>
		/// Returns or sets the background  shift of the shape.
		/// </summary>
		public double BackgroundShift { get; set; }

		/// <summary>
		/// Returns or sets the text color shift of the shape.
		/// </summary>
		public double TextColorShift { get; set; }

		/// <summary>
		/// Returns or sets the mode for the border shift property
		/// </summary>
		public AnnotationAppearanceMode BorderMode { get; set; }


		/// <summary>
		/// Returns or sets the mode for the background shift property
		/// </summary>
		public AnnotationAppearanceMode BackgroundMode { get; set; }


		/// <summary>
		/// Returns or sets the mode for the text color shift property
		/// </summary>
		public AnnotationAppearanceMode TextColorMode { get; set; }

		/// <summary>
		/// Returns or sets the text to display in Overlay Text.
		/// </summary>
		public string TextContent { get; set; }

		/// <summary>
		/// Returns or sets the angle of the text in Overlay Text.
		/// </summary>
		public double TextAngle { get; set; }

		/// <summary>
		/// Returns or sets the property that controls the visibility of the
		/// text in Overlay Text.
		/// </summary>
		public bool TextVisible { get; set; }

		/// <summary>
		/// Returns if the label text is empty or null.
		/// </summary>
		public bool TextEmpty { get; internal set; }

		/// <summary>
		/// Returns or sets the location for the text in Overlay Text.
		/// </summary>
		public OverlayTextLocation TextLocation { get; set; }

		/// <summary>
		/// Returns or sets the text color for the text in Overlay Text.
		/// </summary>
		public Brush TextColor { get; set; }

		/// <summary>
		/// Returns or sets the fill background for the shape.
		/// </summary>
		public Brush Background { get; set; }

		/// <summary>
		/// Returns or sets the stroke for the border of the shape.
		/// </summary>
		public Brush BorderStroke { get; set; }

		/// <summary>
		/// Returns or sets the shape brush for the shape to go around the text in Overlay Text.
		/// </summary>
		public Brush ShapeBrush { get; internal set; }

		/// <summary>
		/// Returns or sets the shape border for the shape to go around the text in Overlay Text.
		/// </summary>
		public Brush ShapeOutline { get; internal set; }
		internal bool ShapeIsHorizontal { get; set; }
	}
}
