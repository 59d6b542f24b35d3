namespace BRASATEC.Data.MaxDiff
{
    /// <summary>
    /// Two items that may not be shown in the same set.
    /// </summary>
    public class Prohibition
    {
        public int Item1 { get; set; }

        public int Item2 { get; set; }

        /// <summary>
        /// True for the pair in either order.
        /// </summary>
        public bool IsMatch(int item1, int item2)
        {
            return (Item1 == item1 && Item2 == item2) || (Item1 == item2 && Item2 == item1);
        }
    }
}
