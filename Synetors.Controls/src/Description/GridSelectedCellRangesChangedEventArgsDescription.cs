/*
 * Describes the arguments of a grid selected-cell-ranges-changed event with four arrays of cell
 * range descriptions: the current selection and the ranges added, removed and updated. All four
 * properties follow one pattern: store the array reference, then call MarkDirty with the C#
 * property name. That name is also the key under which the metadata class records each array as a
 * CellRange collection.
 */
using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

#region Synetors Namespaces
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public  class GridSelectedCellRangesChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSelectedCellRangesChangedEventArgs";
            }
        }

        /// <summary>
        /// Each array is null until it is assigned, and nothing in this class keeps the four arrays
        /// consistent with one another.
        /// </summary>
        private  CellRangeDescription[] _currentRanges;
        /// <summary>
        /// The ClientName value is the camel-case form of the property name, while MarkDirty
        /// receives the Pascal-case name.
        /// </summary>
        [ClientName("currentRanges")]
        public  CellRangeDescription[] CurrentRanges
        {
            get 
            { 
                return _currentRanges; 
            }
            set 
            {
                _currentRanges = value;
                MarkDirty("CurrentRanges");
            }
        }


        private  CellRangeDescription[] _addedRanges;
        [ClientName("addedRanges")]
        public  CellRangeDescription[] AddedRanges
        {
            get 
            { 
                return _addedRanges; 
            }
            set 
            {
                _addedRanges = value;
                MarkDirty("AddedRanges");
            }
        }


        private  CellRangeDescription[] _removedRanges;
        [ClientName("removedRanges")]
        public  CellRangeDescription[] RemovedRanges
        {
            get 
            { 
                return _removedRanges; 
            }
            set 
            {
                _removedRanges = value;
                MarkDirty("RemovedRanges");
            }
        }


        private  CellRangeDescription[] _updatedRanges;
        [ClientName("updatedRanges")]
        public  CellRangeDescription[] UpdatedRanges
        {
            get 
            { 
                return _updatedRanges; 
            }
            set 
            {
                _updatedRanges = value;
                MarkDirty("UpdatedRanges");
            }
        }
        #endregion //Properties
    }
}
