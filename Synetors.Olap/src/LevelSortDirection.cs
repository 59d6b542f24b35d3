/*
 * Holds one level's sort settings, keyed by the level's unique name, with SortBehavior starting as
 * System on construction.
 */
using System.ComponentModel;

namespace Synetors.Olap
{
    public class LevelSortDirection
    {
        public LevelSortDirection()
        {
            this.SortBehavior = LevelSortBehavior.System;
        }

        public string LevelUniqueName { get; set; }

        public ListSortDirection SortDirection { get; set; }

        public LevelSortBehavior SortBehavior { get; set; }
    }
}
