/*
 * Describes one aggregation that a field selector tool action offers: a display label and an
 * operand name, each stored by its setter and reported to MarkDirty. Arrays of this type fill the
 * Aggregations property of ToolActionFieldSelectorDescription.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionFieldSelectorAggregationDescription : Description
    {
        private string _label;
private string _operand;
/// <summary>
/// Returns ToolActionFieldSelectorAggregation, the same key used by the metadata registration and
/// by the alias field.
/// </summary>
public virtual string Type
{
    get
    {
        return "ToolActionFieldSelectorAggregation";
    }
}
        public ToolActionFieldSelectorAggregationDescription() : base()
        {
        }
        #region Label

        [ClientName("label")]
public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
               this. _label = value;
               
                MarkDirty("Label");
            }
        }
        #endregion
        #region Operand

        [ClientName("operand")]
public string Operand
        {
            get
            {
                return this._operand;
            }
            set
            {
               // Operand is stored as a plain string, because the operand names are listed only in
               // the metadata.
               this. _operand = value;
               
                MarkDirty("Operand");
            }
        }
        #endregion
        [DontObfuscate]
private static bool __marshalByValue = true;

        [DontObfuscate]
private static string __marshalByValueAlias = "ToolActionFieldSelectorAggregation";
    }
}
