/*
 * Declares what a clustering result exposes: cluster rows, a membership map, an empty-group flag
 * and member lookup by group.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	interface ISimpleClusterAlgorithm
	{
		double[][] Clusters { get; }
		Dictionary<int, int> Membership { get; }
		bool HasEmptyGroup { get; }
		int[] GetMembersOfGroup(int group);
	}
}
