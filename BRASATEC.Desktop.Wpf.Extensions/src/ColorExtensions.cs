using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using BrushColor = System.Windows.Media.Color;

namespace BRASATEC.Desktop.Wpf.Extensions
{
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public static class ColorExtensions
    {
        /// <summary>
        /// Converts a <see cref="BrushColor"/> instance to a <see cref="Color"/> instance.
        /// </summary>
        /// <param name="mediaColor">The media color.</param>
        public static Color ToDrawingColor(this BrushColor mediaColor)
        {
            // All four channels, alpha included, are bytes on both sides, so they copy across
            // without range loss.
            return Color.FromArgb(mediaColor.A,
                mediaColor.R,
                mediaColor.G,
                mediaColor.B);
        }

        /// <summary>
        /// Converts a <see cref="BrushColor"/>? instance to a <see cref="Color"/> instance.
        /// </summary>
        /// <param name="mediaColor">The media color.</param>
        public static Color? ToDrawingColor(this BrushColor? mediaColor)
        {
            // Null stays null instead of turning into a transparent black colour.
            return mediaColor == null
                ? (Color?)null
                : Color.FromArgb(mediaColor.Value.A,
                    mediaColor.Value.R,
                    mediaColor.Value.G,
                    mediaColor.Value.B);
        }

        /// <summary>
        /// Converts a <see cref="Color"/> instance to a <see cref="BrushColor"/>.
        /// </summary>
        /// <param name="drawingColor">The drawing color.</param>
        public static BrushColor ToMediaColor(this Color drawingColor)
        {
            return BrushColor.FromArgb(drawingColor.A,
                drawingColor.R,
                drawingColor.G,
                drawingColor.B);
        }

        /// <summary>
        /// Calculate whether the difference in brightness between two <see cref="Color"/> objects can create enough contrast between two colors to be readable.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static double CalculateBrightnessDifference(this Color backgroundColor, Color foregroundColor)
        {
            double CalculateBrightness(Color color)
            {
                // The weights sum to 1000, keeping the result in 0..255. White gives 255; pure red
                // (255,0,0) gives 76.245.
                return ((299d * color.R) + (587d * color.G) + (114d * color.B)) / 1000d;
            }

            // Signed: background minus foreground, so the value is negative when the foreground is
            // brighter.
            return CalculateBrightness(backgroundColor) - CalculateBrightness(foregroundColor);
        }

        /// <summary>
        /// Calculate whether the difference in hue between two <see cref="Color"/> objects can create enough contrast between two colors to be readable.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static double CalculateHueDifference(this Color backgroundColor, Color foregroundColor)
        {
            // Sum of per-channel absolute differences, 0..765. The bytes are promoted to int
            // before subtracting, so nothing wraps. Black against white gives 765.
            return (Math.Abs(backgroundColor.R - foregroundColor.R) + Math.Abs(backgroundColor.G - foregroundColor.G)) + Math.Abs(backgroundColor.B - foregroundColor.B);
        }

        /// <summary>
        /// Determine whether two colors have enough contrast between them, in order the text in the foreground to be readable on the background.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static bool HasEnoughContrast(this Color backgroundColor, Color foregroundColor)
        {
            // Both limits are strict and apply to the size of the brightness difference, so either
            // the background or the text may be the brighter one. White on black gives 255 > 125
            // and 765 > 500, so true.
            return Math.Abs(CalculateBrightnessDifference(backgroundColor, foregroundColor)) > 125
                   && CalculateHueDifference(backgroundColor, foregroundColor) > 500;
        }

        /// <summary>
        /// Calculate whether the difference in brightness between two <see cref="BrushColor"/> objects can create enough contrast between two colors to be readable.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static double CalculateBrightnessDifference(this BrushColor backgroundColor, BrushColor foregroundColor)
        {
            double CalculateBrightness(BrushColor color)
            {
                // Same weights as the System.Drawing overload; keep the two in step so both colour
                // types judge alike.
                return ((299d * color.R) + (587d * color.G) + (114d * color.B)) / 1000d;
            }

            return CalculateBrightness(backgroundColor) - CalculateBrightness(foregroundColor);
        }

        /// <summary>
        /// Calculate whether the difference in hue between two <see cref="BrushColor"/> objects can create enough contrast between two colors to be readable.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static double CalculateHueDifference(this BrushColor backgroundColor, BrushColor foregroundColor)
        {
            // Same sum as the System.Drawing overload, 0..765.
            return (Math.Abs(backgroundColor.R - foregroundColor.R) + Math.Abs(backgroundColor.G - foregroundColor.G)) + Math.Abs(backgroundColor.B - foregroundColor.B);
        }

        /// <summary>
        /// Determine whether two colors have enough contrast between them, in order the text in the foreground to be readable on the background.
        /// </summary>
        /// <param name="backgroundColor">The background color.</param>
        /// <param name="foregroundColor">The foreground color.</param>
        public static bool HasEnoughContrast(this BrushColor backgroundColor, BrushColor foregroundColor)
        {
            return Math.Abs(CalculateBrightnessDifference(backgroundColor, foregroundColor)) > 125
                   && CalculateHueDifference(backgroundColor, foregroundColor) > 500;
        }
    }
}
