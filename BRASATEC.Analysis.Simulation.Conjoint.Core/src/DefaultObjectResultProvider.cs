/*
 * Stores objective results in a thread-safe dictionary keyed by string arrays. Keys are matched by
 * the supplied StringArrayComparer instead of the default reference equality of arrays.
 */
using BRASATEC.Extensions.Comparers;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;



namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class DefaultObjectResultProvider : ConcurrentDictionary<string[], ObjectivesResultItem>, IObjectiveResultProvider
    {
        public DefaultObjectResultProvider() : base(new StringArrayComparer()) { }

        public DefaultObjectResultProvider(int capacity) : base(Environment.ProcessorCount, capacity, new StringArrayComparer()) { }

        internal DefaultObjectResultProvider(IDictionary<string[], ObjectivesResultItem> dic) : base(dic, new StringArrayComparer()) { }

        #region IObjectiveResultProvider Members

        /// <summary>
        /// Assigning through the indexer means a key that is already present is overwritten instead
        /// of raising an error.
        /// </summary>
        public void Add(string[] key, ObjectivesResultItem value)
        {
            this[key] = value;
        }

        #endregion
    }
}
