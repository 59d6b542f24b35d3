/*
 * Describes the arguments of a tool-action-performed event: an aggregate flag, a single event
 * detail and a collection of details. The three setters are independent, and each stores its value
 * and marks its own key dirty. Nothing here keeps IsAggregate consistent with which of Detail or
 * DetailCollection is set.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionPerformedEventArgsDescription : Description
    {
        private Boolean _isAggregate = false;
        /// <summary>
        /// Both detail fields start null. The array setter stores the reference, so later in-place
        /// changes to its elements are not marked.
        /// </summary>
        private ToolActionEventDetailDescription _detail= null;
        private ToolActionEventDetailDescription[] _detailCollection= null;
        /// <summary>
        /// Virtual so a derived event-args description can report another name.
        /// </summary>
        public virtual String Type
        { 
            get
            {
                return "ToolActionPerformedEventArgs";
            }
        }

        public ToolActionPerformedEventArgsDescription() { }

        [ClientNameAttribute("isAggregate")]
        public Boolean IsAggregate
        {
            get
            {
                return _isAggregate;
            }
            set
            {
                _isAggregate = value;
                MarkDirty("IsAggregate");
            }
        }
        [ClientNameAttribute("detail")]
        public ToolActionEventDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                MarkDirty("Detail");
            }
        }
        [ClientNameAttribute("detailCollection")]
        public ToolActionEventDetailDescription[] DetailCollection
        {
            get
            {
                return _detailCollection;
            }
            set
            {
                _detailCollection = value;
                MarkDirty("DetailCollection");
            }
        }
    }
}
