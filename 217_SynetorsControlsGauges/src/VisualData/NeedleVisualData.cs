namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// An underlying object that encapsulates the visual data of a NeedlePointer.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class NeedleVisualData
    {
        /// <summary>
        /// Gets or sets the angle for the NeedlePointer.
        /// </summary>
        public double Angle
        {
            get;
            set;
        }


        /// <summary>
        /// Serializes using {} around the object. Makes this not valid standalone JSON, but easier to use in general C# code.
        /// </summary>
        /// <returns>Serialized object</returns>
        public string Serialize()
        {
            // The angle is formatted with the invariant culture, so every locale writes a dot as
            // the decimal separator, which keeps the listed form intact.
            return "{ " +
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "angle: {0}", this.Angle) +
                "}";
        }
    }
}
