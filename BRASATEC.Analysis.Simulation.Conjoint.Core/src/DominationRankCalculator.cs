/*
 * Assigns each design a non-domination rank from its objective scores and returns it keyed by the
 * design's ID, with ranks starting at 1. CalculateParetoStyle peels the population into fronts.
 * Each pass tests every ordered pair in parallel through one of two dominance tests, gives the
 * current rank to designs with no dominator, removes them and repeats. CalculateBBOSStyle hands
 * the work to the nested BBOS class. BBOS sorts design indices per objective with MergeSort, then
 * inserts designs into one size-balanced tree of rank nodes per objective, rotating nodes when one
 * side gets too light. In both paths a higher score wins, except for a Cost objective, where a
 * lower score wins.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Both public methods build and return a new dictionary; designs that share an ID end up under
    /// a single key.
    /// </summary>
    static class DominationRankCalculator
    {
        /// <summary>
        /// Cost grows with the number of fronts: a population of n designs split into r fronts
        /// needs r passes of up to n×(n−1) dominance tests.
        /// </summary>
        public static Dictionary<string, int> CalculateParetoStyle(IEnumerable<IDominationRankObjectivesProvider> collection, ObjectiveFunction[] objectives, ISimulatorConfiguration simulatorConfiguration)
        {
            // Written only on the calling thread, after each parallel pass has finished.
            var ranks = new Dictionary<string, int>();
            // Guards undominated, the only collection written from inside the parallel loop.
            var lockobj = new object();

            // Works on a private list because fronts are removed from it with RemoveAll after each
            // pass.
            var population = collection.ToList();
            // Both handlers return 1 when y dominates x and 0 otherwise, so their results can be
            // summed into a dominator count.
            IsDominatedHandler innerloop = IsDominated;

            // One Cost entry anywhere in the objectives switches every pairwise test to the
            // variant that reverses the comparison at that index.
            if (objectives.Contains(ObjectiveFunction.Cost))
            {
                innerloop = IsDominatedWithCost;
            }

            // Ranks start at 1 and rise by one after each pass that finds at least one undominated
            // design.
            var rank = 1;
            while (population.Any())
            {
                Trace.WriteLine(string.Format("Beginning search for rank {0} with {1} organisms", rank, population.Count()));
                using (var timer = new TraceTimer(string.Format("Rank {0} timer", rank)))
                {
                    var undominated = new List<string>();
                    // The population list is only read during the parallel pass; RemoveAll runs
                    // after ForEach returns, so no thread sees the list change.
                    Parallel.ForEach(population, new ParallelOptions { MaxDegreeOfParallelism = simulatorConfiguration.MaxDegreeOfParallelism }, x =>
                        {
                            var dominated = 0;
                            foreach (var y in population)
                            {
                                // Skips the self-comparison by ID, so designs that share an ID are
                                // never tested against each other either.
                                if (x.ID != y.ID)
                                {
                                    // dominated counts how many other designs dominate x; only
                                    // zero matters below.
                                    dominated += innerloop(x, y, objectives);
                                }
                            }
                            // Example with no Cost objective: A(3,5), B(4,5), C(2,6). B is at
                            // least A in both scores and higher in one, so A counts one dominator.
                            // B and C count none and get rank 1; the next pass holds A alone and
                            // gives it rank 2.
                            if (dominated == 0)
                            {
                                lock (lockobj)
                                {
                                    undominated.Add(x.ID);
                                }
                            }
                        });

                    // The current front is ranked and then removed, so the next pass compares only
                    // the designs that remain.
                    if (undominated.Any())
                    {
                        Trace.WriteLine(string.Format("Found {0} undominated organisms", undominated.Count()));
                        foreach (var y in undominated)
                        {
                            ranks[y] = rank;
                        }
                        rank += 1;
                        // Removes by ID, which also drops any other design sharing an undominated
                        // ID.
                        population.RemoveAll(x => undominated.Contains(x.ID));
                    }
                    else
                    {
                        // If no design in the pass came out undominated, every remaining design
                        // gets the current rank and the loop ends, instead of repeating the same
                        // pass forever.
                        foreach (var y in population)
                        {
                            ranks[y.ID] = rank;
                        }
                        break;
                    }

                    timer.Finish();
                }
            }
            Trace.WriteLine("Finished domination rank calculation");
            return ranks;
        }

        /// <summary>
        /// A new BBOS is built per call because it keeps the whole run's state in instance fields.
        /// </summary>
        public static Dictionary<string, int> CalculateBBOSStyle(IEnumerable<IDominationRankObjectivesProvider> collection, ObjectiveFunction[] objectives)
        {
            var bbos = new BBOS();
            return bbos.Compute(collection, objectives);
        }

        /// <summary>
        /// Returns 1 when y dominates x: y is no worse than x in every objective and differs in at
        /// least one. No worse means higher or equal, except at Cost indices, where it means lower
        /// or equal. Example with [Quality, Cost]: x=(5,100) and y=(5,80) give 1; y=(5,120) returns
        /// 0 at the Cost index.
        /// </summary>
        static int IsDominatedWithCost(IDominationRankObjectivesProvider x, IDominationRankObjectivesProvider y, ObjectiveFunction[] objectives)
        {
            var result = true;
            for (var i = 0; i < objectives.Length; i++)
            {
                if (objectives[i] == ObjectiveFunction.Cost)
                {
                    // Reverses the lt/gt comparisons for cost as a lower value is desirable
                    if (y.ObjectiveScores[i] > x.ObjectiveScores[i]) { return 0; }
                }
                else
                {
                    // Any objective where y scores lower than x means y cannot dominate x, so the
                    // loop stops early.
                    if (y.ObjectiveScores[i] < x.ObjectiveScores[i]) { return 0; }
                }

                // result stays true only while every score compared so far is exactly equal.
                result &= y.ObjectiveScores[i] == x.ObjectiveScores[i];
            }

            // Return structurally similar values (in all objectives) as dominated as we want unique results for Pareto Style
            if (result) { return 0; }

            // Reached only when y is no worse everywhere and differs somewhere.
            return 1;
        }

        /// <summary>
        /// Same test as IsDominatedWithCost with higher always better. Example: x=(3,5) and y=(4,5)
        /// return 1; x=(3,5) and y=(4,4) return 0 at the second objective; identical scores return
        /// 0.
        /// </summary>
        static int IsDominated(IDominationRankObjectivesProvider x, IDominationRankObjectivesProvider y, ObjectiveFunction[] objectives)
        {
            var result = true;
            for (var i = 0; i < objectives.Length; i++)
            {
                if (y.ObjectiveScores[i] < x.ObjectiveScores[i]) { return 0; }
                result &= y.ObjectiveScores[i] == x.ObjectiveScores[i];
            }

            // Return structurally similar values (in all objectives) as dominated as we want unique results for Pareto Style
            if (result) { return 0; }

            return 1;
        }

        /// <summary>
        /// Holds per-run state in its fields, so one instance serves a single Compute call. Ranks
        /// inside the class start at 0 and are shifted to start at 1 on return.
        /// </summary>
        private class BBOS
        {
            /// <summary>
            /// Design list that every index in ranks, the trees and the merge sorts refers to.
            /// </summary>
            IDominationRankObjectivesProvider[] _population;

            int _populationcount;
            int _objectivecount;

            /// <summary>
            /// Rank found for each design ID, filled during BoundedSort.
            /// </summary>
            readonly Dictionary<string, int> _ranks = new Dictionary<string, int>();
            readonly MergeSort _mergesort = new MergeSort();
            /// <summary>
            /// Balance threshold: a subtree is rotated when one side holds less than 0.2 times the
            /// designs of the other side.
            /// </summary>
            readonly double _alpha = 0.2;
            /// <summary>
            /// Maps a design index to its position in the lexicographic order produced by the
            /// objective-0 sort.
            /// </summary>
            int[] _lexicographicalorder;
            /// <summary>
            /// Root of each objective's tree; a rotation at the top replaces the entry.
            /// </summary>
            BoundedBinaryTree[] _treehead;

            /// <summary>
            /// Scratch sizes shared by Rebalance and its rotations. Each call reads them before it
            /// recurses, so the recursion overwriting them is harmless.
            /// </summary>
            int _t2, _t3, _t4, _sizeA2, _sizeB2, _left_size, _right_size;
            /// <summary>
            /// Set when Rebalance rotated something; only then is the parent checked as well.
            /// </summary>
            bool _flipbit;

            public BBOS() { }

            /// <summary>
            /// Prepares the population, sorts the design indices per objective, runs the tree
            /// insertion, and returns ranks shifted to start at 1.
            /// </summary>
            public Dictionary<string, int> Compute(IEnumerable<IDominationRankObjectivesProvider> population, ObjectiveFunction[] objectives)
            {

                if (objectives.Contains(ObjectiveFunction.Cost))
                {
                    // Only the first Cost index is negated below.
                    var index = objectives.IndexOf(x => x == ObjectiveFunction.Cost);

                    // Negation is applied to new SimpleObjectiveScoresInfo objects holding the
                    // result of Copy, not to the provider objects passed in.
                    var population_array = population.AsArray();

                    _population = new IDominationRankObjectivesProvider[population.Count()];

                    for (var i = 0; i < population.Count(); i++)
                    {
                        _population[i] = new SimpleObjectiveScoresInfo()
                        {
                            ID = population_array[i].ID,
                            ObjectiveScores = population_array[i].ObjectiveScores.Copy()
                        };

                        // Negating cost turns lower-is-better into higher-is-better, so Dominates
                        // and the sorts need no special case. Example: costs 80 and 100 become −80
                        // and −100, and −80 now wins.
                        _population[i].ObjectiveScores[index] *= -1;
                    }
                }
                else
                {
                    _population = population.AsArray();
                }

                _populationcount = population.Count();
                _objectivecount = objectives.Count();

                // Must run before the sort passes because it sets the population, objective count
                // and helper buffer the merges use.
                _mergesort.Initialize(_population, objectives);

                _lexicographicalorder = new int[_populationcount];

                BoundedSort();

                // Internal ranks start at 0, so rank 0 becomes 1 in the returned dictionary.
                return _ranks.ToDictionary(k => k.Key, v => v.Value + 1);
            }

            /// <summary>
            /// Fills _ranks by inserting each design into a rank node of each objective's tree,
            /// going from the last sorted row to the first.
            /// </summary>
            void BoundedSort()
            {
                var count = 0;
                var marked = new bool[_populationcount];

                var explored = false;

                // tree[j, r] always gives the node with rank r for objective j. The grid stays
                // valid after rotations because rotations move only the links between nodes.
                var tree = new BoundedBinaryTree[_objectivecount, _populationcount];

                BoundedBinaryTree currentnode;
                BoundedBinaryTree sizenode;

                Node currentdata;

                int i, j, idx, cur;

                // One entry per objective, later set to minus the number of designs first met
                // through that objective.
                var children = new List<double>(new double[_objectivecount]);
                var bestrank = new int[_objectivecount];

                // Row i, column j holds the index of the design at position i once objective j is
                // sorted in ascending order.
                var ranks = new int[_populationcount, _objectivecount];
                _treehead = new BoundedBinaryTree[_objectivecount];

                //build trees for each objective
                for (j = 0; j < _objectivecount; j++)
                {
                    // Each objective's tree starts as a chain of _populationcount nodes linked
                    // through RightNode, with ranks 0 to n−1 from the head down.
                    _treehead[j] = new BoundedBinaryTree
                    {
                        Data = new LinkedList() //add the first list to the head
                    };

                    tree[j, 0] = _treehead[j];
                    //first node has a rank of 0 - this will be the start of the branch
                    //this will always be the case - when adding a new node it will always be placed adjacent to the last node in the last list
                    tree[j, 0].Rank = 0;

                    for (i = 1; i < _populationcount; i++)
                    {
                        //set the position in the tree for each node/obj pair - i.e node 1 is at row 1, column 0
                        ranks[i, j] = i;
                        tree[j, i] = new BoundedBinaryTree();
                        tree[j, i - 1].RightNode = tree[j, i];
                        tree[j, i].Parent = tree[j, i - 1];
                        tree[j, i].Data = new LinkedList();
                        tree[j, i].Rank = i;
                    }
                    //this will be used when setting the tree head variables to find the "best" head node
                    bestrank[j] = j;
                }

                // Highest rank used so far in each objective; a design dominated at that rank
                // opens a new one.
                var maxrank = new int[_objectivecount];

                // The sorter gets the same array instance, so sorting it also reorders ranks here.
                _mergesort.Ranks = ranks;
                SortPopulationByObjectives();

                //calculate how far each node can "jump" ahead of its position in each list
                for (i = 0; i < _populationcount; i++)
                {
                    for (j = 0; j < _objectivecount; j++)
                    {
                        idx = ranks[i, j];
                        if (!marked[idx])
                        {
                            count++;
                            marked[idx] = true;
                            --children[j];
                        }
                    }
                    if (count == _populationcount)
                        break;
                }

                // marked is reused below to mean the design already has a rank.
                for (i = 0; i < _populationcount; i++)
                    marked[i] = false;

                //set the comparison necessary to get to the header of each tree - leftmost node is the difference between its rank and one we're going from
                //so a node with a value of -2 would have to do 3 comparisons (count t bottom is -1) to get to the tree head
                //the root with be 0, the left node -1, the bottom node -2
                _mergesort.SetMinRanks(children);
                // Setting BestRank resizes the sorter's helper buffer to the objective count. It
                // must come after every population sort, which needs a buffer of population
                // length.
                _mergesort.BestRank = bestrank;
                // Orders the objective indices by their children value, most negative first.
                _mergesort.SortBest(0, _objectivecount - 1); //sort each tree by best rank

                //working from the last node to the first do the search
                for (i = count - 1; i >= 0; i--)
                {
                    for (j = 0; j < _objectivecount; j++)
                    {
                        idx = ranks[i, j];

                        //if node is dominated - i.e it's not the head or part of its lexicographical order then add it beneath its dominator
                        //dominator being incomparable nodes after sorting
                        if (marked[idx])
                        {
                            tree[j, _ranks[_population[idx].ID]].Data.AddStart(idx);
                            tree[j, _ranks[_population[idx].ID]].Size++;
                            if (_ranks[_population[idx].ID] > maxrank[j])
                                maxrank[j] = _ranks[_population[idx].ID];

                            //increment the size of the tree all the way back to the header
                            currentnode = tree[j, _ranks[_population[idx].ID]].Parent;
                            // Each node's Size counts the designs in its own list plus those in
                            // its subtree, so every ancestor grows by one.
                            for ( ; currentnode != null; currentnode = currentnode.Parent)
                            {
                                currentnode.Size++;
                            }
                        }
                        else
                        {
                            //if not dominated then it rises to the surface
                            marked[idx] = true;

                            //start at the tree head for each objective
                            currentnode = _treehead[j];
                            // Walks down from the head: left while no design in the node dominates
                            // this one, right when one does. It stops when the needed child is
                            // missing or a dominator sits at the highest rank in use.
                            while (true)
                            {
                                explored = false;
                                //go through each node in the list to see if it's dominated
                                for (currentdata = currentnode.Data.Start; currentdata != null; currentdata = currentdata.Link)
                                {
                                    if (Dominates(currentdata.Data, idx))
                                    {
                                        explored = true;
                                        break;
                                    }
                                }
                                if (!explored) //if it's not dominated we're at the right node
                                {
                                    //if the left node is null this is the right position for the node
                                    //otherwise it is added to the position in the list defined by currentnode.Rank and the objectives search ends
                                    if (currentnode.LeftNode == null)
                                    {
                                        // No design at this node dominates the new one and there
                                        // is nothing further left, so it takes this node's rank.
                                        _ranks[_population[idx].ID] = currentnode.Rank;
                                        currentnode.Data.AddStart(idx);
                                        for (sizenode = currentnode; sizenode != null; sizenode = sizenode.Parent)
                                            sizenode.Size++;
                                        //tree is rebalanced after the insertion step if necessary - the rebalance step starts with the grandparent
                                        //given that this case is going left we need to check the grandparent is not null also
                                        if (maxrank[j] > 2 && currentnode.Parent != null && currentnode.Parent.Parent != null)
                                        {
                                            Rebalance(currentnode.Parent.Parent, j);
                                        }

                                        break;
                                    }
                                    else
                                    {
                                        currentnode = currentnode.LeftNode;
                                    }
                                }
                                else //if it is dominated then search right
                                {
                                    //if we've found a dominator which resides in a max ranked list for the objective it means:
                                    // 1. the point cannot be placed under this node so
                                    // 2. it will need to go in the next list over on this objective so
                                    // 3. we need to explictly place it because there are no other values to compare it with as it will be placed on this lists rightmost node
                                    //    by definition.
                                    //The search is ended in this case
                                    if (currentnode.Rank >= maxrank[j])
                                    {
                                        // Opens a new rank one above the highest in use, and the
                                        // design becomes its first entry.
                                        maxrank[j]++;
                                        _ranks[_population[idx].ID] = maxrank[j];
                                        tree[j, _ranks[_population[idx].ID]].Data.AddStart(idx);
                                        tree[j, _ranks[_population[idx].ID]].Size++;
                                        // Sizes are raised on the path above the node that
                                        // received the design.
                                        for (sizenode = tree[j, _ranks[_population[idx].ID]].Parent; sizenode != null; sizenode = sizenode.Parent)
                                            sizenode.Size++;
                                        if (maxrank[j] > 2 && currentnode.Parent != null)
                                        {
                                            Rebalance(currentnode.Parent, j);
                                        }
                                        break; //case 3 - search end
                                    }
                                    else
                                    {
                                        //if we haven't hit the right bound and the node has no right node it means insert to the right of where we currently are
                                        //otherwise just search right
                                        if (currentnode.RightNode == null)
                                        {
                                            // Being dominated at a node with no right child puts
                                            // the design at the next rank, the node that follows
                                            // in the tree grid.
                                            _ranks[_population[idx].ID] = currentnode.Rank + 1;
                                            tree[j, _ranks[_population[idx].ID]].Data.AddStart(idx);
                                            for (sizenode = tree[j, _ranks[_population[idx].ID]]; sizenode != null; sizenode = sizenode.Parent)
                                                sizenode.Size++;
                                            if (maxrank[j] > 2 && currentnode.Parent != null)
                                            {
                                                Rebalance(currentnode.Parent, j);
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            currentnode = currentnode.RightNode;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        


            /// <summary>
            /// Checks one node's subtree balance, rotates if needed, and moves up to the parent
            /// only after a rotation. Sizes are fixed before the rotation, while the old links
            /// still give the subtree sizes it needs.
            /// </summary>
            void Rebalance(BoundedBinaryTree headnode, int objective)
            {
                _flipbit = false;

                if (headnode.RightNode == null)
                    _right_size = 0;
                else
                    _right_size = headnode.RightNode.Size;

                if (headnode.LeftNode == null)
                    _left_size = 0;
                else
                    _left_size = headnode.LeftNode.Size;

                //this step checks the ratio of left branch:right branch against a predefined constant
                //if balanced we do nothing here
                //if not we perform some swaps and left our rotations
                if (_left_size < _alpha * _right_size)
                {
                    // A right-heavy node always has a right child here, since the right size is
                    // above zero. An inner left grandchild calls for a double rotation, otherwise
                    // a single left rotation suffices.
                    if (headnode.RightNode.LeftNode != null)
                    {
                        if (headnode.RightNode.LeftNode.LeftNode == null)
                            _t3 = 0;
                        else
                            _t3 = headnode.RightNode.LeftNode.LeftNode.Size;

                        if (headnode.RightNode.LeftNode.RightNode == null)
                            _t4 = 0;
                        else
                            _t4 = headnode.RightNode.LeftNode.RightNode.Size;

                        // With headnode A, A.RightNode B and B.LeftNode C: A keeps its own list
                        // and left side plus C's old left subtree, and B keeps its own list and
                        // right side plus C's old right subtree. Example: A=10, B=8, C=5, t3=2,
                        // t4=1 give A=4, B=4 and C=4+4+5−3=10, the old total.
                        _sizeA2 = _t3 + headnode.Size - headnode.RightNode.Size;
                        _sizeB2 = _t4 + headnode.RightNode.Size - headnode.RightNode.LeftNode.Size;

                        headnode.Size = _sizeA2;

                        headnode.RightNode.Size = _sizeB2;

                        headnode.RightNode.LeftNode.Size = _sizeA2 + _sizeB2 + headnode.RightNode.LeftNode.Size - (_t3 + _t4);

                        headnode = DoubleRightLeftRotation(headnode);

                        _flipbit = true;
                    }
                    else
                    {
                        if (headnode.RightNode.LeftNode == null)
                            _t2 = 0;
                        else
                            _t2 = headnode.RightNode.LeftNode.Size;

                        // This branch is reached only when the inner grandchild is null, so _t2 is
                        // 0. Example: A=10, B=7 gives A=3 and B=7+3=10, keeping the subtree total.
                        _sizeA2 = headnode.Size + _t2 - headnode.RightNode.Size;

                        headnode.Size = _sizeA2;

                        headnode.RightNode.Size = headnode.RightNode.Size + _sizeA2 - _t2;

                        headnode = RotateLeft(headnode);

                        _flipbit = true;
                    }
                }
                else  if (_right_size < _alpha * _left_size)
                {
                    if (headnode.LeftNode.RightNode != null)
                    {
                        if (headnode.LeftNode.RightNode.LeftNode == null)
                            _t3 = 0;
                        else
                            _t3 = headnode.LeftNode.RightNode.LeftNode.Size;

                        if (headnode.LeftNode.RightNode.RightNode == null)
                            _t4 = 0;
                        else
                            _t4 = headnode.LeftNode.RightNode.RightNode.Size;

                        // Mirror of the right-left case: A keeps C's old right subtree and B keeps
                        // C's old left subtree, and C ends up with the subtree's old total.
                        _sizeA2 = _t4 + headnode.Size - headnode.LeftNode.Size;
                        _sizeB2 = _t3 + headnode.LeftNode.Size - headnode.LeftNode.RightNode.Size;

                        headnode.LeftNode.RightNode.Size = headnode.LeftNode.RightNode.Size - (_t3 + _t4) + _sizeA2 + _sizeB2;

                        headnode.Size = _sizeA2;

                        headnode.LeftNode.Size = _sizeB2;

                        headnode = DoubleLeftRightRotation(headnode);
                        _flipbit = true;

                    }
                    else
                    {
                        if (headnode.LeftNode.RightNode == null)
                            _t2 = 0;
                        else
                            _t2 = headnode.LeftNode.RightNode.Size;

                        _sizeA2 = headnode.Size + _t2 - headnode.LeftNode.Size;

                        headnode.Size = _sizeA2;

                        headnode.LeftNode.Size = headnode.LeftNode.Size + _sizeA2 - _t2;

                        headnode = RotateRight(headnode);

                        _flipbit = true;
                    }
                }

                //if there is a parent we need to check if balancing needs to be done between this level and the parent
                //otherwise we need to assign the new head of the tree to the headnode.
                if (headnode.Parent != null)
                {
                    if (_flipbit)
                    Rebalance(headnode.Parent, objective);
                }
                else
                {
                    // A node with no parent is the top of the tree, so the objective's head entry
                    // is replaced, whether or not it rotated.
                    _treehead[objective] = headnode;
                }
            }

            /// <summary>
            /// Promotes a's right child b to a's place. b's old left subtree becomes a's right
            /// subtree, and the new subtree root is returned.
            /// </summary>
            BoundedBinaryTree RotateLeft(BoundedBinaryTree a)
            {
                var b = a.RightNode;
                // b takes a's old parent before a.Parent is overwritten; that parent's child link
                // still points at a for the check below.
                b.Parent = a.Parent;

                a.RightNode = b.LeftNode;

                if (a.RightNode != null)
                    a.RightNode.Parent = a;

                b.LeftNode = a;
                a.Parent = b;

                if (b.Parent != null)
                {
                    if (b.Parent.RightNode == a)
                        b.Parent.RightNode = b;

                    else
                        b.Parent.LeftNode = b;
                }
                return b;
            }

            /// <summary>
            /// Mirror of RotateLeft: a's left child b moves up, and b's old right subtree becomes
            /// a's left subtree.
            /// </summary>
            BoundedBinaryTree RotateRight(BoundedBinaryTree a)
            {
                var b = a.LeftNode;
                b.Parent = a.Parent;

                a.LeftNode = b.RightNode;

                if (a.LeftNode != null)
                    a.LeftNode.Parent = a;

                b.RightNode = a;
                a.Parent = b;

                if (b.Parent != null)
                {
                    if (b.Parent.RightNode == a)
                        b.Parent.RightNode = b;

                    else
                        b.Parent.LeftNode = b;
                }
                return b;
            }

            /// <summary>
            /// Lifts a's right-left grandchild b above both a and c (a's right child). a takes b's
            /// left subtree and c takes b's right subtree.
            /// </summary>
            BoundedBinaryTree DoubleRightLeftRotation(BoundedBinaryTree a)
            {
                var b = a.RightNode.LeftNode;
                var c = a.RightNode;

                a.RightNode = b.LeftNode;
                b.LeftNode = a;

                if (a.RightNode != null)
                    a.RightNode.Parent = a;

                c.LeftNode = b.RightNode;
                b.RightNode = c;

                if (c.LeftNode != null)
                    c.LeftNode.Parent = c;

                // b must take a's parent before a.Parent is set to b, or the parent's child link
                // could not be redirected.
                b.Parent = a.Parent;
                c.Parent = b;
                a.Parent = b;

                if (b.Parent != null)
                {
                    if (b.Parent.RightNode == a)
                        b.Parent.RightNode = b;

                    else
                        b.Parent.LeftNode = b;
                }

                return b;
            }

            /// <summary>
            /// Mirror of DoubleRightLeftRotation: a's left-right grandchild rises, a takes its
            /// right subtree and a's left child takes its left subtree.
            /// </summary>
            BoundedBinaryTree DoubleLeftRightRotation(BoundedBinaryTree a)
            {
                var b = a.LeftNode.RightNode;
                var c = a.LeftNode;

                a.LeftNode = b.RightNode;
                b.RightNode = a;
                if (a.LeftNode != null)
                    a.LeftNode.Parent = a;

                c.RightNode = b.LeftNode;
                b.LeftNode = c;
                if (c.RightNode != null)
                    c.RightNode.Parent = c;

                b.Parent = a.Parent;
                c.Parent = b;
                a.Parent = b;

                if (b.Parent != null)
                {
                    if (b.Parent.RightNode == a)
                        b.Parent.RightNode = b;
                    else
                        b.Parent.LeftNode = b;
                }
                return b;
            }

            /// <summary>
            /// x dominates y when x scores at least as high in every objective and differs in one
            /// or more. The flag stays true while all scores so far are equal. Example: (4,2) over
            /// (3,2) gives true, (4,2) over (4,2) gives false, and (4,1) over (3,2) gives false.
            /// </summary>
            bool Dominates(int x, int y)
            {
                var dominatesAtLeastOne = true;

                for (var i = 0; i < _objectivecount; i++)
                {
                    if (_population[x].ObjectiveScores[i] < _population[y].ObjectiveScores[i])
                    {
                        return false;
                    }

                    if (dominatesAtLeastOne)
                    {
                        if (_population[x].ObjectiveScores[i] != _population[y].ObjectiveScores[i])
                        {
                            dominatesAtLeastOne = false;
                        }
                    }
                }

                return !dominatesAtLeastOne;
            }

            /// <summary>
            /// Sorts objective 0 with lexicographic tie-breaking, records each design's position in
            /// that order, then sorts every other objective using those positions to break ties.
            /// </summary>
            void SortPopulationByObjectives()
            {

                _mergesort.Sort(0);

                var rankings = _mergesort.Ranks;

                // Starts at 1 because the array already holds 0 by default for the design at
                // position 0.
                for (var p = 1; p < _populationcount; p++)
                {
                    _lexicographicalorder[rankings[p, 0]] = p;
                }

                _mergesort.LexicographicalOrder = _lexicographicalorder;

                for (var objective = 1; objective < _objectivecount; objective++)
                {
                    _mergesort.SortSpecific(objective);
                }
            }

            /// <summary>
            /// Sorts the design indices in each column of Ranks in place, ascending by score, and
            /// also sorts the objective indices in BestRank. Comparison counts score comparisons
            /// for the last population sort.
            /// </summary>
            class MergeSort
            {
                IDominationRankObjectivesProvider[] _population;
                ObjectiveFunction[] _objectives;

                int _populationcount;
                int _objectivecount;
                
                /// <summary>
                /// Copy of the slice being merged. It is sized to the population in Initialize and
                /// resized to BestRank's length when that is set.
                /// </summary>
                int[] _helper;
                int _objective;

                List<double> _minranks;
                int[] _bestrank;

                /// <summary>
                /// Shared with the caller, so every sort rewrites the caller's grid directly.
                /// </summary>
                public int[,] Ranks { get; set; }
                public int[] LexicographicalOrder { get; set; }

                public int[] BestRank
                {
                    get { return _bestrank; }
                    set
                    {
                        _bestrank = value;
                        // Resizing here means Sort and SortSpecific must not run after BestRank is
                        // set.
                        _helper = new int[value.Length];
                    }
                }

                public int Comparison { get; private set; }

                public void Initialize(IDominationRankObjectivesProvider[] population, ObjectiveFunction[] objectives)
                {
                    _population = population;
                    _populationcount = _population.Count();

                    _helper = new int[_populationcount];

                    _objectives = objectives;
                    _objectivecount = _objectives.Count();
                }



                public void SetMinRanks(List<double> minranks) { _minranks = minranks; }

                /// <summary>
                /// Objective 0 is sorted with ties broken by comparing all scores; the other
                /// objectives use SortSpecific.
                /// </summary>
                public void Sort(int objective)
                {
                    _objective = objective;
                    Comparison = 0;
                    MergeSortStandard(0, _populationcount - 1);
                }

                public void SortSpecific(int objective)
                {
                    _objective = objective;
                    Comparison = 0;
                    MergeSortSpecific(0, _populationcount - 1);
                }

                /// <summary>
                /// Sorts BestRank[low..high] by the value _minranks holds for each objective index;
                /// SetMinRanks and BestRank must both be set first.
                /// </summary>
                public void SortBest(int low, int high)
                {
                    if (low < high)
                    {
                        var middle = low + (high - low) / 2;
                        SortBest(low, middle);
                        SortBest(middle + 1, high);
                        MergeBest(low, middle, high);
                    }
                }

                void MergeSortStandard(int low, int high)
                {
                    if (low < high)
                    {
                        int middle = low + (high - low) / 2;
                        MergeSortStandard(low, middle);
                        MergeSortStandard(middle + 1, high);
                        MergeStandard(low, middle, high);
                    }
                }

                /// <summary>
                /// Standard top-down merge of two sorted halves of one Ranks column, taking the
                /// lower score first.
                /// </summary>
                void MergeStandard(int low, int middle, int high)
                {
                    int i, j;
                    for (var k = low; k <= high; k++)
                    {
                        // Copies the slice first so writing merged results into Ranks cannot
                        // overwrite entries not yet read.
                        _helper[k] = Ranks[k, _objective];
                    }

                    i = low;
                    j = middle + 1;
                    var k1 = low;

                    while (i <= middle && j <= high)
                    {
                        if (_population[_helper[i]].ObjectiveScores[_objective] < _population[_helper[j]].ObjectiveScores[_objective])
                        {
                            Comparison++;
                            Ranks[k1, _objective] = _helper[i];
                            i++;
                        }
                        else
                        {
                            if (_population[_helper[i]].ObjectiveScores[_objective] > _population[_helper[j]].ObjectiveScores[_objective])
                            {
                                Comparison += 2;
                                Ranks[k1, _objective] = _helper[j];
                                j++;
                            }
                            else
                            {
                                Comparison += 2;
                                // Equal scores in this objective fall back to comparing all scores
                                // in order, so the sort yields the full lexicographic order.
                                if (DominatesLexicographically(_helper[i], _helper[j]))
                                {
                                    Ranks[k1, _objective] = _helper[i];
                                    i++;
                                }
                                else
                                {
                                    Ranks[k1, _objective] = _helper[j];
                                    j++;
                                }
                            }
                        }
                        k1++;
                    }

                    // Only one side can have entries left, and they are already in order.
                    while (i <= middle)
                    {
                        Ranks[k1, _objective] = _helper[i];
                        k1++;
                        i++;
                    }

                    while (j <= high)
                    {
                        Ranks[k1, _objective] = _helper[j];
                        k1++;
                        j++;
                    }

                }

                void MergeSortSpecific(int low, int high)
                {
                    if (low < high)
                    {
                        int middle = low + (high - low) / 2;
                        MergeSortSpecific(low, middle);
                        MergeSortSpecific(middle + 1, high);
                        MergeSpecific(low, middle, high);
                    }
                }

                /// <summary>
                /// Same merge as MergeStandard, except that ties go to the design earlier in the
                /// lexicographic order. Positions are unique, so no two designs compare equal.
                /// </summary>
                void MergeSpecific(int low, int middle, int high)
                {
                    int i, j;
                    for (var k = low; k <= high; k++)
                    {
                        _helper[k] = Ranks[k, _objective];
                    }

                    i = low;
                    j = middle + 1;
                    var k1 = low;

                    while (i <= middle && j <= high)
                    {
                        if (_population[_helper[i]].ObjectiveScores[_objective] < _population[_helper[j]].ObjectiveScores[_objective])
                        {
                            Comparison++;
                            Ranks[k1, _objective] = _helper[i];
                            i++;
                        }
                        else
                        {
                            if (_population[_helper[i]].ObjectiveScores[_objective] > _population[_helper[j]].ObjectiveScores[_objective])
                            {
                                Comparison += 2;
                                Ranks[k1, _objective] = _helper[j];
                                j++;
                            }
                            else
                            {
                                Comparison += 2;
                                if (LexicographicalOrder[_helper[i]] < LexicographicalOrder[_helper[j]])
                                {
                                    Ranks[k1, _objective] = _helper[i];
                                    i++;
                                }
                                else
                                {
                                    Ranks[k1, _objective] = _helper[j];
                                    j++;
                                }
                            }
                        }
                        k1++;
                    }

                    while (i <= middle)
                    {
                        Ranks[k1, _objective] = _helper[i];
                        k1++;
                        i++;
                    }

                    while (j <= high)
                    {
                        Ranks[k1, _objective] = _helper[j];
                        k1++;
                        j++;
                    }
                }

                /// <summary>
                /// Merges objective indices by their _minranks value; when values are equal the
                /// right half's entry is taken first.
                /// </summary>
                void MergeBest(int low, int middle, int high)
                {
                    int i, j;
                    for (var k = low; k <= high; k++)
                    {
                        _helper[k] = BestRank[k];
                    }

                    i = low;
                    j = middle + 1;
                    var k1 = low;

                    while (i <= middle && j <= high)
                    {
                        if (_minranks[_helper[i]] < _minranks[_helper[j]])
                        {
                            BestRank[k1] = _helper[i];
                            i++;
                        }
                        else
                        {
                            BestRank[k1] = _helper[j];
                            j++;
                        }
                        k1++;
                    }

                    while (i <= middle)
                    {
                        BestRank[k1] = _helper[i];
                        k1++;
                        i++;
                    }

                    while (j <= high)
                    {
                        BestRank[k1] = _helper[j];
                        k1++;
                        j++;
                    }
                }

                /// <summary>
                /// True when p1 comes no later than p2 in lexicographic order: it decides at the
                /// first differing objective and is also true for identical scores. Example: (2,7)
                /// against (2,5) is false, so (2,5) goes first.
                /// </summary>
                bool DominatesLexicographically(int p1, int p2)
                {
                    for (var i = 0; i < _objectivecount; i++)
                    {
                        Comparison++;

                        if (_population[p1].ObjectiveScores[i] != _population[p2].ObjectiveScores[i])
                        {
                            if (_population[p1].ObjectiveScores[i] < _population[p2].ObjectiveScores[i])
                            {
                                return true;
                            }

                            return false;
                        }
                    }

                    return true;
                }
            }

            /// <summary>
            /// Singly linked list of design indices held by each rank node; insertion is always at
            /// the front.
            /// </summary>
            class LinkedList
            {
                public Node Start { get; set; }

                /// <summary>
                /// Constant-time push, so the newest design is scanned first by the dominance
                /// check.
                /// </summary>
                public void AddStart(int val)
                {
                    var node = new Node(val, Start);
                    Start = node;
                }
            }

            class Node
            {
                public int Data { get; set; }
                public Node Link { get; set; }

                public Node(int d, Node n)
                {
                    Data = d;
                    Link = n;
                }
            }

            /// <summary>
            /// A rank node of one objective's tree, holding the designs with that rank in Data.
            /// </summary>
            class BoundedBinaryTree
            {
                public BoundedBinaryTree LeftNode { get; set; }
                public BoundedBinaryTree RightNode { get; set; }
                public BoundedBinaryTree Parent { get; set; }
                /// <summary>
                /// Number of designs in this node's list plus all designs in its subtree; Rebalance
                /// relies on this to compare sides.
                /// </summary>
                public int Size { get; set; }
                /// <summary>
                /// The rank this node stands for; it is set once and does not change when the node
                /// is rotated.
                /// </summary>
                public int Rank { get; set; }
                public LinkedList Data { get; set; }
                public BoundedBinaryTree()
                {
                    Parent = null;
                    LeftNode = null;
                    RightNode = null;
                    Size = 0;
                    Rank = 0;
                    Data = null;
                }
            }
        }

        /// <summary>
        /// Signature shared by IsDominated and IsDominatedWithCost: returns 1 when y dominates x
        /// and 0 otherwise.
        /// </summary>
        delegate int IsDominatedHandler(IDominationRankObjectivesProvider x, IDominationRankObjectivesProvider y, ObjectiveFunction[] objectives);
    }
}
