/*
 * Describes the info form of a field selector tool action. It holds a data source reference, a
 * field type, update and single-selection flags, and string references to aggregations, rules and
 * selected aggregations instead of the arrays that the non-info selector holds. Each setter stores
 * its value and then passes the C# property name to MarkDirty. The Type key, the alias field and
 * the metadata registration all use ToolActionFieldSelectorInfo.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionFieldSelectorInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Reference fields start as null and both flags start as false; the getters return the
        /// stored value with no fallback.
        /// </summary>
        private string _dataSourceRef;
private string _fieldType;
private bool _updateDataSource;
private bool _singleSelection;
private string _aggregationsRef;
private string _rulesRef;
private string _selectedAggregationsRef;
public override string Type
{
    get
    {
        return "ToolActionFieldSelectorInfo";
    }
}
        public ToolActionFieldSelectorInfoDescription() : base()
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
        #region FieldType

        [ClientName("fieldType")]
public string FieldType
        {
            get
            {
                return this._fieldType;
            }
            set
            {
               // FieldType accepts any string, because the Label and Value names exist only in the
               // metadata table.
               this. _fieldType = value;
               
                MarkDirty("FieldType");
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
        #region SingleSelection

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
        #region AggregationsRef

        /// <summary>
        /// AggregationsRef and SelectedAggregationsRef are separate strings; setting one changes
        /// neither the other's value nor its dirty mark.
        /// </summary>
        [ClientName("aggregationsRef")]
public string AggregationsRef
        {
            get
            {
                return this._aggregationsRef;
            }
            set
            {
               this. _aggregationsRef = value;
               
                MarkDirty("AggregationsRef");
            }
        }
        #endregion
        #region RulesRef

        [ClientName("rulesRef")]
public string RulesRef
        {
            get
            {
                return this._rulesRef;
            }
            set
            {
               // RulesRef has no counterpart in the non-info selector description.
               this. _rulesRef = value;
               
                MarkDirty("RulesRef");
            }
        }
        #endregion
        #region SelectedAggregationsRef

        [ClientName("selectedAggregationsRef")]
public string SelectedAggregationsRef
        {
            get
            {
                return this._selectedAggregationsRef;
            }
            set
            {
               this. _selectedAggregationsRef = value;
               
                MarkDirty("SelectedAggregationsRef");
            }
        }
        #endregion
        [DontObfuscate]
private static bool __marshalByValue = true;

        /// <summary>
        /// Holds the same text that the Type property returns.
        /// </summary>
        [DontObfuscate]
private static string __marshalByValueAlias = "ToolActionFieldSelectorInfo";
    }
}
