using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using Canvas = System.Windows.Controls.Canvas;
using Synetors;
using System.Windows.Automation.Peers;
using AutomationPeer = System.Windows.Automation.Peers.AutomationPeer;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Defines a specialized MapElement that is represented by an icon, which can appear at a designate location on a <see cref="XamMap"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <see cref="SymbolElement"/> can be used to highlight points of interest, such as orders or schools.
    /// </para>
    /// </remarks>
    public class SymbolElement : MapElement
    {
        #region SymbolElement Svg properties

        #region WorldRect

        /// <summary>
        /// Gets or sets the world coordinates of the element.
        /// </summary>
        public override Rect WorldRect
        {
            get
            {
                Point a = this.SymbolOrigin;
                // A zero-size rect at the symbol origin, so the symbol has no world extent.
                return new Rect(a.X, this.SymbolOrigin.Y, 0, 0);
            }
            set
            {
                // Setting stores only the centre; the rect's size is discarded.
                this.SymbolOrigin = Synetors.RectUtil.GetCenter(value);
            }
        }

        #endregion // WorldRect

        #region GetCull

        internal override MapCullFlag GetCull(Rect rect)
        {
            // A symbol is either visible or culled by its origin, and never clipped.
            return rect.Contains(this.SymbolOrigin) ? MapCullFlag.Visible : MapCullFlag.Culled;
        }

        #endregion // GetCull

        /// <summary>
        /// Returns the z-order of the <see cref="MapElement"/> relative to all symbols.
        /// </summary>
        public override int ActualZIndex
        {
            // Adding the symbol base keeps symbols in their own z band apart from surfaces.
            get { return ZIndex + MapElement.SymbolZIndexBase; }
        }

        private System.Nullable<MapSymbolType> symbolType;

        private Geometry symbolGeometry;

        /// <summary>
        /// Gets or sets the type of symbol that represents the element.
        /// </summary>
        public virtual System.Nullable<MapSymbolType> SymbolType
        {
            get { return this.symbolType; }
            set
            {
                symbolType = value;
                if (this.Layer != null)
                {
                    // Any change re-renders the element at once and then repositions the window.
                    this.Layer.RenderElement(this);
                    this.Layer.PlaceWindow();
                }
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="SymbolType"/> property of the element or, if this value is NULL, the value of the <see cref="MapLayer.SymbolType"/> of the owner <see cref="MapLayer"/>.
        /// </summary>
        public virtual MapSymbolType ActualSymbolType
        {
            get
            {
                MapSymbolType? a = this.SymbolType;
                // Reads the layer's type when unset, so a null Layer then throws.
                return a.HasValue ? a.GetValueOrDefault() : this.Layer.SymbolType;
            }
        }

        private double symbolSize = Double.NaN;

        /// <summary>
        /// Gets or sets the size of the element in device independent pixels.
        /// </summary>
        /// <value>
        /// The number value is the size of the element
        /// </value>
        public virtual double SymbolSize
        {
            get
            {
                return symbolSize;
            }
            set
            {
                symbolSize = value;
                if (this.Layer != null)
                {
                    this.Layer.RenderElement(this);
                    this.Layer.PlaceWindow();
                }
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="SymbolSize"/> property of the element or, if this value is set to NaN, the value of the <see cref="MapLayer.SymbolSize"/> of the owner <see cref="MapLayer"/>.
        /// </summary>
        public double ActualSymbolSize
        {
            // NaN means unset and falls back to the layer's size.
            get { return Double.IsNaN(this.SymbolSize) ? this.Layer.SymbolSize : this.SymbolSize; }
        }

        /// <summary>
        /// Gets or sets the vector line shape with which to represent the element.
        /// </summary>
        public Geometry SymbolGeometry
        {
            get
            {
                return this.symbolGeometry;
            }
            set
            {
                this.symbolGeometry = value;
                // Unlike SymbolType and SymbolSize, this does not call PlaceWindow.
                if (this.Layer != null)
                    this.Layer.RenderElement(this);
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="SymbolGeometry"/> property of the element or, if this value is set to NULL, the value of the <see cref="MapLayer.SymbolGeometry"/> of the owner <see cref="MapLayer"/>.
        /// </summary>
        public Geometry ActualSymbolGeometry
        {
            get
            {
                if (this.symbolGeometry != null)
                    return this.symbolGeometry;
                // Precedence: explicit geometry, then the element's symbol type, then the layer's
                // geometry.
                if (this.symbolType.HasValue)
                    return MapLayer.GetSymbolGeometry(this.SymbolType);                
                return Layer.ActualSymbolGeometry;
            }
        }

        #endregion SymbolElement Svg properties

        #region Scale

        /// <summary>
        /// Assumes Visual is set and that the path data carries the MatrixTransform set by
        /// GetGeometry.
        /// </summary>
        internal override void RefreshScaleDependentProperties()
        {
            if (this.Visual.Shape != null)
            {
                var path = (System.Windows.Shapes.Path)Visual.Shape;
                var geometry = (System.Windows.Media.MatrixTransform)path.Data.Transform;
                // Dividing by viewport scale keeps the symbol at SymbolSize device pixels; size 10
                // at scale 2 gives 5 world units.
                var scale = this.ActualSymbolSize / this.GetCurrentViewportScale();
                var matrix = new Matrix()
                {
                    M11 = scale,
                    M12 = 0,
                    OffsetX = this.SymbolOrigin.X,
                    M21 = 0,
                    M22 = scale,
                    OffsetY = this.SymbolOrigin.Y,
                };
                geometry.Matrix = matrix;

                if (this.Visual.ShadowShape != null)
                {
                    path = (System.Windows.Shapes.Path)Visual.ShadowShape;
                    geometry = (System.Windows.Media.MatrixTransform)path.Data.Transform;
                    // The shadow shares the same matrix so it stays on the symbol.
                    geometry.Matrix = matrix;
                }
            }
            base.RefreshScaleDependentProperties();
        }

        #endregion // Scale

        #region Render
        internal override System.Windows.Media.Geometry GetGeometry()
        {
            var geometry = this.ActualSymbolGeometry;
            var scale = this.ActualSymbolSize / this.GetCurrentViewportScale();
            if (geometry != null)
            {
                // Copied so the shared layer or type geometry is not given this element's
                // transform.
                geometry = Synetors.GeometryUtil.Duplicate(geometry);
                geometry.Transform = new System.Windows.Media.MatrixTransform()
                {
                    Matrix = new Matrix()
                    {
                        M11 = scale,
                        M12 = 0,
                        OffsetX = this.SymbolOrigin.X,
                        M21 = 0,
                        M22 = scale,
                        OffsetY = this.SymbolOrigin.Y,
                    }
                };
            }
            return geometry;
        }

        internal override void RenderOverride()
        {
            var geometry = this.GetGeometry();
            if (geometry != null)
            {
                // A new visual on each render, so previous text blocks are dropped.
                this.Visual = new MapElementVisual();
                this.Visual.Shape = new System.Windows.Shapes.Path() { Data = geometry };
                this.AddTextBlocks();
            }
        }

        #endregion Render

        #region TextBlocks

        private void AddTextBlocks()
        {
            if (!string.IsNullOrEmpty(this.ActualCaption))
            {                
                // calculate initial sizes
                var scale = this.ActualSymbolSize / this.GetCurrentViewportScale();                

                // Symbols have one caption at the symbol origin, sized with the symbol.
                this.Visual.TextBlocks = new SmartTextBlock[1];
                this.Visual.TextBlocks[0] = new SmartTextBlock()
                {
                    Origin = this.SymbolOrigin,
                    SmartSize = scale,
                };
            }
        }        
        #endregion TextBlocks
    }
}
