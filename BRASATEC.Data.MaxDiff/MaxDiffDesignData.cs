namespace BRASATEC.Data.MaxDiff
{
    /// <summary>
    /// The working arrays of one design attempt: item counts one-way and by pair, for the
    /// version being built and summed over versions, the sets ([set][position]), item
    /// frequencies by position, the selection state, the two keys that order sets and positions,
    /// and the attempt's random numbers.
    /// </summary>
    internal class MaxDiffDesignData
    {
        public int[] IndividualOneWay;
        public int[][] IndividualTwoWay;
        public bool[] Selected;
        public int[] SelectedItems;
        public int[] Key1;
        public int[] Key2;
        public int[] AggregateOneWay;
        public int[][] AggregateTwoWay;
        public MTRandomGenerator Random;
        public int[][] Design;
        public int[][] PositionFrequencies;
    }
}
