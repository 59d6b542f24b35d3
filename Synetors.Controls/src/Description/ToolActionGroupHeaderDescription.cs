/*
 * Describes a group header tool action that has two color strings, a set one and an actual one.
 * Each setter stores its value and calls MarkDirty with the C# property name. The two values live
 * in separate fields, and setting one never changes the other.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionGroupHeaderDescription : ToolActionDescription
    {
        /// <summary>
        /// Both fields start as null. The metadata tags them as Brush, but here they are stored as
        /// plain strings.
        /// </summary>
        private string _actualBackIconColor;
private string _backIconColor;
public override string Type
{
    get
    {
        return "ToolActionGroupHeader";
    }
}
        public ToolActionGroupHeaderDescription() : base()
        {
        }
        #region ActualBackIconColor

        [ClientName("actualBackIconColor")]
public string ActualBackIconColor
        {
            get
            {
                return this._actualBackIconColor;
            }
            set
            {
               this. _actualBackIconColor = value;
               
                MarkDirty("ActualBackIconColor");
            }
        }
        #endregion
        #region BackIconColor

        [ClientName("backIconColor")]
public string BackIconColor
        {
            get
            {
                return this._backIconColor;
            }
            set
            {
               this. _backIconColor = value;
               
                MarkDirty("BackIconColor");
            }
        }
        #endregion        
    }
}
