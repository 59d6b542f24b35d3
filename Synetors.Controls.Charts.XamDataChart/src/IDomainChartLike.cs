/*
 * Collects the chart surface a toolbar works against: data source and property filters, annotation
 * and crosshair settings, plus zoom and annotation commands.
 */
using System;
using Synetors;
using Synetors.Controls.Toolbar;
using Synetors.Controls.Charts.DataAdapters.Implementation;

namespace Synetors.Controls.Charts
{
    internal interface IDomainChartLike
    {
        object ItemsSource { get; }
        string[] IncludedProperties { get; set; }
        string[] ExcludedProperties { get; set; }
        DataSeriesAdapter CurrentDataAdapter { get; }
        CrosshairsDisplayMode CrosshairsDisplayMode { get; set; }
        bool AutoCalloutsVisible { get; set; }
        bool FinalValueAnnotationsVisible { get; set; }
        ValueModeCollection ValueLines { get; set; }
        BrushCollection ValueLinesBrushes { get; set; }
        bool CrosshairsAnnotationEnabled { get; set; }
        TrendLineTypeCollection TrendLineTypes { get; set; }
        bool ShouldAvoidAxisAnnotationCollisions { get; set; }

        void ZoomIn(double v);
        void ZoomOut(double v);
        void ResetZoom();
        /// <summary>
        /// Capture has no return value; the result arrives through the onImageCaptured callback.
        /// </summary>
        void CaptureTargetImageToClipboard(Action<object, object> onImageCaptured);
        /// <summary>
        /// Takes the finished ToolCommand, giving the chart a way to report completion back.
        /// </summary>
        void SendCommandCompleted(ToolCommand command);
        void StartCreatingAnnotation();
        void StartDeletingAnnotation();
        void ResetAnnotations();
    }
}
