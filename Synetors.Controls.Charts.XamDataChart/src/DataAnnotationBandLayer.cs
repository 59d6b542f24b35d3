using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A series which draw a band from one date/time axis to another. An optional value can also be 
    /// specified for a value axis to have allow the band to have breadth along another axis.
    /// </summary>
    public class DataAnnotationBandLayer : DataAnnotationPointLayer
    {

        #region Constructor
        /// <summary>
        /// Instantiates the <see cref="Synetors.Controls.Charts.DataAnnotationBandLayer"/> class.
        /// </summary>
        public DataAnnotationBandLayer()
            : base()
        {
            // Without this the layer would pick up the base class template instead of its own band
            // style.
            this.DefaultStyleKey = typeof(DataAnnotationBandLayer);
        }
        #endregion Constructor

        #region Methods

        #region CreateCloneInstance

        /// <summary>
        /// Returns a new instance of <see cref="Synetors.Controls.Charts.DataAnnotationBandLayer"/>.
        /// </summary>
        /// <returns>
        /// The new instance that was created.
        /// </returns>
        protected override Series CreateCloneInstance()
        {
            // Cloning relies on this returning the concrete band layer type.
            return new DataAnnotationBandLayer();
        }
        #endregion CreateCloneInstance
        #endregion Methods

        #region Overrides

        #region GenerateAnnotationShape

        /// <summary>
        /// Generates the internal points and text for the data annotation box side the the series.
        /// </summary>
        /// <param name="index">
        /// The index of the data point to use.
        /// </param>
        protected override void GenerateAnnotationShape(int index)
        {
            // Invalid indices leave the previous ShapePoints and LabelPoints of this annotation
            // untouched.
            if(IsValidAnnotationAt(index) == false)
            {
                return;
            }

            var annotation = _dataAnnotations[index];

            // determine collections for point data
            annotation.ShapePoints = new System.Collections.Generic.List<DataAnnotationInfo>();
            // New lists per call keep regeneration from stacking duplicate band outlines.
            annotation.LabelPoints = new System.Collections.Generic.List<DataAnnotationInfo>();

            // find annotation values
            annotation.CenterLabelX = GetLabelAt(index, CenterLabelXColumn);
            annotation.CenterLabelY = GetLabelAt(index, CenterLabelYColumn);

            annotation.StartLabelX = GetLabelAt(index, StartLabelXColumn);
            annotation.StartLabelY = GetLabelAt(index, StartLabelYColumn);
            annotation.EndLabelX = GetLabelAt(index, EndLabelXColumn);
            annotation.EndLabelY = GetLabelAt(index, EndLabelYColumn);

            annotation.ShapeStartX = GetValueAt(index, StartValueXColumn, XAxis);
            annotation.ShapeStartY = GetValueAt(index, StartValueYColumn, YAxis);

            annotation.ShapeEndX = GetValueAt(index, EndValueXColumn, XAxis);
            annotation.ShapeEndY = GetValueAt(index, EndValueYColumn, YAxis);

            // Breadth is read against the Y axis, so the band thickens vertically whatever its
            // direction along X.
            double annotationBreadthHalf = GetValueAt(index, BreadthAnnotationColumn, YAxis);

            if (double.IsNaN(annotationBreadthHalf))
            {
                // Default full breadth is 0.2 in world coordinates or 20 otherwise, giving
                // half-breadths of 0.1 or 10.
                annotationBreadthHalf = this.ItemsUseWorldCoordinates ? 0.2 : 20;
            }
            // Halved because the band extends this far on each side of the start to end line; for
            // example a breadth of 6 gives 3 above and 3 below.
            annotationBreadthHalf = annotationBreadthHalf / 2;

            // re-route missing values back to start/end
            if (double.IsNaN(annotation.ShapeStartX))
            {
                // A missing start coordinate copies the end, so a band with one given point still
                // has a zero-length body; NaN on both sides stays NaN.
                annotation.ShapeStartX = annotation.ShapeEndX;
            }
            if (double.IsNaN(annotation.ShapeStartY))
            {
                annotation.ShapeStartY = annotation.ShapeEndY;
            }

            // Runs after the start fallback, so a missing end takes the already resolved start.
            if (double.IsNaN(annotation.ShapeEndX))
            {
                annotation.ShapeEndX = annotation.ShapeStartX;
            }
            if (double.IsNaN(annotation.ShapeEndY))
            {
                annotation.ShapeEndY = annotation.ShapeStartY;
            }

            // calculte center
            annotation.ShapeCenterX = annotation.ShapeStartX + (annotation.ShapeEndX - annotation.ShapeStartX) / 2;
            // Midpoint of start and end without the breadth, so the centre label sits on the
            // band's axis line.
            annotation.ShapeCenterY = annotation.ShapeStartY + (annotation.ShapeEndY - annotation.ShapeStartY) / 2;

            // generate the shape
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeStart.X,
                ShapePointY = annotation.ShapeStart.Y + annotationBreadthHalf
            });

            // Vertices go start top, start bottom, end bottom, end top, tracing the outline
            // without crossing; swapping the order would twist the band.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeStart.X,
                ShapePointY = annotation.ShapeStart.Y - annotationBreadthHalf
            });

            // A negative breadth value flips top and bottom, but the order still traces a closed
            // quadrilateral.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeEnd.X,
                ShapePointY = annotation.ShapeEnd.Y - annotationBreadthHalf
            });

            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeEnd.X,
                ShapePointY = annotation.ShapeEnd.Y + annotationBreadthHalf
            });

            // resolve axis
            bool xIsBreadthAxis = TargetAxis != null && TargetAxis != this.XAxis;
            // Both flags are false when no target axis is set.
            bool yIsBreadthAxis = TargetAxis != null && TargetAxis != this.YAxis;

            // generate the labels
            annotation.LabelPoints.Add(new DataAnnotationInfo()
            {
                IsStartLabel = true,
                TextColor = StartLabelTextColor,
                Background = StartLabelBackground,
                BorderColor = StartLabelBorderColor,
                
                ShapePointX = annotation.ShapeStart.X,
                ShapePointY = annotation.ShapeStart.Y,

                DataLabelX = annotation.StartLabelX,
                DataLabelY = annotation.StartLabelY,

                DataValueX = annotation.ShapeStart.X,
                DataValueY = annotation.ShapeStart.Y,

                XAxisDisplayMode = ResolveValueMode(this.StartLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.StartLabelYDisplayMode, yIsBreadthAxis)
            });

            // Unlike the line and rectangle layers, start and end labels go into LabelPoints here
            // because the shape vertices are offset by the breadth and are not the data points.
            annotation.LabelPoints.Add(new DataAnnotationInfo()
            {
                IsEndLabel = true,
                TextColor = EndLabelTextColor,
                Background = EndLabelBackground,
                BorderColor = EndLabelBorderColor,
                ShapePointX = annotation.ShapeEnd.X,
                ShapePointY = annotation.ShapeEnd.Y,

                DataLabelX = annotation.EndLabelX,
                DataLabelY = annotation.EndLabelY,

                DataValueX = annotation.ShapeEnd.X,
                DataValueY = annotation.ShapeEnd.Y,

                XAxisDisplayMode = ResolveValueMode(this.EndLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.EndLabelYDisplayMode, yIsBreadthAxis)
            });

            DataAnnotationDisplayMode centerXDisplayMode = ResolveCenterMode(CenterLabelXDisplayMode, xIsBreadthAxis, annotation.CenterLabelX);
            // Centre modes also depend on the centre label text.
            DataAnnotationDisplayMode centerYDisplayMode = ResolveCenterMode(CenterLabelYDisplayMode, yIsBreadthAxis, annotation.CenterLabelY);

            annotation.LabelPoints.Add(new DataAnnotationInfo()
            {
                IsCenterLabel = true,
                TextColor = CenterLabelTextColor,
                Background = CenterLabelBackground,
                BorderColor = CenterLabelBorderColor,
                ShapePointX = annotation.ShapeCenter.X,
                ShapePointY = annotation.ShapeCenter.Y,

                DataLabelX = annotation.CenterLabelX,
                DataLabelY = annotation.CenterLabelY,

                DataValueX = annotation.ShapeCenter.X,
                DataValueY = annotation.ShapeCenter.Y,

                XAxisDisplayMode = centerXDisplayMode,
                YAxisDisplayMode = centerYDisplayMode
            });
        }

        #endregion GenerateAnnotationShape

        #region PropertyUpdatedOverride

        /// <summary>
        /// Handles callbacks from properties having changed values.
        /// </summary>
        /// <param name="sender">
        /// The chart series which is notifying of the changing value.
        /// </param>
        /// <param name="propertyName">
        /// The name of the property which was changed.
        /// </param>
        /// <param name="oldValue">
        /// The previous value prior to the change.
        /// </param>
        /// <param name="newValue">
        /// The updated new value at the time of the callback.
        /// </param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // Base handling runs first so shared columns are updated before this layer reacts.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            if (propertyName == BreadthAnnotationColumnPropertyName)
            {
                // A new breadth column changes every band thickness, so annotations are marked for
                // regeneration.
                this.DirtyAnnotation();
            }
            else if (propertyName == AnnotationBreadthMemberPathPropertyName)
            {
                // With no items source there is nothing to register yet; the column is created in
                // OnItemsSourceChanged instead.
                if (this.FastItemsSource != null)
                {
                    this.FastItemsSource.DeregisterColumn(BreadthAnnotationColumn);
                    // Assigning the column raises BreadthAnnotationColumn changed, which in turn
                    // reaches the branch above and dirties the annotations.
                    this.BreadthAnnotationColumn = RegisterDoubleColumn(this.AnnotationBreadthMemberPath);
                }
            }
        }
        #endregion PropertyUpdatedOverride

        #region OnItemsSourceChanged

        /// <summary>
        /// Callback for when the <see cref="Synetors.Controls.Charts.Series.ItemsSource"/> 
        /// property has been set.
        /// </summary>
        /// <param name="oldValue">
        /// The prior value of the <see cref="Synetors.Controls.Charts.Series.ItemsSource"/> 
        /// property.
        /// </param>
        /// <param name="newValue">
        /// The updated value of the <see cref="Synetors.Controls.Charts.Series.ItemsSource"/> 
        /// property.
        /// </param>
        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            // The column is deregistered from the source that owned it before being cleared, so
            // the old source does not keep it alive.
            if (oldValue is IFastItemsSource)
            {
                ((IFastItemsSource)oldValue).DeregisterColumn(this.BreadthAnnotationColumn);
                this.BreadthAnnotationColumn = null;
            }

            // The breadth column is re-registered against each new source because columns belong
            // to one source.
            if (newValue is IFastItemsSource)
            {
                this.BreadthAnnotationColumn = RegisterDoubleColumn(this.AnnotationBreadthMemberPath);
            }
        }
        #endregion OnItemsSourceChanged
        #endregion Overrides

        #region Properties

        #region AnnotationBreadthMemberPath

        /// <summary>
        /// Identifies the <see cref="AnnotationBreadthMemberPath"/> dependency property. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The property is used to identify the value to use for breath offset of the annotation band.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty AnnotationBreadthMemberPathProperty = DependencyProperty.Register(
            "AnnotationBreadthMemberPath", typeof(string), typeof(DataAnnotationBandLayer),
            new PropertyMetadata(null, (sender, e) =>
                {
                    ((DataAnnotationBandLayer)sender).RaisePropertyChanged("AnnotationBreadthMemberPath", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// This must match the name given to Register and RaisePropertyChanged, or
        /// PropertyUpdatedOverride will never see the change.
        /// </summary>
        internal const string AnnotationBreadthMemberPathPropertyName = "AnnotationBreadthMemberPath";

        /// <summary>
        /// Gets or sets the data member path for the annotation breath value gather.
        /// </summary>
        /// <seealso cref="Synetors.Controls.Charts.DataAnnotationBandLayer.AnnotationBreadthMemberPathProperty">AnnotationBreadthMemberPath Dependency Property</seealso>
        [Synetors.Controls.Charts.XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string AnnotationBreadthMemberPath
        {
            get
            {
                return (string)this.GetValue(AnnotationBreadthMemberPathProperty);
            }
            set
            {
                this.SetValue(AnnotationBreadthMemberPathProperty, value);
            }
        }

        #endregion AnnotationBreadthMemberPath

        #region BreadthAnnotationColumn

        /// <summary>
        /// Compared in PropertyUpdatedOverride to dirty annotations when the column is replaced.
        /// </summary>
        internal const string BreadthAnnotationColumnPropertyName = "BreadthAnnotationColumn";

        private Synetors.IFastItemColumn<double> _BreadthAnnotationColumn;

        /// <summary>
        /// Gets or sets the <see cref="Synetors.IFastItemColumn&lt;System.Double&gt;"/> to use for the <see cref="Synetors.Controls.Charts.DataAnnotationBandLayer.BreadthAnnotationColumn"/> property of the <see cref="Synetors.Controls.Charts.DataAnnotationBandLayer"/>.
        /// </summary>
        /// <value>
        /// The <see cref="Synetors.IFastItemColumn&lt;System.Double&gt;"/> source of the value to use for the <see cref="Synetors.Controls.Charts.DataAnnotationBandLayer.BreadthAnnotationColumn"/> property.
        /// </value>
        protected internal Synetors.IFastItemColumn<double> BreadthAnnotationColumn
        {
            get
            {
                return this._BreadthAnnotationColumn;
            }
            set
            {
                // Raising only on a real change keeps setting the same column from dirtying
                // annotations again.
                if (this._BreadthAnnotationColumn != value)
                {
                    Synetors.IFastItemColumn<double> oldVal = this._BreadthAnnotationColumn;
                    this._BreadthAnnotationColumn = value;

                    this.RaisePropertyChanged(DataAnnotationBandLayer.BreadthAnnotationColumnPropertyName, oldVal, this._BreadthAnnotationColumn);
                }
            }
        }

        #endregion BreadthAnnotationColumn

        #endregion Properties
    }
}
