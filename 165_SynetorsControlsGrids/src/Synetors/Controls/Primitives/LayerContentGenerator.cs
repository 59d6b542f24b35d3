/*
 * Base for objects that contribute content to one layer of an element layer panel. It holds the
 * owning control and layer info, both required at construction, and the panel it is attached to.
 * That panel drives measure and arrange, and OnUnloaded runs when the generator is detached.
 */
using System;
using System.Windows;

namespace Synetors.Controls.Primitives
{
	#region LayerContentGenerator

	internal abstract class LayerContentGenerator<TControl> where TControl : class
	{
		#region Member Variables

		private ElementLayerPanel<TControl> _panel;
		private TControl _control;
		private ElementLayerInfo _layerInfo;

		#endregion // Member Variables

		#region Constructor
		protected LayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
		{
			CoreUtilities.ValidateNotNull(control, "control");
			CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");

			_control = control;
			_layerInfo = layerInfo;
		} 
		#endregion // Constructor

		#region Methods

		#region Abstract

		#region ArrangeOverride

		protected internal abstract Rect ArrangeOverride(Size finalSize); 
		#endregion // ArrangeOverride

		#region MeasureOverride

		protected internal abstract Size MeasureOverride(Size availableSize); 
		#endregion // MeasureOverride

		#region OnUnloaded

		protected abstract void OnUnloaded(); 
		#endregion // OnUnloaded 

		#endregion // Abstract

		#endregion // Methods

		#region Properties

		#region Public

		#region Control

		public TControl Control { get { return _control; } }
		#endregion // Control

		#region Identifier

		public string Identifier { get { return _layerInfo.Identifier; } }
		#endregion // Identifier

		#endregion // Public

		#region Protected

		#region Panel

		protected internal ElementLayerPanel<TControl> Panel { get { return _panel; } }
		#endregion // Panel

		#endregion // Protected

		#region Internal

		#region LayerInfo

		internal ElementLayerInfo LayerInfo { get { return _layerInfo; } }
		#endregion // LayerInfo

		#endregion // Internal

		#endregion // Properties 

		#region Methods

		#region Protected

		#region InvalidateArrange

		/// <summary>
		/// Both invalidation helpers do nothing while no panel is attached.
		/// </summary>
		protected internal void InvalidateArrange()
		{
			if (this.Panel != null)
				this.Panel.InvalidateArrange();
		}
		#endregion // InvalidateArrange

		#region InvalidateMeasure

		protected internal void InvalidateMeasure()
		{
			if (this.Panel != null)
				this.Panel.InvalidateMeasure();
		}
		#endregion // InvalidateMeasure

		#endregion // Protected

		#region Internal

		#region InitializePanel

		/// <summary>
		/// Attaches to or detaches from a panel. Passing the same panel does nothing, and moving
		/// directly from one panel to another throws InvalidOperationException. Detaching calls
		/// OnUnloaded while Panel still refers to the old panel, so overrides can remove their
		/// children from it.
		/// </summary>
		internal void InitializePanel(ElementLayerPanel<TControl> panel)
		{
			if (panel == _panel)
				return;

			if (_panel != null && panel != null)
				throw new InvalidOperationException();

			if (_panel != null)
				this.OnUnloaded();

			_panel = panel;
		} 
		#endregion // InitializePanel

		#endregion // Internal

		#endregion // Methods
	} 
	#endregion // LayerContentGenerator
}
