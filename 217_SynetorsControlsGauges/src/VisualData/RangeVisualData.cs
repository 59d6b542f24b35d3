namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// I encapsulates the visual data of a Range.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class RangeVisualDataList : System.Collections.Generic.List<RangeVisualData>
    {
    }


    /// <summary>
    /// I encapsulates the visual data of a Range.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class RangeVisualData
    {
        /// <summary>
        /// Gets or sets the path used to render the Range.
        /// </summary>
        public Synetors.PrimitiveVisualData RangePath 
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
            // Throws NullReferenceException if RangePath is unset. The nested path text is
            // inserted exactly as its own Serialize returns it.
            return "{ " +
                string.Format("rangePath: {0}", this.RangePath.Serialize()) +
                "}";
        }
    }
}
