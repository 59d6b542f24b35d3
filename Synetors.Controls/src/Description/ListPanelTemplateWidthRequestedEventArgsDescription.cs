/*
 * Describes a request for a list panel template's width: a data row index, a data item reference
 * string and a width value. Each setter stores its value and calls MarkDirty with the property's
 * C# name. The shape mirrors the height-request description, with Width in place of Height.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelTemplateWidthRequestedEventArgsDescription : Description
    { 

		private int  _dataRow; 
		private string  _dataItemRef; 
		/// <summary>
		/// Width starts at 0.0 and is stored as given, with no check for negative or NaN values.
		/// </summary>
		private double  _width; 
       public virtual string Type
        {
            get
            {
                return "ListPanelTemplateWidthRequestedEventArgs";
            }
        }

        public ListPanelTemplateWidthRequestedEventArgsDescription() 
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


        [System.Runtime.CompilerServices.ClientNameAttribute("width")]
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                MarkDirty("Width");
            }
        }



    }
}
