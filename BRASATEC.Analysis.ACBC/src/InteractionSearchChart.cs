/*
 * Holds the display data for one pair of attributes: their names and level labels, a p-value and a
 * two-dimensional effects table.
 */
namespace BRASATEC.Analysis.ACBC
{
    public class InteractionSearchChart
    {
        public string Attribute1 { get; set; }

        public string[] Levels1 { get; set; }

        public string Attribute2 { get; set; }

        public string[] Levels2 { get; set; }

        public double PValue { get; set; }

        public double[,] Effects { get; set; }
    }
}
