/*
 * Keeps an axis's annotations in step with its annotation collections and lays them out beside the
 * axis labels.
 */
using Synetors.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
    interface IAxisAnnotationManager
    {
        
        Axis Owner { get; set; }
		/// <summary>
		/// Change and reset handlers come in pairs for the auto and user collections; a reset
		/// passes plain EventArgs with no item details.
		/// </summary>
		void OnAutoAnnotionsChanged(Axis axis, AxisAnnotationCollection autoAnnotations, System.Collections.Specialized.NotifyCollectionChangedEventArgs e);
		void OnAutoAnnotionsReset(Axis axis, AxisAnnotationCollection autoAnnotations, System.EventArgs e);
		void OnAnnotionsChanged(Axis axis, AxisAnnotationCollection annotations, System.Collections.Specialized.NotifyCollectionChangedEventArgs e);
		void OnAnnotionsReset(Axis axis, AxisAnnotationCollection annotations, System.EventArgs e);
		void OnAddAnnotations(Axis axis);
		/// <summary>
		/// Label blocks and their bounds arrive as parallel lists, along with rotation and the four
		/// margins.
		/// </summary>
		void ArrangeAnnotations(Axis axis, AxisLabelPanelBaseView view, List<FrameworkElement> textBlocks, List<Rect> labelBounds, bool useRotation, double effectiveAngle,
			double leftMargin, double topMargin, double rightMargin, double bottomMargin);
    }
}
