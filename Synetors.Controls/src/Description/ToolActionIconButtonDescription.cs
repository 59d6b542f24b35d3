/*
 * Describes an icon button tool action with a tooltip delay, padding on four sides, and a
 * popup-opening reference. The delay and each padding side come as a pair of a set value and an
 * actual value held in separate fields. Each setter stores only its own field and reports its C#
 * property name to MarkDirty. No setter here derives an actual value from its set value or checks
 * a range.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionIconButtonDescription : ToolActionDescription
    {
        /// <summary>
        /// TooltipDelay is an int that stays 0 when never set; negative values are stored
        /// unchanged.
        /// </summary>
        private int _tooltipDelay;
/// <summary>
/// ActualTooltipDelay is independent: assigning TooltipDelay leaves it untouched, so a caller that
/// wants the two to agree must set both.
/// </summary>
private int _actualTooltipDelay;
/// <summary>
/// Padding values are doubles that default to 0 and are stored as given, including negative values
/// and NaN.
/// </summary>
private double _contentPaddingLeft;
private double _actualContentPaddingLeft;
private double _contentPaddingTop;
private double _actualContentPaddingTop;
private double _contentPaddingRight;
private double _actualContentPaddingRight;
private double _contentPaddingBottom;
private double _actualContentPaddingBottom;
/// <summary>
/// Backing field for PopupOpeningRef; its name lacks the Ref suffix, so search for the property
/// name, not the field name.
/// </summary>
private string _popupOpening;
public override string Type
{
    get
    {
        return "ToolActionIconButton";
    }
}
        public ToolActionIconButtonDescription() : base()
        {
        }
        #region TooltipDelay

        /// <summary>
        /// The client name is the camel-case form, while MarkDirty receives the Pascal-case C#
        /// name.
        /// </summary>
        [ClientName("tooltipDelay")]
public int TooltipDelay
        {
            get
            {
                return this._tooltipDelay;
            }
            set
            {
               this. _tooltipDelay = value;
               
                MarkDirty("TooltipDelay");
            }
        }
        #endregion
        #region ActualTooltipDelay

        [ClientName("actualTooltipDelay")]
public int ActualTooltipDelay
        {
            get
            {
                return this._actualTooltipDelay;
            }
            set
            {
               this. _actualTooltipDelay = value;
               
                MarkDirty("ActualTooltipDelay");
            }
        }
        #endregion
        #region ContentPaddingLeft

        /// <summary>
        /// Each side has its own property and dirty key, and there is no combined padding value to
        /// keep in step with them.
        /// </summary>
        [ClientName("contentPaddingLeft")]
public double ContentPaddingLeft
        {
            get
            {
                return this._contentPaddingLeft;
            }
            set
            {
               this. _contentPaddingLeft = value;
               
                MarkDirty("ContentPaddingLeft");
            }
        }
        #endregion
        #region ActualContentPaddingLeft

        /// <summary>
        /// Setting ActualContentPaddingLeft marks only ActualContentPaddingLeft dirty, not
        /// ContentPaddingLeft; the same holds for the top, right and bottom pairs.
        /// </summary>
        [ClientName("actualContentPaddingLeft")]
public double ActualContentPaddingLeft
        {
            get
            {
                return this._actualContentPaddingLeft;
            }
            set
            {
               this. _actualContentPaddingLeft = value;
               
                MarkDirty("ActualContentPaddingLeft");
            }
        }
        #endregion
        #region ContentPaddingTop

        [ClientName("contentPaddingTop")]
public double ContentPaddingTop
        {
            get
            {
                return this._contentPaddingTop;
            }
            set
            {
               this. _contentPaddingTop = value;
               
                MarkDirty("ContentPaddingTop");
            }
        }
        #endregion
        #region ActualContentPaddingTop

        [ClientName("actualContentPaddingTop")]
public double ActualContentPaddingTop
        {
            get
            {
                return this._actualContentPaddingTop;
            }
            set
            {
               this. _actualContentPaddingTop = value;
               
                MarkDirty("ActualContentPaddingTop");
            }
        }
        #endregion
        #region ContentPaddingRight

        [ClientName("contentPaddingRight")]
public double ContentPaddingRight
        {
            get
            {
                return this._contentPaddingRight;
            }
            set
            {
               this. _contentPaddingRight = value;
               
                MarkDirty("ContentPaddingRight");
            }
        }
        #endregion
        #region ActualContentPaddingRight

        [ClientName("actualContentPaddingRight")]
public double ActualContentPaddingRight
        {
            get
            {
                return this._actualContentPaddingRight;
            }
            set
            {
               this. _actualContentPaddingRight = value;
               
                MarkDirty("ActualContentPaddingRight");
            }
        }
        #endregion
        #region ContentPaddingBottom

        [ClientName("contentPaddingBottom")]
public double ContentPaddingBottom
        {
            get
            {
                return this._contentPaddingBottom;
            }
            set
            {
               this. _contentPaddingBottom = value;
               
                MarkDirty("ContentPaddingBottom");
            }
        }
        #endregion
        #region ActualContentPaddingBottom

        [ClientName("actualContentPaddingBottom")]
public double ActualContentPaddingBottom
        {
            get
            {
                return this._actualContentPaddingBottom;
            }
            set
            {
               this. _actualContentPaddingBottom = value;
               
                MarkDirty("ActualContentPaddingBottom");
            }
        }
        #endregion
        #region PopupOpeningRef

        /// <summary>
        /// Unlike the other properties in this class, it also carries the NativeProperty attribute.
        /// </summary>
        [ClientName("popupOpeningRef")]
        [NativeProperty]
public string PopupOpeningRef
        {
            get
            {
                return this._popupOpening;
            }
            set
            {
               this. _popupOpening = value;
               
                // The dirty key is PopupOpeningRef, which matches the property rather than the
                // backing field.
                MarkDirty("PopupOpeningRef");
            }
        }
        #endregion        
    }
}
