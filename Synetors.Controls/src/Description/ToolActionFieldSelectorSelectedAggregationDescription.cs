/*
 * Describes one aggregation that a field selector has chosen: the field it applies to, the
 * operand, and a name for the result. Setters store the value and call MarkDirty with the C#
 * property name. ToolActionFieldSelectorDescription holds arrays of these in SelectedAggregations.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionFieldSelectorSelectedAggregationDescription : Description
    {
        /// <summary>
        /// All three fields start as null, and the class requires none of them, so a partly filled
        /// entry is accepted.
        /// </summary>
        private string _field;
private string _aggregationOperand;
private string _aggregationName;
public virtual string Type
{
    get
    {
        return "ToolActionFieldSelectorSelectedAggregation";
    }
}
        public ToolActionFieldSelectorSelectedAggregationDescription() : base()
        {
        }
        #region Field

        [ClientName("field")]
public string Field
        {
            get
            {
                return this._field;
            }
            set
            {
               this. _field = value;
               
                MarkDirty("Field");
            }
        }
        #endregion
        #region AggregationOperand

        [ClientName("aggregationOperand")]
public string AggregationOperand
        {
            get
            {
                return this._aggregationOperand;
            }
            set
            {
               // Stored as a plain string; the six allowed operand names appear only in the
               // metadata and match those of the offered aggregation type.
               this. _aggregationOperand = value;
               
                MarkDirty("AggregationOperand");
            }
        }
        #endregion
        #region AggregationName

        [ClientName("aggregationName")]
public string AggregationName
        {
            get
            {
                return this._aggregationName;
            }
            set
            {
               this. _aggregationName = value;
               
                MarkDirty("AggregationName");
            }
        }
        #endregion
        [DontObfuscate]
private static bool __marshalByValue = true;

        /// <summary>
        /// Holds the same text that the Type property returns.
        /// </summary>
        [DontObfuscate]
private static string __marshalByValueAlias = "ToolActionFieldSelectorSelectedAggregation";
    }
}
