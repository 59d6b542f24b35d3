using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class HighlightingInfoDescription : Description
    {
        /// <summary>
        /// The name returned here is the key under which the metadata class registers this
        /// description's constructor and property map, so the two strings must stay identical.
        /// </summary>
        public virtual string Type { get { return "HighlightingInfo"; } }

        #region Regular Properties

        

        
        private int _startIndex;
        /// <summary>
        /// Gets or sets the StartIndex at which the HighlightingInfo is initialized.
        /// </summary>
        [ClientName("startIndex")]
        public int StartIndex
        {
            // Like every setter in this class, the setter below calls MarkDirty with the exact
            // property name every time, even when the value is unchanged, so a repeated assignment
            // still counts as a change.
            get { return _startIndex; }
            set
            {
                _startIndex = value;
                MarkDirty("StartIndex");
            }
        }


        
        private int _endIndex;
        /// <summary>
        /// Gets or sets the EndIndex at which the HighlightingInfo is initialized.
        /// </summary>
        [ClientName("endIndex")]
        public int EndIndex
        {
            get { return _endIndex; }
            set
            {
                _endIndex = value;
                MarkDirty("EndIndex");
            }
        }


        
        /// <summary>
        /// Held as a string rather than an enum, so any text is accepted here; the metadata lists
        /// Outward, Inward and Static as the allowed names.
        /// </summary>
        private string _state;
        /// <summary>
        /// Gets or sets the State of the HighlightingInfo, i.e. desired HighlightingState.
        /// </summary>
        [ClientName("state")]
        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                MarkDirty("State");
            }
        }


        
        /// <summary>
        /// Declared as Number:double in the metadata; no range is enforced here.
        /// </summary>
        private double _progress;
        /// <summary>
        /// Gets the Progress of the HighlightingInfo's State.
        /// </summary>
        [ClientName("progress")]
        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                MarkDirty("Progress");
            }
        }


        
        /// <summary>
        /// Only stored here; nothing in this class keeps it consistent with StartIndex and
        /// EndIndex.
        /// </summary>
        private bool _isMarker;
        /// <summary>
        /// Gets whether the HighlightingInfo is a Marker (a Zero-Length Highlighting).
        /// </summary>
        [ClientName("isMarker")]
        public bool IsMarker
        {
            get { return _isMarker; }
            set
            {
                _isMarker = value;
                MarkDirty("IsMarker");
            }
        }


        
        private bool _isFullRange;
        /// <summary>
        /// Gets whether the HighlightingInfo's Range is FullRange.
        /// </summary>
        [ClientName("isFullRange")]
        public bool IsFullRange
        {
            get { return _isFullRange; }
            set
            {
                _isFullRange = value;
                MarkDirty("IsFullRange");
            }
        }


        
        private bool _isExclusive;
        /// <summary>
        /// Gets whether the HighlightingInfo's Range is Exclusive, i.e. data point silhouettes are not included.
        /// </summary>
        [ClientName("isExclusive")]
        public bool IsExclusive
        {
            get { return _isExclusive; }
            set
            {
                _isExclusive = value;
                MarkDirty("IsExclusive");
            }
        }


        
        /// <summary>
        /// Holds a reference name to be resolved elsewhere, not the data context itself.
        /// </summary>
        private string _contextRef;
        /// <summary>
        /// Gets or sets a reference to the source data context.
        /// </summary>
        [ClientName("contextRef")]
        public string ContextRef
        {
            get { return _contextRef; }
            set
            {
                _contextRef = value;
                MarkDirty("ContextRef");
            }
        }


        #endregion
    }
}
