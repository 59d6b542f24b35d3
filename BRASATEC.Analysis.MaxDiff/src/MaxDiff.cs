/*
 * Holds raw MaxDiff survey records: a Task lists shown item indices with best, worst and anchor
 * answers that start as missing (-1 or Missing), and a Respondent defaults to weight 1.0.
 */
namespace BRASATEC.Analysis.MaxDiff
{
	public class Task
	{
		public const int MissingResponse = -1;
		public int[] Items { get; set; }
		public int Best { get; set; }
		public int Worst { get; set; }
		public DualAnchorResponse AnchorResponse { get; set; }

		public Task()
		{
			Best = MissingResponse;
			Worst = MissingResponse;
			AnchorResponse = DualAnchorResponse.Missing;
		}
	}

	public class Respondent
	{
		public string ID { get; set; }
		public double Weight { get; set; }
		public double[] Demographics { get; set; }

		public Task[] Tasks { get; set; }
		public BinaryAnchorResponse[] ItemAnchorResponses { get; set; }

		public Respondent()
		{
			Weight = 1.0;
		}
	}
}
