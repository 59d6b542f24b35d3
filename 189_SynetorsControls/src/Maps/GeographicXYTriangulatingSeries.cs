using System.Windows;
using Synetors.Controls.Charts;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Base class for geographic series that triangulate longitude and latitude data.
	/// </summary>

    public abstract class GeographicXYTriangulatingSeries : GeographicMapSeriesHost
    {
        /// <summary>
        /// These names must match the strings passed to DependencyProperty.Register and
        /// RaisePropertyChanged below, since PropertyUpdatedOverride switches on them; renaming one
        /// side alone silently stops the view from being notified.
        /// </summary>
        internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
        internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";

        /// <summary>
        /// TrianglesSource and the three vertex paths describe triangles as three indices into the
        /// point items; the vertex paths default to "V1", "V2" and "V3".
        /// </summary>
        internal const string TrianglesSourcePropertyName = "TrianglesSource";
        internal const string TriangleVertexMemberPath1PropertyName = "TriangleVertexMemberPath1";
        internal const string TriangleVertexMemberPath2PropertyName = "TriangleVertexMemberPath2";
        internal const string TriangleVertexMemberPath3PropertyName = "TriangleVertexMemberPath3";

        /// <summary>
        /// Initializes a new instance of the GeographicXYTriangulatingSeries class.
        /// </summary>
        protected GeographicXYTriangulatingSeries()
        {
        }

        /// <summary>
        /// Creates a new GeographicXYTriangulatingSeriesView instance.
        /// </summary>
        /// <returns>Newly created series view instance.</returns>

        protected override SeriesView CreateView()
        {
            // The base constructor has already called CreateSeries before this runs, so the view
            // receives a fully built host.
            return new GeographicXYTriangulatingSeriesView(this);
        }

        /// <summary>
        /// Called after the "View" is created, and ensures that the view is assigned to GeographicXYView.
        /// </summary>
        /// <param name="view">The created view.</param>
        protected override void OnViewCreated(SeriesView view)
        {
            // The base stores the same view as HostView; both references then point at one object,
            // so the cast below must succeed for any subclass that overrides CreateView.
            base.OnViewCreated(view);

            // A subclass view that does not derive from GeographicXYTriangulatingSeriesView makes
            // this cast throw.
            this.GeographicXYView = (GeographicXYTriangulatingSeriesView)view;
        }

        /// <summary>
        /// Gets or sets the view associated with this geographic triangulating series.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        internal GeographicXYTriangulatingSeriesView GeographicXYView { get; set; }

        /// <summary>
        /// Gets or sets the name of the property in the data item that contains the longtude value of the geographical point.
        /// </summary>

        public string LongitudeMemberPath
        {
            // Defaults to "Point.X", so items exposing a Point property work without setting a
            // path; X is read as longitude.
            get { return (string)GetValue(LongitudeMemberPathProperty); }
            set { SetValue(LongitudeMemberPathProperty, value); }
        }
	
        /// <summary>
        /// Gets or sets the name of the property in the data item that contains the latitude value of the geographical point.
        /// </summary>

        public string LatitudeMemberPath
        {
            // Defaults to "Point.Y"; Y is read as latitude.
            get { return (string)GetValue(LatitudeMemberPathProperty); }
            set { SetValue(LatitudeMemberPathProperty, value); }
        }
	
        /// <summary>
        /// Gets or sets the source for triangle index(3) values.
        /// </summary>

        public IEnumerable TrianglesSource
        {
            // Null by default, which leaves triangulation to the hosted series rather than to
            // supplied triangles.
            get { return (IEnumerable)GetValue(TrianglesSourceProperty); }
            set { SetValue(TrianglesSourceProperty, value); }
        }
	
        /// <summary>
        /// Gets or sets the path for the mapping first triangle index property.
        /// </summary>

        public string TriangleVertexMemberPath1
        {
            get { return (string)GetValue(TriangleVertexMemberPath1Property); }
            set { SetValue(TriangleVertexMemberPath1Property, value); }
        }
	
        /// <summary>
        /// Gets or sets the path for the mapping second triangle index property.
        /// </summary>

        public string TriangleVertexMemberPath2
        {
            get { return (string)GetValue(TriangleVertexMemberPath2Property); }
            set { SetValue(TriangleVertexMemberPath2Property, value); }
        }
	
        /// <summary>
        /// Gets or sets the path for the mapping third triangle index property.
        /// </summary>

        public string TriangleVertexMemberPath3
        {
            get { return (string)GetValue(TriangleVertexMemberPath3Property); }
            set { SetValue(TriangleVertexMemberPath3Property, value); }
        }
	
        /// <summary>
        /// Called when the series hosts property has been changed. 
        /// </summary>
        /// <param name="sender">The sender series.</param>
        /// <param name="propertyName">The name of the updated property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void PropertyUpdatedOverride(
            object sender, string propertyName, object oldValue, object newValue)
        {
            // The base runs first so the hosted series already has the new SeriesViewer before the
            // view is told about it.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // Every case dereferences GeographicXYView, so a change raised before OnViewCreated
            // has run would throw a null reference.
            switch (propertyName)
            {
                // Also handled by the base, which rewires the zoom event; this case only notifies
                // the triangulating view.
                case "SeriesViewer":
                    GeographicXYView.OnSeriesViewerUpdated();
                    break;
                case GeographicXYTriangulatingSeries.LongitudeMemberPathPropertyName: // "LongitudeMemberPath"
                    GeographicXYView.LongitudeMemberPathUpdated();
                    break;
                case GeographicXYTriangulatingSeries.LatitudeMemberPathPropertyName: // "LatitudeMemberPath"
                    GeographicXYView.LatitudeMemberPathUpdated();
                    break;
                case GeographicXYTriangulatingSeries.TrianglesSourcePropertyName: // "TrianglesSource"
                    GeographicXYView.TrianglesSourceUpdated();
                    break;
                case GeographicXYTriangulatingSeries.TriangleVertexMemberPath1PropertyName: // "TriangleVertexMemberPath1"
                    GeographicXYView.TriangleVertexMemberPath1Updated();
                    break;
                case GeographicXYTriangulatingSeries.TriangleVertexMemberPath2PropertyName: // "TriangleVertexMemberPath2"
                    GeographicXYView.TriangleVertexMemberPath2Updated();
                    break;
                case GeographicXYTriangulatingSeries.TriangleVertexMemberPath3PropertyName: // "TriangleVertexMemberPath3"
                    GeographicXYView.TriangleVertexMemberPath3Updated();
                    break;
            }
        }

        /// <summary>
        /// Identifies the LongitudeMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LongitudeMemberPathProperty =
            DependencyProperty.Register("LongitudeMemberPath", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("Point.X", (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("LongitudeMemberPath", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the LatitudeMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LatitudeMemberPathProperty =
            DependencyProperty.Register("LatitudeMemberPath", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("Point.Y", (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("LatitudeMemberPath", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the TrianglesSource dependency property.
        /// </summary>
        public static readonly DependencyProperty TrianglesSourceProperty =
            DependencyProperty.Register("TrianglesSource", typeof(IEnumerable), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("TrianglesSource", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the TriangleVertexMemberPath1 dependency property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath1Property =
            DependencyProperty.Register("TriangleVertexMemberPath1", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V1", (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("TriangleVertexMemberPath1", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the TriangleVertexMemberPath2 dependency property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath2Property =
            DependencyProperty.Register("TriangleVertexMemberPath2", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V2", (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("TriangleVertexMemberPath2", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the TriangleVertexMemberPath3 dependency property.
        /// </summary>
        public static readonly DependencyProperty TriangleVertexMemberPath3Property =
            DependencyProperty.Register("TriangleVertexMemberPath3", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V3", (sender, e) =>
            {
                ((GeographicXYTriangulatingSeries)sender).
                    RaisePropertyChanged("TriangleVertexMemberPath3", e.OldValue, e.NewValue);
            }));
    }
}
