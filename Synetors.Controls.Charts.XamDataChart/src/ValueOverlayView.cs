/*
 * Draws a value overlay series as one stroked Path plus pooled rectangles and text blocks, each
 * kind on its own canvas. AttachUI binds the path's stroke settings to the model, then adds the
 * path, the rectangle canvas and the text canvas to the root canvas in that order, so text is
 * drawn above rectangles. OnInit must run before any pooled element is requested, because it
 * builds the lists and the pools whose create, activate, deactivate and destroy callbacks are the
 * methods below. Created elements are tracked both as canvas children and in a list, and destroy
 * undoes both. ClearOverlayText empties everything and resets the pool counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
    // Class for the ValueOverlay Series
    internal class ValueOverlayView : SeriesView
    {
        #region Members
        /// <summary>
        /// With layout rounding off, child positions on these canvases are not snapped to whole
        /// device pixels.
        /// </summary>
        internal Canvas OverlayTextCanvas = new Canvas() { UseLayoutRounding = false };
        internal Canvas OverlayRectCanvas = new Canvas() { UseLayoutRounding = false };
        /// <summary>
        /// The single line shape of the series; SetPathData sets its Data and ClearRendering sets
        /// it back to null.
        /// </summary>
        private Path Path { get; set; }
        #endregion

        internal ValueOverlayView( ValueOverlay model )
            : base(model)
        {
            Path = new Path();
        }

        public override void AttachUI( Canvas rootCanvas )
        {
            base.AttachUI(rootCanvas);

            // Each stroke property follows the model through a binding, so later changes to the
            // model restyle the path without new geometry.
            Path.SetBinding(Shape.StrokeProperty, new Binding("ActualBrush") { Source = Model });
            Path.SetBinding(Shape.StrokeThicknessProperty, new Binding("ActualThickness") { Source = Model });
            Path.SetBinding(Shape.StrokeDashCapProperty, new Binding("DashCap") { Source = Model });
            // DashArray is the only setting routed through a converter on its way to the path.
            Path.SetBinding(Shape.StrokeDashArrayProperty, new Binding("DashArray") { Source = Model, Converter = new DoubleCollectionDuplicator() });
            Path.SetBinding(Shape.StrokeLineJoinProperty, new Binding("LineJoin") { Source = Model });
            Path.SetBinding(Shape.StrokeMiterLimitProperty, new Binding("MiterLimit") { Source = Model });
            Path.SetBinding(Shape.StrokeStartLineCapProperty, new Binding("StartCap") { Source = Model });
            Path.SetBinding(Shape.StrokeEndLineCapProperty, new Binding("EndCap") { Source = Model });
            Path.SetBinding(Shape.StrokeLineJoinProperty, new Binding("LineJoin") { Source = Model });


            // The Contains check keeps a repeated attach to the same root canvas from adding the
            // path twice.
            if (rootCanvas != null && rootCanvas.Children != null && !rootCanvas.Children.Contains(Path))
            {
                rootCanvas.Children.Add(Path);
            }
            
            // A UIElement can have only one parent panel, so each canvas is detached from any
            // earlier parent before it is added to this root.
            if (OverlayRectCanvas != null)
            {
                OverlayRectCanvas.Detach();
            }
            rootCanvas.Children.Add(OverlayRectCanvas);
            
            if (OverlayTextCanvas != null)
            {
                OverlayTextCanvas.Detach();
            }
            rootCanvas.Children.Add(OverlayTextCanvas);
        }

        internal void SetPathData( Geometry data )
        {
            Path.Data = data;
        }

        internal void ClearRendering()
        {
            Path.Data = null;
        }

        protected internal override void ExportViewShapes( object svd )
        {
            base.ExportViewShapes(svd);

            // Hidden paths are skipped, so the export holds only what is shown; the path is
            // exported as "valueShape" with the categories Main and Value.
            if (Path.Visibility == Visibility.Visible)
            {
                Model.SeriesVisualDataManager.ExportPathData(svd, Path, "valueShape",
                    new[] { "Main", "Value" });
            }
        }

        #region OnInit

        public override void OnInit()
        {
            base.OnInit();
            // Each pool takes four of the view methods below as callbacks. Only Create adds an
            // element to a canvas and a list, while Activate and Disactivate just switch
            // Visibility between Visible and Collapsed.
            OverlayTextList = new List<TextBlock>();
            OverlayTextPool = new Pool<TextBlock>
            {
                Create = OverlayTextCreate,
                Activate = OverlayTextActivate,
                Disactivate = OverlayTextDisactivate,
                Destroy = OverlayTextDestroy
            };

            OverlayRectList = new List<Rectangle>();
            OverlayRectPool = new Pool<Rectangle>
            {
                Create = OverlayRectCreate,
                Activate = OverlayRectActivate,
                Disactivate = OverlayRectDisactivate,
                Destroy = OverlayRectDestroy
            };
        }

        internal List<TextBlock> OverlayTextList { get; set; }
        internal Pool<TextBlock> OverlayTextPool { get; set; }

        internal List<Rectangle> OverlayRectList { get; set; }
        internal Pool<Rectangle> OverlayRectPool { get; set; }

        #endregion

        internal void ClearOverlayText()
        {
            // Pools and lists are cleared separately, and then both pool counts are set to zero.
            OverlayTextUtil.Clear(this.OverlayTextPool);
            OverlayTextUtil.Clear(this.OverlayTextList);

            this.OverlayRectPool.Clear();
            this.OverlayRectList.Clear();

            this.OverlayTextPool.Count = 0;
            this.OverlayRectPool.Count = 0;
        }

        protected internal TextBlock OverlayTextCreate()
        {
            var overlayTextBlock = new TextBlock();
            // Every text block is created with its own TranslateTransform at zero offset, is
            // placed on the text canvas and is recorded in OverlayTextList.
            overlayTextBlock.RenderTransform = new TranslateTransform() { };

            this.OverlayTextCanvas.Children.Add(overlayTextBlock);
            this.OverlayTextList.Add(overlayTextBlock);
            return overlayTextBlock;
        }

        protected internal void OverlayTextDestroy( TextBlock textBlock )
        {
            // DataContext is cleared before the element leaves the canvas, releasing whatever data
            // it was bound to.
            textBlock.DataContext = null;
            OverlayTextCanvas.Children.Remove(textBlock);

            // The Contains check lets destroy run for a text block that is no longer in the list.
            if (this.OverlayTextList.Contains(textBlock))
            {
                this.OverlayTextList.Remove(textBlock);
            }
        }

        protected internal void OverlayTextActivate( TextBlock textBlock )
        {
            textBlock.Visibility = Visibility.Visible;
        }

        protected internal void OverlayTextDisactivate( TextBlock textBlock )
        {
            textBlock.Visibility = Visibility.Collapsed;
        }

        protected internal Rectangle OverlayRectCreate()
        {
            var overlayRect = new Rectangle();
            // Same pattern as text creation: each rectangle gets its own TranslateTransform,
            // becomes a child of the rectangle canvas and is recorded in OverlayRectList.
            overlayRect.RenderTransform = new TranslateTransform() { };

            this.OverlayRectCanvas.Children.Add(overlayRect);
            this.OverlayRectList.Add(overlayRect);
            return overlayRect;
        }

        protected internal void OverlayRectDestroy( Rectangle element )
        {
            // Mirrors the text destroy: drops the data context, then removes the rectangle from
            // its canvas and, if it is still there, from the list.
            element.DataContext = null;
            OverlayRectCanvas.Children.Remove(element);

            if (this.OverlayRectList.Contains(element))
            {
                this.OverlayRectList.Remove(element);
            }
        }

        protected internal void OverlayRectActivate( Rectangle element )
        {
            element.Visibility = Visibility.Visible;
        }

        protected internal void OverlayRectDisactivate( Rectangle element )
        {
            element.Visibility = Visibility.Collapsed;
        }
    }
}
