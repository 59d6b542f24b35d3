using System;
using System.Windows;

namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// Base class for an element generator.
	/// </summary>
	/// <typeparam name="TControl">The type of associated host control.</typeparam>
	internal abstract class LayerContentGenerator<TControl>
		where TControl : class
	{
		#region Member Variables

		private ElementLayerPanel<TControl> _panel;
		private TControl _control;
		private ElementLayerInfo _layerInfo;

		#endregion // Member Variables

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerContentGenerator&lt;TControl&gt;"/> class.
		/// </summary>
		protected LayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
		{
			CoreUtilities.ValidateNotNull(control, "control");
			CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");

			_control = control;
			_layerInfo = layerInfo;
		} 

		#endregion // Initialization

		#region Properties

		/// <summary>
		/// Gets the control passed to the constructor.
		/// </summary>
		public TControl Control
		{
			get { return _control; }
		}
		/// <summary>
		/// Gets the Identifer that determine the association with an ElementLayer.
		/// </summary>
		public string Identifier
		{
			get 
            { 
                return _layerInfo.Identifier; 
            }
		}
		/// <summary>
		/// Gets a value indicating the associated element panel.
		/// </summary>
		protected internal ElementLayerPanel<TControl> Panel
		{
			get { return _panel; }
		}

		/// <summary>
		/// Gets the <see cref="ElementLayerInfo"/> provided to the constructor.
		/// </summary>
		internal ElementLayerInfo LayerInfo
		{
			get { return _layerInfo; }
		}

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Forces a re-arrange pass of content in an <see cref="ElementLayerPanel&lt;TControl&gt;"/>.
		/// </summary>
		protected internal void InvalidateArrange()
		{
			// Before the generator is attached, or after it is detached, this call does nothing.
			if (this.Panel != null)
				this.Panel.InvalidateArrange();
		}

		/// <summary>
		/// Forces a re-measure pass of content in an <see cref="ElementLayerPanel&lt;TControl&gt;"/>.
		/// </summary>
		protected internal void InvalidateMeasure()
		{
			// Before the generator is attached, or after it is detached, this call does nothing.
			if (this.Panel != null)
				this.Panel.InvalidateMeasure();
		} 

		#endregion //Public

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
        protected internal abstract Rect ArrangeOverride(Size finalSize);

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
		protected internal abstract Size MeasureOverride(Size availableSize);

		#endregion //Protected

		#region Internal

		internal void InitializePanel(ElementLayerPanel<TControl> panel)
		{
			// Assigning the same panel again, or null when the generator is already detached, does
			// nothing, so OnUnloaded runs at most once for each detach.
			if (panel == _panel)
				return;

			// A generator belongs to at most one panel at a time. It must be detached with null
			// before it can be attached to another panel.
			if (_panel != null && panel != null)
				throw new InvalidOperationException();

            // OnUnloaded runs while _panel still refers to the old panel, so an override can still
            // reach it through Panel.
            if ( _panel != null )
                this.OnUnloaded();

			_panel = panel;
		}

		#endregion // Internal

		#region Private

		/// <summary>
		/// Called when this element is disassociated.
		/// </summary>
		protected abstract void OnUnloaded(); 

		#endregion //Private

		#endregion // Methods
	}
}
