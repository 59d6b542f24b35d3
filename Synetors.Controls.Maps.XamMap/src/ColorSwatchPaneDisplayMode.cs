/*
 * Lists three display modes for the color swatch pane: Swatch, Sample and Range.
 */
using System;

namespace Synetors.Controls.Maps
{
    public enum ColorSwatchPaneDisplayMode
    {
        Swatch,
        Sample,
        Range
    }
}
