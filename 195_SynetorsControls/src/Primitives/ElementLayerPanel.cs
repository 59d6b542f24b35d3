using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// Represents a generic panel used for generating elements for a particular layer.
	/// </summary>
	/// <typeparam name="TControl">The type of associated host control.</typeparam>
	internal class ElementLayerPanel<TControl> : Panel
		where TControl : class
	{
		#region Member Variables

		private ElementLayerInfo _layerInfo;
		/// <summary>
		/// Generators are measured and arranged in list order, so the order in which they are added
		/// decides the order in which each layer is laid out.
		/// </summary>
		private List<LayerContentGenerator<TControl>> _generators;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementLayerPanel&lt;TControl&gt;"/> class.
		/// </summary>
		internal ElementLayerPanel(ElementLayerInfo layerInfo)
		{
			CoreUtilities.ValidateNotNull(layerInfo);

			_layerInfo = layerInfo;
			_generators = new List<LayerContentGenerator<TControl>>();
		} 

		#endregion // Constructor

		#region Properties

		internal ElementLayerInfo LayerInfo
		{
			get { return _layerInfo; }
		}

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Adds a new <see cref="LayerContentGenerator&lt;TControl&gt;"/> to this instance.
		/// </summary>
		internal void AddGenerator(LayerContentGenerator<TControl> generator)
		{
			// InitializePanel runs before the list is changed, so a generator already owned by
			// another panel throws and is never added here.
			generator.InitializePanel(this);
			_generators.Add(generator);

			this.OnGeneratorAdded(generator);

		} 

		#endregion //Public

		#region Internal

		internal void OnReleased()
		{
			// The list is copied and cleared before the generators are detached, so by the time
			// any OnUnloaded override runs, the panel no longer lists that generator.
			LayerContentGenerator<TControl>[] genToRelease = _generators.ToArray();
			_generators.Clear();

			foreach (LayerContentGenerator<TControl> generator in genToRelease)
			{
				// disassociate
				generator.InitializePanel(null);
			}
		}

		#endregion

		#region Protected

		/// <summary>
		/// Provides the behavior for the Arrange pass of Silverlight layout. Classes can
		/// override this method to define their own Arrange pass behavior.
		/// </summary>
		/// <param name="finalSize">
		/// The final area within the parent that this object should use to arrange itself and
		/// its children.
		/// </param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
            // The result starts at the full final size and is only ever widened by each
            // generator's rect. For example, a 100x50 panel with a generator returning
            // (0,0,120,40) reports 120x50.
            Rect totalRect = new Rect(0, 0, finalSize.Width, finalSize.Height);

			// let the generators arrange in order
            Rect itemRect;
			foreach (LayerContentGenerator<TControl> generator in _generators)
			{
                itemRect = generator.ArrangeOverride(finalSize);
                // Union with a rect placed at a negative offset grows the width and height from
                // the origin of the rect, not from zero.
                totalRect.Union(itemRect);
			}

            return new Size(totalRect.Width, totalRect.Height);
		}

		/// <summary>
		/// Provides the behavior for the Measure pass of Silverlight layout. Classes can
		/// override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that this object can give to
		/// child objects. Infinity can be specified as a value to indicate that the object will
		/// size to whatever content is available.</param>
		/// <returns>
		/// The size that this object determines it needs during layout, based on its
		/// calculations of child object allotted sizes.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// With no generators, the panel asks for a 0x0 size.
			Size returnValue = new Size();

            Size size;
			// let the generators measure in order
			foreach (LayerContentGenerator<TControl> generator in _generators)
			{                
                size = generator.MeasureOverride(availableSize);

                // Each dimension is the largest value asked for by any one generator, not the sum
                // of them. For example, 80x30 and 60x90 give 80x90.
                returnValue.Width = Math.Max(returnValue.Width, size.Width);
                returnValue.Height = Math.Max(returnValue.Height, size.Height);
			}

			return returnValue;
		} 

		#endregion //Protected

		#region Private

		private void OnGeneratorAdded(LayerContentGenerator<TControl> generator)
		{
			// force a remeasure, which should force layout recalc (it would otherwise only happen on scroll/resize/filter change)
			this.InvalidateMeasure();
		} 

		#endregion //Private

		#endregion // Methods
	}
}
