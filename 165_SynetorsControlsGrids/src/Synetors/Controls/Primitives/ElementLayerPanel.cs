/*
 * WPF panel that hosts a list of layer content generators and hands its layout to them. Measure
 * asks each generator in insertion order and keeps the largest width and height; arrange asks each
 * generator and unions their rectangles with the final size. Generators are attached one at a time
 * with AddGenerator and detached all at once by OnReleased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Primitives
{
	#region ElementLayerPanel
	internal class ElementLayerPanel<TControl> : Panel where TControl : class
	{
		#region Private Members

		private ElementLayerInfo _layerInfo;
		private List<LayerContentGenerator<TControl>> _generators;

		#endregion //Private Members

		#region Base Class Override

		#region ArrangeOverride

		/// <summary>
		/// Invoked to arrange the content of a System.Windows.Controls.Panel. Used to position child elements and determine a size for a System.Windows.Controls.Panel.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			Rect rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			foreach (LayerContentGenerator<TControl> generator in _generators)
			{
				Rect generatorRect = generator.ArrangeOverride(finalSize);
				rect.Union(generatorRect);
			}

			// The union always contains the final-size rect, so the panel never reports less than
			// finalSize.
			return new Size(rect.Width, rect.Height);
		}
		#endregion // ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// When implemented in a derived class, measures the size in layout required for child elements and determines a size for the System.Windows.Controls.Panel-derived class.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Starts at 0 x 0, so a panel with no generators asks for no space.
			Size panelDesiredSize = new Size();

			foreach (LayerContentGenerator<TControl> generator in _generators)
			{
				Size generatorSize = generator.MeasureOverride(availableSize);
				panelDesiredSize.Width = Math.Max(panelDesiredSize.Width, generatorSize.Width);
				panelDesiredSize.Height = Math.Max(panelDesiredSize.Height, generatorSize.Height);
			}

			return panelDesiredSize;
		}
		#endregion // MeasureOverride

		#endregion // Base Class Override

		#region Methods
		#region OnGeneratorAdded

		private void OnGeneratorAdded(LayerContentGenerator<TControl> generator)
		{
			this.InvalidateMeasure();
		} 
		#endregion // OnGeneratorAdded

		#endregion // Methods

		#region Constructor

		internal ElementLayerPanel(ElementLayerInfo layerInfo)
		{
			CoreUtilities.ValidateNotNull(layerInfo);
			_layerInfo = layerInfo;
			_generators = new List<LayerContentGenerator<TControl>>();
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		internal ElementLayerInfo LayerInfo { get { return _layerInfo; } }

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		internal void AddGenerator(LayerContentGenerator<TControl> generator)
		{
			// Attaching before adding means a generator already owned by another panel throws in
			// InitializePanel and never enters this list.
			generator.InitializePanel(this);
			_generators.Add(generator);
			this.OnGeneratorAdded(generator);
		}

		internal void OnReleased()
		{
			// The list is copied and cleared first, so each generator's unload runs after this
			// panel no longer lists it.
			LayerContentGenerator<TControl>[] generators = _generators.ToArray();
			_generators.Clear();
			foreach (LayerContentGenerator<TControl> generator in generators)
				generator.InitializePanel(null);
		}

		#endregion // Methods
	}
	#endregion //ElementLayerPanel
}
