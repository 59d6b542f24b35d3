namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    // represents the facts about our shapes (and their points) that allows us to compute what is good about it
    internal class ShapeDataInfo : ScatterDataInfo
    {
        public ShapeDataInfo(DataSeriesAdapterRunContext context) : base(context)
        {
            this.ShapesTotal = 0;
            this.ShapesPerRecord = 0;
            this.PointsPerShape = 0;
            this.PointsTotal = 0;
        }

        public int ShapesTotal { get; set; }
        /// <summary>
        /// Largest count seen on any record, compared with 1 to detect single-shape records.
        /// </summary>
        public int ShapesPerRecord { get; set; }
        public int PointsPerShape { get; set; }
        public int PointsTotal { get; set; }
        public bool AdjustPrioritiesBasedOnFitness { get; internal set; }
        /// <summary>
        /// Set only at the end of GetDataInfo; it is false unless geographic support is on.
        /// </summary>
        public bool PossiblyGeo { get; internal set; }
    }
}
