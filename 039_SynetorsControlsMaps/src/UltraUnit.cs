namespace Synetors.Controls.Maps
{
    /// <summary>
    /// This is a representation of an element that has a specific size and abbreviation and can be in an <see cref="UltraUnitCollection" />.
    /// </summary>
    public class UltraUnit
    {
        /// <summary>
        /// Subdivisions are stored as given; the array is shared, not copied.
        /// </summary>
        internal UltraUnit(string name, string abbreviation, double size, int[] displaySubdivisions)
        {
            this.Name = name;
            this.Abbreviation = abbreviation;
            this.Size = size;
            this.DisplaySubdivisions = displaySubdivisions;
        }


        /// <summary>
        /// Get the name of the UltraUnit
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Get the abbreviation of the UltraUnit
        /// </summary>
        public string Abbreviation { get; private set; }
        /// <summary>
        /// Get the size of the UltraUnit
        /// </summary>
        public double Size { get; private set; }
        /// <summary>
        /// Get the subdivisions of the UltraUnit
        /// </summary>
        public int[] DisplaySubdivisions { get; private set; }
    }
}
