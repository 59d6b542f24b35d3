/*
 * Describes the update of one list panel template item: the item's model description, a content
 * reference string and the available width. Setters store the value and call MarkDirty with the
 * property name. Model holds a whole ListPanelItemModelDescription, whose own setters report
 * changes through that object's MarkDirty.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelTemplateItemUpdatingEventArgsDescription : Description
    { 

		/// <summary>
		/// Held by reference. Changing a property on the model calls the model's MarkDirty, not
		/// this object's; only assigning a new model marks Model here.
		/// </summary>
		private ListPanelItemModelDescription  _model; 
		private string  _contentRef; 
		/// <summary>
		/// Stored without range checks, so zero or negative widths pass through.
		/// </summary>
		private double  _availableWidth; 
       public virtual string Type
        {
            get
            {
                return "ListPanelTemplateItemUpdatingEventArgs";
            }
        }

        public ListPanelTemplateItemUpdatingEventArgsDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("model")]
        public ListPanelItemModelDescription Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                MarkDirty("Model");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("contentRef")]
        public string ContentRef
        {
            get
            {
                return _contentRef;
            }
            set
            {
                _contentRef = value;
                MarkDirty("ContentRef");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("availableWidth")]
        public double AvailableWidth
        {
            get
            {
                return _availableWidth;
            }
            set
            {
                _availableWidth = value;
                MarkDirty("AvailableWidth");
            }
        }



    }
}
