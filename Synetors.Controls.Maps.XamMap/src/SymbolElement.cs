using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// The list leaves out Center, so a symbol's caption is never placed over the symbol itself.
	/// </summary>
	internal class SymbolText: SmartTextBlock
	{
		private static SmartPosition[] smartPositions = new SmartPosition[] {
			SmartPosition.RightCenter,
			SmartPosition.RightTop, 
			SmartPosition.CenterTop,
			SmartPosition.RightBottom,
			SmartPosition.CenterBottom,
			SmartPosition.LeftTop,
			SmartPosition.LeftCenter,
			SmartPosition.LeftBottom
		};

		public override SmartPosition[] GetSmartPositions()
		{
			return smartPositions;
		}
	}

    /// <summary>
	/// A map element with geometry defined by a single point location and an optional size.
	/// </summary>
    public class SymbolElement : MapElement
    {
		#region Members

		/// <summary>
		/// NaN means the size falls back to the layer's SymbolSize.
		/// </summary>
		private double symbolSize = Double.NaN;

        #endregion

		#region Properties

		/// <summary>
		/// Gets or sets the rectangular world bounds of the symbol element.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this property to inspect and adjust the world bounds of the element, usually for the purpose of positioning. 
		/// A positioning process typically computes bounds relative to the source projection or geographic coordinates, 
		/// then uses this property to position the element in the target projection. The element in the target 
		/// projection is presumably as close to the desired arrangement as possible, so it is reasonable to use the
		/// target bounds as the starting point for positioning.
		/// </p>
		/// </remarks>
        public override Rect WorldRect
        {
            get
            {
                // A symbol has zero area in world space. Setting WorldRect keeps only the centre
                // of the rectangle.
                return new Rect(SymbolOrigin.X, SymbolOrigin.Y, 0, 0);
            }
            set
            {
                SymbolOrigin = RectUtil.GetCenter(value);
            }
        }

		internal override MapCullFlag GetCull(Rect rect)
        {
            // A symbol is visible or culled by its origin alone, so a large symbol whose origin is
            // just off view is culled.
            if (rect.Contains(SymbolOrigin))
            {
                return MapCullFlag.Visible;
            }
            else
            {
                return MapCullFlag.Culled;
            }
        }

        /// <summary>
        /// Gets the Z-index of scrolling map elements.
        /// </summary>
        public override int ActualZIndex
		{
			get
			{
				return ZIndex + MapElement.SymbolZIndexBase;
			}
		}

		/// <summary>
		/// Gets or sets the symbol type used to render the symbol geometry.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this property to specify a built-in symbol to render the symbol geometry defined by the element.
		/// </p>
		/// </remarks>
		
		private MapSymbolType? symbolType = null;
		public virtual MapSymbolType? SymbolType
		{
            get
            {
                return symbolType;
            }
            set
            {
				symbolType = value;

				if (Layer != null)
				{
					Layer.RenderElement(this);
					Layer.PlaceWindow();
				}
			}
		}

		/// <summary>
		/// Gets the symbol type used to render the symbol geometry.
		/// </summary>
		public virtual MapSymbolType ActualSymbolType
        {
			get
			{
				// This throws when neither the element nor a layer supplies a type, because Layer
				// is dereferenced without a check.
				return this.SymbolType ?? this.Layer.SymbolType;
			}
		}

		/// <summary>
		/// Gets or sets the size of the symbol.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When this property is <see cref="Double.NaN"/> the value of <see cref="MapLayer.SymbolSize"/> is used.
		/// </p>
		/// </remarks>
        public virtual double SymbolSize
        {
            get
            {
                return this.symbolSize;
            }
            set
            {
				this.symbolSize = value;

                if (this.Layer != null)
                {
                    this.Layer.RenderElement(this);

                    // Re-place window if any
                    this.Layer.PlaceWindow();
                }
            }
        }

        /// <summary>
        /// Gets the size of the symbol.
        /// </summary>
        public double ActualSymbolSize
        {
            get
            {
                if (double.IsNaN(this.SymbolSize))
                {
                    return this.Layer.SymbolSize;
                }
                else
                {
                    return this.SymbolSize;
                }
            }
        }

		/// <summary>
		/// Gets or sets the <see cref="System.Windows.Media.Geometry"/> used to render the symbol.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set this property to a non-null geometry value to use a custom symbol instead of the symbol type or the layer's <see cref="MapLayer.SymbolGeometry"/>.
		/// </p>
		/// </remarks>
		private Geometry symbolGeometry = null;
		public Geometry SymbolGeometry
        {
            get
            {
                return this.symbolGeometry;
            }
            set
            {
				this.symbolGeometry = value;

                if (Layer != null)
                {
                    Layer.RenderElement(this);
                }
			}
		}

		/// <summary>
		/// Gets the geometry used to render the symbol.
		/// </summary>
		public Geometry ActualSymbolGeometry
        {
			// The order of precedence is the element's geometry, then its own symbol type, then
			// the layer's geometry.
			get
			{
				if (this.symbolGeometry != null)
				{
					return this.symbolGeometry;
				}
				else if(this.symbolType != null)
				{
					return MapLayer.GetSymbolGeometry(this.symbolType);
				}
				else
				{
					return this.Layer.ActualSymbolGeometry;
				}
			}
		}
					
		#endregion // Properties

		#region Methods

		/// <summary>
		/// This assumes Visual is set, and that the shape's data carries a MatrixTransform as built
		/// in GetGeometry.
		/// </summary>
		internal override void RefreshScaleDependentProperties()
        {
            if (Visual.Shape != null)
            {
                // Change scale (zoom) factor
                MatrixTransform symbolTransform = (MatrixTransform)((Path)Visual.Shape).Data.Transform;
                // The symbol is ActualSymbolSize screen units wide at any zoom. For example, size
                // 10 at viewport scale 2 gives a world scale of 5.
                double s = this.ActualSymbolSize / this.GetCurrentViewportScale();
                var matrix = new Matrix
                {
                    M11 = s,
                    M12 = 0,
                    OffsetX = this.SymbolOrigin.X,

                    M21 = 0,
                    M22 = s,
                    OffsetY = this.SymbolOrigin.Y
                };

                symbolTransform.Matrix = matrix;

                if (Visual.ShadowShape != null)
                {
                    var shadowTransform = (MatrixTransform)((Path)Visual.ShadowShape).Data.Transform;
                    shadowTransform.Matrix = matrix;
                }
            }
            
            base.RefreshScaleDependentProperties();
        }

		internal override Geometry GetGeometry()
		{
			Geometry geometry = this.ActualSymbolGeometry;
            double scale = this.ActualSymbolSize / this.GetCurrentViewportScale();
            if (geometry != null)
			{
				// The geometry is copied before its transform is set, so a shared symbol geometry
				// is never changed in place.
				geometry = GeometryUtil.Duplicate(geometry);
				geometry.Transform = new MatrixTransform
				{
					Matrix = new Matrix
					{
						M11 = scale,
						M12 = 0,
						OffsetX = this.SymbolOrigin.X,

						M21 = 0,
						M22 = scale,
						OffsetY = this.SymbolOrigin.Y
					}
				};
			}

			return geometry;
		}

		internal override void RenderOverride()
        {
            Geometry geometry = this.GetGeometry();

            if (geometry != null)
            {
                Visual = new MapElementVisual
                {
                    Shape = new Path
                    {
                        Data = geometry
                    }
                };
				AddTextBlocks();
			}
        }

        private void AddTextBlocks()
        {
			if (!String.IsNullOrEmpty(this.ActualCaption))
			{
                double scale = this.ActualSymbolSize / this.GetCurrentViewportScale();
				Visual.TextBlocks = new SmartTextBlock[1];
				// SmartSize is the gap from the anchor, so the caption clears the symbol by the
				// symbol's own scaled size.
				Visual.TextBlocks[0] = new SymbolText { Origin = this.SymbolOrigin, SmartSize = scale };
			}
		}
		#endregion // Methods
	}
}
