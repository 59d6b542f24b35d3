/*
 * Carries the details of one tool action event: the action's id and type, a modified flag, and a
 * value held in one of several typed slots (bool, double, date, string, or a string reference).
 * Each setter stores its value and then passes the property's C# name to MarkDirty. Nothing in the
 * class ties ActionType to the slot that holds the value, so any combination of slots can be set
 * at the same time.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionEventDetailDescription : Description
    {
        /// <summary>
        /// Value-type fields take their defaults when never set: false for the bools, 0 for
        /// NumberValue and DateTime.MinValue for DateTimeValue. From the value alone, an unset slot
        /// cannot be told apart from a real false, zero or minimum date.
        /// </summary>
        private string _actionId;
private string _actionType;
private bool _isModified;
private bool _boolValue;
private double _numberValue;
private DateTime _dateTimeValue;
private string _untypedValueRef;
private string _stringValue;
/// <summary>
/// Declared virtual so that subclasses can supply their own key; the string returned here matches
/// the key that the metadata class registers.
/// </summary>
public virtual string Type
{
    get
    {
        return "ToolActionEventDetail";
    }
}
        public ToolActionEventDetailDescription() : base()
        {
        }
        #region ActionId

        [ClientName("actionId")]
public string ActionId
        {
            get
            {
                return this._actionId;
            }
            set
            {
               this. _actionId = value;
               
                MarkDirty("ActionId");
            }
        }
        #endregion
        #region ActionType

        [ClientName("actionType")]
public string ActionType
        {
            get
            {
                return this._actionType;
            }
            set
            {
               // Accepts any string, because the allowed action type names are listed only in the
               // metadata table and this setter does not check against them.
               this. _actionType = value;
               
                MarkDirty("ActionType");
            }
        }
        #endregion
        #region IsModified

        [ClientName("isModified")]
public bool IsModified
        {
            get
            {
                return this._isModified;
            }
            set
            {
               // IsModified is a plain flag set by the caller; assigning another value slot does
               // not change it.
               this. _isModified = value;
               
                MarkDirty("IsModified");
            }
        }
        #endregion
        #region BoolValue

        [ClientName("boolValue")]
public bool BoolValue
        {
            get
            {
                return this._boolValue;
            }
            set
            {
               this. _boolValue = value;
               
                MarkDirty("BoolValue");
            }
        }
        #endregion
        #region NumberValue

        [ClientName("numberValue")]
public double NumberValue
        {
            get
            {
                return this._numberValue;
            }
            set
            {
               // Any double is stored, including NaN and the infinities, since no range is
               // enforced.
               this. _numberValue = value;
               
                MarkDirty("NumberValue");
            }
        }
        #endregion
        #region DateTimeValue

        [ClientName("dateTimeValue")]
public DateTime DateTimeValue
        {
            get
            {
                return this._dateTimeValue;
            }
            set
            {
               this. _dateTimeValue = value;
               
                MarkDirty("DateTimeValue");
            }
        }
        #endregion
        #region UntypedValueRef

        [ClientName("untypedValueRef")]
public string UntypedValueRef
        {
            get
            {
                return this._untypedValueRef;
            }
            set
            {
               this. _untypedValueRef = value;
               
                MarkDirty("UntypedValueRef");
            }
        }
        #endregion
        #region StringValue

        [ClientName("stringValue")]
public string StringValue
        {
            get
            {
                return this._stringValue;
            }
            set
            {
               this. _stringValue = value;
               
                MarkDirty("StringValue");
            }
        }
        #endregion        
    }
}
