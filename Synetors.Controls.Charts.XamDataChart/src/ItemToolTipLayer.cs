using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines an annotation layer that shows tooltips for the series items under the pointer.
	/// </summary>
	public class ItemToolTipLayer : AnnotationLayer
	{
		#region ComputedProperty Names
		internal const string TargetSeriesNamePropertyName = "TargetSeriesName";
		internal const string TargetSeriesPropertyName = "TargetSeries";
		internal const string UseInterpolationPropertyName = "UseInterpolation";
		internal const string SkipUnknownValuesPropertyName = "SkipUnknownValues";
		internal const string ToolTipStylePropertyName = "ToolTipStyle";
		internal const string PointerToolTipStylePropertyName = "PointerToolTipStyle";
		internal const string ToolTipBackgroundPropertyName = "ToolTipBackground";
		internal const string ToolTipBorderBrushPropertyName = "ToolTipBorderBrush";
		internal const string ToolTipBorderThicknessPropertyName = "ToolTipBorderThickness";
		#endregion //ComputedProperty Names
		
		#region Clone
		/// <summary>
		/// Creates a clone of the current series.
		/// </summary>
		protected override Series CreateCloneInstance()
		{
			return new ItemToolTipLayer();
		}
		#endregion

		#region IsAnnotationHoverLayer
		/// <summary>
		/// Returns true indicating that this is a hover layer.
		/// </summary>
		public override bool IsAnnotationHoverLayer
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region IsToolTipLayer
		/// <summary>
		/// Returns true indicating that this is a tooltip layer.
		/// </summary>
		public override bool IsToolTipLayer
		{
			get
			{
				return true;
			}
		}
		#endregion



		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemToolTipLayer"/> class.
		/// </summary>
		public ItemToolTipLayer()
		{
			ItemTooltipLayerFrame prev, current, transition;

			prev = new ItemTooltipLayerFrame();
			current = new ItemTooltipLayerFrame();
			transition = new ItemTooltipLayerFrame();

			PreviousFrame = prev;
			CurrentFrame = current;
			TransitionFrame = transition;

			this.DefaultStyleKey = typeof(ItemToolTipLayer);
		}
		#endregion //Constructor

		#region Methods

		#region Protected
		/// <summary>
		/// Creates a new view for the series.
		/// </summary>
		/// <returns>The series view.</returns>
		protected override SeriesView CreateView()
		{
			return new ItemToolTipLayerView(this);
		}

		/// <summary>
		/// Called when the view is created.
		/// </summary>
		/// <param name="view">The series view that was created.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.ItemTooltipView = (ItemToolTipLayerView)view;
		}
		#endregion 

		#endregion //Methods


		#region Properties

		#region Protected

		#region ItemTooltipView
		/// <summary>
		/// Gets an <see cref="ItemToolTipLayerView"/> object that repesents the view
		/// of the current items markers.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		protected ItemToolTipLayerView ItemTooltipView
		{
			get;
			set;
		}
		#endregion //ItemTooltipView
		
		#region IsDefaultTooltipBehaviorDisabled
		/// <summary>
		/// Returns true since the tooltip layer takes over the default tooltip behavior that Series normally has.
		/// </summary>
		public override bool IsDefaultTooltipBehaviorDisabled
		{
			get
			{
				return true;
			}
		}
		#endregion //IsDefaultTooltipBehaviorDisabled

		#endregion //Protected

		#region Public
		
		#region TargetSeriesName

		/// <summary>
		/// Returns or sets the name of the target series that should show the tooltip.
		/// </summary>
		/// <seealso cref="TargetSeriesNameProperty"/>
		public string TargetSeriesName
		{
			get
			{
				return (string)this.GetValue(ItemToolTipLayer.TargetSeriesNameProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.TargetSeriesNameProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="TargetSeriesName"/> dependency property.
		/// </summary>
		/// <seealso cref="TargetSeriesName"/>
		public static readonly DependencyProperty TargetSeriesNameProperty = DependencyProperty.Register("TargetSeriesName", typeof(string), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "TargetSeriesName", e.OldValue, e.NewValue );
			} ));
		#endregion //TargetSeriesName


		/// <summary>
		/// Returns true if this layer targets the passed in series.
		/// </summary>
		/// <param name="series"></param>
		/// <returns></returns>
		internal override bool Targets(Series series)
		{
			if (this.TargetSeries == null)
				return true;

			if( this.TargetSeries == series )
				return true;

			return false;
		}


		#region TargetSeries
		/// <summary>
		/// Identifies the <see cref="TargetSeries"/> dependency property.
		/// </summary>
		/// <seealso cref="TargetSeriesProperty"/>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register("TargetSeries", typeof(Series), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Returns or sets the target Series for the ItemTooltipLayer.
		/// </summary>
		[JSSuppressWidgetMember]
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		public Series TargetSeries
		{
			get
			{
				return (Series)this.GetValue(ItemToolTipLayer.TargetSeriesProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.TargetSeriesProperty, value);
			}
		}
		#endregion TargetSeries



		#region UseInterpolation
		/// <summary>
		/// Identifies the <see cref="UseInterpolation"/> dependency property.
		/// </summary>
		/// <seealso cref="UseInterpolationProperty"/>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register("UseInterpolation", typeof(bool), typeof(ItemToolTipLayer),
			new PropertyMetadata((bool)false, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "UseInterpolation", e.OldValue, e.NewValue );
			} ));
		/// <summary>
		/// Returns or sets a value whether discrete data bound series interpolate between data points.
		/// </summary>
		/// <seealso cref="UseInterpolationProperty"/>
		[WidgetDefaultBoolean(false)]
		public bool UseInterpolation
		{
			get
			{
				return (bool)this.GetValue(ItemToolTipLayer.UseInterpolationProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.UseInterpolationProperty, value);
			}
		}
		#endregion //UseInterpolation
	
		#region SkipUnknownValues
		/// <summary>
		/// Identifies the <see cref="SkipUnknownValues"/> dependency property.
		/// </summary>
		/// <seealso cref="SkipUnknownValuesProperty"/>
		public static readonly DependencyProperty SkipUnknownValuesProperty = DependencyProperty.Register("SkipUnknownValues", typeof(bool), typeof(ItemToolTipLayer),
			new PropertyMetadata((bool)true, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "SkipUnknownValues", e.OldValue, e.NewValue );
			} ));
		/// <summary>
		/// Returns or sets a value whether the tooltip layer displays values for null points.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property to false will cause the tooltip layer to display the value of the next or previous closest drawn point if the actual value is not available.</p>
		/// <p class="note">Note: this property will have no effect if the <see cref="UseInterpolation"/> property is set to false and <see cref="Series.UnknownValuePlotting"/> property is set to DontPlot.</p>
		/// </remarks>
		/// <seealso cref="SkipUnknownValuesProperty"/>
		/// <seealso cref="UnknownValuePlotting"/>
		[WidgetDefaultBoolean(true)]
		public bool SkipUnknownValues
		{
			get
			{
				return (bool)this.GetValue(ItemToolTipLayer.SkipUnknownValuesProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.SkipUnknownValuesProperty, value);
			}
		}
		#endregion //SkipUnknownValues

		#region ToolTipStyle

		/// <summary>
		/// Returns or sets the style to use when showing the tooltip.
		/// </summary>
		/// <seealso cref="ToolTipStyleProperty"/>
		[SuppressWidgetMember]
		public Style ToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(ItemToolTipLayer.ToolTipStyleProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.ToolTipStyleProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="ToolTipStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="ToolTipStyle"/>
		public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register("ToolTipStyle", typeof(Style), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "ToolTipStyle", e.OldValue, e.NewValue );
			} ));
		#endregion //ToolTipStyle
		
		#region PointerToolTipStyle

		/// <summary>
		/// Returns or sets the style to use when showing a pointer tooltip.
		/// </summary>
		/// <seealso cref="PointerToolTipStyleProperty"/>
		[SuppressWidgetMember]
		public Style PointerToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(ItemToolTipLayer.PointerToolTipStyleProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.PointerToolTipStyleProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="PointerToolTipStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="PointerToolTipStyle"/>
		public static readonly DependencyProperty PointerToolTipStyleProperty = DependencyProperty.Register("PointerToolTipStyle", typeof(Style), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "PointerToolTipStyle", e.OldValue, e.NewValue );
			} ));
		#endregion //PointerToolTipStyle
		
		#region PropertyUpdatedOverride methods
		/// <summary>
		/// Called when a property is updated. Derived classes can override.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="propertyName"></param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if (propertyName == TargetSeriesNamePropertyName)
			{
				RenderSeries(true);	
			}
			else if (propertyName == TargetSeriesPropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == UseInterpolationPropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == ToolTipStylePropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == PointerToolTipStylePropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == SkipUnknownValuesPropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == SeriesViewerPropertyName)
			{
				// The view is the object that reacts to a changed series viewer. All other tooltip
				// property changes force a full re-render.
				ItemTooltipView.OnSeriesViewerChanged();
			}
			else if (propertyName == ToolTipBackgroundPropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == ToolTipBorderBrushPropertyName)
			{
				RenderSeries(true);
			}
			else if (propertyName == ToolTipBorderThicknessPropertyName)
			{
				RenderSeries(true);
			}
		}
		#endregion PropertyUpdatedOverride methods


		#endregion //Public

		#endregion //Properties

		#region Overrides

		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			// Only renders triggered by the targeted series, or by any series when no target is
			// set, refresh this layer. A render already pending through ContentInfo.IsDirty is not
			// repeated.
			if (this.TargetSeries == null || this.TargetSeries == series)
			{

				if (!this.ContentInfo.IsDirty)
					this.RenderSeries(animate);
			}
		}

		/// <summary>
		/// Called during PrepareFrame to test whether a series matches this layer's criteria for matching.
		/// </summary>
		/// <param name="series">The series to test.</param>
		/// <returns>False if this layer cannot contain this series.</returns>
		protected override bool IsSeriesValid(Series series)
		{
			if (!base.IsSeriesValid(series))
				return false;

			// A non-null TargetSeriesName filters by name. A fragment series is matched by its
			// resolved name instead of its own Name.
			if ((this.TargetSeriesName != null))
			{
				if (series.IsFragment)
				{
					string resolvedName = series.ResolveFragmentName();
					if (!TargetSeriesName.Equals(resolvedName))
						return false;
				}
				else if (!TargetSeriesName.Equals(series.Name))
				{
					return false;
				}
			}

			// A series with no category position at the current pointer cannot show a tooltip, so
			// it is rejected here as well as in PrepareSeries.
			if (!this.GetCategoryPosition(series, this.CurrentPosition).Item1)
				return false;

			return true;
		}


		/// <summary>
		/// Prepares a new frame.
		/// </summary>
		/// <param name="frame">The frame to prepare.</param>
		/// <param name="view">The view to use.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			// first call the base so that the base class can 
			// perform any preparations.
			base.PrepareFrame(frame, view);

			ItemTooltipLayerFrame tooltipFrame = (ItemTooltipLayerFrame)frame;
			Pool<object> containerPool = this.ItemTooltipView.ContainerPool;

			bool useInterpolation = this.UseInterpolation;
			bool skipUnknowns = this.SkipUnknownValues;

			tooltipFrame.TooltipYCoords.Clear();
			tooltipFrame.TooltipContainers.Clear();
			tooltipFrame.TooltipXCoords.Clear();
			tooltipFrame.ActualTooltipYCoords.Clear();
			tooltipFrame.ActualTooltipXCoords.Clear();
			tooltipFrame.TooltipObjects.Clear();
			tooltipFrame.TooltipDataContexts.Clear();
			tooltipFrame.TooltipWidths.Clear();
			tooltipFrame.TooltipHeights.Clear();
			tooltipFrame.LeaderBrushes.Clear();

			// A NaN pointer means the tooltips are hidden, as HideToolTips sets. Setting the pool
			// count to zero releases every container, and the frame lists stay empty.
			if ( double.IsNaN( this.CurrentPosition.X ) && double.IsNaN( this.CurrentPosition.Y ))
			{
				containerPool.Count = 0;
				return;
			}

			int i = 0;

			// The following code block is essentially a copy from other 
			// layer and/or series so perhaps at some-point we should pass
			// a delegate to a method that could do this work on the needed
			// series even if the series is stacked.

			if (this.IsSeriesValid(this.TargetSeries))
			{
				PrepareSeries(this.TargetSeries, tooltipFrame, useInterpolation, skipUnknowns, 0);
				// i counts only series that passed IsSeriesValid. It sizes the container pool and
				// selects each pool slot, so it must be incremented exactly once per PrepareSeries
				// call.
				i++;
			}
			else
			{
				foreach (var s in this.SeriesViewer.FullSeries)
				{
					if (this.IsSeriesValid(s))
					{
						PrepareSeries(s, tooltipFrame, useInterpolation, skipUnknowns, i);
						i++;
					}

					if (s.IsStacked)
					{
						s.ForSubVisualSeries(delegate(Series s1)
						{
							if (this.IsSeriesValid(s1))
							{
								PrepareSeries(s1, tooltipFrame, useInterpolation, skipUnknowns, i);
								i++;
							}

							if (s1.HasLayers)
							{
								s1.ForLayers(delegate(Series s2)
								{
									if (this.IsSeriesValid(s2))
									{
										PrepareSeries(s2, tooltipFrame, useInterpolation, skipUnknowns, i);
										i++;
									}



									return true;
								});
							}

							return true;
						});
					}

					if (s.HasLayers)
					{
						s.ForLayers(delegate(Series s1)
						{
							if (this.IsSeriesValid(s1))
							{
								PrepareSeries(s1, tooltipFrame, useInterpolation, skipUnknowns, i);
								i++;
							}

							return true;
						});
					}
				}

				// Anti-collision runs only across multiple series. It moves the actual tooltip
				// positions while the target coordinates stay fixed.
				AntiCollide(tooltipFrame);
			}
			
			// Attempt to do some simple anti-collision...
			// Get us a list of tooltips with positions and volumes.
			// Sort the list into an ordered list by Y asc.
			// (to make the anti-collide simpler and faster)
			

			containerPool.Count = i;
		}

		private void AntiCollide(ItemTooltipLayerFrame f)
		{
			// List of tooltip positions, sizes, etc.
			List<ItemTooltipCollisionInfo> collisions = new List<ItemTooltipCollisionInfo>();
			// Collision records are built only from the prepared tooltip slots. A slot whose
			// actual X or Y is NaN is left out, so it is neither moved nor written back.
			for (int i = 0; i < f.ActualTooltipXCoords.Count; i++)
			{
				ItemTooltipCollisionInfo collisionInfo = new ItemTooltipCollisionInfo();
				collisionInfo.Index = i;
				collisionInfo.Position = new Point(f.ActualTooltipXCoords[i], f.ActualTooltipYCoords[i]);
				collisionInfo.Width = f.TooltipWidths[i];
				collisionInfo.Height = f.TooltipHeights[i];
				// Order holds the clamped target Y of the data point. It breaks ties when two
				// tooltips share the same top edge, which keeps their stacking stable across
				// frames.
				collisionInfo.Order = f.TooltipYCoords[i];

				if (!double.IsNaN(collisionInfo.Position.X))
				{
					if (!double.IsNaN(collisionInfo.Position.Y))
					{
						collisions.Add(collisionInfo);
					}
				}
			}

			// Sorting top to bottom lets the two sweeps below compare only neighbours instead of
			// every pair. For example, three boxes at Y = 40, 40 and 70 sort by Y first, then by
			// their target Y.
			collisions.Sort((i1, i2) =>
				{
					// Sort by Y
					if (i1.Position.Y < i2.Position.Y)
					{
						return -1;
					}
					else if (i1.Position.Y > i2.Position.Y)
					{
						return 1;
					}
					else
					{
						// If Y is the same then we need to sort by source position
						if (i1.Order < i2.Order)
						{
							return -1;
						}
						else if (i1.Order > i2.Order)
						{
							return 1;
						}
					}

					return 0;
				});

			// If no adjacent pair overlaps, the positions from PrepareSeries are kept exactly.
			// With zero or one tooltip this also returns before the collisions list is indexed
			// below.
			if (!CollisionsExist(collisions))
			{
				return;
			}

			// logic for moving data items out of the way when anti-collide is being used
			for (int i = 0; i < collisions.Count - 1; i++)
			{
				ItemTooltipCollisionInfo itemInfo = collisions[i];
				ItemTooltipCollisionInfo itemInfo2 = collisions[i + 1];

				Rect rect1 = new Rect(itemInfo.Position.X, itemInfo.Position.Y, itemInfo.Width, itemInfo.Height);
				Rect rect2 = new Rect(itemInfo2.Position.X, itemInfo2.Position.Y, itemInfo2.Width, itemInfo2.Height);

				// Offset any collisions
				if (rect1.IntersectsWith(rect2) ||
					rect1.Top > rect2.Bottom)
				{
					itemInfo2.Position = new System.Windows.Point(itemInfo2.Position.X, rect1.Bottom + 1);
				}
			}


			// Out of area control
			// Get the bottom rectangle that we already offset
			if (collisions[collisions.Count - 1].Position.Y + collisions[collisions.Count - 1].Height > this.View.Viewport.Bottom)
			{
				collisions[collisions.Count - 1].Position = new System.Windows.Point(
															collisions[collisions.Count - 1].Position.X, 
															collisions[collisions.Count - 1].Position.Y - 
															((collisions[collisions.Count - 1].Position.Y + 
															collisions[collisions.Count - 1].Height) - 
															this.View.Viewport.Bottom));
			}

			// The upward sweep runs bottom to top and places each upper neighbour 1 pixel above
			// the lower one whenever they intersect or the upper one's bottom is below the lower
			// one's top. Tooltips can be pushed above the viewport top, and RenderFrame then hides
			// them.
			for (int i = collisions.Count - 1; i >= 1; --i)
			{
				ItemTooltipCollisionInfo itemInfo = collisions[i];
				ItemTooltipCollisionInfo itemInfo2 = collisions[i - 1];
				Rect rect1 = new Rect(itemInfo.Position.X, itemInfo.Position.Y, itemInfo.Width, itemInfo.Height);
				Rect rect2 = new Rect(itemInfo2.Position.X, itemInfo2.Position.Y, itemInfo2.Width, itemInfo2.Height);

				// Offset any collisions
				if (rect1.IntersectsWith(rect2) ||
					rect1.Top < rect2.Bottom)
				{
					itemInfo2.Position = new System.Windows.Point(itemInfo2.Position.X, rect1.Top - (rect2.Height + 1));
				}
			}

			// Set the positions in the frame
			for (int i = 0; i < collisions.Count; ++i)
			{
				int index = collisions[i].Index;

				var collisionInfo = collisions[i];
				f.ActualTooltipXCoords[index] = collisionInfo.Position.X;
				f.ActualTooltipYCoords[index] = collisionInfo.Position.Y;
			}
		}

		private bool CollisionsExist(List<ItemTooltipCollisionInfo> items)
		{
			// An empty or single-item list cannot collide. Returning false here is also what keeps
			// AntiCollide from reading collisions[Count - 1] on an empty list.
			if (items.Count <= 1)
			{
				return false;
			}

			// Only neighbours in Y order are tested. A non-adjacent overlap with no adjacent one
			// is not detected, and AntiCollide then leaves the positions unchanged.
			for (int i = 0; i < items.Count - 1; i++)
			{
				ItemTooltipCollisionInfo itemInfo = items[i];
				ItemTooltipCollisionInfo itemInfo2 = items[i + 1];

				Rect rect1 = new Rect(itemInfo.Position.X, itemInfo.Position.Y, itemInfo.Width, itemInfo.Height);
				Rect rect2 = new Rect(itemInfo2.Position.X, itemInfo2.Position.Y, itemInfo2.Width, itemInfo2.Height);

				// Test that each pairwise item in the set doesn't intersect
				if (rect1.IntersectsWith(rect2))
				{
					return true;
				}
			}

			return false;
		}

		private void PrepareSeries(Series series, ItemTooltipLayerFrame f, bool useInterpolation, bool skipUnknowns, int i)
		{
			// The series must resolve a category position at the pointer. Otherwise nothing is
			// appended, and every frame list stays the same length.
			Tuple<bool, Point> c = GetCategoryPosition(series, this.CurrentPosition);
			if (!c.Item1)
				return;


			Point pointInCS = series.GetSeriesValuePosition(c.Item2, useInterpolation, skipUnknowns);

			Pool<object> containerPool = this.ItemTooltipView.ContainerPool;

			object tooltipObj = this.GetTooltipObject(series);

			Point position = this.CurrentPosition;
			// Without interpolation, the item lookup uses the snapped series point instead of the
			// raw pointer, so the data context matches the point the tooltip is drawn at.
			if (!useInterpolation)
			{
				// for a point series, lets round to the closest point
				position = this.ToWorldPosition(pointInCS);
			}

			object item = series.GetItem(position);
			// The pool slot is chosen by the caller's running index i, so each valid series gets
			// its own container for this frame.
			object possibleContainer = containerPool[i];
			Rect dataAreaRect = this.View.Viewport;

			// Setup the data context for the tooltip
			DataContext dataContext = null;
			
			// ALWAYS set datacontext Item to value at position
			if (series.IsDefaultToolTipSelected && item != null)
			{
				dataContext = series.GetTooltipContext(item);
				
			}
			else
			{
				dataContext = new DataContext();
				dataContext.Item = item;
				dataContext.Series = series;
			}

			

			// This allows you to configure the tooltip and 
			// no attempt will be made to show the tooltip
			if (!this.ItemTooltipView.ConfigureTooltip(series, possibleContainer, tooltipObj, dataContext))
			{
				return;
			}

			// The following method will give us the size if the control 
			// needed to create the tooltip
			//
			// size is measured in Pixel units.
			Size ttSize = this.ItemTooltipView.GetTooltipSize(possibleContainer, tooltipObj, dataContext);

			// From this point every frame list receives exactly one entry per tooltip. Any new
			// exit added after this line would leave the lists misaligned.
			f.TooltipContainers.Add(possibleContainer);
			f.TooltipDataContexts.Add(dataContext);
			f.TooltipObjects.Add(tooltipObj);

			double resultXPos;
			double resultYPos;

			// The target (leader) point is clamped into the data area. The tooltip box position
			// below is computed from the unclamped pointInCS.
			double ttTargetXPos = pointInCS.X;
			double ttTargetYPos = pointInCS.Y;

			// don't let the target point fall outside the dataareaRect
			ttTargetXPos = Math.Max(ttTargetXPos, dataAreaRect.Left);
			ttTargetXPos = Math.Min(ttTargetXPos, dataAreaRect.Right);

			f.TooltipXCoords.Add(ttTargetXPos);

			// don't let the target point fall outside the dataareaRect
			ttTargetYPos = Math.Max(ttTargetYPos, dataAreaRect.Top);
			ttTargetYPos = Math.Min(ttTargetYPos, dataAreaRect.Bottom);

			f.TooltipYCoords.Add(ttTargetYPos);

			// These offsets were chosen to give the tooltip a slight visual offset from the cursor.
			// Use given locations and given sizes. Be sure to not go off 
			//  the top or bottom of the given data area rectangle.
			double gap = DeviceUtils.ToPixelUnits( 10d );
			resultXPos = pointInCS.X + gap;
			if (resultXPos + ttSize.Width > dataAreaRect.Right)
			{
				resultXPos = pointInCS.X - ttSize.Width - gap;
			}

			if (resultXPos < dataAreaRect.Left)
			{
				resultXPos = dataAreaRect.Left;
			}

			f.ActualTooltipXCoords.Add(resultXPos);

			// The box is placed above the point with its bottom gap pixels higher. It is then
			// clamped so it does not cross the bottom or the top of the data area. The top clamp
			// wins when the box is taller than the area.
			resultYPos = pointInCS.Y - ttSize.Height - gap;
			if (resultYPos + ttSize.Height > dataAreaRect.Bottom)
			{
				resultYPos = dataAreaRect.Bottom - ttSize.Height - gap;
			}

			if (resultYPos < dataAreaRect.Top)
			{
				resultYPos = dataAreaRect.Top;
			}

			f.ActualTooltipYCoords.Add(resultYPos);

			// capture the width and height so we know them when rendering in
			// case we need to hide all of the tooltips based on the viewport
			// changing.
			f.TooltipWidths.Add(ttSize.Width);
			f.TooltipHeights.Add(ttSize.Height);

			// The leader brush is taken from the layer's ActualBrush, then its Brush, then the
			// series brush. The first non-null one is used.
			Brush leaderBrush = this.ActualBrush;
			if (leaderBrush == null)
				leaderBrush = this.Brush;
			if (leaderBrush == null)
				leaderBrush = series.ActualBrush;

			f.LeaderBrushes.Add(leaderBrush);
		}

		/// <summary>
		/// Returns the Content object whose Tooltip should be updated.
		/// </summary>
		/// <param name="series"></param>
		/// <returns></returns>
		private object GetTooltipObject(Series series)
		{
			return series.ToolTip;
		}

		/// <summary>
		/// Hides the tooltips being shown when they are showing based on the indicator. Useful if the tooltip
		/// indicator is making the tooltip drop out immediately versus being frame based.
		/// </summary>
		public override void HideToolTips()
		{
			// The pointer is set to NaN before rendering, so PrepareFrame empties the frame and
			// releases the pool. The view then hides the visible tooltips, animated or immediate.
			this.CurrentPosition = new Point( double.NaN, double.NaN );
			RenderSeries(false);
			this.ItemTooltipView.HideTooltips(false);
		}

		/// <summary>
		/// Hides the tooltips without animation. 
		/// </summary>
		public override void HideToolTipsImmediate()
		{
			this.CurrentPosition = new Point(double.NaN, double.NaN);
			RenderSeries(false);
			this.ItemTooltipView.HideTooltips(true);
		}

		/// <summary>
		/// Renders the values in the frame to the view.
		/// </summary>
		/// <param name="frame">The frame to render.</param>
		/// <param name="view">The view to render to.</param>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			// first call the base so that the base class can 
			// perform any preparations.
			base.RenderFrame(frame, view);

			ItemTooltipLayerFrame f = (ItemTooltipLayerFrame)frame;
			int n = f.TooltipYCoords.Count;

			// Get the viewport here to see if a tooltip should be hidden or not 
			// based on where the viewport is versus the tooltip position.
			double viewportLeft = view.Viewport.Left;
			double viewportRight = view.Viewport.Right;
			double viewportTop = view.Viewport.Top;
			double viewportBottom = view.Viewport.Bottom;

			for (int i = 0; i < n; i++)
			{
				// We will choose NOT to render ItemTooltips that have any NaN svalues 
				// These shouldn't be any left if the frame is prepared correctly. 
				bool isNaNValue = double.IsNaN(f.TooltipXCoords[i]) || double.IsNaN(f.TooltipYCoords[i]) ||
						double.IsNaN(f.ActualTooltipXCoords[i]) || double.IsNaN(f.ActualTooltipYCoords[i]) ||
						(f.TooltipObjects[i] == null || f.TooltipDataContexts[i] == null);

				if (isNaNValue)
				{
					// Since we are an annotation layer on top of a visual series, we don't have to hide 
					// the engine who will hide us if we don't have a chartarea.
					this.ItemTooltipView.HideContainer(f.TooltipContainers[i]);
				}
				else
				{
					// First we should not display the tooltip if it's outside the viewport, because we
					// don't have clipping on the ContentPane.
					double actualPosX = f.ActualTooltipXCoords[i];
					double actualPosY = f.ActualTooltipYCoords[i];
					double actualWidth = f.TooltipWidths[i];
					double actualHeight = f.TooltipHeights[i];

					bool outsideViewport = false;

					// This check would check against multiple conditions for NOT rendering the tooltips
					// In the end we simplified it to determine not rendering the tooltips if it was 
					// outside the viewport partially to start with so the viewport can actually change 
					// so that the tooltip should be be partially out of the viewport.
					if (actualPosX < viewportLeft && Math.Abs(actualPosX - viewportLeft) > 1)
					{
						outsideViewport = true;
					}
					if (actualPosY < viewportTop && Math.Abs(actualPosY - viewportTop) > 1)
					{
						outsideViewport = true;
					}
					if (actualPosX + actualWidth > viewportRight && Math.Abs(actualPosX + actualWidth - viewportRight) > 1)
					{
						outsideViewport = true;

					}

					if (actualPosY + actualHeight > viewportBottom && Math.Abs(actualPosY + actualHeight - viewportBottom) > 1 )
					{
						outsideViewport = true;
					}
						
					

					// hide the tooltip if it's supposed to be outside the viewport
					if (outsideViewport)
					{
						this.ItemTooltipView.HideContainer(f.TooltipContainers[i]);
					}
					else
					{
						var visual = f.TooltipContainers[i];

						double resultXPos, x;
						double resultYPos, y;

						// The container is placed at the smaller of the box and target
						// coordinates. x and y are the target's offset from the box, used for the
						// leader. For example, with the box at 110 and the target at 100, the
						// container is at 100 and x = -10.
						resultXPos = Math.Min(f.ActualTooltipXCoords[i], f.TooltipXCoords[i]);
						x = f.TooltipXCoords[i] - f.ActualTooltipXCoords[i];
						resultYPos = Math.Min(f.ActualTooltipYCoords[i], f.TooltipYCoords[i]);
						y = f.TooltipYCoords[i] - f.ActualTooltipYCoords[i];

						if (visual != null)
						{
							this.ItemTooltipView.MoveTooltip(visual, resultXPos, resultYPos, x, y);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true if the frame needs prepares, false otherwise.
		/// </summary>
		/// <returns>True if the frame needs preparing.</returns>
		protected override bool RequiresPrepare()
		{
			return true;
		}
		#endregion //Overrides

		#region ToolTipBackground

		/// <summary>
		/// Returns or sets the background brush for the tooltip.
		/// </summary>
		public Brush ToolTipBackground
		{
			get
			{
				return (Brush)this.GetValue(ItemToolTipLayer.ToolTipBackgroundProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.ToolTipBackgroundProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="ToolTipBackground"/> dependency property.
		/// </summary>
		/// <seealso cref="ToolTipBackground"/>
		public static readonly DependencyProperty ToolTipBackgroundProperty = DependencyProperty.Register("ToolTipBackground", typeof(Brush), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "ToolTipBackground", e.OldValue, e.NewValue );
			} ));
		#endregion //ToolTipBackground

		#region ToolTipBorderBrush

		/// <summary>
		/// Returns or sets the brush to use to render the border of the tooltip.
		/// </summary>
		/// <seealso cref="ToolTipBorderBrushProperty"/>
		public Brush ToolTipBorderBrush
		{
			get
			{
				return (Brush)this.GetValue(ItemToolTipLayer.ToolTipBorderBrushProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.ToolTipBorderBrushProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="ToolTipBorderBrush"/> dependency property.
		/// </summary>
		/// <seealso cref="ToolTipBorderBrush"/>
		public static readonly DependencyProperty ToolTipBorderBrushProperty = DependencyProperty.Register("ToolTipBorderBrush", typeof(Brush), typeof(ItemToolTipLayer),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "ToolTipBorderBrush", e.OldValue, e.NewValue );
			} ));
		#endregion //ToolTipBorderBrush

		#region ToolTipBorderThickness

		/// <summary>
		/// Returns or sets the thickness of the tooltip border.
		/// </summary>
		/// <seealso cref="ToolTipBorderThicknessProperty"/>
		[WidgetDefaultNumber(double.NaN)]
		public double ToolTipBorderThickness
		{
			get
			{
				return (double)this.GetValue(ItemToolTipLayer.ToolTipBorderThicknessProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.ToolTipBorderThicknessProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="ToolTipBorderThickness"/> dependency property.
		/// </summary>
		/// <seealso cref="ToolTipBorderThickness"/>
		public static readonly DependencyProperty ToolTipBorderThicknessProperty = DependencyProperty.Register("ToolTipBorderThickness", typeof(double), typeof(ItemToolTipLayer),
			new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ItemToolTipLayer)sender).RaisePropertyChanged( "ToolTipBorderThickness", e.OldValue, e.NewValue );
			} ));
		#endregion //ToolTipBorderThickness
	}

	/// <summary>
	/// Mutable sort record for one tooltip. Index points back into the frame lists, and Order is
	/// the clamped target Y used to break ties.
	/// </summary>
	internal class ItemTooltipCollisionInfo
	{
		public Point Position { get; set; }

		public int Index { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		public double Order { get; set; }
	}
}
