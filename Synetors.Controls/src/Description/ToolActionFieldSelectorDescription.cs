/*
 * Describes a field selector tool action with string references to a data source and a legend
 * target, a field type, selection and update flags, and two arrays holding the offered
 * aggregations and the chosen ones. Each setter stores the value and then calls MarkDirty with the
 * C# property name. The array elements are aggregation and selected-aggregation descriptions,
 * which mark their own property changes separately.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionFieldSelectorDescription : ToolActionDescription
    {
        /// <summary>
        /// References and arrays start as null and the flags start as false until they are set.
        /// </summary>
        private string _dataSourceRef;
private string _legendTargetRef;
private string _fieldType;
private bool _singleSelection;
private ToolActionFieldSelectorAggregationDescription[] _aggregations;
private bool _updateDataSource;
private ToolActionFieldSelectorSelectedAggregationDescription[] _selectedAggregations;
public override string Type
{
    get
    {
        return "ToolActionFieldSelector";
    }
}
        public ToolActionFieldSelectorDescription() : base()
        {
        }
        #region DataSourceRef

        [ClientName("dataSourceRef")]
public string DataSourceRef
        {
            get
            {
                return this._dataSourceRef;
            }
            set
            {
               this. _dataSourceRef = value;
               
                MarkDirty("DataSourceRef");
            }
        }
        #endregion
        #region LegendTargetRef

        [ClientName("legendTargetRef")]
public string LegendTargetRef
        {
            get
            {
                return this._legendTargetRef;
            }
            set
            {
               this. _legendTargetRef = value;
               
                MarkDirty("LegendTargetRef");
            }
        }
        #endregion
        #region FieldType

        /// <summary>
        /// FieldType is a free string here; the metadata lists Label and Value as its names, and
        /// this setter does not check against them.
        /// </summary>
        [ClientName("fieldType")]
public string FieldType
        {
            get
            {
                return this._fieldType;
            }
            set
            {
               this. _fieldType = value;
               
                MarkDirty("FieldType");
            }
        }
        #endregion
        #region SingleSelection

        /// <summary>
        /// Stored as given; setting it to true does not trim SelectedAggregations.
        /// </summary>
        [ClientName("singleSelection")]
public bool SingleSelection
        {
            get
            {
                return this._singleSelection;
            }
            set
            {
               this. _singleSelection = value;
               
                MarkDirty("SingleSelection");
            }
        }
        #endregion
        #region Aggregations

        /// <summary>
        /// The setter keeps the array it is given, so changing an element or replacing an entry in
        /// place does not pass through here and does not mark Aggregations dirty. Assign a new
        /// array to have the change marked.
        /// </summary>
        [ClientName("aggregations")]
public ToolActionFieldSelectorAggregationDescription[] Aggregations
        {
            get
            {
                return this._aggregations;
            }
            set
            {
               this. _aggregations = value;
               
                MarkDirty("Aggregations");
            }
        }
        #endregion
        #region UpdateDataSource

        [ClientName("updateDataSource")]
public bool UpdateDataSource
        {
            get
            {
                return this._updateDataSource;
            }
            set
            {
               this. _updateDataSource = value;
               
                MarkDirty("UpdateDataSource");
            }
        }
        #endregion
        #region SelectedAggregations

        /// <summary>
        /// The same rule as Aggregations applies: only assigning a whole array marks
        /// SelectedAggregations dirty. Null is accepted and stored.
        /// </summary>
        [ClientName("selectedAggregations")]
public ToolActionFieldSelectorSelectedAggregationDescription[] SelectedAggregations
        {
            get
            {
                return this._selectedAggregations;
            }
            set
            {
               this. _selectedAggregations = value;
               
                MarkDirty("SelectedAggregations");
            }
        }
        #endregion        
    }
}
