using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// An annotation series that is used to draw slice annotations at data values.
    /// </summary>
    public class DataAnnotationSliceLayer : DataAnnotationShapeLayer
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DataAnnotationSliceLayer class.
        /// </summary>
        public DataAnnotationSliceLayer()
        {
            // The default style key points at this type, so the theme style for
            // DataAnnotationSliceLayer is applied rather than the base layer's style.
            this.DefaultStyleKey = typeof(DataAnnotationSliceLayer);
        }
        #endregion //Constructor

        #region Members

        /// <summary>
        /// This name is shared by the dependency property registration, the change callback and the
        /// switch in PropertyUpdatedOverride. All three must stay identical for a path change to
        /// re-register its column.
        /// </summary>
        internal const string AnnotationValueMemberPathPropertyName = "AnnotationValueMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the value of the annotation to display in the chart.
        /// </p></remarks>
        /// <seealso cref="AnnotationValueMemberPath"/>
        public static readonly DependencyProperty AnnotationValueMemberPathProperty =
            DependencyProperty.Register(AnnotationValueMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationValueMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the value of the annotation to display in the chart.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationValueMemberPathProperty"/>
        [WidgetDefaultString("null"), XamTwoWayProperty(true)]
        public string AnnotationValueMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationValueMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationValueMemberPathProperty, value);
            }
        }

        /// <summary>
        /// This column holds the values that the target axis maps to a slice position. It is null
        /// until a FastItemsSource is set.
        /// </summary>
        private Synetors.IFastItemColumn<double> _AnnotationValueColumn;
        internal const string AnnotationValueColumnPropertyName = "AnnotationValueColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationValueColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationValueMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<double> AnnotationValueColumn
        {
            get
            {
                return this._AnnotationValueColumn;
            }
            set
            {
                // The change is raised only when the instance actually differs, so assigning the
                // same column does not trigger a redundant redraw.
                if (this._AnnotationValueColumn != value)
                {
                    var oldValue = this._AnnotationValueColumn;
                    this._AnnotationValueColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationValueColumnPropertyName, oldValue, this._AnnotationValueColumn);
                }
            }
        }
        internal const string AnnotationLabelMemberPathPropertyName = "AnnotationLabelMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the labels to display.
        /// </p></remarks>
        /// <seealso cref="AnnotationLabelMemberPath"/>
        public static readonly DependencyProperty AnnotationLabelMemberPathProperty =
            DependencyProperty.Register(AnnotationLabelMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationLabelMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the labels to display.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationLabelMemberPathProperty"/>
        [WidgetDefaultString("null"), XamTwoWayProperty(true)]
        public string AnnotationLabelMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationLabelMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationLabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// The label values are stored as objects and turned into text by GetLabelAt when shapes
        /// are generated.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationLabelColumn;
        internal const string AnnotationLabelColumnPropertyName = "AnnotationLabelColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationLabelColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationLabelMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<object> AnnotationLabelColumn
        {
            get
            {
                return this._AnnotationLabelColumn;
            }
            set
            {
                if (this._AnnotationLabelColumn != value)
                {
                    var oldValue = this._AnnotationLabelColumn;
                    this._AnnotationLabelColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationLabelColumnPropertyName, oldValue, this._AnnotationLabelColumn);
                }
            }
        }
        internal const string AnnotationBadgeEnabledMemberPathPropertyName = "AnnotationBadgeEnabledMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge enabled states for the annotations.
        /// </p></remarks>
        /// <seealso cref="AnnotationBadgeEnabledMemberPath"/>
        public static readonly DependencyProperty AnnotationBadgeEnabledMemberPathProperty =
            DependencyProperty.Register(AnnotationBadgeEnabledMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationBadgeEnabledMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge enabled states for the annotations.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationBadgeEnabledMemberPathProperty"/>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeEnabledMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationBadgeEnabledMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationBadgeEnabledMemberPathProperty, value);
            }
        }

        /// <summary>
        /// The enabled column is stored as objects. Non-null entries must hold bool values, as
        /// GetBadgeEnabled casts them.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeEnabledColumn;
        internal const string AnnotationBadgeEnabledColumnPropertyName = "AnnotationBadgeEnabledColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeEnabledColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationBadgeEnabledMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeEnabledColumn
        {
            get
            {
                return this._AnnotationBadgeEnabledColumn;
            }
            set
            {
                if (this._AnnotationBadgeEnabledColumn != value)
                {
                    var oldValue = this._AnnotationBadgeEnabledColumn;
                    this._AnnotationBadgeEnabledColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationBadgeEnabledColumnPropertyName, oldValue, this._AnnotationBadgeEnabledColumn);
                }
            }
        }
        internal const string AnnotationBadgeBackgroundMemberPathPropertyName = "AnnotationBadgeBackgroundMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge background colors for the annotations.
        /// </p></remarks>
        /// <seealso cref="AnnotationBadgeBackgroundMemberPath"/>
        public static readonly DependencyProperty AnnotationBadgeBackgroundMemberPathProperty =
            DependencyProperty.Register(AnnotationBadgeBackgroundMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationBadgeBackgroundMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge background colors for the annotations.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationBadgeBackgroundMemberPathProperty"/>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeBackgroundMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationBadgeBackgroundMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationBadgeBackgroundMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Each entry is turned into a brush per item. When an entry yields no brush, the badge
        /// uses the layer-level background.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeBackgroundColumn;
        internal const string AnnotationBadgeBackgroundColumnPropertyName = "AnnotationBadgeBackgroundColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeBackgroundColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationBadgeBackgroundMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeBackgroundColumn
        {
            get
            {
                return this._AnnotationBadgeBackgroundColumn;
            }
            set
            {
                if (this._AnnotationBadgeBackgroundColumn != value)
                {
                    var oldValue = this._AnnotationBadgeBackgroundColumn;
                    this._AnnotationBadgeBackgroundColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationBadgeBackgroundColumnPropertyName, oldValue, this._AnnotationBadgeBackgroundColumn);
                }
            }
        }
        internal const string AnnotationBadgeOutlineMemberPathPropertyName = "AnnotationBadgeOutlineMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge outline colors for the annotations.
        /// </p></remarks>
        /// <seealso cref="AnnotationBadgeOutlineMemberPath"/>
        public static readonly DependencyProperty AnnotationBadgeOutlineMemberPathProperty =
            DependencyProperty.Register(AnnotationBadgeOutlineMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationBadgeOutlineMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the badge outline colors for the annotations.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationBadgeOutlineMemberPathProperty"/>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeOutlineMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationBadgeOutlineMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationBadgeOutlineMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Each entry is turned into a brush per item. When an entry yields no brush, the badge
        /// uses the layer-level outline.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeOutlineColumn;
        internal const string AnnotationBadgeOutlineColumnPropertyName = "AnnotationBadgeOutlineColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeOutlineColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationBadgeOutlineMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeOutlineColumn
        {
            get
            {
                return this._AnnotationBadgeOutlineColumn;
            }
            set
            {
                if (this._AnnotationBadgeOutlineColumn != value)
                {
                    var oldValue = this._AnnotationBadgeOutlineColumn;
                    this._AnnotationBadgeOutlineColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationBadgeOutlineColumnPropertyName, oldValue, this._AnnotationBadgeOutlineColumn);
                }
            }
        }
        internal const string AnnotationBadgeImageMemberPathPropertyName = "AnnotationBadgeImageMemberPath";
        /// <summary>
        /// Identifies the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// dependency property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// member to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the image paths for the annotations.
        /// </p></remarks>
        /// <seealso cref="AnnotationBadgeImageMemberPath"/>
        public static readonly DependencyProperty AnnotationBadgeImageMemberPathProperty =
            DependencyProperty.Register(AnnotationBadgeImageMemberPathPropertyName, typeof(string),
            typeof(DataAnnotationSliceLayer), new PropertyMetadata(null, (sender, e) =>
            {
                ((DataAnnotationSliceLayer)sender).RaisePropertyChanged(
                    AnnotationBadgeImageMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// property value for the Synetors.Controls.Charts.DataAnnotationSliceLayer object.
        /// </summary>
        /// <remarks>
        ///<p class="body">Use the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// to get or set the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageMemberPath
        /// value. This value is a string specifying the member path to the property on the items in the 
        /// Synetors.Controls.Charts.DataAnnotationSliceLayer.DataSource that 
        /// contains the image paths for the annotations.
        /// </p>
        /// </remarks>
        /// <seealso cref="AnnotationBadgeImageMemberPathProperty"/>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeImageMemberPath
        {
            get
            {
                return (string)GetValue(AnnotationBadgeImageMemberPathProperty);
            }
            set
            {
                SetValue(AnnotationBadgeImageMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Entries are read as text image paths. A null entry falls back to
        /// AnnotationBadgeImagePath.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeImageColumn;
        internal const string AnnotationBadgeImageColumnPropertyName = "AnnotationBadgeImageColumn";
        /// <summary>
        /// Gets or sets the Synetors.Controls.Charts.DataAnnotationSliceLayer.AnnotationBadgeImageColumn
        /// value for the Synetors.Controls.Charts.DataAnnotationSliceLayer.
        /// </summary>
        /// <seealso cref="AnnotationBadgeImageMemberPathProperty"/>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeImageColumn
        {
            get
            {
                return this._AnnotationBadgeImageColumn;
            }
            set
            {
                if (this._AnnotationBadgeImageColumn != value)
                {
                    var oldValue = this._AnnotationBadgeImageColumn;
                    this._AnnotationBadgeImageColumn = value;
                    this.RaisePropertyChanged(DataAnnotationSliceLayer.AnnotationBadgeImageColumnPropertyName, oldValue, this._AnnotationBadgeImageColumn);
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Creates a copy of the series.
        /// </summary>
        /// <returns>A copy of the series.</returns>
        protected override Series CreateCloneInstance()
        {
            // The clone is a fresh instance with default values. No member paths or columns are
            // copied here.
            DataAnnotationSliceLayer clone = new DataAnnotationSliceLayer();
            return clone;
        }

        /// <summary>
        /// Slices are lines, so their shape is never filled. Only the stroke is drawn.
        /// </summary>
        internal override bool ShapeAnnotationIsFilled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A NaN OverlayTextAngle means "automatic". Text on a slice across the horizontal axis is
        /// rotated 90 degrees so that it runs along the vertical line. Text on a slice across the
        /// vertical axis stays at 0 degrees, along the horizontal line. Any explicit angle,
        /// including 0, is returned unchanged.
        /// </summary>
        protected override double ResolveOverlayTextAngle(Axis targetAxis)
        {
            if(double.IsNaN(this.OverlayTextAngle))
            {
                    // Only IsHorizontal is consulted, so any axis that is not horizontal is
                    // treated as vertical here.
                    if (targetAxis.IsHorizontal == false)
                    {
                        return 0d;
                    }
                    else
                    {
                        return 90d;
                    }
            }
            return this.OverlayTextAngle;
        }


        #region Annotion points
        /// <summary>
        /// Generates a slice annotation shape at a data item index and caches the points.
        /// </summary>
        /// <param name="index">An index of the item in the data source for which the shape is generated.</param>
        protected override void GenerateAnnotationShape(int index)
        {
            // Items that fail IsValidAnnotationAt keep their previous cached points. This method
            // returns before it touches _dataAnnotations at that index.
            if (!this.IsValidAnnotationAt(index))
            {
                return;
            }
            var annotationItem = _dataAnnotations[index];
            // The point lists are replaced on every call rather than appended to. Without this,
            // regenerating an item would duplicate its label and line points.
            annotationItem.ShapePoints = new System.Collections.Generic.List<DataAnnotationInfo>();
            annotationItem.LabelPoints = new System.Collections.Generic.List<DataAnnotationInfo>();
            // Both label coordinates read the same label column, so one text serves the label
            // whichever axis is targeted.
            annotationItem.CenterLabelX = this.GetLabelAt(index, this.AnnotationLabelColumn);
            annotationItem.CenterLabelY = this.GetLabelAt(index, this.AnnotationLabelColumn);
            // The target axis decides which axis converts the item's value, so the same numeric
            // value becomes an X position when targeting the horizontal axis and a Y position
            // otherwise.
            Axis axis = IsTargetingHorizontalAxis ? XAxis : YAxis;
            double value = this.GetValueAt(index, this.AnnotationValueColumn, axis);

            // A slice is a line across the whole plot. The axis that is not targeted gets
            // endpoints at negative and positive infinity, so the line spans the full extent of
            // that axis at any zoom. Only the targeted coordinate carries the data value.
            if (IsTargetingHorizontalAxis)
            {
                annotationItem.ShapeStartX = value;
                annotationItem.ShapeStartY = double.NegativeInfinity;
                annotationItem.ShapeEndX = value;
                annotationItem.ShapeEndY = double.PositiveInfinity;
                annotationItem.ShapeCenterX = value;
                // The center on the untargeted axis is set to zero rather than to an infinity. The
                // label point is placed there, and its display mode for that axis is fixed to the
                // pixel center, so this value only needs to be finite.
                annotationItem.ShapeCenterY = 0d;
            }
            else
            {
                annotationItem.ShapeStartX = double.NegativeInfinity;
                annotationItem.ShapeStartY = value;
                annotationItem.ShapeEndX = double.PositiveInfinity;
                annotationItem.ShapeEndY = value;
                annotationItem.ShapeCenterX = 0d;
                annotationItem.ShapeCenterY = value;
            }

            // There is exactly one label point per slice. On the targeted axis it follows
            // AnnotationLabelDisplayMode. On the other axis it is pinned to the pixel center, so
            // the label sits midway along the line. For example, a value of 50 on a horizontal
            // axis gives a label at X = 50 that is centered vertically.
            annotationItem.LabelPoints.Add(new DataAnnotationInfo()
            {
                XAxisDisplayMode = IsTargetingHorizontalAxis ? AnnotationLabelDisplayMode : DataAnnotationDisplayMode.FixedPixelCenter,
                YAxisDisplayMode = IsTargetingHorizontalAxis ? DataAnnotationDisplayMode.FixedPixelCenter : AnnotationLabelDisplayMode,
                DataValueX = value, DataValueY = value,
                DataLabelX = annotationItem.CenterLabelX, DataLabelY = annotationItem.CenterLabelY,
                ShapePointX = annotationItem.ShapeCenter.X,
                ShapePointY = annotationItem.ShapeCenter.Y
            });

            // The two shape points must be added in the order start, then end. Together they form
            // the open line segment, and ShapeAnnotationIsFilled returns false, so nothing is
            // closed or filled between them.
            annotationItem.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotationItem.ShapeStart.X,
                ShapePointY = annotationItem.ShapeStart.Y,
            });

            annotationItem.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotationItem.ShapeEnd.X,
                ShapePointY = annotationItem.ShapeEnd.Y,
            });
        }
        #endregion

        /// <summary>
        /// The base class handles its own properties first. Then this override keeps each member
        /// path in step with its registered column, and it dirties the annotations whenever a
        /// column instance changes.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                // Changing a column only invalidates the cached shapes. The points are rebuilt
                // later, not here. These cases also fire as a side effect of the member-path cases
                // below, because assigning a column property raises its own change notification.
                case AnnotationValueColumnPropertyName:
                case AnnotationLabelColumnPropertyName:
                case AnnotationBadgeBackgroundColumnPropertyName:
                case AnnotationBadgeOutlineColumnPropertyName:
                case AnnotationBadgeEnabledColumnPropertyName:
                case AnnotationBadgeImageColumnPropertyName:
                    DirtyAnnotation();
                    break;
                case AnnotationValueMemberPathPropertyName:
                    // The value and label columns are re-registered only while a FastItemsSource
                    // exists. With no source, OnItemsSourceChanged registers them from the current
                    // member paths once a source arrives.
                    if (this.FastItemsSource != null)
                    {
                        // The old column is deregistered before the new one is registered, so the
                        // source does not keep a column for a member path that is no longer used.
                        this.FastItemsSource.DeregisterColumn(AnnotationValueColumn);
                        // The value column is registered as double because the value is mapped
                        // through an axis. All other member paths are registered as object columns
                        // and are interpreted per use.
                        AnnotationValueColumn = RegisterDoubleColumn(AnnotationValueMemberPath);
                    }
                    break;
                case AnnotationLabelMemberPathPropertyName:
                    if (this.FastItemsSource != null)
                    {
                        this.FastItemsSource.DeregisterColumn(AnnotationLabelColumn);
                        AnnotationLabelColumn = RegisterObjectColumn(AnnotationLabelMemberPath);
                    }
                    break;
                case AnnotationBadgeBackgroundMemberPathPropertyName:
                    // The badge columns go through DeregisterColumn and RegisterObjectColumn on
                    // the layer itself, without checking FastItemsSource here.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// The base class runs first so that the new source is in place before columns are
        /// registered against it.
        /// </summary>
        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Every column is deregistered from the source it was registered with, which is the
            // old one. Each column is then cleared so that no column from the old source stays in
            // use.
            if (oldValue is Synetors.IFastItemsSource)
            {
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationLabelColumn);
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationValueColumn);
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationBadgeBackgroundColumn);
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationBadgeOutlineColumn);
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationBadgeEnabledColumn);
                ((Synetors.IFastItemsSource)(oldValue)).DeregisterColumn(AnnotationBadgeImageColumn);
                // Setting each column to null raises its change notification, which dirties the
                // annotations.
                AnnotationLabelColumn = null;
                AnnotationValueColumn = null;
                AnnotationBadgeBackgroundColumn = null;
                AnnotationBadgeOutlineColumn = null;
                AnnotationBadgeEnabledColumn = null;
                AnnotationBadgeImageColumn = null;
            }
            // All six columns are registered from the member paths as they stand now. A member
            // path changed while no source was set takes effect here. The value column is
            // registered first, before the label and badge columns.
            if (newValue is Synetors.IFastItemsSource)
            {
                AnnotationValueColumn = RegisterDoubleColumn(this.AnnotationValueMemberPath);
                AnnotationLabelColumn = RegisterObjectColumn(this.AnnotationLabelMemberPath);
                AnnotationBadgeBackgroundColumn = RegisterObjectColumn(this.AnnotationBadgeBackgroundMemberPath);
                AnnotationBadgeOutlineColumn = RegisterObjectColumn(this.AnnotationBadgeOutlineMemberPath);
                AnnotationBadgeEnabledColumn = RegisterObjectColumn(this.AnnotationBadgeEnabledMemberPath);
                AnnotationBadgeImageColumn = RegisterObjectColumn(this.AnnotationBadgeImageMemberPath);
            }
        }

        #region Badges
        /// <summary>
        /// Gets the color for a label placed in the data annotation at the data index when the axis is horizontal or vertical.
        /// </summary>
        /// <param name="index">An index of the data annotation.</param>
        /// <param name="isOutline">A value indicating whether the outline color for the badge is requested.</param>
        /// <param name="isVerticalAxis">A value indicating whether the vertical axis is in focus. If false, the horizontal axis is in focus.</param>
        /// <param name="annotationBackground">The Brush for the annotation background color.</param>
        /// <returns>A color for the annotation label.</returns>
        protected override System.Windows.Media.Brush GetBadgeColor(int index, bool isOutline, bool isVerticalAxis, Brush annotationBackground)
        {
            // For both the outline and the background, a brush from the bound item wins. The
            // layer-level property is used, or a contrast with annotationBackground, only when the
            // item yields no brush.
            Brush badgeColor;
            // The isVerticalAxis argument is not used. Badge colors depend only on the index and
            // on whether the outline is requested.
            if (isOutline)
            {
                badgeColor = this.GetBrushFromColumn(index, this.AnnotationBadgeOutlineColumn);
                if (badgeColor == null)
                {
                    badgeColor = this.GetBrushOrContrast(this.AnnotationBadgeOutline, annotationBackground);
                }
            }
            else
            {
                badgeColor = this.GetBrushFromColumn(index, this.AnnotationBadgeBackgroundColumn);
                if (badgeColor == null)
                {
                    badgeColor = this.GetBrushOrContrast(this.AnnotationBadgeBackground, annotationBackground);
                }
            }

            return badgeColor;
        }

        /// <summary>
        /// Gets a value indicating whether the annotation badge is enabled for a data annotation at the data index when the axis is horizontal or vertical.
        /// </summary>
        /// <param name="index">An index of the data annotation.</param>
        /// <param name="isVerticalAxis">A value indicating whether the vertical axis is in focus. If false, the horizontal axis is in focus.</param>
        /// <returns>A value indicating whether the annotation badge is enabled for the data annotation.</returns>
        protected override bool GetBadgeEnabled(int index, bool isVerticalAxis)
        {
            // If no enabled column is bound, or the index lies past the column's item count, the
            // layer-wide AnnotationBadgeEnabled applies. For example, with a count of 3, index 3
            // falls back to the default.
            if (this.AnnotationBadgeEnabledColumn == null ||
                this.AnnotationBadgeEnabledColumn.Count <= index)
            {
                return this.AnnotationBadgeEnabled;
            }
            object value = this.AnnotationBadgeEnabledColumn[index];
            // A null item value also falls back to the layer default, so items can leave the flag
            // unset.
            if (value == null)
            {
                return this.AnnotationBadgeEnabled;
            }
            // A non-null value must be a boxed bool. Any other type makes this cast throw an
            // InvalidCastException.
            return (bool)value;
        }

        /// <summary>
        /// Gets a path to an image to display in the badge at the data annotation index.
        /// </summary>
        /// <param name="index">An index of the data annotation.</param>
        /// <param name="isVerticalAxis">A value indicating whether the vertical axis is in focus. If false, the horizontal axis is in focus.</param>
        /// <returns>A path to an image to display in the badge at the data annotation index.</returns>
        protected override string GetBadgeImagePath(int index, bool isVerticalAxis)
        {
            // The image path is read through the same helper as the labels, so the item's value is
            // treated as text. A null result falls back to AnnotationBadgeImagePath.
            string s = this.GetLabelAt(index, this.AnnotationBadgeImageColumn);
            if (s == null)
            {
                return this.AnnotationBadgeImagePath;
            }
            return s;
        }
        #endregion
        #endregion
    }
}
