namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// I encapsulates the visual data of a Tickmark.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleTickmarkVisualDataList : System.Collections.Generic.List<ScaleTickmarkVisualData>
    {
    }


    /// <summary>
    /// I encapsulates the visual data of a Tickmark.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleTickmarkVisualData
    {
        /// <summary>
        /// Gets or sets the path used to render the tickmark.
        /// </summary>
        public Synetors.PrimitiveVisualData TickPath 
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
            // Throws NullReferenceException if TickPath is unset. The output is wrapped in braces
            // but is not valid JSON by itself.
            return "{ " +
                string.Format("tickPath: {0}", this.TickPath.Serialize()) +
                "}";
        }
    }
}
