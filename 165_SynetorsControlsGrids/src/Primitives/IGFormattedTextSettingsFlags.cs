/*
 * Bit flags for formatted-text settings; members start at bit 1, so value 1 is unused, and All
 * combines the eight settings.
 */
using System;

namespace Synetors.Controls.Grids.Primitives
{
    [System.Flags]
    internal enum IGFormattedTextSettingsFlags
    {
        Font = 1 << 1,
        Bold = 1 << 2,
        Height = 1 << 3,
        Italic = 1 << 4,
        StrikeThrough = 1 << 5,
        SuperSubScript = 1 << 6,
        Foreground = 1 << 7,
        Underline = 1 << 8,
        All = Font | Bold | Height | Italic | StrikeThrough | SuperSubScript | Foreground | Underline
    }
}
