/*
 * Builds drop-shadow effects for elevation levels 0 to 23 from a fixed table whose shadow depth
 * and blur grow with the level. The brush overload takes the colour out of a solid brush and
 * passes it to the colour overload. That overload checks the level, copies the matching template
 * so the shared entry stays unchanged, then applies the colour, its alpha as opacity, and quality
 * rendering.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;

namespace Synetors
{
    internal class ElevationHelper
    {
        public static DropShadowEffect GetElevationShadow(int elevation, Color color)
        {
            // The valid range is 0 to _shadows.Length - 1, which is 0 to 23 for the 24 entries, so
            // 24 or -1 throws.
            if (elevation < 0 || elevation > _shadows.Length - 1)
            {
                throw new ArgumentOutOfRangeException(string.Format("Elevation must be between 0 and {0}", _shadows.Length - 1));
            }
            // The copy is what gets coloured, so the static template shared by every call keeps
            // its original settings.
            var result = _shadows[elevation].Clone();
            result.Color = color;
            // Opacity comes from the alpha channel, so alpha 128 gives 128/255, about 0.502, and a
            // fully opaque colour gives 1.0.
            result.Opacity = color.A/255.0;
            result.RenderingBias = RenderingBias.Quality;
            return result;
        }

        public static DropShadowEffect GetElevationShadow(int elevation, Brush brush)
        {
            // Only a SolidColorBrush has a single colour to use, so gradient and other brushes
            // fall through to the exception.
            if (brush is SolidColorBrush)
                return GetElevationShadow(elevation, ((SolidColorBrush)brush).Color);
            throw new ArgumentException("Brush must be a SolidColorBrush for shadows.");
        }

        /// <summary>
        /// The index is the elevation, and its depth is index + 1. For example, elevation 4 gives
        /// depth 5 and blur 8. A direction of 270 casts every shadow straight down.
        /// </summary>
        private static DropShadowEffect[] _shadows = new DropShadowEffect[] {
            new DropShadowEffect() {ShadowDepth = 1, BlurRadius = 1, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 2, BlurRadius = 2, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 3, BlurRadius = 4, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 4, BlurRadius = 5, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 5, BlurRadius = 8, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 6, BlurRadius = 10, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 7, BlurRadius = 10, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 8, BlurRadius = 10, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 9, BlurRadius = 12, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 10, BlurRadius = 14, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 11, BlurRadius = 15, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 12, BlurRadius = 17, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 13, BlurRadius = 19, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 14, BlurRadius = 21, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 15, BlurRadius = 22, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 16, BlurRadius = 24, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 17, BlurRadius = 26, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 18, BlurRadius = 28, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 19, BlurRadius = 29, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 20, BlurRadius = 31, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 21, BlurRadius = 33, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 22, BlurRadius = 35, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 23, BlurRadius = 36, Direction = 270},
            new DropShadowEffect() {ShadowDepth = 24, BlurRadius = 38, Direction = 270}
        };
    }
}
