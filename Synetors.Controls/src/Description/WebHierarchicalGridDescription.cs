/*
 * Describes a hierarchical grid, adding child layouts, an id, a data reference, a total item count
 * and an expand-children flag to the base directive. Each setter stores the value and calls
 * MarkDirty with the property name, which matches the key that
 * WebHierarchicalGridDescriptionMetadata fills for it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebHierarchicalGridDescription
        : WebHierarchicalGridBaseDirectiveDescription
    {
        /// <summary>
        /// This overrides the base directive's WebHierarchicalGridBaseDirective string with
        /// WebHierarchicalGrid.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebHierarchicalGrid";
            }
        }

        public WebHierarchicalGridDescription() { }

        /// <summary>
        /// Only assigning a new array marks ChildLayoutList dirty. Changes to the entries of an
        /// array already assigned are not tracked.
        /// </summary>
        [ClientName("childLayoutList")]
        public WebRowIslandDescription[] ChildLayoutList
        {
            get
            {
                return _childLayoutList;
            }
            set
            {
                _childLayoutList = value;
                MarkDirty("ChildLayoutList");
            }
        }

        WebRowIslandDescription[] _childLayoutList;

        [ClientName("id")]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                MarkDirty("Id");
            }
        }

        string _id;

        [ClientName("dataRef")]
        public string DataRef
        {
            get
            {
                return _dataRef;
            }
            set
            {
                _dataRef = value;
                MarkDirty("DataRef");
            }
        }

        string _dataRef;

        /// <summary>
        /// The value is kept as a double and is not checked. Negative, fractional or NaN values are
        /// stored as given.
        /// </summary>
        [ClientName("totalItemCount")]
        public double TotalItemCount
        {
            get
            {
                return _totalItemCount;
            }
            set
            {
                _totalItemCount = value;
                MarkDirty("TotalItemCount");
            }
        }

        double _totalItemCount;

        [ClientName("expandChildren")]
        public bool ExpandChildren
        {
            get
            {
                return _expandChildren;
            }
            set
            {
                _expandChildren = value;
                MarkDirty("ExpandChildren");
            }
        }
        bool _expandChildren;
    }
}
