/*
 * Holds the settings for one overlay text label: its text, angle, location, margins, padding,
 * border, brushes and appearance modes, plus element references and layout values. The static From
 * method builds an instance by copying values from an OverlayTextUpdatingEventArgs. The element
 * references, font, position, size and shape bounds are not copied and keep their default values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls.Primitives;


namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.JAVADontHide]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    internal class OverlayTextInfo
    {
        public double HorizontalMargin { get; set; }

        public double HorizontalPadding { get; set; }


        public double VerticalPadding { get; set; }

        public double VerticalMargin { get; set; }

        public double BorderRadius { get; set; }


        public double BorderThickness { get; set; }

        public double BorderShift { get; set; }

        public double BackgroundShift { get; set; }

        public double TextColorShift { get; set; }

        public AnnotationAppearanceMode BorderMode { get; set; }

        public AnnotationAppearanceMode BackgroundMode { get; set; }

        public AnnotationAppearanceMode TextColorMode { get; set; }

        public string TextContent { get; set; }

        public double TextAngle { get; set; }

        public bool TextVisible { get; set; }

        public OverlayTextLocation TextLocation { get; set; }

        public Brush TextColor { get; set; }

        public Brush Background { get; set; }

        public Brush BorderStroke { get; set; }

        public Brush ShapeBrush { get; set; }

        public Brush ShapeOutline { get; set; }

        /// <summary>
        /// From does not set RectElement or TextElement, so both stay null until they are assigned.
        /// </summary>
        internal Rectangle RectElement { get; set; }

        internal TextBlock TextElement { get; set; }
        
        internal FontInfo TextFont { get; set; }

        /// <summary>
        /// TextPosition and TextSize are not set by From and start as default structs with zero
        /// values.
        /// </summary>
        internal Point TextPosition { get; set; }

        internal Size TextSize { get; set; }

        /// <summary>
        /// TextEmpty is copied from args rather than worked out from TextContent. An instance can
        /// therefore hold non-empty TextContent with TextEmpty true if the args report it that way.
        /// </summary>
        internal bool TextEmpty { get; set; }

        internal bool ShapeIsHorizontal { get; set; }

        /// <summary>
        /// ShapeBounds is not taken from args, though ShapeIsHorizontal is. It stays a default Rect
        /// with zero position and size until assigned.
        /// </summary>
        internal Rect ShapeBounds { get; set; }

        /// <summary>
        /// Every Brush is assigned by reference, so the new instance shares the same Brush objects
        /// as args.
        /// </summary>
        internal static OverlayTextInfo From(OverlayTextUpdatingEventArgs args)
        {
            return new OverlayTextInfo
            {
                TextLocation = args.TextLocation,
                TextAngle = args.TextAngle,
                TextVisible = args.TextVisible,
                TextContent = args.TextContent,
                TextColor = args.TextColor,
                TextEmpty = args.TextEmpty,
                Background = args.Background,
                HorizontalMargin = args.HorizontalMargin,
                VerticalPadding = args.VerticalPadding,
                VerticalMargin = args.VerticalMargin,
                HorizontalPadding = args.HorizontalPadding,
                BorderStroke = args.BorderStroke,
                BorderThickness = args.BorderThickness,
                BorderRadius = args.BorderRadius,
                BorderShift = args.BorderShift,
                BackgroundShift = args.BackgroundShift,
                TextColorShift = args.TextColorShift,

                BorderMode = args.BorderMode,
                BackgroundMode = args.BackgroundMode,
                TextColorMode = args.TextColorMode,

                ShapeBrush = args.ShapeBrush,
                ShapeOutline = args.ShapeOutline,
                ShapeIsHorizontal = args.ShapeIsHorizontal,
            };
        }
    }
}
