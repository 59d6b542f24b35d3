namespace Synetors.Controls.Gauges.VisualData
{
    using System.Runtime.CompilerServices;
    using System.Windows.Media;
    using System.Text;
    using Synetors.Controls.Gauges.Util;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphToolTipVisualData
    {
        #region Properties
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public ToolTipItemVisualData Item { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public Color Outline { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public Color ItemBrush { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public double Thickness { get; set; }
        #endregion // Properties
        #region Methods
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public string Serialize()
        {
            StringBuilder indicator = new StringBuilder();
            indicator.Append("{ item: ");
            // When no item is set, "item:" is followed by null.
            if(this.Item != null)
            {
                indicator.Append(this.Item.Serialize());
            }
            else
            {
                indicator.Append("null");
            }
            indicator.Append(", ");
            indicator.Append("outline: ");
            indicator.Append(AppearanceHelper.SerializeColor(this.Outline));
            indicator.Append(", ");
            indicator.Append("itemBrush: ");
            indicator.Append(AppearanceHelper.SerializeColor(this.ItemBrush));
            indicator.Append(", ");
            indicator.Append("thickness: ");
            // Thickness is formatted with the invariant culture so the number never contains a comma.
            indicator.Append(this.Thickness.ToString(System.Globalization.CultureInfo.InvariantCulture));
            indicator.Append("}");

            return indicator.ToString(); ;
        }
        #endregion
    }
}
