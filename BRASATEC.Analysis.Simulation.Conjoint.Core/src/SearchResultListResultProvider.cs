/*
 * Exposes a SearchResultList as a read-only IObjectiveResultProvider. Lookups and existence checks
 * pass the three-part key straight to the list, which matches key[1] to an item ID and reads that
 * item's option results with key[0] and key[2].
 */
using System;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class SearchResultListResultProvider : IObjectiveResultProvider
    {
        internal SearchResultList ResultList { get; private set; }

        public SearchResultListResultProvider(SearchResultList list)
        {
            ResultList = list;
        }

        #region IObjectiveResultProvider Members
        public ObjectivesResultItem this[params string[] key]
        {
            get
            {
                return ResultList[key];
            }
            // Writes are not supported: the setter and Add both throw NotImplementedException.
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Add(string[] key, ObjectivesResultItem value)
        {
            throw new NotImplementedException();
        }

        public bool ContainsKey(params string[] key)
        {
            return ResultList.ContainsObjectivesResultItem(key);
        }
        #endregion
    }
}
