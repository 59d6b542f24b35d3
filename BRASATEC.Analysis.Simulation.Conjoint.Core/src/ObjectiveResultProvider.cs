/*
 * Declares an item with an ID and scores for domination ranking, and a store of objective results
 * keyed by string arrays.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	internal interface IDominationRankObjectivesProvider
	{
		string ID { get; }
		double[] ObjectiveScores { get; }
	}

	public interface IObjectiveResultProvider
	{
		void Add(string[] key, ObjectivesResultItem value);

		ObjectivesResultItem this[params string[] key] { get; set; }

		bool ContainsKey(params string[] key);
	}
}
