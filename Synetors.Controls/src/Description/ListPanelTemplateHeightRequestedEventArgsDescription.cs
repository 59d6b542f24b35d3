/*
 * Describes a request for a list panel template's height: a data row index, a data item reference
 * string and a height value. Each setter stores its value and calls MarkDirty with the property's
 * C# name. The width-request description has the same shape, with Width in place of Height.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelTemplateHeightRequestedEventArgsDescription : Description
    { 

		/// <summary>
		/// DataRow is a plain int with no lower bound checked, so negative row indexes are stored
		/// as given.
		/// </summary>
		private int  _dataRow; 
		private string  _dataItemRef; 
		/// <summary>
		/// Height starts at 0.0 and is stored without range checks, so negative or NaN values pass
		/// through unchanged.
		/// </summary>
		private double  _height; 
       public virtual string Type
        {
            get
            {
                return "ListPanelTemplateHeightRequestedEventArgs";
            }
        }

        public ListPanelTemplateHeightRequestedEventArgsDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("dataRow")]
        public int DataRow
        {
            get
            {
                return _dataRow;
            }
            set
            {
                _dataRow = value;
                MarkDirty("DataRow");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("dataItemRef")]
        public string DataItemRef
        {
            get
            {
                return _dataItemRef;
            }
            set
            {
                _dataItemRef = value;
                MarkDirty("DataItemRef");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("height")]
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                MarkDirty("Height");
            }
        }



    }
}
