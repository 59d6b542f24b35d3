/*
 * Shared base for the GS1 DataBar decoders, working on a thresholded byte array compared against
 * Black and White. It supplies a looser pattern-variance test, a routine that grows a character
 * region outward over the gap and guard bar on each side to get the symbol's pixel bounds, and a
 * leftward walk that counts color runs from a finder pattern.
 */
using System;

namespace Synetors.Controls.Barcodes
{
    //abstract Gs1 Data bar decoder for the decoders gs1 family to extend.
    internal abstract class Gs1DataBarFamilyDecoder : LinearBarcodeDecoder
    {
        /// <summary>
        /// A pattern matches when the average variance is below 51, with 102 as the per-module
        /// limit passed to GetPatternVariance.
        /// </summary>
        private const int Gs1CharMaxAvgVariance  = 51;
        private const int Gs1ModuleMaxIndividualVariance = 102;

        internal override bool DoPatternsMatch(int[] charPixels, byte[] pattern)
        {
            return GetPatternVariance(charPixels, pattern, Gs1ModuleMaxIndividualVariance) < Gs1CharMaxAvgVariance;
        }

        //Every Series of Gs1 barcodes has its own specifications to check an exact data according to the size of the symbol.
        //As these differences are small, each series (Expanded, Expanded Stacked, stacked, stacked omnidirectional) has its own decoder, 
        //extending this class which containes all the basic functionality.
        internal int[] CalculateSymbolStartEnd(byte[] pixels, int charsStart, int charsEnd, byte firstColor, byte lastColor, int symbolModulesNumber)
        {
            int charPixelsWidth = charsEnd - charsStart;
            // Example: charsStart 100, charsEnd 250 and 49 modules give 150 / 45 ≈ 3.33 pixels per
            // module.
            double symbolModuleWidth = charPixelsWidth / (double)(symbolModulesNumber - 4); // symbolModulesNumber - Modules length minus finder patterns
            byte backgroundColor = firstColor == White ? Black : White;

            int pos = charsStart - 1;
            // Steps left over the background run beside the characters; pos stops on the first
            // pixel of another color, or at 0.
            for (; pos > 0 && pixels[pos] == backgroundColor; --pos) ;

            int firstSideBarWidth = 0;
            int modulesCount = charsStart - pos - 1;
            // That gap must be about one module wide; for 3.33 pixels IsModuleInRange accepts 1 to
            // 5.
            if (!IsModuleInRange(modulesCount, symbolModuleWidth))
                return null;

            if (pos > 0)
            {
                // The side bar is measured only if the array did not run out, and must be at least
                // half a module wide.
                for (; pos > 0 && pixels[pos] == firstColor; --pos) ;
                firstSideBarWidth = (charsStart - modulesCount - pos);

                if (firstSideBarWidth < symbolModuleWidth / 2)
                    return null;
            }

            // With a white firstColor the symbol starts at the gap; otherwise the side bar is
            // included.
            int firstValue = firstColor == White ? charsStart - modulesCount : charsStart - modulesCount - firstSideBarWidth;

            pos = charsEnd + 1;
            byte oppositeColor = lastColor == White ? Black : White;
            for (; pos < pixels.Length && pixels[pos] == oppositeColor; ++pos) ;

            // Right side mirrors the left, reusing firstSideBarWidth for the gap after the
            // characters.
            firstSideBarWidth = (pos - charsEnd - 1);
            if (!IsModuleInRange(firstSideBarWidth, symbolModuleWidth))
                return null;

            modulesCount = 0;
            // Only a black lastColor adds a trailing bar run, which must also be one module wide.
            if (lastColor == Black)
            {
                for (; pos < pixels.Length && pixels[pos] == lastColor; ++pos) ;

                modulesCount = (pos - charsEnd - firstSideBarWidth - 1);
                if (!IsModuleInRange(modulesCount, symbolModuleWidth))
                    return null;
            }

            // Returns [start, end] pixel indices; any failed width check has already returned
            // null.
            int lastValue = charsEnd + firstSideBarWidth + modulesCount;
            return new int[2] { firstValue, lastValue };
        }

        private static bool IsModuleInRange(int barWidth, double symbolModuleWidth)
        {
            double moduleHalfWidth = symbolModuleWidth / 2;
            return barWidth >= Math.Floor(symbolModuleWidth - moduleHalfWidth) && barWidth <= Math.Ceiling(symbolModuleWidth + moduleHalfWidth);
        }

        /// <summary>
        /// Decrements characterBarsNumber at each color change going left and returns the first
        /// pixel of the run that many runs away, or -1 if index 0 comes first; with 2, the third
        /// change stops the loop one pixel past that run, so + 1 lands on its edge.
        /// </summary>
        internal static int GetFirstPatternIndex(byte[] vals, int finderPatternStartIndex, int characterBarsNumber)
        {
            bool colorIndicator = (vals[finderPatternStartIndex] == Black ? true : false);
            
            while(finderPatternStartIndex > 0 && characterBarsNumber >= 0)
            {
                bool isBarcodePixelBlack = (vals[--finderPatternStartIndex] == Black ? true : false);

                if(isBarcodePixelBlack != colorIndicator)
                {
                    --characterBarsNumber;
                    colorIndicator = !colorIndicator;
                }
            }

            return (characterBarsNumber < 0) ? finderPatternStartIndex + 1 : -1;
        }


    }
}
