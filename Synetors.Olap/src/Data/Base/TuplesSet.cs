/*
 * Pairs a read-only tuple collection with a member collection held as ExceptMembers; the
 * constructor stores both as given.
 */
using System.Collections.ObjectModel;

namespace Synetors.Olap.Data.Base
{
    public class TuplesSet : ITuplesSet
    {
        public TuplesSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers)
        {
            this.Tuples = tuples;
            this.ExceptMembers = exceptMembers;
        }

        public ReadOnlyCollection<ITuple> Tuples { get; private set; }

        public OlapElementCollection<IMember> ExceptMembers { get; private set; }
    }

}
