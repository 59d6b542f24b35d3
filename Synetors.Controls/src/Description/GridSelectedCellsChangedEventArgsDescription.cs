/*
 * Describes the arguments of a grid selected-cells-changed event with three arrays of cell key
 * descriptions: the current cells and those added and removed. Each setter keeps the given array
 * reference and calls MarkDirty with the property's C# name. The metadata class lists the same
 * three names as CellKey collections and registers the type under the name Type returns.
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
    public  class GridSelectedCellsChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSelectedCellsChangedEventArgs";
            }
        }

        private  CellKeyDescription[] _currentCells;
        [ClientName("currentCells")]
        public  CellKeyDescription[] CurrentCells
        {
            get 
            { 
                return _currentCells; 
            }
            set 
            {
                _currentCells = value;
                // The string passed here is the same text as the "CurrentCells" key in the
                // metadata dictionary, so both carry the C# name rather than the client name.
                MarkDirty("CurrentCells");
            }
        }


        private  CellKeyDescription[] _addedCells;
        [ClientName("addedCells")]
        public  CellKeyDescription[] AddedCells
        {
            get 
            { 
                return _addedCells; 
            }
            set 
            {
                _addedCells = value;
                MarkDirty("AddedCells");
            }
        }


        private  CellKeyDescription[] _removedCells;
        [ClientName("removedCells")]
        public  CellKeyDescription[] RemovedCells
        {
            get 
            { 
                return _removedCells; 
            }
            set 
            {
                _removedCells = value;
                MarkDirty("RemovedCells");
            }
        }
        #endregion //Properties
    }
}
