using System;
using System.Windows;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines a numeric based mapping that can be set to apply to the tiles of the <see cref="XamTreemap"/>. 
	/// </summary>
	/// <remarks>
	///<para class="body">The <b>DoubleMapper</b> allows you to run a range of numbers where each value is generated based on a property's value in your data item. For example, if DoubleMapper is attached to Height and has its From property set to 130 and To set to 210, then nodes with the smallest Height will have 130 for their Height value while those with the largest height will have 210.</para>
	/// <para class="body"><see cref="XamTreemap"/> items are bound to the values in your data source, the value passed to a <b>DoubleMapper</b> will come from a numeric property in the data item bound to the <see cref="XamTreemap"/> tile or bubble that the mapper is being applied to. The name of this property is specified by the Mapper's <see cref="ValueMapper.ValuePath"/>. The minimum and maximum values of the data can be explicitly set using the <see cref="RangeMapper.DataMinimum"/> and <see cref="RangeMapper.DataMaximum"/> properties; however, if the minimum and maximum are not set then they will be automatically determined based on the data being mapped to this <see cref="DoubleMapper"/>.</para>
	/// </remarks>
	/// <seealso cref="XamTreemap"/>
	/// <seealso cref="ValueMapper"/>
	/// <seealso cref="ColorMapper"/>
	/// 
	public class DoubleMapper : RangeMapper
	{
		#region Constructors		
		///<summary>
		///Creates a new instance of the DoubleMapper class.
		///</summary>
		public DoubleMapper()
			: base()
		{ }
		#endregion Constructors


		#region Properties
		#region From Property

		
		/// <summary>
		/// Identifies the <see cref="From"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FromProperty = 
		    DependencyProperty.Register("From",
		    typeof(double),
		    typeof(DoubleMapper),
		    new PropertyMetadata(0.0, OnFromChanged));
		/// <summary>
		/// Returns/sets the starting value for the mapping that will apply to the relevant property of the tiles.
		/// </summary>
		/// <remarks>
		/// <para class="body">For example, if this value is mapped to Width then the nodes with the smallest width 
		/// relative to the other nodes will have a width as specified in the From property. The value given to the From
		/// is as a result of a linear mapping between the minimum and maximum parameters and the From and To properties. For 
		/// example if you have a 0-100 range mapped to a 5-15 range, then a value of 0 will map to 5 and 100 will map to
		/// 15 and a value of 50 will map to 10. The default value for this property is 0.</para>
		/// </remarks>
		public double From
		{
			get
			{
				return (double)GetValue(FromProperty);
			}
			set
			{
                if(FromProperty != null)
				    this.SetValue(FromProperty, value);
			}
		}

		private static void OnFromChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((DoubleMapper)d).OnFromChanged(e);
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
		#endregion // From Property

		#region To Property		
		
		/// <summary>
		/// Identifies the <see cref="To"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToProperty = 
		    DependencyProperty.Register("To",
		    typeof(double),
		    typeof(DoubleMapper),
		    new PropertyMetadata(0.0, OnToChanged));
		/// <summary>
		/// Returns/sets the ending value for the mapping that will apply to the relevant property of the tiles.
		/// </summary>
		/// <remarks>
		/// <para class="body">For example, if this value is mapped to Width then the nodes with the largest width
		/// relative to the other nodes will have a width as specified in the To property. The value given to the To
		/// is as a result of a linear mapping between the minimum and maximum parameters and the From and To properties. For 
		/// example if you have a 0-100 range mapped to a 5-15 range, then a value of 0 will map to 5 and 100 will map to
		/// 15 and a value of 50 will map to 10. The default value for this property is 0.</para>
		/// </remarks>
		public double To
		{
			get
			{
				return (double)GetValue(ToProperty);
			}
			set
			{
                if (ToProperty != null)
				    this.SetValue(ToProperty, value);
			}
		}

		private static void OnToChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((DoubleMapper)d).OnToChanged(e);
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
		#endregion // To Property

		#endregion // Properties

		#region Methods
		#region Public Methods
		///<summary>
		///This method is called automatically on each node that needs to be colored. Invoking it manually
		///may have undesired effects.
		///</summary>
		///<param name="node">The node for which a value will be mapped.</param>
		public override void MapValue(TreemapNode node)
		{
			// Data items whose type name differs from ValueTypeName are left untouched.
			if (!string.IsNullOrEmpty(ValueTypeName) && null != node.DataContext && node.DataContext.GetType().Name != ValueTypeName)
			{
				return;
			}

			if (ShouldValueMapNode(node.NodeInfo))
			{
				double doubleFrom = GetDoubleValue(node.DataContext);
				if (double.IsNaN(doubleFrom))
				{
					// With no number, the target is first set to null and then this mapper's
					// mappings are reset on the node.
					SetTargetValue(node, null);
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					node.NodeInfo.ResetMappings(false, dependentMappers);
					return;
				}
				
				double relativeValue = GetRelativeValue(doubleFrom);
				
				// This is a linear interpolation: a 0-100 data range mapped onto From 5, To 15
				// gives 10 for a value of 50. If To is less than From, the output runs downward.
				double dblTo = From + relativeValue * (To - From);
				// The children's values are recorded before the set and restored after it, so a
				// numeric target set on this node does not change what its child nodes show.
				RecordChildrenValues(node.NodeInfo);
				SetTargetValue(node, dblTo);
				RestoreChildrenValues(node.NodeInfo);
			}
			else
			{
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

		/// <summary>
		/// A target property that is not a double gets a new instance of its own type built from
		/// the double through a one-argument constructor. A double target takes the value
		/// unchanged.
		/// </summary>
		internal override object ConstructTypedValue(System.Reflection.PropertyInfo propInfo, object value)
		{
			object result = null;

			if (propInfo.PropertyType != typeof(double))
			{
				// This throws if the target type has no constructor that accepts a double.
				result = System.Activator.CreateInstance(propInfo.PropertyType, new object[] { value });
			}

			if (result != null)
			{
				return result;
			}

			return value;
		}

		internal override bool IsCustomMapper()
		{
			return false;
		}

		#endregion Public Methods

        #endregion Methods

	}
}
