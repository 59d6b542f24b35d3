using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    internal abstract class LinearBarcodeDecoder : BarcodeDecoder
    {
        internal const int PatternScale = 256;

        internal List<int> FirstPixelOfPattern;
        internal List<int> LastPixelOfPattern;

        protected LinearBarcodeDecoder()
        {
            this.FirstPixelOfPattern = new List<int>();
            this.LastPixelOfPattern = new List<int>();
        }

        /// <summary>
        /// Recognizes the pixels in the specified bitmap and returns the representations
        /// of the found barcodes.
        /// </summary>
        /// <param name="pixels">Pixels array that represent the bitmap content.</param>
        /// <returns>A list of barcodes.</returns>
        public abstract List<string> Decode(byte[] pixels);

        /// <summary>
        /// Clears properties 
        /// </summary>
        internal override void ClearProperties()
        {
            base.ClearProperties();
            this.FirstPixelOfPattern.Clear();
            this.LastPixelOfPattern.Clear();
            // -1 marks that no start character has been measured yet.
            this.StartCharPixelsCount = NotFound;
        }

        /// <summary>
        /// True when a pixel lies within 42% of the gap between the threshold and the darkest
        /// value, on either side of the threshold; for example, threshold 100 and minimum 40 give a
        /// range of 25.
        /// </summary>
        internal bool CouldVary(byte pixel)
        {
            int allowedVariation = this.CurrentThresh - this.MinPixelValue;
            int range = (int)(allowedVariation * 0.42);
            if (pixel > this.CurrentThresh)
            {
                return pixel < this.CurrentThresh + range;
            }

            return pixel > this.CurrentThresh - range;
        }
    }
}
