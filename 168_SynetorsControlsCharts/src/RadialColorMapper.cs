using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines a colored based mapping that can be set to apply to the tiles of the <see cref="XamTreemap"/>. 
	/// </summary>
	/// <remarks>
	/// <para class="body">The <see cref="RadialColorMapper"/> is very similar to a <see cref="ColorMapper"/> in that it will 
	/// allow you to set a color per attribute item based on an attribute on the data source control for a XamTreemap. However, 
	/// this mapper will generate radial gradient of 2 colors as it fill it attaches to rather than just a solid color.</para>
	/// <para class="body">
	/// The effect on each item is based on the attribute value of the respective item bound to the <see cref="RangeMapper.DataMinimum"/>
	/// and <see cref="RangeMapper.DataMaximum"/> property; however, if the minimum and maximum are not set then
	/// they will be automatically determined based on the associated values.
	/// </para>
	/// <para class="body">
	///	The mapping should be assigned to one of the following on each of the tile nodes:
	/// <list type="bullet">
	///	<item>
	///	<term>Treemap.Nodes[].Fill</term>
	///	<description>Target the fill color of each Treemap node.</description>
	///	</item>
	///	<item>
	///	<term>Treemap.Nodes[].Stroke</term>
	///	<description>Target the stroke color of each Treemap node.</description>
	///	</item>
	///	</list>
	/// </para>
	/// </remarks>
	/// <seealso cref="XamTreemap"/>
	/// <seealso cref="ValueMapper"/>
	/// <seealso cref="ColorMapper"/>
	public class RadialColorMapper : RangeMapper
	{
		#region Constructor
		///<summary>
		///Creates a new instance of the RadialColorMapper class.
		///</summary>
		public RadialColorMapper()
			: base()
		{ }
		#endregion

		#region Properties

		#region From
		/// <summary>
		/// Identifies the <see cref="From"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
			"From", typeof(Color), typeof(RadialColorMapper), new PropertyMetadata(Colors.Transparent, OnFromChanged));

		/// <summary>
		/// Returns or sets the color to be mapped to the lowest value of the range.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="From"/> sets the color that will be used on the outer portion of the
		/// radial pattern fill for the node with the smallest attribute value on each of the
		/// nodes that this mapping, to which this mapping is attached.
		/// For example, if the <see cref="RadialColorMapper"/> is mapped to Fill, and the From
		/// is set to Red, and the to is set to Blue, the nodes that have the smallest attribute
		/// value would have a Red color on the outer portion of the gradient and then become
		/// more and more blue towards the center of the radial node.
		/// </para>
		/// </remarks>
		public Color From
		{
			get
			{
				return (Color)GetValue(FromProperty);
			}
			set
			{
				SetValue(FromProperty, value);
			}
		}

		private static void OnFromChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((RadialColorMapper)d).OnFromChanged(e);
		}

		///<summary>
		///Invoked when the value of the From property changes.
		///</summary>
		///<param name="e">The parameter is not used.</param>
		protected virtual void OnFromChanged(DependencyPropertyChangedEventArgs e)
		{
			if (Treemap != null)
			{
				List<ValueMapper> dependentMappers = new List<ValueMapper>();
				dependentMappers.Add(this);
				Treemap.UpdateMappings(dependentMappers);
			}
		}
		#endregion From

		#region To
		/// <summary>
		/// Identifies the <see cref="To"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToProperty = DependencyProperty.Register(
			"To", typeof(Color), typeof(RadialColorMapper), new PropertyMetadata(Colors.Transparent, OnToChanged));
		/// <summary>
		/// Returns or sets the color to be mapped to the highest value of the range.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="From"/> sets the color that will be used in the radial pattern fill for the
		/// mapped property for the node with the biggest attribute value on each of the nodes that this
		/// mapping is attached to.
		/// For example, if the <see cref="RadialColorMapper"/> is mapped to Fill, and the From is set
		/// to Red, and the to is set to Blue, the nodes that have the biggest attribute value would have
		/// a Red color on the inner portion of the gradient and then become more and more blue towards
		/// the outer of the radial node.
		/// </para>
		/// </remarks>
		public Color To
		{
			get
			{
				return (Color)GetValue(ToProperty);
			}
			set
			{
				SetValue(ToProperty, value);
			}
		}

		private static void OnToChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((RadialColorMapper)d).OnToChanged(e);
		}
		///<summary>
		///Invoked when the value of the To property changes.
		///</summary>
		///<param name="e">The parameter is not used.</param>
		protected virtual void OnToChanged(DependencyPropertyChangedEventArgs e)
		{
			if (Treemap != null)
			{
				List<ValueMapper> dependentMappers = new List<ValueMapper>();
				dependentMappers.Add(this);
				Treemap.UpdateMappings(dependentMappers);
			}
		}
		#endregion To

		#endregion Properties		

		#region Methods
		#region Public Methods
		///<summary>
		///This is called automatically on each node that needs to be mapped. Invoking it manually may
		///yield undesired effects.
		///</summary>
		///<param name="node">The node to be mapped.</param>
		public override void MapValue(TreemapNode node)
		{
			if (!string.IsNullOrEmpty(ValueTypeName) && null != node.DataContext && node.DataContext.GetType().Name != ValueTypeName)
			{
				return;
			}

			if (ShouldValueMapNode(node.NodeInfo))
			{
				double doubleFrom = GetDoubleValue(node.DataContext);
				if (double.IsNaN(doubleFrom))
				{
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					node.NodeInfo.ResetMappings(false, dependentMappers);
					return;
				}

				double relativeValue = GetRelativeValue(doubleFrom);
				// The outer stop uses the same interpolation as ColorMapper, so the edge colour
				// moves from From toward To as the value rises.
				Color colorFromOuter = Color.FromArgb(
					(byte)(From.A + relativeValue * (To.A - From.A)),
					(byte)(From.R + relativeValue * (To.R - From.R)),
					(byte)(From.G + relativeValue * (To.G - From.G)),
					(byte)(From.B + relativeValue * (To.B - From.B)));
				// The centre stop uses 1 - relativeValue, the mirror of the edge colour. At 0 the
				// centre is To and the edge is From, at 1 they swap, and at 0.5 both match and the
				// brush looks solid.
				Color colorFromCenter = Color.FromArgb(
					(byte)(From.A + (1 - relativeValue) * (To.A - From.A)),
					(byte)(From.R + (1 - relativeValue) * (To.R - From.R)),
					(byte)(From.G + (1 - relativeValue) * (To.G - From.G)),
					(byte)(From.B + (1 - relativeValue) * (To.B - From.B)));
				RadialGradientBrush center = new RadialGradientBrush();
				// With origin and centre in the middle and radius 0.5 in relative units, the
				// gradient fills the element's bounds from the middle out to the edges.
				center.GradientOrigin = new Point(0.5d, 0.5d);
				center.Center = new Point(.5d, .5d);
				center.RadiusX = 0.5d;
				center.RadiusY = 0.5d;
				center.GradientStops.Add(new GradientStop() { Color = colorFromCenter, Offset = 0.0 });
				center.GradientStops.Add(new GradientStop() { Color = colorFromOuter, Offset = 1.0 });

				SetTargetValue(node, center);
			}
			else
			{
				List<ValueMapper> dependentMappers = new List<ValueMapper>();
				dependentMappers.Add(this);
				node.NodeInfo.ResetMappings(false, dependentMappers);
			}
		}

		///<summary>
		///This is called automatically on each node that needs to be mapped. Invoking it manually may
		///yield undesired effects.
		///</summary>
		///<param name="node">The node to be mapped.</param>
		public override void ResetValue(TreemapNode node)
		{
			node.NodeInfo.ClearMappingInfos(this);

		}

		internal override bool IsCustomMapper()
		{
			return false;
		}
		#endregion Public Methods
		#endregion Methods
	}
}
