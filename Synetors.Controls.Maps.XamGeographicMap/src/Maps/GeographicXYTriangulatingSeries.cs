using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Supplies longitude and latitude as the X and Y member paths, plus triangle vertex paths, for
	/// a hosted XYTriangulatingSeries.
	/// </summary>
	public abstract class GeographicXYTriangulatingSeries : GeographicMapSeriesHost<XYTriangulatingSeries>
	{
		internal GeographicXYTriangulatingSeriesView GeographicXYView { get; set; }

		#region LongitudeMemberPath
		internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="LongitudeMemberPathProperty"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The LongitudeMemberPath property returns a binding to a property used for regular business objects.
		/// </para>
		/// </remarks>
		/// <seealso cref="LongitudeMemberPath"/>
		public static readonly DependencyProperty LongitudeMemberPathProperty =
			DependencyProperty.Register("LongitudeMemberPath", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("Point.X",
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("LongitudeMemberPath",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the LongitudeMemberPath property, which returns a binding to a property on a source item.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Passing an empty string passes the source item binding to the UseMemberPath property directly. 
		/// </para>
		/// </remarks>
		/// <seealso cref="LongitudeMemberPathProperty "/>
		public string LongitudeMemberPath
		{
			get
			{
				return (string)this.GetValue(LongitudeMemberPathProperty);
			}

			set
			{
				this.SetValue(LongitudeMemberPathProperty, value);
			}
		}
		#endregion LongitudeMemberPath

		#region LatitudeMemberPath
		internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="LatitudeMemberPathProperty"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The LatitudeMemberPath property returns a binding to a property used for regular business objects.
		/// </para>
		/// </remarks>
		/// <seealso cref="LatitudeMemberPath"/>
		public static readonly DependencyProperty LatitudeMemberPathProperty =
			DependencyProperty.Register("LatitudeMemberPath", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("Point.Y",
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("LatitudeMemberPath",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the LatitudeMemberPath property, which returns a binding to a data property, used when the item source is composed of business objects.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Passing an empty string passes the source item binding to the UseMemberPath property directly. 
		/// </para>
		/// </remarks>
		/// <seealso cref="LatitudeMemberPathProperty "/>
		public string LatitudeMemberPath
		{
			get
			{
				return (string)this.GetValue(LatitudeMemberPathProperty);
			}

			set
			{
				this.SetValue(LatitudeMemberPathProperty, value);
			}
		}
		#endregion LatitudeMemberPath

		#region TrianglesSource

		internal const string TrianglesSourcePropertyName = "TrianglesSource";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="TrianglesSourceProperty"/>.
		/// </summary>
		public static readonly DependencyProperty TrianglesSourceProperty =
			DependencyProperty.Register("TrianglesSource", typeof(System.Collections.IEnumerable), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata(null,
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("TrianglesSource",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the TrianglesSource property, which returns <see cref="System.Collections.IEnumerable"/>.
		/// </summary>
		public System.Collections.IEnumerable TrianglesSource
		{
			get
			{
				return (System.Collections.IEnumerable)this.GetValue(TrianglesSourceProperty);
			}

			set
			{
				this.SetValue(TrianglesSourceProperty, value);
			}
		}

		#endregion TrianglesSource

		#region TriangleVertexMemberPath1
		internal const string TriangleVertexMemberPath1PropertyName = "TriangleVertexMemberPath1";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="TriangleVertexMemberPath1Property"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The TriangleVertexMemberPath1 property returns a binding to a property .
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath1"/>
		public static readonly DependencyProperty TriangleVertexMemberPath1Property =
			DependencyProperty.Register("TriangleVertexMemberPath1", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V1",
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("TriangleVertexMemberPath1",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the TriangleVertexMemberPath1 property, which returns a binding to a property on a source item.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Passing an empty string passes the source item binding to the UseMemberPath property directly. 
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath1Property "/>
		public string TriangleVertexMemberPath1
		{
			get
			{
				return (string)this.GetValue(TriangleVertexMemberPath1Property);
			}

			set
			{
				this.SetValue(TriangleVertexMemberPath1Property, value);
			}
		}

		#endregion TriangleVertexMemberPath1

		#region TriangleVertexMemberPath2
		internal const string TriangleVertexMemberPath2PropertyName = "TriangleVertexMemberPath2";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="TriangleVertexMemberPath2Property"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The TriangleVertexMemberPath2 property returns a binding to a property .
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath2"/>
		public static readonly DependencyProperty TriangleVertexMemberPath2Property =
			DependencyProperty.Register("TriangleVertexMemberPath2", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V2",
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("TriangleVertexMemberPath2",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the TriangleVertexMemberPath2 property, which returns a binding to a property on a source item.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Passing an empty string passes the source item binding to the UseMemberPath property directly. 
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath2Property "/>
		public string TriangleVertexMemberPath2
		{
			get
			{
				return (string)this.GetValue(TriangleVertexMemberPath2Property);
			}

			set
			{
				this.SetValue(TriangleVertexMemberPath2Property, value);
			}
		}
		#endregion TriangleVertexMemberPath2

		#region TriangleVertexMemberPath3
		internal const string TriangleVertexMemberPath3PropertyName = "TriangleVertexMemberPath3";

		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for a <see cref="TriangleVertexMemberPath3Property"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The TriangleVertexMemberPath3 property returns a binding to a property .
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath3"/>
		public static readonly DependencyProperty TriangleVertexMemberPath3Property =
			DependencyProperty.Register("TriangleVertexMemberPath3", typeof(string), typeof(GeographicXYTriangulatingSeries), new PropertyMetadata("V3",
				(sender, e) =>
				{
					((GeographicXYTriangulatingSeries)sender).RaisePropertyChanged("TriangleVertexMemberPath3",
						e.OldValue,
						e.NewValue);
				})); 

		/// <summary>
		/// Gets or sets the value of the TriangleVertexMemberPath3 property, which returns a binding to a property on a source item.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Passing an empty string passes the source item binding to the UseMemberPath property directly. 
		/// </para>
		/// </remarks>
		/// <seealso cref="TriangleVertexMemberPath3Property "/>
		public string TriangleVertexMemberPath3
		{
			get
			{
				return (string)this.GetValue(TriangleVertexMemberPath3Property);
			}

			set
			{
				this.SetValue(TriangleVertexMemberPath3Property, value);
			}
		}
		#endregion TriangleVertexMemberPath3

		#region Constructor


		/// <summary>
		/// Initializes the new instance of the <see cref="GeographicXYTriangulatingSeries"/> class.
		/// </summary>
		protected GeographicXYTriangulatingSeries()
		{
		}
		#endregion Constructor

		#region CreateView
		protected override SeriesView CreateView()
		{
			return new GeographicXYTriangulatingSeriesView(this);
		}

		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.GeographicXYView = (GeographicXYTriangulatingSeriesView)view;
		}
		#endregion CreateView

		#region Property_Updated

		/// <summary>
		/// The base runs first, so the host's own forwarding and visibility handling happen before
		/// the geographic view is notified.
		/// </summary>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case "SeriesViewer":
					// Each property change is handed to the view, which keeps the hosted series in
					// step with it.
					this.GeographicXYView.OnSeriesViewerUpdated();
					break;
				case LongitudeMemberPathPropertyName:
					this.GeographicXYView.LongitudeMemberPathUpdated();
					break;
				case LatitudeMemberPathPropertyName:
					this.GeographicXYView.LatitudeMemberPathUpdated();
					break;
				case TrianglesSourcePropertyName:
					this.GeographicXYView.TrianglesSourceUpdated();
					break;
				case TriangleVertexMemberPath1PropertyName:
					this.GeographicXYView.TriangleVertexMemberPath1Updated();
					break;
				case TriangleVertexMemberPath2PropertyName:
					this.GeographicXYView.TriangleVertexMemberPath2Updated();
					break;
				case TriangleVertexMemberPath3PropertyName:
					this.GeographicXYView.TriangleVertexMemberPath3Updated();
					break;
			}
		}
		#endregion
	}
}
