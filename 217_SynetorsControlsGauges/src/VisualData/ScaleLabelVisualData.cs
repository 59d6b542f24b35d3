namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// An underlying object that encapsulates the visual data of a ScaleLabel.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleLabelVisualData
    {
        /// <summary>
        /// Gets or sets the value for the Label.
        /// </summary>
        public string LabelValue 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the size for the Label.
        /// </summary>
        public Synetors.SizeData LabelSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a tuple that has the position of the center of the primitive, normal to the scale.
        /// </summary>
        public Synetors.PointData LabelPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the appearance of the label.
        /// </summary>
        public Synetors.LabelAppearanceData Appearance
        {
            get;
            set;
        }

        /// <summary>
        /// Maps the label from viewport coordinates to fractions of the viewport. For example, with
        /// viewport Left 100 and Width 200, X 150 becomes 0.25. A zero Width or Height yields
        /// infinity or NaN rather than throwing.
        /// </summary>
        public void ScaleByViewport(Synetors.RectData viewport)
        {
            LabelPosition = new Synetors.PointData(
                (LabelPosition.X - viewport.Left) / viewport.Width,
                (LabelPosition.Y - viewport.Top) / viewport.Height
                );

            
            // Size is divided only, not offset, because a size has no origin. Both values are read
            // from the old position and size, so calling this twice rescales twice.
            LabelSize = new Synetors.SizeData(
                (LabelSize.Width / viewport.Width),
                (LabelSize.Height / viewport.Height)
                );
        }

        /// <summary>
        /// Serializes using {} around the object. Makes this not valid standalone JSON, but easier to use in general C# code.
        /// </summary>
        /// <returns>Serialized object</returns>
        public string Serialize()
        {
            // Label text is placed between single quotes without escaping, so a quote inside it
            // ends the string early. Numbers use the invariant culture's format.
            return "{ " +
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "labelValue: '{0}', labelSize: {{ width: {1}, height: {2}}}, labelPosition: {{ x: {3}, y: {4}}}, appearance: {5}",
                this.LabelValue, this.LabelSize.Width, this.LabelSize.Height,
                this.LabelPosition.X, this.LabelPosition.Y, this.Appearance.Serialize()) +
                "}";
        }
    }
}
