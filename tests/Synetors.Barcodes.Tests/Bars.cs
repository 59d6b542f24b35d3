/*
 * Builds test scanlines from element widths. Modules alternates bar and space runs, starting with
 * a bar, and pads each side with light quiet-zone modules. Pixels expands each module into dark
 * (20) or light (230) grey bytes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Barcodes.Tests
{
    /// <summary>
    /// Renders element widths (bar, space, bar, ...) as one row of modules or grey pixels.
    /// </summary>
    internal static class Bars
    {
        public static bool[] Modules(IEnumerable<byte> widths, int quietZone)
        {
            var row = new List<bool>(new bool[quietZone]);
            bool bar = true;
            foreach (byte width in widths)
            {
                row.AddRange(Enumerable.Repeat(bar, width));
                bar = !bar;
            }

            row.AddRange(new bool[quietZone]);
            return row.ToArray();
        }

        public static byte[] Pixels(IEnumerable<byte> widths, int pixelsPerModule)
        {
            // The quiet zone is fixed at 12 modules here; e.g. widths {1, 2} at 3 pixels per
            // module give 12 + 1 + 2 + 12 = 27 modules, so 81 bytes.
            return Modules(widths, 12).SelectMany(m => Enumerable.Repeat(m ? (byte)20 : (byte)230, pixelsPerModule)).ToArray();
        }
    }
}
