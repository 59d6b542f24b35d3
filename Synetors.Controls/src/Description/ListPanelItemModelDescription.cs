/*
 * Holds the state of one list panel item as a description object: a row index, a row height, a row
 * reference string, a position and three flags. Each setter stores its value and then calls
 * MarkDirty with the property's C# name. MarkDirty runs even when the assigned value equals the
 * old one. The Type string matches the name under which ListPanelItemModelDescriptionMetadata
 * registers this class's constructor and property table.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelItemModelDescription : Description
    { 

		/// <summary>
		/// Backing fields start at their defaults (0, 0.0, null, false). This class calls MarkDirty
		/// only from setters, so fields that are never assigned are never reported.
		/// </summary>
		private int  _dataRow; 
		private double  _rowHeight; 
		private string  _rowObjectRef; 
		private bool  _isModelDirty; 
		private double  _left; 
		private double  _top; 
		private bool  _isActivated; 
		private bool  _isActivationSupported; 
		private bool  _isSelected; 
       /// <summary>
       /// Virtual rather than override. It returns the key that the metadata class passes to
       /// RegisterDescriptionConstructor and Register, so these strings must stay identical.
       /// </summary>
       public virtual string Type
        {
            get
            {
                return "ListPanelItemModel";
            }
        }

        public ListPanelItemModelDescription() 
        {
			
        }
        /// <summary>
        /// ClientNameAttribute gives the camelCase name, but MarkDirty receives the PascalCase
        /// name, which is also the key in the metadata table.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dataRow")]
        public int DataRow
        {
            get
            {
                return _dataRow;
            }
            set
            {
                // The field is stored before MarkDirty runs, so the getter already returns the new
                // value during that call.
                _dataRow = value;
                MarkDirty("DataRow");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("rowHeight")]
        public double RowHeight
        {
            get
            {
                return _rowHeight;
            }
            set
            {
                _rowHeight = value;
                MarkDirty("RowHeight");
            }
        }


        /// <summary>
        /// No null or format check is made. The metadata table describes this string with a DataRef
        /// type string.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowObjectRef")]
        public string RowObjectRef
        {
            get
            {
                return _rowObjectRef;
            }
            set
            {
                _rowObjectRef = value;
                MarkDirty("RowObjectRef");
            }
        }


        /// <summary>
        /// Despite its name, this is an ordinary stored flag. Its setter stores it and reports only
        /// its own name, touching no other field.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isModelDirty")]
        public bool IsModelDirty
        {
            get
            {
                return _isModelDirty;
            }
            set
            {
                _isModelDirty = value;
                MarkDirty("IsModelDirty");
            }
        }


        /// <summary>
        /// Left and Top are stored as given, with no range check, so negative or NaN values pass
        /// through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("left")]
        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
                MarkDirty("Left");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("top")]
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
                MarkDirty("Top");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("isActivated")]
        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }
            set
            {
                _isActivated = value;
                MarkDirty("IsActivated");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("isActivationSupported")]
        public bool IsActivationSupported
        {
            get
            {
                return _isActivationSupported;
            }
            set
            {
                _isActivationSupported = value;
                MarkDirty("IsActivationSupported");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("isSelected")]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                MarkDirty("IsSelected");
            }
        }



    }
}
