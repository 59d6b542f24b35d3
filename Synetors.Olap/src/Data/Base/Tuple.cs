/*
 * Represents a tuple as an ordered list of members and exposes it to the position resolver as a
 * position whose items are those members. The explicit interface implementations keep this
 * position view reachable only through IPosition.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Core;

namespace Synetors.Olap.Data.Base
{
    public class Tuple : ITuple, IPosition<string, object>
    {
        static Tuple emptyTuple = new Tuple(new OlapElementCollection<IMember>(new List<IMember> { Member.Empty }));

        public Tuple(OlapElementCollection<IMember> members)
        {
            this.Members = members;
        }

        public static Tuple Empty
        {
            get
            {
                return emptyTuple;
            }
        }
        public OlapElementCollection<IMember> Members { get; private set; }

        public bool IsTotal { get; set; }

        public override string ToString()
        {
            // Captions are joined with ':' and the trailing separator is removed, so captions X
            // and Y give "X:Y".
            string finalString = string.Empty;
            foreach (IMember member in this.Members)
                finalString += member.Caption + ":";
            return finalString.Remove(finalString.Length - 1);
        }

        IEnumerable<IPositionItem<string, object>> IPosition<string, object>.GetItems()
        {
            foreach (IMember member in this.Members)
                yield return member as IPositionItem<string, object>;
        }

        int IPosition<string, object>.ItemsCount
        {
            get { return this.Members.Count; }
        }

        int IPosition<string, object>.IndexOf(IPositionItem<string, object> tupleItem)
        {
            IMember m = tupleItem as IMember;

            if (m == null)
                return -1;

            return this.Members.IndexOf(m);
        }

        IPositionItem<string, object> IPosition<string, object>.this[int itemIndex]
        {
            // A member that is not a position item yields null.
            get { return this.Members[itemIndex] as IPositionItem<string, object>; }
        }

        bool IPosition<string, object>.IsEmpty
        {
            // Emptiness means reference identity with the shared Empty instance, so another tuple
            // built from Member.Empty is not empty.
            get { return this == Empty; }
        }
    }

}
