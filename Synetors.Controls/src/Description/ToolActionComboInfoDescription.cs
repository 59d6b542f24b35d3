/*
 * Describes a combo tool action's info object as a set of four settable strings: a data source
 * reference, a display path, a value path and a selected values reference. Each setter stores its
 * value and then passes the property's C# name to MarkDirty from the base class. The Type string,
 * the alias field and the metadata registration all use the same ToolActionComboInfo key.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public class ToolActionComboInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Backing fields start as null, and the getters return them with no fallback, so an unset
        /// reference reads as null.
        /// </summary>
        private string _dataSourceRef;
private string _displayMemberPath;
private string _valueMemberPath;
private string _selectedValuesRef;
/// <summary>
/// Returns the fixed key ToolActionComboInfo, which the metadata Register call and the alias field
/// also use, so keep all three identical.
/// </summary>
public override string Type
{
    get
    {
        return "ToolActionComboInfo";
    }
}
        public ToolActionComboInfoDescription() : base()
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
               
                // MarkDirty runs on every assignment, even when the new value equals the old one,
                // and it receives the Pascal-case C# property name rather than the camel-case
                // client name.
                MarkDirty("DataSourceRef");
            }
        }
        #endregion
        #region DisplayMemberPath

        [ClientName("displayMemberPath")]
public string DisplayMemberPath
        {
            get
            {
                return this._displayMemberPath;
            }
            set
            {
               this. _displayMemberPath = value;
               
                MarkDirty("DisplayMemberPath");
            }
        }
        #endregion
        #region ValueMemberPath

        [ClientName("valueMemberPath")]
public string ValueMemberPath
        {
            get
            {
                return this._valueMemberPath;
            }
            set
            {
               this. _valueMemberPath = value;
               
                MarkDirty("ValueMemberPath");
            }
        }
        #endregion
        #region SelectedValuesRef

        [ClientName("selectedValuesRef")]
public string SelectedValuesRef
        {
            get
            {
                return this._selectedValuesRef;
            }
            set
            {
               this. _selectedValuesRef = value;
               
                MarkDirty("SelectedValuesRef");
            }
        }
        #endregion
        [DontObfuscate]
private static bool __marshalByValue = true;

        /// <summary>
        /// Holds the same ToolActionComboInfo text that the Type property returns.
        /// </summary>
        [DontObfuscate]
private static string __marshalByValueAlias = "ToolActionComboInfo";
    }
}
