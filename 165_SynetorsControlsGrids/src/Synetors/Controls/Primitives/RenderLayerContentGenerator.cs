/*
 * Generator whose layer is drawn by a single Renderer element rather than by its own child
 * visuals. The renderer is created on the first measure, adds itself to the owner's panel, and on
 * each render asks the owner to draw through a graphics object that the concrete renderer creates.
 * Measure and arrange are forwarded to it, and arrange also updates its clip from
 * AdjustRectForClip. Unloading removes and disposes the renderer, so the next measure builds a new
 * one.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Primitives
{
	#region RenderLayerContentGenerator

	internal abstract class RenderLayerContentGenerator<TControl, TGraphics> : LayerContentGenerator<TControl> where TControl : class where TGraphics : class
	{
		#region Private Members

		private Renderer _renderer;
		/// <summary>
		/// By default the renderer is clipped to its arranged rect.
		/// </summary>
		private bool _clipSelf = true;

		#endregion // Private Members

		#region Constructor
		protected RenderLayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
			: base(control, layerInfo)
		{
		}
		#endregion // Constructor

		#region Methods

		#region ArrangeOverride
		/// <summary>
		/// Expects MeasureOverride to have created the renderer first; the returned rect is just
		/// the final size.
		/// </summary>
		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			Rect rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			((IRenderer)_renderer).Arrange(finalSize);
			return rect;
		}
		#endregion // ArrangeOverride

		#region OnUnloaded
		/// <summary>
		/// Sealed so the renderer is always torn down; derived classes hook OnUnloadedOverride
		/// instead. Clearing the field lets the next measure create a fresh renderer.
		/// </summary>
		protected sealed override void OnUnloaded()
		{
			if (_renderer != null)
			{
				((IRenderer)_renderer).OnUnloaded();
				_renderer = null;
			}

			this.OnUnloadedOverride();
		}
		#endregion // OnUnloaded

		#region MeasureOverride
		protected internal override Size MeasureOverride(Size availableSize)
		{
			if (_renderer == null)
				_renderer = this.CreateRenderer();
			((IRenderer)_renderer).Measure(availableSize);

			// The renderer is measured, but the generator asks the panel for no space of its own.
			return default(Size);
		}
		#endregion // MeasureOverride
		#region Abstract

		#region CreateRenderer
		protected abstract Renderer CreateRenderer(); 
		#endregion // CreateRenderer

		#region LayerType
		protected abstract RenderLayerType LayerType { get; }
		#endregion // LayerType

		#endregion // Abstract

		#region Virtual
		protected virtual void OnUnloadedOverride() { }
		#endregion // Virtual

		#region Render
		protected abstract void Render(TGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset);
		#endregion // Render

		#region AdjustRectForClip
		/// <summary>
		/// Lets derived classes shrink or move the clip applied when ClipSelf is on; by default it
		/// is the full arranged rect.
		/// </summary>
		protected virtual Rect AdjustRectForClip(Rect elementRect)
		{
			return elementRect;
		}
		#endregion // AdjustRectForClip
		#region InvalidateRender

		protected void InvalidateRender()
		{
			if (_renderer != null)
				((IRenderer)_renderer).InvalidateRender();
		}
		#endregion InvalidateRender

		#region InvalidateLayout

		protected void InvalidateLayout()
		{
			if (_renderer != null)
				((IRenderer)_renderer).InvalidateLayout();
		}
		#endregion // InvalidateLayout

		#endregion // Methods

		#region Properties
		#region Protected
		#region Renderer
		protected Renderer CurrentRenderer
		{
			get
			{
				return _renderer;
			}
		}
		#endregion Renderer
		#region ClipSelf

		/// <summary>
		/// Changing the value applies or removes the renderer's clip right away.
		/// </summary>
		protected bool ClipSelf
		{
			get { return _clipSelf; }
			set
			{
				if (value != _clipSelf)
				{
					_clipSelf = value;
					if (_renderer != null)
						_renderer.OnClipSelfChanged();
				}
			}
		}
		#endregion // ClipSelf
		#endregion Protected
		#endregion // Properties

		#region Private Nested Classes

		#region IRenderer
		private interface IRenderer
		{
			void OnUnloaded();
			void InvalidateLayout();
			void InvalidateRender();
			void Measure(Size availableSize);
			void Arrange(Size finalSize);
		}
		#endregion // IRenderer

		#region Renderer
		/// <summary>
		/// UIElement that draws the layer, with hit testing turned off.
		/// </summary>
		protected internal abstract class Renderer : UIElement, IRenderer
		{
			internal readonly RenderLayerContentGenerator<TControl, TGraphics> Owner;
			protected abstract TGraphics CreateGraphics(DrawingContext drawParams);
			private ElementPixelConverter PixelConverter;
			private RectangleGeometry _clipGeometry;

			#region Private Methods

			#region OnClipSelfChangedOverride
			private void OnClipSelfChangedOverride()
			{
				if (this.Owner.ClipSelf)
					this.Clip = _clipGeometry;
				else
					this.Clip = null;
			}
			#endregion // OnClipSelfChangedOverride

			#region OnCreate
			/// <summary>
			/// Runs from the constructor after Owner is set and needs the owner to be attached to a
			/// panel, because the renderer adds itself to that panel's children. The clip geometry
			/// is created even when ClipSelf is off, so it can be switched on later.
			/// </summary>
			private void OnCreate()
			{
				this.PixelConverter = new ElementPixelConverter(this, InvalidateVisual);
				this.IsHitTestVisible = false;

				_clipGeometry = new RectangleGeometry();
				if (this.Owner.ClipSelf)
					this.Clip = _clipGeometry;

				this.Owner.Panel.Children.Add(this);
			}
			#endregion // OnCreate

			#region OnRender
			/// <summary>
			/// Verifies the pixel converter before the first draw, then passes the owner a graphics
			/// wrapper, the converter, the render bounds and the converter's last window offset.
			/// </summary>
			protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
			{
				ElementPixelConverter dpi = PixelConverter;
				if (!dpi.IsInitialized)
					dpi.Verify();
				this.Owner.Render(this.CreateGraphics(drawingContext), dpi, new Rect(this.RenderSize), dpi.LastWindowOffset);
			}
			#endregion

			#endregion // Private Methods

			#region IRenderer Member

			/// <summary>
			/// The clip geometry is updated on every arrange, even while the clip is not applied.
			/// </summary>
			void IRenderer.Arrange(Size finalSize)
			{
				Rect rect = new Rect(finalSize);
				_clipGeometry.Rect = this.Owner.AdjustRectForClip(rect);

				this.Arrange(rect);
			}

			/// <summary>
			/// Both passes are invalidated so that size and position are recomputed.
			/// </summary>
			void IRenderer.InvalidateLayout()
			{
				this.InvalidateMeasure();
				this.InvalidateArrange();
			}

			void IRenderer.InvalidateRender()
			{
				this.InvalidateVisual();
			}

			void IRenderer.Measure(Size availableSize)
			{
				this.Measure(availableSize);
			}

			/// <summary>
			/// Removes itself from the owner's panel and disposes its converter; the owner then
			/// drops its reference.
			/// </summary>
			void IRenderer.OnUnloaded()
			{
				this.Owner.Panel.Children.Remove(this);
				this.PixelConverter.Dispose();
			}

			#endregion

			/// <summary>
			/// Owner must be assigned before OnCreate, which reads it.
			/// </summary>
			protected Renderer(RenderLayerContentGenerator<TControl, TGraphics> owner)
			{
				Owner = owner;
				this.OnCreate();
			}


			#region Internal Methods

			#region OnClipSelfChanged
			internal void OnClipSelfChanged()
			{
				this.OnClipSelfChangedOverride();
			}
			#endregion // OnClipSelfChanged

			#endregion // Internal Methods
		}
		#endregion //Renderer

		#endregion // Private Nested Classes


	}
	#endregion // RenderLayerContentGenerator
}
