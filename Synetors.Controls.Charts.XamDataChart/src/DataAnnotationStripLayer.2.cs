/*
 * Builds strip annotations: bands that run from a start value to an end value along the targeted
 * axis and stretch without limit across the other axis. The member-path properties are turned into
 * fast item columns when the items source changes or when a path changes. GenerateAnnotationShape
 * reads those columns for one item and fills its DataAnnotationItem with four corner points and a
 * center label point. Changes to columns or display modes call DirtyAnnotation so annotations are
 * rebuilt. Badge color, visibility and image are read per item from their own columns, and fall
 * back to the layer-wide badge properties when the column gives nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Markup;
	using System.Windows.Resources;
	using System.Windows.Controls;
	using Synetors;
	

	/// <summary>
	/// Draws data annotations that specify either a range of values or labels.
	/// </summary>
	public partial class DataAnnotationStripLayer : DataAnnotationRangeLayer
	{
		// constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAnnotationStripLayer"/> class.
        /// </summary>
        public DataAnnotationStripLayer()
		{
			// Points style lookup at this type rather than the base layer type, so a style keyed
			// on DataAnnotationStripLayer applies.
			this.DefaultStyleKey = typeof(DataAnnotationStripLayer);
		}
		/// <summary>
		/// Cloning goes through this override so that a copy of a strip layer is again a
		/// DataAnnotationStripLayer.
		/// </summary>
		protected override Series CreateCloneInstance()
		{
			return new DataAnnotationStripLayer();
		}
        /// <summary>
        /// A NaN OverlayTextAngle means no angle was chosen. A horizontal target axis then gets 90
        /// degrees, so the text runs along the tall band; a vertical target axis gets 0. Any set
        /// value is returned unchanged.
        /// </summary>
        protected override double ResolveOverlayTextAngle(Axis targetAxis)
        {
            if (double.IsNaN(OverlayTextAngle))
            {
                if (targetAxis.IsHorizontal)
                {
                    return 90.0;
                }
                else
                {
                    return 0.0;
                }
                
            }
            else
                return OverlayTextAngle;
        }

        /// <summary>
        /// Rebuilds the annotation for one data item; an index that IsValidAnnotationAt rejects
        /// leaves the item untouched.
        /// </summary>
        protected override void GenerateAnnotationShape(int index)
        {
            if (!IsValidAnnotationAt(index))
                return;

            DataAnnotationItem di = _dataAnnotations[index];
            // Fresh lists on every call mean points from an earlier generation of this item are
            // dropped, not appended to.
            di.ShapePoints = new List<DataAnnotationInfo>();
            di.LabelPoints = new List<DataAnnotationInfo>();
            // The same label column fills both the X and Y slots; the per-axis display modes set
            // below decide which axis actually shows it.
            di.CenterLabelX = this.GetLabelAt(index, this.CenterLabelColumn);
            di.CenterLabelY = this.GetLabelAt(index, this.CenterLabelColumn);
            di.StartLabelX = this.GetLabelAt(index, this.StartLabelColumn);
            di.StartLabelY = this.GetLabelAt(index, this.StartLabelColumn);
            di.EndLabelX = this.GetLabelAt(index, this.EndLabelColumn);
            di.EndLabelY = this.GetLabelAt(index, this.EndLabelColumn);
            
            
            // Center is never read from data here, so the NaN check further down always derives it
            // as the midpoint.
            double center = double.NaN;
            
            // Both values are converted against the targeted axis only; the other axis is covered
            // by the infinite bounds set below.
            var axis = this.IsTargetingHorizontalAxis ? this.XAxis : this.YAxis;
            double start = this.GetValueAt(index, this.StartValueColumn, axis);
            double end = this.GetValueAt(index, this.EndValueColumn, axis);

            // When only the end value exists, start will borrow it, so the start label is cleared
            // to avoid a second label drawn at the same spot.
            if (double.IsNaN(start) && !double.IsNaN(end))
            {
                di.StartLabelX = null;
                di.StartLabelY = null;
            }

            // Mirror case: only the start value exists, so the end label is cleared.
            if (!double.IsNaN(start) && double.IsNaN(end))
            {
                di.EndLabelX = null;
                di.EndLabelY = null;
            }

            // A missing side copies the other, giving a zero-width strip; for example start NaN
            // and end 40 gives start 40, end 40, center 40. If both are NaN, all three stay NaN.
            if (double.IsNaN(start))
                start = end;

            if (double.IsNaN(end))
                end = start;

            // Midpoint as start plus half the span; for start 10 and end 30 this gives 10 + 20/2 =
            // 20.
            if (double.IsNaN(center))
                center = start + ((end - start) / 2);

            // Horizontal target: X spans start to end and Y runs from negative to positive
            // infinity, so the band fills the full plot height. The vertical case swaps the roles.
            // The cross-axis center coordinate is fixed at 0.0.
            if (this.IsTargetingHorizontalAxis)
            {
                di.ShapeStartX = start;
                di.ShapeStartY = double.NegativeInfinity;
                
                di.ShapeEndX = end;
                di.ShapeEndY = double.PositiveInfinity;

                di.ShapeCenterX = center;
                di.ShapeCenterY = 0.0;
            }
            else
            {
                di.ShapeStartX = double.NegativeInfinity;
                di.ShapeStartY = start;

                di.ShapeEndX = double.PositiveInfinity;
                di.ShapeEndY = end;

                di.ShapeCenterX = 0.0;
                di.ShapeCenterY = center;
            }

            // The four shape points trace a rectangle in order: start corner, (startX, endY), end
            // corner, (endX, startY). Only the start and end corners carry labels and colors, and
            // each takes its display mode on the targeted axis while the other axis stays Auto.
            di.ShapePoints.Add(new DataAnnotationInfo() { IsStartLabel = true, TextColor = this.StartLabelTextColor, Background = this.StartLabelBackground, BorderColor = this.StartLabelBorderColor, ShapePointX = di.ShapeStart.X, ShapePointY = di.ShapeStart.Y, DataLabelX = di.StartLabelX, DataLabelY = di.StartLabelY, DataValueX = di.ShapeStart.X, DataValueY = di.ShapeStart.Y, XAxisDisplayMode = this.IsTargetingHorizontalAxis ? this.StartLabelDisplayMode : DataAnnotationDisplayMode.Auto, YAxisDisplayMode = !this.IsTargetingHorizontalAxis ? this.StartLabelDisplayMode : DataAnnotationDisplayMode.Auto});
            di.ShapePoints.Add(new DataAnnotationInfo() { ShapePointX = di.ShapeStart.X,  ShapePointY = di.ShapeEnd.Y });
            di.ShapePoints.Add(new DataAnnotationInfo() { IsEndLabel = true, TextColor = this.EndLabelTextColor, Background = this.EndLabelBackground, BorderColor = this.EndLabelBorderColor, ShapePointX = di.ShapeEnd.X, ShapePointY = di.ShapeEnd.Y, DataLabelX = di.EndLabelX, DataLabelY = di.EndLabelY, DataValueX = di.ShapeEnd.X, DataValueY = di.ShapeEnd.Y, XAxisDisplayMode = this.IsTargetingHorizontalAxis ? this.EndLabelDisplayMode : DataAnnotationDisplayMode.Auto, YAxisDisplayMode = !this.IsTargetingHorizontalAxis ? this.EndLabelDisplayMode : DataAnnotationDisplayMode.Auto });
            di.ShapePoints.Add(new DataAnnotationInfo() { ShapePointX = di.ShapeEnd.X, ShapePointY = di.ShapeStart.Y });
            // The center label goes in LabelPoints, apart from the outline points, so it never
            // becomes part of the shape.
            di.LabelPoints.Add(new DataAnnotationInfo() { IsCenterLabel = true, TextColor = this.CenterLabelTextColor, Background = this.CenterLabelBackground, BorderColor = this.CenterLabelBorderColor, ShapePointX = di.ShapeCenter.X, ShapePointY = di.ShapeCenter.Y, DataLabelX = di.CenterLabelX,  DataLabelY = di.CenterLabelY,  DataValueX = di.ShapeCenter.X, DataValueY = di.ShapeCenter.Y, XAxisDisplayMode = this.IsTargetingHorizontalAxis ? this.CenterLabelDisplayMode : DataAnnotationDisplayMode.Auto, YAxisDisplayMode = !this.IsTargetingHorizontalAxis ? this.CenterLabelDisplayMode : DataAnnotationDisplayMode.Auto });
            
        }


        /// <summary>
        /// Keeps registered columns in step with their member paths. The column setters raise
        /// changes under the column property names, and the cases further down answer those names
        /// with DirtyAnnotation.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case StartValueMemberPathPropertyName:
                    // With no items source yet, only the path is stored; OnItemsSourceChanged
                    // registers columns from the current paths later.
                    if (FastItemsSource != null)
                    {
                        // The old column is released before the replacement is registered, so the
                        // source never holds both.
                        FastItemsSource.DeregisterColumn(this.StartValueColumn);
                        this.StartValueColumn = this.RegisterDoubleColumn(this.StartValueMemberPath);
                    }
                    break;
                case EndValueMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(this.EndValueColumn);
                        this.EndValueColumn = this.RegisterDoubleColumn(this.EndValueMemberPath);
                    }
                    break;
                case StartLabelMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(this.StartLabelColumn);
                        this.StartLabelColumn = this.RegisterObjectColumn(this.StartLabelMemberPath);
                    }
                    break;
                case EndLabelMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(this.EndLabelColumn);
                        this.EndLabelColumn = this.RegisterObjectColumn(this.EndLabelMemberPath);
                    }
                    break;
                case CenterLabelMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(this.CenterLabelColumn);
                        this.CenterLabelColumn = this.RegisterObjectColumn(this.CenterLabelMemberPath);
                    }
                    break;
                // Column and display-mode changes alter only how existing items are drawn, so
                // marking the annotation dirty is enough.
                case StartValueColumnPropertyName:
                case StartLabelColumnPropertyName:
                case StartLabelDisplayModePropertyName:
                case EndValueColumnPropertyName:
                case EndLabelColumnPropertyName:
                case EndLabelDisplayModePropertyName:
                case CenterLabelColumnPropertyName:
                case CenterLabelDisplayModePropertyName:
                    this.DirtyAnnotation();
                    break;

                // Badge columns are swapped with the layer's own DeregisterColumn and
                // RegisterObjectColumn helpers.
                case AnnotationBadgeBackgroundMemberPathPropertyName:
                    DeregisterColumn(AnnotationBadgeBackgroundColumn);
                    AnnotationBadgeBackgroundColumn = RegisterObjectColumn(AnnotationBadgeBackgroundMemberPath);
                    break;
                case AnnotationBadgeOutlineMemberPathPropertyName:
                    DeregisterColumn(AnnotationBadgeOutlineColumn);
                    AnnotationBadgeOutlineColumn = RegisterObjectColumn(AnnotationBadgeOutlineMemberPath);
                    break;
                case AnnotationBadgeEnabledMemberPathPropertyName:
                    DeregisterColumn(AnnotationBadgeEnabledColumn);
                    AnnotationBadgeEnabledColumn = RegisterObjectColumn(AnnotationBadgeEnabledMemberPath);
                    break;
                case AnnotationBadgeImageMemberPathPropertyName:
                    DeregisterColumn(AnnotationBadgeImageColumn);
                    AnnotationBadgeImageColumn = RegisterObjectColumn(AnnotationBadgeImageMemberPath);
                    break;
                // Replacing any badge column changes per-item badge output, so the annotation is
                // marked dirty.
                case AnnotationBadgeBackgroundColumnPropertyName:
                case AnnotationBadgeOutlineColumnPropertyName:
                case AnnotationBadgeEnabledColumnPropertyName:
                case AnnotationBadgeImageColumnPropertyName:
                    DirtyAnnotation();
                    break;
            }
        }

        /// <summary>
        /// Listen for when the items source gets set.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            // The base class handles the source change first; the columns here are then moved
            // across.
            base.OnItemsSourceChanged(oldValue, newValue);

            // All nine columns are released from the old source and set to null, so nothing here
            // points into a source that is no longer in use.
            if (oldValue is IFastItemsSource)
            {
                (oldValue as IFastItemsSource).DeregisterColumn(this.StartValueColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(this.StartLabelColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(this.EndValueColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(this.EndLabelColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(this.CenterLabelColumn);

                (oldValue as IFastItemsSource).DeregisterColumn(AnnotationBadgeBackgroundColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(AnnotationBadgeOutlineColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(AnnotationBadgeEnabledColumn);
                (oldValue as IFastItemsSource).DeregisterColumn(AnnotationBadgeImageColumn);

                this.StartValueColumn = null;
                this.StartLabelColumn = null;
                this.EndValueColumn = null;
                this.EndLabelColumn = null;
                this.CenterLabelColumn = null;

                AnnotationBadgeBackgroundColumn = null;
                AnnotationBadgeOutlineColumn = null;
                AnnotationBadgeEnabledColumn = null;
                AnnotationBadgeImageColumn = null;
            }

            // Start and end values are registered as double columns; labels and badge settings are
            // registered as object columns. All are built from the current member paths.
            if (newValue is IFastItemsSource)
            {
                this.StartValueColumn = this.RegisterDoubleColumn(this.StartValueMemberPath);
                this.StartLabelColumn = this.RegisterObjectColumn(this.StartLabelMemberPath);
                this.EndValueColumn = this.RegisterDoubleColumn(this.EndValueMemberPath);
                this.EndLabelColumn = this.RegisterObjectColumn(this.EndLabelMemberPath);
                this.CenterLabelColumn = this.RegisterObjectColumn(this.CenterLabelMemberPath);

                AnnotationBadgeBackgroundColumn = RegisterObjectColumn(AnnotationBadgeBackgroundMemberPath);
                AnnotationBadgeOutlineColumn = RegisterObjectColumn(AnnotationBadgeOutlineMemberPath);
                AnnotationBadgeEnabledColumn = RegisterObjectColumn(AnnotationBadgeEnabledMemberPath);
                AnnotationBadgeImageColumn = RegisterObjectColumn(AnnotationBadgeImageMemberPath);
            }
        }

        /// <summary>
        /// The outline and the fill each try a per-item brush from their column first. If that
        /// yields null, they use the layer-wide brush, or a contrast against annotationBackground
        /// as GetBrushOrContrast decides.
        /// </summary>
        protected override Brush GetBadgeColor(int index, bool isOutline, bool isVerticalAxis, Brush annotationBackground)
        {
            if (isOutline)
            {
                var result = GetBrushFromColumn(index, AnnotationBadgeOutlineColumn);
                if (result == null)
                    result = GetBrushOrContrast(AnnotationBadgeOutline, annotationBackground);
                return result;
            }
            else
            {
                var result = GetBrushFromColumn(index, AnnotationBadgeBackgroundColumn);
                if (result == null)
                    result = GetBrushOrContrast(AnnotationBadgeBackground, annotationBackground);
                return result;
            }
        }

        /// <summary>
        /// Falls back to AnnotationBadgeEnabled when there is no column, when the index is at or
        /// past the column's count, or when the item's value is null. Any other value is cast
        /// straight to bool.
        /// </summary>
        protected override bool GetBadgeEnabled(int index, bool isVerticalAxis)
        {
            if (AnnotationBadgeEnabledColumn == null || AnnotationBadgeEnabledColumn.Count <= index)
                return AnnotationBadgeEnabled;
            var obj = AnnotationBadgeEnabledColumn[index];
            if (obj == null)
                return AnnotationBadgeEnabled;
            bool result = (bool)obj;
            return result;
        }

        /// <summary>
        /// A per-item image path wins; a null label falls back to AnnotationBadgeImagePath.
        /// </summary>
        protected override string  GetBadgeImagePath(int index, bool isVerticalAxis)
        {
            var result = GetLabelAt(index, AnnotationBadgeImageColumn);
            if (result == null)
                return AnnotationBadgeImagePath;
            return result;
        }
    }
}
