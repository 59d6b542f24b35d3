/*
 * Carries per-pass drawing state between the panel's render methods: viewport and window rects,
 * zoom scale, preview flag, target bitmap, segment clipper and the collected connector geometry.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Maps
{
    internal class RenderContext
    {
        public Rect ViewportRect { get; set; }
        public Rect WindowRect { get; set; }
        public double Scale { get; set; }
        public bool IsPreview { get; set; }
        public RenderTargetBitmap Bitmap { get; set; }
        public Clipper Clipper { get; set; }
        public GeometryCollection Arrows { get; set; }
    }
}
