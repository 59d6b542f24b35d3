using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines a colored based mapping that can be set to apply to the tiles of the <see cref="XamTreemap"/>. 
	/// </summary>
	///<remarks>
	///<para class="body">The <b>ColorMapper</b> allows you to display a range of colors where each color is generated based on the assigned numeric value. For example, if ColorMapper is attached to Height and has its From property set to White and To set to Blue, then nodes with the smallest Height will appear white while those with the largest height will appear blue.</para>
	///<para class="body">Since <see cref="XamTreemap"/> items are bound to the values in your data source, the value passed to a <b>ColorMapper</b> will come from a numeric property in the data item bound to the <see cref="XamTreemap"/> tile or bubble that the mapper is being applied to. The name of this property is specified by the Mapper's <see cref="ValueMapper.ValuePath"/>. The minimum and maximum values of the data can be explicitly set using the <see cref="RangeMapper.DataMinimum"/> and <see cref="RangeMapper.DataMaximum"/> properties; however, if the minimum and maximum are not set then they will be automatically determined based on the data being mapped to this <b>ColorMapper</b>.</para>	
	///</remarks>
	///<seealso cref="XamTreemap"/>
	///<seealso cref="ValueMapper"/>
	///<seealso cref="DoubleMapper"/> 
	public class ColorMapper : RangeMapper
	{
		#region Constructor
		///<summary>
		///Creates a new instance of the ColorMapper class.
		///</summary>
		public ColorMapper()
			: base()
		{ }
		#endregion

		#region Properties

		#region From
		/// <summary>
		/// Identifies the <see cref="From"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
			"From", typeof(Color), typeof(ColorMapper), new PropertyMetadata(Colors.Transparent, OnFromChanged));

		/// <summary>
		/// Returns/sets the starting color for the value mapping.
		/// </summary>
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
			((ColorMapper)d).OnFromChanged(e);
		}

		///<summary>
		///Invoked when the value of the From property changes.
		///</summary>
		///<param name="e">The parameter is not used.</param>
		protected virtual void OnFromChanged(DependencyPropertyChangedEventArgs e)
		{
			// Any change to From re-runs only this mapper across the treemap; with no treemap
			// attached the new colour waits until mapping next runs.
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
			"To", typeof(Color), typeof(ColorMapper), new PropertyMetadata(Colors.Transparent, OnToChanged));

		/// <summary>
		/// Returns/sets end of range value for the value mapping.
		/// </summary>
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
			((ColorMapper)d).OnToChanged(e);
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
		///This method is called automatically on each node that needs to be colored. Invoking it manually
		///may have undesired effects.
		///</summary>
		///<param name="node">The node for which a value will be mapped.</param>
		public override void MapValue(TreemapNode node)
		{
			// A node whose data item has a different type name than ValueTypeName is skipped
			// entirely, so whatever this mapper set on it earlier stays as it was.
			if (!string.IsNullOrEmpty(ValueTypeName) && null != node.DataContext && node.DataContext.GetType().Name != ValueTypeName)
			{
				return;
			}

			if (ShouldValueMapNode(node.NodeInfo))
			{
				double doubleFrom = GetDoubleValue(node.DataContext);

				// A NaN value means the node has no usable number, so this mapper's effect is
				// undone on the node instead of painting a colour.
				if (double.IsNaN(doubleFrom))
				{
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					node.NodeInfo.ResetMappings(false, dependentMappers);
					return;
				}

				// Each channel is interpolated on its own, including alpha. For example, From
				// white (255,255,255) to To blue (0,0,255) at 0.5 gives R = 255 + 0.5 * (0 - 255)
				// = 127.5, cast down to 127.
				double relativeValue = GetRelativeValue(doubleFrom);
				// The cast truncates toward zero, and relativeValue is clamped to 0..1, so each
				// channel stays between the From and To bytes.
				Color color = Color.FromArgb((byte)(From.A + relativeValue * (To.A - From.A)),
					(byte)(From.R + relativeValue * (To.R - From.R)),
					(byte)(From.G + relativeValue * (To.G - From.G)),
					(byte)(From.B + relativeValue * (To.B - From.B)));
				// A new brush is built per node, so tiles never share one brush instance.
				object resultValue = new SolidColorBrush(color);
				SetTargetValue(node, resultValue);
			}
			else
			{
				// Nodes that ShouldValueMapNode rejects have this mapper's values removed, so a
				// tile leaving the mapped set goes back to its previous look.
				List<ValueMapper> dependentMappers = new List<ValueMapper>();
				dependentMappers.Add(this);
				node.NodeInfo.ResetMappings(false, dependentMappers);
			}
		}

		///<summary>
		///This method is called automatically on each node that needs to be colored. Invoking it manually
		///may have undesired effects.
		///</summary>
		///<param name="node">The node for which a value will be mapped.</param>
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
